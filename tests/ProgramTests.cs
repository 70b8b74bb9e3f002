using Dravinex.Scaner;
using Dravinex.Scaner.Desktop.Api;
using Dravinex.Scaner.Desktop.Forms;
using Dravinex.Scaner.Forms;
using Dravinex.Scaner.Models;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;
using LinkState = Dravinex.Scaner.LinkState;

[assembly: TestCollectionOrderer("Dravinex.Tests.ExitLastOrderer", "DravinexTests")]

namespace Dravinex.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so this runs every time. It puts the server
        /// URL back after a test pointed it at port 1.
        /// </summary>
        private readonly StandIn server = StandIn.Shared;

        /// <summary>
        /// These values live in static AppState and the UserSettings singleton. Each test therefore
        /// starts unlinked, stopped and not capturing focus, with no stored id, immediate sending
        /// and Enter appended.
        /// </summary>
        public ProgramTests()
        {
            AppState.LinkState = LinkState.UnLink;
            AppState.ListenState = ListenBarcodeState.Stoped;
            AppState.CheckMode = false;
            AppState.SendUserCode = false;
            AppState.CaptureFocus = false;
            UserSettings.Instance.LinkId = "";
            UserSettings.Instance.ImmediateSend = true;
            UserSettings.Instance.AppendKey = AppendKey.Enter;
        }

        public static T Item<T>(Form form, string name) where T : Control
        {
            // Searches nested controls too. Single throws if the name matches no control or
            // several.
            return (T)form.Controls.Find(name, true).Single();
        }

        public static void Click(FormMain form, string menuItem)
        {
            Ui.Field<ToolStripMenuItem>(form, menuItem).PerformClick();
        }

        public static void Raise(FormMain form, string method, params object[] args)
        {
            // Calls a private handler directly with the given sender and args, without the event
            // that would normally raise it.
            typeof(FormMain).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
        }

        /// <summary>
        /// Starts the main window as Program does, links a phone to the id it shows and waits until it hides.
        /// </summary>
        public static async Task<FormMain> LinkedMain(StandIn server)
        {
            var form = new FormMain();
            form.Show();
            var linkId = Item<TextBox>(form, "txtLinkId");
            // The box shows "-" until an id is in place, so this waits for the id before linking a
            // phone to it.
            await Ui.Until(() => linkId.Text != "-");
            server.LinkPhone(linkId.Text);
            await Ui.Until(() => !form.Visible && AppState.LinkState == LinkState.Linked);
            return form;
        }

        /// <summary>
        /// Ends the barcode loop, which looks at the state between its rounds.
        /// </summary>
        public static async Task StopListening(FormMain form)
        {
            // The state is set every 50 ms for 1.5 s instead of once. Any write made by a round
            // still running in that span is overwritten.
            for (var end = DateTime.Now.AddSeconds(1.5); DateTime.Now < end; await Task.Delay(50))
            {
                AppState.ListenState = ListenBarcodeState.Stoped;
            }
            // form is null for tests that run the loop without a window.
            form?.Dispose();
        }

        public static async Task<TextBox> InputBox()
        {
            var form = new Form() { Text = "input" };
            var box = new TextBox() { Multiline = true, Dock = DockStyle.Fill };
            form.Controls.Add(box);
            form.Show();
            form.Activate();
            box.Focus();
            // Waits until the new window is active before returning, so the box is ready to
            // receive what the program types.
            await Ui.Until(() => Form.ActiveForm == form);
            return box;
        }

        [Fact]
        public void VersionCheckFindsNoNewerVersionOrReportsTheServerDown()
        {
            Assert.False(new UpgradeInstaller().CheckNewestVersion());
            Environment.SetEnvironmentVariable("SCANER_SERVLET_URL", "http://127.0.0.1:1");
            var error = Assert.Throws<ScanerException>(() => new UpgradeInstaller().CheckNewestVersion());
            Assert.StartsWith("获取新版本失败:", error.Message);
        }

        [Fact]
        public void ServletApiErrorPaths()
        {
            var linkId = server.NewLinkId();
            // A fresh id is known to the server but not linked, so the query gives 0, and with
            // nothing queued BarcodeData is null. An unknown id gives -1 from both query forms and
            // a ScanerException from the barcode request. With the server unreachable,
            // RequestIdAsync lets the HttpRequestException through unwrapped.
            Assert.Equal(0, ServletApi.QueryLinked(linkId));
            Assert.Null(ServletApi.RequestBarcodeAsync(linkId).Result.BarcodeData);
            Assert.Equal(-1, ServletApi.QueryLinked("unknown"));
            Assert.Equal(-1, ServletApi.QueryLinkedAsync("unknown", TimeSpan.FromSeconds(30)).Result);
            var unknown = Assert.Throws<ScanerException>(() => ServletApi.RequestBarcodeAsync("unknown").GetAwaiter().GetResult());
            Assert.Equal("关联码不存在:unknown", unknown.Message);
            Environment.SetEnvironmentVariable("SCANER_SERVLET_URL", "http://127.0.0.1:1");
            Assert.Throws<HttpRequestException>(() => ServletApi.RequestIdAsync().GetAwaiter().GetResult());
        }

        [Fact]
        public void LinkingShowsTheCodeHidesWhenLinkedAndRegeneratesTheCode()
        {
            Ui.Run(async () =>
            {
                var form = await LinkedMain(server);
                var oldId = UserSettings.Instance.LinkId;
                Assert.NotNull(Item<PictureBox>(form, "pictureBox1").Image);
                Assert.Equal(oldId, Item<TextBox>(form, "txtLinkId").Text);
                Assert.Equal("关联成功！", Item<Button>(form, "btnBuildId").Text);
                await Ui.Until(() => form.Text == "超级扫描枪-1部手机已连接");

                Click(form, "tsmiQRCode");
                // The QR code item shows the window again, and the build button makes a new id.
                // The server then forgets the old id, so querying it gives -1.
                Item<Button>(form, "btnBuildId").PerformClick();
                await Ui.Until(() => form.Visible && Item<TextBox>(form, "txtLinkId").Text != oldId && AppState.LinkState == LinkState.PendingLink);
                Assert.Equal(-1, ServletApi.QueryLinked(oldId));
                await StopListening(form);
            });
        }

        [Fact]
        public void StoredLinkIdIsReusedAndTheWaitTimesOut()
        {
            Ui.Run(async () =>
            {
                var linkId = server.NewLinkId();
                // With an id already stored, the form waits on that id instead of asking for a new
                // one.
                UserSettings.Instance.LinkId = linkId;
                var form = new FormMain();
                form.Show();
                var button = Item<Button>(form, "btnBuildId");
                await Ui.Until(() => button.Text.StartsWith("等待关联("));
                Assert.Equal(linkId, Item<TextBox>(form, "txtLinkId").Text);
                // Unlinking on the server makes the wait on this id end as a timeout.
                server.Post("desktop/unlink", new { Id = linkId });
                // After a timeout the start waits once more, and that wait times out at once.
                await Ui.Until(() => button.Text == "等待超时，继续等待" && AppState.LinkState == LinkState.Timeout);
                // The countdown ended with the wait, and a click waits again (on an id that the
                // server knows, so that the wait lasts) counting down from the full timeout.
                await Task.Delay(1500);
                Assert.Equal("等待超时，继续等待", button.Text);
                UserSettings.Instance.LinkId = server.NewLinkId();
                button.PerformClick();
                await Ui.Until(() => button.Text.StartsWith("等待关联("));
                Assert.Equal("等待关联(59秒)", button.Text);
                server.Post("desktop/unlink", new { Id = UserSettings.Instance.LinkId });
                await Ui.Until(() => button.Text == "等待超时，继续等待");
                form.Dispose();
            });
        }

        [Fact]
        public void BarcodesAreTypedWithTheAppendKeyConvertedAndTheirQuantityShown()
        {
            Ui.Run(async () =>
            {
                var linkId = server.NewLinkId();
                UserSettings.Instance.LinkId = linkId;
                // The quantity window closes after 1 second, which the test waits for below.
                UserSettings.Instance.CheckQtyShowSeconds = 1;
                // Maps B-2 to IN-2. The mapping is used only once SendUserCode is set, so the
                // first B-2 is typed as it is.
                AppState.BarcodeMapperList = new List<BarcodeMapper>() { new BarcodeMapper() { Barcode = "B-2", UserCode = "IN-2" } };
                var box = await InputBox();
                server.PushBarcode(linkId, "A-1");
                server.PushBarcode(linkId, "B-2", 3);
                // Both barcodes are already queued. The state is set to Idel before the loop
                // starts its rounds.
                AppState.ListenState = ListenBarcodeState.Idel;
                var listen = App.ListenBarcodeAsync(m => { }, r => false);
                await Ui.Until(() => box.Lines.Length == 3);
                // Enter is appended after each barcode, which gives two lines plus an empty last
                // one.
                Assert.Equal(new[] { "A-1", "B-2", "" }, box.Lines);
                // Barcodes that have been sent are removed from the server's cache.
                Assert.Equal(0, server.CachedCount(linkId));
                await Ui.Until(() => Application.OpenForms.OfType<FormQuantity>().Any());
                // Only B-2 had a quantity, 3. Trailing zeros and the point are trimmed so that any
                // decimal form of 3 matches.
                Assert.Equal("3", Item<Label>(Application.OpenForms.OfType<FormQuantity>().Single(), "lblQuantity").Text.TrimEnd('0', '.'));
                await Ui.Until(() => !Application.OpenForms.OfType<FormQuantity>().Any());

                AppState.SendUserCode = true;
                // With no append key, IN-2 follows the earlier text directly.
                UserSettings.Instance.AppendKey = AppendKey.None;
                server.PushBarcode(linkId, "B-2");
                await Ui.Until(() => box.Text.EndsWith("IN-2"));
                await StopListening(null);
                Assert.True(listen.IsCompleted);
                box.FindForm().Dispose();
            });
        }

        [Fact]
        public void ListeningReportsServerErrorsAndGoesOn()
        {
            Ui.Run(async () =>
            {
                var messages = new List<string>();
                UserSettings.Instance.LinkId = "unknown";
                AppState.ListenState = ListenBarcodeState.Idel;
                // The error callback swaps in a valid id, so the next round succeeds and the state
                // returns to Idel. The last message comes from stopping.
                var listen = App.ListenBarcodeAsync(m =>
                {
                    messages.Add(m);
                    UserSettings.Instance.LinkId = server.NewLinkId();
                }, r => false);
                await Ui.Until(() => messages.Count > 0 && AppState.ListenState == ListenBarcodeState.Idel);
                Assert.Equal("关联码不存在:unknown", messages[0]);
                await StopListening(null);
                Assert.True(listen.IsCompleted);
                Assert.Equal("停止条码监听！", messages.Last());
            });
        }

        [Fact]
        public void PauseKeepsBarcodesOnTheServerUntilContinued()
        {
            Ui.Run(async () =>
            {
                var form = await LinkedMain(server);
                Click(form, "tsmiPause");
                // The context menu sets Listen and Pause enabled to match the current state, and
                // the reverse after Listen is clicked.
                Raise(form, "contextMenuStrip_Opened", form, EventArgs.Empty);
                Assert.True(Ui.Field<ToolStripMenuItem>(form, "tsmiListen").Enabled);
                Assert.False(Ui.Field<ToolStripMenuItem>(form, "tsmiPause").Enabled);
                // The delays let the loop reach the pause before the barcode is pushed, and then
                // show that the barcode stays on the server.
                await Task.Delay(1500);
                server.PushBarcode(UserSettings.Instance.LinkId, "P1");
                await Task.Delay(1500);
                Assert.Equal(1, server.CachedCount(UserSettings.Instance.LinkId));

                Click(form, "tsmiListen");
                await Ui.Until(() => server.CachedCount(UserSettings.Instance.LinkId) == 0);
                Raise(form, "contextMenuStrip_Opened", form, EventArgs.Empty);
                Assert.False(Ui.Field<ToolStripMenuItem>(form, "tsmiListen").Enabled);
                Assert.True(Ui.Field<ToolStripMenuItem>(form, "tsmiPause").Enabled);
                await StopListening(form);
            });
        }

        [Fact]
        public void StoppingTheLinkMakesTheServerForgetItAndShowsTheWindow()
        {
            Ui.Run(async () =>
            {
                var form = await LinkedMain(server);
                var linkId = UserSettings.Instance.LinkId;
                Click(form, "tsmiStopRelation");
                await Ui.Until(() => form.Visible);
                // The server forgets the id, the state returns to UnLink and the stored id is
                // cleared.
                Assert.Equal(-1, ServletApi.QueryLinked(linkId));
                Assert.Equal(LinkState.UnLink, AppState.LinkState);
                Assert.Equal("", UserSettings.Instance.LinkId);
                await StopListening(form);
            });
        }

        [Fact]
        public void SettingsFromTheMenuAreKeptAcrossStarts()
        {
            Ui.Run(() =>
            {
                // PlayBeep starts true here and ImmediateSend starts true from the constructor. A
                // click on each item flips it, so both are stored as false.
                UserSettings.Instance.PlayBeep = true;
                using (var form = new FormMain())
                {
                    Raise(form, "InitUserSettings");
                    Click(form, "tsmiImmediately");
                    Click(form, "tsmiSound");
                    Click(form, "tsmiAppendShiftTab");
                    Assert.Equal("追加控制符    Shift+Tab", Ui.Field<ToolStripMenuItem>(form, "tsmiAppend").Text);
                    Assert.False(Ui.Field<ToolStripMenuItem>(form, "tsmiAppendEnter").Checked);
                    // Clicking the checked Shift+Tab item again turns appending off and checks
                    // None. The final Tab click is what gets stored.
                    Click(form, "tsmiAppendShiftTab");
                    Assert.True(Ui.Field<ToolStripMenuItem>(form, "tsmiAppendNone").Checked);
                    Click(form, "tsmiAppendTab");
                }
                // A new UserSettings reads the stored values, which shows that the clicks were
                // saved and not only held in the instance.
                var stored = new UserSettings();
                Assert.False(stored.ImmediateSend);
                Assert.False(stored.PlayBeep);
                Assert.Equal(AppendKey.Tab, stored.AppendKey);
                return Task.CompletedTask;
            });
        }

        [Fact]
        public void TrayClickShowsLinkRunStateAndWaitingCount()
        {
            Ui.Run(async () =>
            {
                var form = await LinkedMain(server);
                Click(form, "tsmiPause");
                // Pausing keeps the two barcodes pushed next waiting on the server.
                await Task.Delay(1500);
                server.PushBarcode(UserSettings.Instance.LinkId, "W1");
                server.PushBarcode(UserSettings.Instance.LinkId, "W2");
                // The balloon is an open form whose text holds the link state, the run state and
                // the waiting count, here 2.
                Raise(form, "notifyIcon_MouseClick", form, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                await Ui.Until(() => Application.OpenForms.Cast<Form>().Any(f => f.Text.Contains("等待发出条码数:2")));
                var balloon = Application.OpenForms.Cast<Form>().First(f => f.Text.Contains("等待发出条码数:2"));
                Assert.Contains("关联状态:已关联", balloon.Text);
                Assert.Contains("运行状态:暂停", balloon.Text);

                // With the server down the balloon still shows the states, and the error.
                Environment.SetEnvironmentVariable("SCANER_SERVLET_URL", "http://127.0.0.1:1");
                Raise(form, "notifyIcon_MouseClick", form, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                // With the server unreachable, the count line is left out while the link state is
                // still shown.
                await Ui.Until(() => Application.OpenForms.Cast<Form>().Any(f => f.Text.Contains("关联状态:已关联") && !f.Text.Contains("等待发出条码数")));
                await StopListening(form);
            });
        }

        [Fact]
        public void QRCodeItemShowsTheWindowWithThePhoneCount()
        {
            Ui.Run(async () =>
            {
                var form = await LinkedMain(server);
                // Linking a second phone to the same id raises the count that the title shows once
                // the window is reopened.
                server.LinkPhone(UserSettings.Instance.LinkId);
                Click(form, "tsmiQRCode");
                Assert.True(form.Visible);
                await Ui.Until(() => form.Text == "超级扫描枪-2部手机已连接");
                await StopListening(form);
            });
        }

        [Fact]
        public void LocatingTheInputFramesTheElementUnderThePointerUntilAClickEndsIt()
        {
            Ui.Run(async () =>
            {
                MyPoint p;
                WindowsApi.GetCursorPos(out p);
                // The mouse hook delegate is read from App's private static field and called
                // directly, so no real click is needed.
                var hook = (WindowsApi.HookProc)typeof(App).GetField("_hookProc", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                Action<int> click = message =>
                {
                    // Builds an unmanaged MouseHookStruct at the pointer position, passes it to
                    // the hook with the message, then frees it.
                    var data = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MouseHookStruct)));
                    Marshal.StructureToPtr(new MouseHookStruct() { point = p }, data, false);
                    hook(0, new IntPtr(message), data);
                    Marshal.FreeHGlobal(data);
                };
                var other = new TextBox() { Dock = DockStyle.Top };
                var box = new TextBox() { Multiline = true, Dock = DockStyle.Fill };
                // The target form is centred on the pointer, so the box filling it is the element
                // under the pointer, while other holds the focus at first.
                using (var target = new Form() { StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(p.X - 100, p.Y - 100, 200, 200) })
                using (var form = new FormMain())
                {
                    target.Controls.Add(box);
                    target.Controls.Add(other);
                    target.Show();
                    var highlight = Ui.Field<HighlightRectangle>(form, "_highlight");
                    // The left and right button-down messages are each tried once.
                    foreach (var message in new[] { 0x0201, 0x0204 })
                    {
                        target.Activate();
                        other.Focus();
                        Click(form, "tsmiPosition");
                        Assert.True(AppState.CaptureFocus);
                        // The frame must cover the box's client area in screen coordinates.
                        await Ui.Until(() => highlight.Visible && highlight.Location == box.RectangleToScreen(box.ClientRectangle));
                        // Further ticks must keep the element, not take the frame drawn over it.
                        await Task.Delay(300);
                        click(message);
                        Assert.False(AppState.CaptureFocus);
                        // Either button ends capture and removes the hook.
                        Assert.Equal(IntPtr.Zero, AppState.HookHandle);
                        // A left click chooses the element under the pointer; a right click chooses nothing.
                        Assert.Equal(message == 0x0201, box.Focused);
                        await Ui.Until(() => !highlight.Visible);
                        Click(form, "tsmiPosition");
                    }
                }
            });
        }
    }

    /// <summary>
    /// Runs last (see ExitLastOrderer): the program's exit ends the message loops of the process.
    /// </summary>
    public class ExitTests
    {
        private readonly StandIn server = StandIn.Shared;

        [Fact]
        public void ExitEndsTheProgram()
        {
            Ui.Run(() =>
            {
                // The main window's own message loop, as in Program.Main; exit ends it.
                var form = new FormMain();
                // A Windows Forms timer ticks on this UI thread, inside the form's own loop
                // started below.
                var timer = new Timer() { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    var linkId = ProgramTests.Item<TextBox>(form, "txtLinkId").Text;
                    // Links a phone once an id is shown, then clicks Exit once linking has hidden
                    // the window.
                    if (linkId != "-" && AppState.LinkState == LinkState.PendingLink)
                    {
                        server.LinkPhone(linkId);
                    }
                    else if (AppState.LinkState == LinkState.Linked && !form.Visible)
                    {
                        timer.Stop();
                        ProgramTests.Click(form, "tsmiExit");
                    }
                };
                timer.Start();
                // Blocks in a nested message loop until the exit ends it.
                Application.Run(form);
                Assert.True(form.IsDisposed);
                // Leaves the barcode loop stopped after the exit.
                AppState.ListenState = ListenBarcodeState.Stoped;
                return Task.CompletedTask;
            });
        }
    }

    public class ExitLastOrderer : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
        {
            // false sorts before true, so the ExitTests collection runs last. OrderBy is stable,
            // so the other collections keep their order.
            return collections.OrderBy(c => c.DisplayName.Contains(nameof(ExitTests)));
        }
    }
}
