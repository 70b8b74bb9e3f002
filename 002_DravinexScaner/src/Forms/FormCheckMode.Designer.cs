namespace Dravinex.Scaner.Forms
{
	partial class FormCheckMode
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.CheckBox chkCheckMode;
		private System.Windows.Forms.Button btnExport;
		private System.Windows.Forms.Button btnClear;
		private System.Windows.Forms.Label lblCount;
		private System.Windows.Forms.ListView lvCheckList;
		private System.Windows.Forms.ColumnHeader colBarcode;
		private System.Windows.Forms.ColumnHeader colInnerCode;
		private System.Windows.Forms.ColumnHeader colQuantity;
		private System.Windows.Forms.ColumnHeader colSendBy;
		private System.Windows.Forms.ColumnHeader colTime;
		private System.Windows.Forms.Timer timerRefresh;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;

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
			this.chkCheckMode = new System.Windows.Forms.CheckBox();
			this.btnExport = new System.Windows.Forms.Button();
			this.btnClear = new System.Windows.Forms.Button();
			this.lblCount = new System.Windows.Forms.Label();
			this.lvCheckList = new System.Windows.Forms.ListView();
			this.colBarcode = new System.Windows.Forms.ColumnHeader();
			this.colInnerCode = new System.Windows.Forms.ColumnHeader();
			this.colQuantity = new System.Windows.Forms.ColumnHeader();
			this.colSendBy = new System.Windows.Forms.ColumnHeader();
			this.colTime = new System.Windows.Forms.ColumnHeader();
			this.timerRefresh = new System.Windows.Forms.Timer(this.components);
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.SuspendLayout();
			// 
			// chkCheckMode
			// 
			this.chkCheckMode.Location = new System.Drawing.Point(24, 20);
			this.chkCheckMode.Name = "chkCheckMode";
			this.chkCheckMode.Size = new System.Drawing.Size(260, 40);
			this.chkCheckMode.TabIndex = 0;
			this.chkCheckMode.Text = "开启盘点模式";
			this.chkCheckMode.UseVisualStyleBackColor = true;
			this.chkCheckMode.CheckedChanged += new System.EventHandler(this.chkCheckMode_CheckedChanged);
			// 
			// btnExport
			// 
			this.btnExport.Location = new System.Drawing.Point(560, 16);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(150, 46);
			this.btnExport.TabIndex = 1;
			this.btnExport.Text = "导出...";
			this.btnExport.UseVisualStyleBackColor = true;
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			// 
			// btnClear
			// 
			this.btnClear.Location = new System.Drawing.Point(726, 16);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(150, 46);
			this.btnClear.TabIndex = 2;
			this.btnClear.Text = "清空";
			this.btnClear.UseVisualStyleBackColor = true;
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// lblCount
			// 
			this.lblCount.Location = new System.Drawing.Point(300, 24);
			this.lblCount.Name = "lblCount";
			this.lblCount.Size = new System.Drawing.Size(240, 36);
			this.lblCount.TabIndex = 3;
			// 
			// lvCheckList
			// 
			this.lvCheckList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colBarcode,
			this.colInnerCode,
			this.colQuantity,
			this.colSendBy,
			this.colTime});
			this.lvCheckList.FullRowSelect = true;
			this.lvCheckList.Location = new System.Drawing.Point(24, 80);
			this.lvCheckList.Name = "lvCheckList";
			this.lvCheckList.Size = new System.Drawing.Size(852, 500);
			this.lvCheckList.TabIndex = 4;
			this.lvCheckList.UseCompatibleStateImageBehavior = false;
			this.lvCheckList.View = System.Windows.Forms.View.Details;
			// 
			// colBarcode
			// 
			this.colBarcode.Text = "条形码";
			this.colBarcode.Width = 110;
			// 
			// colInnerCode
			// 
			this.colInnerCode.Text = "内部编码";
			this.colInnerCode.Width = 80;
			// 
			// colQuantity
			// 
			this.colQuantity.Text = "盘点数量";
			this.colQuantity.Width = 60;
			// 
			// colSendBy
			// 
			this.colSendBy.Text = "盘点人";
			this.colSendBy.Width = 60;
			// 
			// colTime
			// 
			this.colTime.Text = "盘点时间";
			this.colTime.Width = 110;
			// 
			// timerRefresh
			// 
			this.timerRefresh.Interval = 1000;
			this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.DefaultExt = "xlsx";
			this.saveFileDialog.Filter = "Excel文件(*.xlsx)|*.xlsx";
			// 
			// FormCheckMode
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(900, 604);
			this.Controls.Add(this.lvCheckList);
			this.Controls.Add(this.lblCount);
			this.Controls.Add(this.btnClear);
			this.Controls.Add(this.btnExport);
			this.Controls.Add(this.chkCheckMode);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "FormCheckMode";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "盘点模式";
			this.ResumeLayout(false);
		}
	}
}
