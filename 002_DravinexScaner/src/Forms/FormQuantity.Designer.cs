namespace Dravinex.Scaner.Forms
{
	partial class FormQuantity
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Label lblQuantity;
		private System.Windows.Forms.Timer timerClose;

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
			this.components = new System.ComponentModel.Container();
			this.lblQuantity = new System.Windows.Forms.Label();
			this.timerClose = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// lblQuantity
			// 
			this.lblQuantity.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblQuantity.Font = new System.Drawing.Font("宋体", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lblQuantity.ForeColor = System.Drawing.Color.Red;
			this.lblQuantity.Name = "lblQuantity";
			this.lblQuantity.TabIndex = 0;
			this.lblQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// timerClose
			// 
			this.timerClose.Tick += new System.EventHandler(this.timerClose_Tick);
			// 
			// FormQuantity
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(400, 160);
			this.Controls.Add(this.lblQuantity);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormQuantity";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "数量";
			this.TopMost = true;
			this.ResumeLayout(false);
		}
	}
}
