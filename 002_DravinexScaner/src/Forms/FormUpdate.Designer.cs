namespace Dravinex.Scaner.Forms
{
	partial class FormUpdate
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.ProgressBar progressBar;

		/// <summary>
		/// Disposing used resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblMessage = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(24, 24);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(600, 40);
			this.lblMessage.TabIndex = 0;
			this.lblMessage.Text = "正在下载新版本...";
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(24, 76);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(600, 36);
			this.progressBar.TabIndex = 1;
			// 
			// FormUpdate
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(648, 136);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.lblMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormUpdate";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "超级扫描枪升级";
			this.Shown += new System.EventHandler(this.FormUpdate_Shown);
			this.ResumeLayout(false);
		}
	}
}
