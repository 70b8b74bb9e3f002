namespace Dravinex.Scaner.Forms
{
	partial class FormMain
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		private System.Windows.Forms.NotifyIcon notifyIcon;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem tsmiCheckMode;
		private System.Windows.Forms.ToolStripMenuItem tsmiStopRelation;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem tsmiListen;
		private System.Windows.Forms.ToolStripMenuItem tsmiPause;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem tsmiImmediately;
		private System.Windows.Forms.ToolStripMenuItem tsmiAppend;
		private System.Windows.Forms.ToolStripMenuItem tsmiSound;
		private System.Windows.Forms.ToolStripMenuItem tsmiSettings;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem tsmiExit;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button btnBuildId;
		private System.Windows.Forms.Timer timerPendingLink;
		private System.Windows.Forms.TextBox txtLinkId;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem tsmiUpdate;
		private System.Windows.Forms.ToolStripMenuItem tsmiAbout;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem tsmiPosition;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.Timer timerQueryLinked;
		private System.Windows.Forms.Timer timerMouseMove;
		private System.Windows.Forms.ToolStripMenuItem tsmiAppendNone;
		private System.Windows.Forms.ToolStripMenuItem tsmiAppendEnter;
		private System.Windows.Forms.ToolStripMenuItem tsmiAppendCtrlEnter;
		private System.Windows.Forms.ToolStripMenuItem tsmiAppendTab;
		private System.Windows.Forms.ToolStripMenuItem tsmiAppendShiftTab;
		private System.Windows.Forms.ToolStripMenuItem tsmiAppendShiftEnter;
		private System.Windows.Forms.ToolStripMenuItem tsmiSendInnerCode;
		private System.Windows.Forms.ToolStripMenuItem tsmiImportInnerCode;
		private System.Windows.Forms.ToolStripMenuItem tsmiQRCode;
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
			this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmiPosition = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiQRCode = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiStopRelation = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.tsmiCheckMode = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiImportInnerCode = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiSendInnerCode = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsmiListen = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiPause = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.tsmiImmediately = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiAppend = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiAppendNone = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiAppendEnter = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiAppendCtrlEnter = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiAppendShiftEnter = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiAppendTab = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiAppendShiftTab = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiSound = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiSettings = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.tsmiUpdate = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.btnBuildId = new System.Windows.Forms.Button();
			this.timerPendingLink = new System.Windows.Forms.Timer(this.components);
			this.txtLinkId = new System.Windows.Forms.TextBox();
			this.timerQueryLinked = new System.Windows.Forms.Timer(this.components);
			this.timerMouseMove = new System.Windows.Forms.Timer(this.components);
			this.contextMenuStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// notifyIcon
			// 
			this.notifyIcon.ContextMenuStrip = this.contextMenuStrip;
			this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
			this.notifyIcon.Text = "超级扫描枪";
			this.notifyIcon.Visible = true;
			this.notifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseClick);
			// 
			// contextMenuStrip
			// 
			this.contextMenuStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsmiPosition,
			this.tsmiQRCode,
			this.tsmiStopRelation,
			this.toolStripSeparator6,
			this.tsmiCheckMode,
			this.tsmiImportInnerCode,
			this.tsmiSendInnerCode,
			this.toolStripSeparator1,
			this.tsmiListen,
			this.tsmiPause,
			this.toolStripSeparator2,
			this.tsmiImmediately,
			this.tsmiAppend,
			this.tsmiSound,
			this.tsmiSettings,
			this.toolStripSeparator4,
			this.tsmiUpdate,
			this.tsmiAbout,
			this.toolStripSeparator3,
			this.tsmiExit,
			this.toolStripSeparator5});
			this.contextMenuStrip.Name = "contextMenuStrip";
			this.contextMenuStrip.Size = new System.Drawing.Size(233, 640);
			this.contextMenuStrip.Opened += new System.EventHandler(this.contextMenuStrip_Opened);
			// 
			// tsmiPosition
			// 
			this.tsmiPosition.CheckOnClick = true;
			this.tsmiPosition.Name = "tsmiPosition";
			this.tsmiPosition.Size = new System.Drawing.Size(232, 40);
			this.tsmiPosition.Text = "定位输入点";
			this.tsmiPosition.Click += new System.EventHandler(this.tsmiPosition_Click);
			// 
			// tsmiQRCode
			// 
			this.tsmiQRCode.Name = "tsmiQRCode";
			this.tsmiQRCode.Size = new System.Drawing.Size(232, 40);
			this.tsmiQRCode.Text = "关联二维码";
			this.tsmiQRCode.Click += new System.EventHandler(this.tsmiQRCode_Click);
			// 
			// tsmiStopRelation
			// 
			this.tsmiStopRelation.Name = "tsmiStopRelation";
			this.tsmiStopRelation.Size = new System.Drawing.Size(232, 40);
			this.tsmiStopRelation.Text = "停止关联";
			this.tsmiStopRelation.Click += new System.EventHandler(this.tsmiStopRelation_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(229, 6);
			// 
			// tsmiCheckMode
			// 
			this.tsmiCheckMode.Name = "tsmiCheckMode";
			this.tsmiCheckMode.Size = new System.Drawing.Size(232, 40);
			this.tsmiCheckMode.Text = "盘点模式...";
			this.tsmiCheckMode.Click += new System.EventHandler(this.tsmiCheckMode_Click);
			// 
			// tsmiImportInnerCode
			// 
			this.tsmiImportInnerCode.Name = "tsmiImportInnerCode";
			this.tsmiImportInnerCode.Size = new System.Drawing.Size(232, 40);
			this.tsmiImportInnerCode.Text = "上传内部码";
			this.tsmiImportInnerCode.Click += new System.EventHandler(this.tsmiImportInnerCode_Click);
			// 
			// tsmiSendInnerCode
			// 
			this.tsmiSendInnerCode.Checked = true;
			this.tsmiSendInnerCode.CheckOnClick = true;
			this.tsmiSendInnerCode.CheckState = System.Windows.Forms.CheckState.Checked;
			this.tsmiSendInnerCode.Name = "tsmiSendInnerCode";
			this.tsmiSendInnerCode.Size = new System.Drawing.Size(232, 40);
			this.tsmiSendInnerCode.Text = "转内部码发出";
			this.tsmiSendInnerCode.CheckedChanged += new System.EventHandler(this.tsmiSendInnerCode_CheckedChanged);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(229, 6);
			// 
			// tsmiListen
			// 
			this.tsmiListen.Name = "tsmiListen";
			this.tsmiListen.Size = new System.Drawing.Size(232, 40);
			this.tsmiListen.Text = "继续接收条码";
			this.tsmiListen.Click += new System.EventHandler(this.tsmiListen_Click);
			// 
			// tsmiPause
			// 
			this.tsmiPause.Name = "tsmiPause";
			this.tsmiPause.Size = new System.Drawing.Size(232, 40);
			this.tsmiPause.Text = "暂停接收条码";
			this.tsmiPause.Click += new System.EventHandler(this.tsmiPause_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(229, 6);
			// 
			// tsmiImmediately
			// 
			this.tsmiImmediately.CheckOnClick = true;
			this.tsmiImmediately.Name = "tsmiImmediately";
			this.tsmiImmediately.Size = new System.Drawing.Size(232, 40);
			this.tsmiImmediately.Tag = "ImmediateSend";
			this.tsmiImmediately.Text = "立即发出条码";
			this.tsmiImmediately.CheckedChanged += new System.EventHandler(this.tsmiImmediately_CheckedChanged);
			// 
			// tsmiAppend
			// 
			this.tsmiAppend.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsmiAppendNone,
			this.tsmiAppendEnter,
			this.tsmiAppendCtrlEnter,
			this.tsmiAppendShiftEnter,
			this.tsmiAppendTab,
			this.tsmiAppendShiftTab});
			this.tsmiAppend.Name = "tsmiAppend";
			this.tsmiAppend.Size = new System.Drawing.Size(232, 40);
			this.tsmiAppend.Text = "追加控制符";
			// 
			// tsmiAppendNone
			// 
			this.tsmiAppendNone.CheckOnClick = true;
			this.tsmiAppendNone.Name = "tsmiAppendNone";
			this.tsmiAppendNone.Size = new System.Drawing.Size(379, 44);
			this.tsmiAppendNone.Tag = "None";
			this.tsmiAppendNone.Text = "无";
			this.tsmiAppendNone.Click += new System.EventHandler(this.tsmiAppendKey_Click);
			// 
			// tsmiAppendEnter
			// 
			this.tsmiAppendEnter.CheckOnClick = true;
			this.tsmiAppendEnter.Name = "tsmiAppendEnter";
			this.tsmiAppendEnter.Size = new System.Drawing.Size(379, 44);
			this.tsmiAppendEnter.Tag = "Enter";
			this.tsmiAppendEnter.Text = "回车符(Enter)";
			this.tsmiAppendEnter.Click += new System.EventHandler(this.tsmiAppendKey_Click);
			// 
			// tsmiAppendCtrlEnter
			// 
			this.tsmiAppendCtrlEnter.CheckOnClick = true;
			this.tsmiAppendCtrlEnter.Name = "tsmiAppendCtrlEnter";
			this.tsmiAppendCtrlEnter.Size = new System.Drawing.Size(379, 44);
			this.tsmiAppendCtrlEnter.Tag = "CtrlEnter";
			this.tsmiAppendCtrlEnter.Text = "Ctrl + 回车符(Enter)";
			this.tsmiAppendCtrlEnter.Click += new System.EventHandler(this.tsmiAppendKey_Click);
			// 
			// tsmiAppendShiftEnter
			// 
			this.tsmiAppendShiftEnter.CheckOnClick = true;
			this.tsmiAppendShiftEnter.Name = "tsmiAppendShiftEnter";
			this.tsmiAppendShiftEnter.Size = new System.Drawing.Size(379, 44);
			this.tsmiAppendShiftEnter.Tag = "ShiftEnter";
			this.tsmiAppendShiftEnter.Text = "Shift + 回车符(Enter)";
			this.tsmiAppendShiftEnter.Click += new System.EventHandler(this.tsmiAppendKey_Click);
			// 
			// tsmiAppendTab
			// 
			this.tsmiAppendTab.CheckOnClick = true;
			this.tsmiAppendTab.Name = "tsmiAppendTab";
			this.tsmiAppendTab.Size = new System.Drawing.Size(379, 44);
			this.tsmiAppendTab.Tag = "Tab";
			this.tsmiAppendTab.Text = "制表符(Tab)";
			this.tsmiAppendTab.Click += new System.EventHandler(this.tsmiAppendKey_Click);
			// 
			// tsmiAppendShiftTab
			// 
			this.tsmiAppendShiftTab.CheckOnClick = true;
			this.tsmiAppendShiftTab.Name = "tsmiAppendShiftTab";
			this.tsmiAppendShiftTab.Size = new System.Drawing.Size(379, 44);
			this.tsmiAppendShiftTab.Tag = "ShiftTab";
			this.tsmiAppendShiftTab.Text = "Shift + 制表符(Tab)";
			this.tsmiAppendShiftTab.Click += new System.EventHandler(this.tsmiAppendKey_Click);
			// 
			// tsmiSound
			// 
			this.tsmiSound.CheckOnClick = true;
			this.tsmiSound.Name = "tsmiSound";
			this.tsmiSound.Size = new System.Drawing.Size(232, 40);
			this.tsmiSound.Text = "蜂鸣声";
			this.tsmiSound.CheckedChanged += new System.EventHandler(this.tsmiSound_CheckedChanged);
			// 
			// tsmiSettings
			// 
			this.tsmiSettings.Name = "tsmiSettings";
			this.tsmiSettings.Size = new System.Drawing.Size(232, 40);
			this.tsmiSettings.Text = "更多设置...";
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(229, 6);
			// 
			// tsmiUpdate
			// 
			this.tsmiUpdate.Name = "tsmiUpdate";
			this.tsmiUpdate.Size = new System.Drawing.Size(232, 40);
			this.tsmiUpdate.Text = "检查更新...";
			this.tsmiUpdate.Click += new System.EventHandler(this.tsmiUpdate_Click);
			// 
			// tsmiAbout
			// 
			this.tsmiAbout.Name = "tsmiAbout";
			this.tsmiAbout.Size = new System.Drawing.Size(232, 40);
			this.tsmiAbout.Text = "关于...";
			this.tsmiAbout.Click += new System.EventHandler(this.tsmiAbout_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(229, 6);
			// 
			// tsmiExit
			// 
			this.tsmiExit.Name = "tsmiExit";
			this.tsmiExit.Size = new System.Drawing.Size(232, 40);
			this.tsmiExit.Text = "退出";
			this.tsmiExit.Click += new System.EventHandler(this.tsmiExit_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(229, 6);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(45, 43);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(725, 472);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			// 
			// btnBuildId
			// 
			this.btnBuildId.Location = new System.Drawing.Point(45, 579);
			this.btnBuildId.Name = "btnBuildId";
			this.btnBuildId.Size = new System.Drawing.Size(725, 57);
			this.btnBuildId.TabIndex = 2;
			this.btnBuildId.Text = "生成关联码";
			this.btnBuildId.UseVisualStyleBackColor = true;
			this.btnBuildId.Click += new System.EventHandler(this.btnBuildId_Click);
			// 
			// timerPendingLink
			// 
			this.timerPendingLink.Interval = 1000;
			this.timerPendingLink.Tick += new System.EventHandler(this.timerPendingLink_Tick);
			// 
			// txtLinkId
			// 
			this.txtLinkId.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtLinkId.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.txtLinkId.Location = new System.Drawing.Point(45, 521);
			this.txtLinkId.Name = "txtLinkId";
			this.txtLinkId.ReadOnly = true;
			this.txtLinkId.Size = new System.Drawing.Size(725, 37);
			this.txtLinkId.TabIndex = 3;
			this.txtLinkId.Text = "-";
			this.txtLinkId.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// timerQueryLinked
			// 
			this.timerQueryLinked.Interval = 120000;
			this.timerQueryLinked.Tick += new System.EventHandler(this.timerQueryLinked_Tick);
			// 
			// timerMouseMove
			// 
			this.timerMouseMove.Tick += new System.EventHandler(this.timerMouseMove_Tick);
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(816, 663);
			this.Controls.Add(this.txtLinkId);
			this.Controls.Add(this.btnBuildId);
			this.Controls.Add(this.pictureBox1);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormMain";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "超级扫描枪";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.Shown += new System.EventHandler(this.FormMain_Shown);
			this.contextMenuStrip.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
