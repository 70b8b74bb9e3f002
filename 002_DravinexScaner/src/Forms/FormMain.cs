/*
 * Ties the tray icon, the main window and a server link id together so barcodes can be received
 * once a phone has linked to that id. On first show the saved settings are pushed into the tray
 * menu, F2 is registered as a hotkey, and a saved link id is checked against the server;
 * RunningLinkAsync then acts on AppState.LinkState to request an id, wait for a link or start
 * listening for barcodes. The LinkState and ListenState values in AppState and the LinkId in
 * UserSettings.Instance are read and written by nearly every handler, so the order of those writes
 * matters. Closing the window only hides it; a close for any other reason releases the hotkey and
 * the hook.
 */
using Dravinex.Scaner.Desktop.Api;
using Dravinex.Scaner.Desktop.Forms;
using Dravinex.Scaner.Models;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Automation;
using System.Windows.Forms;

namespace Dravinex.Scaner.Forms
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// True only while InitUserSettings writes menu check marks, so the immediate-send and beep
        /// CheckedChanged handlers return early instead of writing the same values back to
        /// UserSettings.
        /// </summary>
        private bool userSettingsInitializing = false;
        /// <summary>
        /// The single inventory window; it is recreated only when null or disposed, and it is
        /// disposed with this form.
        /// </summary>
        private FormCheckMode checkForm;
        /// <summary>
        /// Outline drawn over the automation element under the cursor while locating the input
        /// point; this form owns it and disposes it.
        /// </summary>
        private readonly HighlightRectangle _highlight = new HighlightRectangle();

        public FormMain()
        {
            InitializeComponent();
        }
        #region 事件监听

        private void App_OnSendBarcode(double times)
        {

        }
        #endregion

        /// <summary>
        /// Copies UserSettings into the menu check marks and the append submenu label. For each
        /// known AppendKey exactly one of the six append items ends up checked.
        /// </summary>
        private void InitUserSettings()
        {
            userSettingsInitializing = true;
            try
            {

                tsmiImmediately.Checked = UserSettings.Instance.ImmediateSend;
                tsmiSound.Checked = UserSettings.Instance.PlayBeep;

                string text = "";

                // Example: AppendKey.Tab checks tsmiAppendTab, clears the other five and sets the
                // parent text to "追加控制符    制表符(Tab)". An unknown value falls to default, which
                // leaves every check as it was and gives a label ending in spaces.
                switch (UserSettings.Instance.AppendKey)
                {
                    case AppendKey.None:
                        text = "无";
                        tsmiAppendNone.Checked = true;
                        tsmiAppendEnter.Checked = tsmiAppendCtrlEnter.Checked = tsmiAppendShiftEnter.Checked = tsmiAppendTab.Checked = tsmiAppendShiftTab.Checked = false;
                        break;
                    case AppendKey.Enter:
                        text = "回车符(Enter)";
                        tsmiAppendEnter.Checked = true;
                        tsmiAppendNone.Checked = tsmiAppendCtrlEnter.Checked = tsmiAppendShiftEnter.Checked = tsmiAppendTab.Checked = tsmiAppendShiftTab.Checked = false;
                        break;
                    case AppendKey.CtrlEnter:
                        text = "Ctrl+Enter";
                        tsmiAppendCtrlEnter.Checked = true;

                        tsmiAppendNone.Checked = tsmiAppendEnter.Checked = tsmiAppendShiftEnter.Checked = tsmiAppendTab.Checked = tsmiAppendShiftTab.Checked = false;
                        break;
                    case AppendKey.ShiftEnter:
                        text = "Shift+Enter";
                        tsmiAppendShiftEnter.Checked = true;

                        tsmiAppendNone.Checked = tsmiAppendEnter.Checked = tsmiAppendCtrlEnter.Checked = tsmiAppendTab.Checked = tsmiAppendShiftTab.Checked = false;
                        break;
                    case AppendKey.Tab:
                        text = "制表符(Tab)";
                        tsmiAppendTab.Checked = true;
                        tsmiAppendNone.Checked = tsmiAppendEnter.Checked = tsmiAppendCtrlEnter.Checked = tsmiAppendShiftEnter.Checked = tsmiAppendShiftTab.Checked = false;
                        break;
                    case AppendKey.ShiftTab:
                        text = "Shift+Tab";
                        tsmiAppendShiftTab.Checked = true;
                        tsmiAppendNone.Checked = tsmiAppendEnter.Checked = tsmiAppendCtrlEnter.Checked = tsmiAppendShiftEnter.Checked = tsmiAppendTab.Checked = false;
                        break;
                    default:
                        break;
                }

                tsmiAppend.Text = "追加控制符    " + text;

            }
            finally
            {
                // Resetting the flag in finally keeps later user clicks being saved even if
                // reading a setting threw.
                userSettingsInitializing = false;
            }
        }
        /// <summary>
        /// Linked: the link is dropped on the server, the id is cleared and a new one is requested.
        /// Timeout or UnLink: the wait starts again through RunningLinkAsync. PendingLink: nothing
        /// happens, so clicks during a countdown are ignored.
        /// </summary>
        private async void btnBuildId_Click(object sender, EventArgs e)
        {
            if (AppState.LinkState == LinkState.Linked)
            {
                try
                {
                    await ServletApi.UnlinkAsync(UserSettings.Instance.LinkId);
                    // These writes follow UnlinkAsync, so if the server call throws, the state
                    // stays Linked and only the error box is shown.
                    AppState.ListenState = ListenBarcodeState.Stoped;
                    AppState.LinkState = LinkState.UnLink;
                    UserSettings.Instance.LinkId = "";
                    RunningLinkAsync();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (AppState.LinkState == LinkState.Timeout || AppState.LinkState == LinkState.UnLink)
            {
                try
                {
                    RunningLinkAsync();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        /// <summary>
        /// Acts on the current LinkState. UnLink requests a fresh id and waits for a link; Timeout
        /// waits again with the same id; PendingLink only shows the window; Linked starts listening
        /// only when ListenState is Stoped, and then sets it to Idel, so a second call does not
        /// start WatchBarcode twice.
        /// </summary>
        private async void RunningLinkAsync()
        {
            switch (AppState.LinkState)
            {
                case LinkState.UnLink:
                    // The id is stored before the QR image and text box are filled, and both read
                    // it back from UserSettings.
                    UserSettings.Instance.LinkId = await ServletApi.RequestIdAsync();
                    pictureBox1.Image = App.BuildQRCode(UserSettings.Instance.LinkId);
                    txtLinkId.Text = UserSettings.Instance.LinkId;

                    this.Show();
                    await WatchLinked();
                    break;
                case LinkState.PendingLink:
                    this.Show();
                    break;
                case LinkState.Linked:
                    if (AppState.ListenState == ListenBarcodeState.Stoped)
                    {
                        AppState.ListenState = ListenBarcodeState.Idel;
                        WatchBarcode();
                        timerQueryLinked.Start();
                        btnBuildId.Text = "重新生成关联码";
                    }
                    break;
                case LinkState.Timeout:
                    this.Show();
                    await WatchLinked();
                    break;
                default:
                    break;
            }
        }
        private async Task WatchLinked()
        {
            // Runs pending window messages, such as painting the form just shown, before the wait
            // begins.
            Application.DoEvents();
            AppState.LinkState = LinkState.PendingLink;
            timerPendingLink.Start();
            notifyIcon.ShowBalloonTip(3000, "提示信息", "请使用小程序或APP扫码关联！", ToolTipIcon.Info);
            try
            {
                // Waits up to 60 seconds for a phone to link. A count above zero means linked.
                // Zero or an exception is treated as a timeout, so the countdown stops and the
                // button offers to keep waiting.
                int count = await ServletApi.QueryLinkedAsync(UserSettings.Instance.LinkId, TimeSpan.FromSeconds(60));
                if (count > 0)
                {
                    // Success path: ListenState becomes Idel before WatchBarcode runs.
                    // WaitingSlimAsync is not awaited, so barcode listening and the 120000 ms poll
                    // start while the form still shows "关联成功！", and QueryLinked puts the phone
                    // count in the title at once.
                    AppState.LinkState = LinkState.Linked;
                    btnBuildId.Text = "关联成功！";

                    AppState.ListenState = ListenBarcodeState.Idel;
                    WaitingSlimAsync();
                    WatchBarcode();
                    timerQueryLinked.Start();
                    await QueryLinked();
                }
                else
                {
                    timerPendingLink.Stop();
                    // Resetting here makes the next countdown start from the full configured
                    // timeout.
                    this.waitingSeconds = UserSettings.Instance.PendingLinkTimeout;
                    AppState.LinkState = LinkState.Timeout;
                    btnBuildId.Text = "等待超时，继续等待";
                }
            }
            catch
            {
                timerPendingLink.Stop();
                this.waitingSeconds = UserSettings.Instance.PendingLinkTimeout;
                AppState.LinkState = LinkState.Timeout;
                btnBuildId.Text = "等待超时，继续等待";
            }
        }
        /// <summary>
        /// Puts the number of linked phones in the window title. With an empty LinkId nothing is
        /// queried, and any failure is swallowed so the title keeps its last value. It runs on
        /// every timerQueryLinked tick (120000 ms), from the QR menu item and right after a link
        /// succeeds.
        /// </summary>
        private async Task QueryLinked()
        {
            try
            {
                if (!string.IsNullOrEmpty(UserSettings.Instance.LinkId))
                {
                    int count = await ServletApi.QueryLinkedAsync(UserSettings.Instance.LinkId, TimeSpan.FromSeconds(60));
                    Text = string.Format("超级扫描枪-{0}部手机已连接", count);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Stops the countdown at once, waits one second on a pool thread so the UI stays
        /// responsive and the success text stays visible, then hides the form and shows a balloon.
        /// </summary>
        private async void WaitingSlimAsync()
        {
            timerPendingLink.Stop();
            await Task.Run(() =>
            {
                System.Threading.Thread.Sleep(1000);
            });
            Hide();
            notifyIcon.ShowBalloonTip(3000, "提示信息", "关联成功，准备接收条码!", ToolTipIcon.Info);
        }
        /// <summary>
        /// Calls App.FirstStartup, then sleeps 100 ms on the calling thread, here the UI thread,
        /// before handing two callbacks to App.ListenBarcodeAsync. Warning messages from the
        /// listener appear as tray balloons. The finish callback returns false for every result.
        /// </summary>
        private async void WatchBarcode()
        {
            App.FirstStartup();//初始化低日，首次启动状态
            System.Threading.Thread.Sleep(100);
            Action<string> action = (string msg) =>
            {
                notifyIcon.ShowBalloonTip(3000, "提示信息", msg, ToolTipIcon.Warning);
            };
            Func<RequestBarcodeResult, bool> finishAction = (RequestBarcodeResult res) =>
            {
                return false;
            };
            await App.ListenBarcodeAsync(action, finishAction);
        }

        protected override void WndProc(ref Message m)
        {
            // Every WM_HOTKEY message reaching this form sets the flag; the only hotkey registered
            // here is id 100 (F2, no modifiers) in FormMain_Shown.
            if (m.Msg == 0x0312) // WM_HOTKEY
            {
                AppState.UserActiveCaret = true;
            }
            // The base call still runs for every message, so normal window handling is kept.
            base.WndProc(ref m);
        }
        private void tsmiExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// A user close (title bar button) is cancelled and the window hidden, keeping the app in
        /// the tray. Application.Exit from the exit item raises this event with a different
        /// CloseReason, so that path releases hotkey id 100 and, when a hook handle is set, the
        /// hook.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
            else
            {
                WindowsApi.UnregisterHotKey(Handle, 100);
                if (AppState.HookHandle != IntPtr.Zero)
                {
                    WindowsApi.UnhookWindowsHookEx(AppState.HookHandle);
                }
            }

        }

        /// <summary>
        /// Restores a saved link before the normal flow. The synchronous QueryLinked runs on a pool
        /// thread under a wait cursor. Count 0 or more shows the QR and id; above zero marks
        /// Linked, titles the window and hides it after six seconds; exactly zero waits for a link;
        /// a negative count does neither. Example: count 0 and a phone links, so WatchLinked sets
        /// Linked and ListenState Idel, and the RunningLinkAsync call below does not start
        /// listening again. If the wait times out instead, RunningLinkAsync shows the form and
        /// waits once more.
        /// </summary>
        private async void FormMain_Shown(object sender, EventArgs e)
        {

            InitUserSettings();

            // The handler for this item has no init guard, so this assignment also writes the
            // value back to AppState.SendUserCode.
            tsmiSendInnerCode.Checked = AppState.SendUserCode;

            // Id 100 must match the UnregisterHotKey call in FormMain_FormClosing.
            WindowsApi.RegisterHotKey(this.Handle, 100, KeyModifiers.None, Keys.F2);
            if (!string.IsNullOrEmpty(UserSettings.Instance.LinkId))
            {
                Cursor cur = this.Cursor;
                this.Cursor = Cursors.WaitCursor;
                int linkCount = 0;
                try
                {
                    linkCount = await Task.Factory.StartNew<int>(() =>
                    {
                        return ServletApi.QueryLinked(UserSettings.Instance.LinkId);
                    });
                }
                finally
                {
                    // The previous cursor comes back in finally even when the query throws.
                    this.Cursor = cur;
                }

                if (linkCount >= 0)
                {
                    pictureBox1.Image = App.BuildQRCode(UserSettings.Instance.LinkId);
                    txtLinkId.Text = UserSettings.Instance.LinkId;
                }
                if (linkCount > 0)
                {
                    AppState.LinkState = LinkState.Linked;
                    Text = string.Format("超级扫描枪-{0}部手机已连接", linkCount);
                    // The delay runs on a pool thread, so the form stays responsive and shows the
                    // QR for six seconds before hiding.
                    await Task.Run(() =>
                    {
                        System.Threading.Thread.Sleep(6000);
                    });

                    this.Hide();
                }
                else if (linkCount == 0)
                {
                    this.Show();
                    AppState.LinkState = LinkState.PendingLink;
                    await WatchLinked();
                }

            }


            RunningLinkAsync();
        }
        #region tsmi Event

        /// <summary>
        /// CheckOnClick has already toggled Checked. Checking starts focus location and the mouse
        /// timer, which stops itself once AppState.CaptureFocus is false; unchecking only clears
        /// the stored element.
        /// </summary>
        private void tsmiPosition_Click(object sender, EventArgs e)
        {
            if (tsmiPosition.Checked)
            {
                App.StartLocateFocus();
                timerMouseMove.Start();
            }
            else
            {
                AppState.LocationAutomationElement = null;
            }
        }

        #endregion


        private async void timerQueryLinked_Tick(object sender, EventArgs e)
        {
            await QueryLinked();
        }

        /// <summary>
        /// On each tick the UI Automation element under the cursor is found. The highlight is moved
        /// only when that element differs from the stored one, so hovering over one control does
        /// not redraw it every tick. The bounds are truncated to int, so a Left of 10.7 gives 10.
        /// </summary>
        private void timerMouseMove_Tick(object sender, EventArgs e)
        {
            if (!AppState.CaptureFocus)
            {
                timerMouseMove.Stop();
                _highlight.Visible = false;
            }
            else
            {
                MyPoint p;
                WindowsApi.GetCursorPos(out p);
                var ae = AutomationElement.FromPoint(new System.Windows.Point()
                {
                    X = p.X,
                    Y = p.Y
                });
                var rect = ae.Current.BoundingRectangle;
                if (!ae.Equals(AppState.LocationAutomationElement))
                {
                    _highlight.Location = new System.Drawing.Rectangle((int)rect.Left, (int)rect.Top, (int)rect.Width, (int)rect.Height);
                    _highlight.Visible = true;
                    AppState.LocationAutomationElement = ae;
                }
            }

        }

        /// <summary>
        /// Read once when the form is built. Each 1000 ms tick shows the value after decrementing,
        /// so a timeout of 60 shows 59 down to 0, then the count is reset. A wait that ends without
        /// a link also resets it; the stop once a phone links leaves the count where it was. A
        /// setting of zero or less never reaches zero here.
        /// </summary>
        private int waitingSeconds = UserSettings.Instance.PendingLinkTimeout;
        /// <summary>
        /// This countdown and the fixed 60-second server wait in WatchLinked run apart, so the
        /// button text can reach 0 before or after the wait ends.
        /// </summary>
        private void timerPendingLink_Tick(object sender, EventArgs e)
        {
            btnBuildId.Text = string.Format("等待关联({0}秒)", --this.waitingSeconds);
            if (this.waitingSeconds == 0)
            {
                timerPendingLink.Stop();
                this.waitingSeconds = UserSettings.Instance.PendingLinkTimeout;
            }

        }

        private async void tsmiImmediately_CheckedChanged(object sender, EventArgs e)
        {
            // Skips the write while InitUserSettings is syncing the menu.
            if (userSettingsInitializing)
            {
                return;
            }
            // The new check state is saved to UserSettings at once.
            UserSettings.Instance.ImmediateSend = tsmiImmediately.Checked;
            await Task.Run(() =>
            {
                System.Threading.Thread.Sleep(1000);
            });
        }

        /// <summary>
        /// Saves the beep setting unless the change comes from InitUserSettings.
        /// </summary>
        private void tsmiSound_CheckedChanged(object sender, EventArgs e)
        {
            if (userSettingsInitializing)
            {
                return;
            }
            UserSettings.Instance.PlayBeep = tsmiSound.Checked;
        }


        /// <summary>
        /// CheckOnClick toggles the item before Click, so clicking the checked item unchecks it and
        /// saves AppendKey.None. Otherwise the Tag is parsed into AppendKey; on failure TryParse
        /// leaves the enum's default value. InitUserSettings then clears the other five items.
        /// Example: checking "CtrlEnter" saves AppendKey.CtrlEnter and the label becomes "追加控制符
        /// Ctrl+Enter".
        /// </summary>
        private void tsmiAppendKey_Click(object sender, EventArgs e)
        {
            var tsmi = (ToolStripMenuItem)sender;
            AppendKey appendKey = AppendKey.None;
            if (tsmi.Checked)
            {
                Enum.TryParse(tsmi.Tag.ToString(), out appendKey);
            }
            UserSettings.Instance.SetValue("AppendKey", appendKey);
            InitUserSettings();
        }

        /// <summary>
        /// Acts only while Linked. Unlike btnBuildId_Click it does not request a new id; it clears
        /// the saved id, shows the form and a balloon.
        /// </summary>
        private async void tsmiStopRelation_Click(object sender, EventArgs e)
        {
            if (AppState.LinkState == LinkState.Linked)
            {
                try
                {
                    await ServletApi.UnlinkAsync(UserSettings.Instance.LinkId);
                    AppState.ListenState = ListenBarcodeState.Stoped;
                    AppState.LinkState = LinkState.UnLink;
                    UserSettings.Instance.LinkId = "";
                    this.Show();
                    notifyIcon.ShowBalloonTip(3000, "提示信息", "已停止关联", ToolTipIcon.Info);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private async void notifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            // Only the left button builds the status balloon; the right button opens the context
            // menu set in the designer.
            if (e.Button == MouseButtons.Left)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("关联状态:");
                switch (AppState.LinkState)
                {
                    case LinkState.Linked:
                        sb.AppendLine("已关联");
                        break;
                    case LinkState.PendingLink:
                        sb.AppendLine("等待关联");
                        break;
                    case LinkState.Timeout:
                        sb.AppendLine("等待超时");
                        break;
                    case LinkState.UnLink:
                        sb.AppendLine("未关联");
                        break;
                    default:
                        break;
                }

                sb.Append("运行状态:");
                // While inventory mode is on, its line replaces the ListenState line.
                if (AppState.CheckMode)
                {
                    sb.AppendLine("正在以盘点模式接收消息");
                }
                else
                {
                    switch (AppState.ListenState)
                    {
                        case ListenBarcodeState.Connecting:
                            sb.AppendLine("正在连接");
                            break;
                        case ListenBarcodeState.Error:
                            sb.AppendLine("发生错误");
                            break;
                        case ListenBarcodeState.Idel:
                            sb.AppendLine("空闲");
                            break;
                        case ListenBarcodeState.LostInputFocus:
                            sb.AppendLine("失去输入焦点");
                            break;
                        case ListenBarcodeState.Pause:
                            sb.AppendLine("暂停");
                            break;
                        case ListenBarcodeState.Stoped:
                            sb.AppendLine("停止");
                            break;
                        default:
                            break;
                    }

                }
                // This is the number of barcodes the server still holds for this link id, shown
                // alongside the local states; when the server cannot tell it, its error is shown
                // instead.
                try
                {
                    int cachedCount = await ServletApi.QueryCachedCountAsync(UserSettings.Instance.LinkId);
                    sb.AppendLine(string.Format("等待发出条码数:{0}", cachedCount));
                }
                catch (Exception ex)
                {
                    sb.AppendLine(ex.Message);
                }
                notifyIcon.ShowBalloonTip(2000, "信息提示", sb.ToString(), ToolTipIcon.Info);
            }
        }

        private void tsmiAbout_Click(object sender, EventArgs e)
        {
            // The About dialog is modal and disposed when it closes.
            using (FormAbout form = new FormAbout())
            {
                form.ShowDialog();
            }
        }

        private void tsmiCheckMode_Click(object sender, EventArgs e)
        {
            // The same inventory window is reused; a new one is built only after the old one was
            // closed and disposed.
            if (checkForm == null || checkForm.IsDisposed)
            {
                checkForm = new FormCheckMode();
            }
            checkForm.Show();
            checkForm.Activate();
        }

        private void tsmiSendInnerCode_CheckedChanged(object sender, EventArgs e)
        {
            // No init guard: every change of Checked, including the one in FormMain_Shown and
            // PerformClick, is written to AppState.
            AppState.SendUserCode = tsmiSendInnerCode.Checked;
        }

        private void tsmiImportInnerCode_Click(object sender, EventArgs e)
        {
            using (FormBarcodeConvert form = new FormBarcodeConvert())
            {
                form.ShowDialog();
                if (!AppState.SendUserCode)
                {
                    // PerformClick on a CheckOnClick item toggles it. A disabled inner-code send
                    // is therefore switched on after the dialog, and CheckedChanged writes true
                    // to AppState.SendUserCode.
                    tsmiSendInnerCode.PerformClick();
                }
            }
        }

        private void tsmiListen_Click(object sender, EventArgs e)
        {
            // Marks the listener Idel before WatchBarcode restarts it.
            AppState.ListenState = ListenBarcodeState.Idel;
            WatchBarcode();
        }

        private void tsmiPause_Click(object sender, EventArgs e)
        {
            AppState.ListenState = ListenBarcodeState.Pause;
        }

        private void contextMenuStrip_Opened(object sender, EventArgs e)
        {
            // Resume is enabled for Error, LostInputFocus, Pause and Stoped; Pause gets the
            // opposite state, so at any time exactly one of the two is enabled.
            tsmiListen.Enabled = AppState.ListenState == ListenBarcodeState.Error
                || AppState.ListenState == ListenBarcodeState.LostInputFocus
                || AppState.ListenState == ListenBarcodeState.Pause
                || AppState.ListenState == ListenBarcodeState.Stoped;
            tsmiPause.Enabled = !tsmiListen.Enabled;
        }

        /// <summary>
        /// The version check runs on a pool thread under a wait cursor; the cursor is restored in
        /// both catch and finally.
        /// </summary>
        private async void tsmiUpdate_Click(object sender, EventArgs e)
        {
            Cursor cur = this.Cursor;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                UpgradeInstaller upgrade = new UpgradeInstaller();
                bool hasNew = await Task.Factory.StartNew(() =>
                {
                    return upgrade.CheckNewestVersion();
                });
                if (hasNew)
                {
                    MessageBox.Show($"发现新版本:{upgrade.NewestVersion}，请关闭程序后，重新启动升级。", "信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show($"您的版本:{upgrade.CurrentVersion}，已经是最新的。", "信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                this.Cursor = cur;
                MessageBox.Show("获取新版本出错:" + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = cur;
            }
        }

        private async void tsmiQRCode_Click(object sender, EventArgs e)
        {
            // Shows the window with the current QR, turns on the 120000 ms poll, and refreshes the
            // title at once.
            this.Show();
            timerQueryLinked.Enabled = true;
            await QueryLinked();
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            // Loading is not awaited, so Load returns at once. The continuation runs on the UI
            // context, so a failure's inner exception message is shown from the UI thread.
            App.LoadInitDataAsync().ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    MessageBox.Show(task.Exception.InnerException.Message, "加载盘点数据与转换码数据出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            },
            TaskScheduler.FromCurrentSynchronizationContext());
        }

        protected override void Dispose(bool disposing)
        {
            // components holds the tray icon, context menu and the three timers, all built with
            // this.components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The inventory window and the highlight are disposed here whatever the value of
            // disposing.
            if (checkForm != null && !checkForm.IsDisposed)
            {
                checkForm.Dispose();
            }
            if (_highlight != null)
            {
                _highlight.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
