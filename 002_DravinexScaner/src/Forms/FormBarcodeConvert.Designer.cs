namespace Dravinex.Scaner.Forms
{
	partial class FormBarcodeConvert
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Button btnImport;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.ListView lvMappers;
		private System.Windows.Forms.ColumnHeader colBarcode;
		private System.Windows.Forms.ColumnHeader colUserCode;
		private System.Windows.Forms.OpenFileDialog openFileDialog;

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
			this.btnImport = new System.Windows.Forms.Button();
			this.lblMessage = new System.Windows.Forms.Label();
			this.lvMappers = new System.Windows.Forms.ListView();
			this.colBarcode = new System.Windows.Forms.ColumnHeader();
			this.colUserCode = new System.Windows.Forms.ColumnHeader();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// btnImport
			// 
			this.btnImport.Location = new System.Drawing.Point(24, 16);
			this.btnImport.Name = "btnImport";
			this.btnImport.Size = new System.Drawing.Size(200, 46);
			this.btnImport.TabIndex = 0;
			this.btnImport.Text = "选择文件...";
			this.btnImport.UseVisualStyleBackColor = true;
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(240, 24);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(436, 36);
			this.lblMessage.TabIndex = 1;
			this.lblMessage.Text = "第一行为标题，第一列条码，第二列内部码";
			// 
			// lvMappers
			// 
			this.lvMappers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colBarcode,
			this.colUserCode});
			this.lvMappers.FullRowSelect = true;
			this.lvMappers.Location = new System.Drawing.Point(24, 80);
			this.lvMappers.Name = "lvMappers";
			this.lvMappers.Size = new System.Drawing.Size(652, 460);
			this.lvMappers.TabIndex = 2;
			this.lvMappers.UseCompatibleStateImageBehavior = false;
			this.lvMappers.View = System.Windows.Forms.View.Details;
			// 
			// colBarcode
			// 
			this.colBarcode.Text = "条形码";
			this.colBarcode.Width = 150;
			// 
			// colUserCode
			// 
			this.colUserCode.Text = "内部编码";
			this.colUserCode.Width = 150;
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "Excel或CSV文件(*.xlsx;*.csv)|*.xlsx;*.csv";
			// 
			// FormBarcodeConvert
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(700, 564);
			this.Controls.Add(this.lvMappers);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.btnImport);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormBarcodeConvert";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "上传内部码";
			this.ResumeLayout(false);
		}
	}
}
