/*
 * Bridges a barcode feed from ServletApi to whatever desktop control has keyboard focus.
 * ListenBarcodeAsync polls once a second. Each barcode is either stored in AppState.CheckList or
 * typed as keystrokes by SendBarcode, after HasInputFocus and SetInputFocus have found and
 * re-focused the target element. AppState is the shared state: HasInputFocus writes
 * CurrentAutomationElement and the other methods read it, while ListenState keeps the polling loop
 * alive. StartLocateFocus installs a mouse hook whose callback ends in StopLocateFocus, so the two
 * run as a pair. The class also builds QR bitmaps, outlines elements on the desktop, and runs
 * first-start and startup data steps.
 */
namespace Dravinex.Scaner
{
    using Api;
    using Desktop.Api;
    using Extensions;
    using Forms;
    using Models;
    using Newtonsoft.Json;
    using QRCoder;
    using Dravinex.Scaner.Forms;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Linq;
    using System.Net.Http;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Forms;
    using Point = System.Windows.Point;

    public class App
    {
        /// <summary>
        /// Maps a scanned barcode to its user code. Entries are added only by ConvertToUserCode and
        /// nothing here removes them, so they last for the life of the process.
        /// </summary>
        private static Dictionary<string, string> cachedUserCode = new Dictionary<string, string>();

        /// <summary>
        /// Kept in a static field so the delegate handed to SetWindowsHookEx stays referenced and
        /// is not garbage-collected while the native hook can still call it.
        /// </summary>
        private static WindowsApi.HookProc _hookProc = new WindowsApi.HookProc(MouseHookProc);

        /// <summary>
        /// Sleeps on a thread-pool thread, so the awaiting caller (the listen loop) does not block
        /// its own thread during the pause.
        /// </summary>
        private static async Task WaitingSlim(int milliseconds)
        {
            await Task.Run(() => Thread.Sleep(milliseconds));
        }

        /// <summary>
        /// Returns the mapped user code, or the barcode itself when there is no list, no matching
        /// entry, or an empty UserCode.
        /// </summary>
        public static string ConvertToUserCode(string barcode)
        {
            var value = barcode;
            // Before the mapper list is loaded, barcodes pass through unchanged and nothing is
            // cached.
            if (AppState.BarcodeMapperList == null)
                return value;

            if (cachedUserCode.ContainsKey(barcode))
            {
                value = cachedUserCode[barcode];
            }
            else
            {
                // Only hits are cached, so an unmapped barcode is searched for in the list again
                // on every call.
                var mapper = AppState.BarcodeMapperList.FirstOrDefault(m => m.Barcode == barcode);
                if (mapper != null)
                {
                    // A mapping with an empty UserCode is neither cached nor used, so the raw
                    // barcode is returned.
                    if (!string.IsNullOrEmpty(mapper.UserCode))
                    {
                        cachedUserCode.Add(barcode, mapper.UserCode);
                        value = mapper.UserCode;
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// Types one barcode into the focused application, then the append key, then an optional
        /// beep and quantity prompt. In check mode it only collects the barcode and types nothing.
        /// </summary>
        private static void SendBarcode(BarcodeObject data)
        {
            if (AppState.CheckMode)
            {
                AppState.CheckList.Add(data);
                return;
            }

            var isExcel = false;
            var isWord = false;
            try
            {
                // If the target element is gone or unreadable, the catch leaves both flags false
                // and the barcode is sent as plain text.
                var processId = AppState.CurrentAutomationElement.Current.ProcessId;
                isExcel = AppUtilities.IsEXCEL(processId);
                isWord = AppUtilities.IsWINWORD(processId);
            }
            catch { }

            var barcode = data.Barcode;
            if (AppState.SendUserCode)
            {
                // The converted code is written back onto data, so a later send of the same object
                // skips the lookup.
                if (string.IsNullOrEmpty(data.InnerCode))
                {
                    data.InnerCode = ConvertToUserCode(data.Barcode);
                }
                barcode = data.InnerCode;
            }
            // Word gets the raw text. For Excel, a purely numeric value gets a leading apostrophe
            // so the cell keeps it as text, e.g. "0012345" is typed as "'0012345" and the leading
            // zeros survive.
            var barcodeIsNumber = long.TryParse(barcode, out var n);
            if (isWord)
            {
                barcode.SendWait();
            }
            else
            {
                (isExcel & barcodeIsNumber ? "'" + barcode : barcode).SendWait();
            }

            // Lets pending messages run so the typed barcode is processed before the append key
            // follows it.
            System.Windows.Forms.Application.DoEvents();

            UserSettings.Instance.AppendKey.SendWait();

            if (UserSettings.Instance.PlayBeep)
            {
                WindowsApi.MessageBeep(0);
            }

            // A non-zero quantity opens the quantity form after the barcode has been sent.
            if (data.Quantity != 0)
            {
                System.Windows.Forms.Application.DoEvents();
                FormQuantity.ShowQuantity(data.Quantity);
            }
        }

        /// <summary>
        /// generate QR code
        /// </summary>
        /// <param name="data">data to encode</param>
        /// <returns>Bitmap instance.</returns>
        public static Bitmap BuildQRCode(string data)
        {
            using (QRCodeGenerator generator = new QRCodeGenerator())
            {
                using (QRCodeData rawData = generator.CreateQrCode(data, QRCodeGenerator.ECCLevel.Q))
                {
                    using (QRCode code = new QRCode(rawData))
                    {
                        // 20 is the pixel size of each QR module, and error correction level Q is
                        // used. The caller owns the returned Bitmap and must dispose it.
                        return code.GetGraphic(20);
                    }
                }
            }
        }

        /// <summary>
        /// Loops while ListenState is Idel at the check. The only branch here that stops it is the
        /// general catch, which sets Error. notifyLostInput receives user-facing messages, and
        /// manualSend decides whether a barcode held for manual sending has been consumed.
        /// </summary>
        public static async Task ListenBarcodeAsync(Action<string> notifyLostInput, Func<RequestBarcodeResult, bool> manualSend)
        {
            // When false, the previous result is kept and no new request is made, so the same
            // barcode is offered again on the next pass.
            var manualSended = true;
            var result = default(RequestBarcodeResult);
            while (AppState.ListenState == ListenBarcodeState.Idel)
            {
                try
                {
                    AppState.ListenState = ListenBarcodeState.Connecting;
                    if (manualSended)
                    {
                        result = await ServletApi.RequestBarcodeAsync(UserSettings.Instance.LinkId);
                    }
                    if (result != null && result.BarcodeData != null && !string.IsNullOrEmpty(result.BarcodeData.Barcode))
                    {
                        var barcode = result.BarcodeData.Barcode;
                        if (AppState.CheckMode)
                        {
                            AppState.CheckList.Add(result.BarcodeData);
                        }
                        else
                        {
                            if (UserSettings.Instance.ImmediateSend)
                            {
                                // HasInputFocus must run before SetInputFocus because it refreshes
                                // AppState.CurrentAutomationElement, which SetInputFocus then
                                // re-focuses.
                                var hasFocus = HasInputFocus();
                                SetInputFocus();
                                var retry = 0;
                                while (!hasFocus)
                                {
                                    // The warning fires on retries 0, 10, 20 and so on:
                                    // immediately, then about every ten seconds while the
                                    // one-second wait repeats. The loop has no retry limit.
                                    if (retry % 10 == 0)
                                    {
                                        notifyLostInput("当前输入焦点没有出现，条码无法发送！");
                                    }
                                    AppState.ListenState = ListenBarcodeState.LostInputFocus;
                                    await WaitingSlim(1000);
                                    hasFocus = HasInputFocus();
                                    SetInputFocus();
                                    retry++;
                                }

                                AppState.ListenState = ListenBarcodeState.Connecting;
                                SendBarcode(result.BarcodeData);
                            }
                            else
                            {
                                // A pending caret activation sends the barcode straight away and
                                // clears the flag, so it is consumed once.
                                if (AppState.UserActiveCaret)
                                {
                                    SendBarcode(result.BarcodeData);
                                    AppState.UserActiveCaret = false;
                                    manualSended = true;
                                }
                                else
                                {
                                    manualSended = manualSend(result);
                                }

                                // Example: manualSend returns false, so result is kept. The next
                                // pass skips the request, and the same barcode reaches manualSend
                                // again, or SendBarcode if UserActiveCaret is set meanwhile.
                                result = manualSended ? default(RequestBarcodeResult) : result;
                                AppState.ListenState = ListenBarcodeState.Idel;
                            }
                        }
                    }
                    AppState.ListenState = ListenBarcodeState.Idel;
                    await WaitingSlim(1000);
                }
                catch (ElementNotAvailableException)
                {
                    // A vanished target element is replaced by the currently focused one, and
                    // listening continues.
                    AppState.CurrentAutomationElement = AutomationElement.FocusedElement;
                    AppState.ListenState = ListenBarcodeState.Idel;
                }
                catch (ScanerException err)
                {
                    notifyLostInput(err.Message);
                    AppState.ListenState = ListenBarcodeState.Idel;
                }
                catch (HttpRequestException err)
                {
                    notifyLostInput(err.Message);
                    AppState.ListenState = ListenBarcodeState.Idel;
                }
                catch (Exception err)
                {
                    notifyLostInput(err.Message);
                    // Any other exception leaves ListenState at Error, which ends the loop and
                    // leads to the stop message.
                    AppState.ListenState = ListenBarcodeState.Error;
                }
            }
            notifyLostInput("停止条码监听！");
        }

        /// <summary>
        /// Chooses the target element and reports whether it can take typed input. The result is
        /// stored in AppState.CurrentAutomationElement for SetInputFocus and SendBarcode.
        /// </summary>
        public static bool HasInputFocus()
        {
            var currentElement = default(AutomationElement);

            try
            {
                // A location picked with the mouse hook takes priority. Otherwise the element
                // under the cursor is used when the current target is the desktop root, and the
                // focused element is used in all other cases.
                if (AppState.LocationAutomationElement != null)
                {
                    currentElement = AppState.LocationAutomationElement;
                }
                else
                {
                    if (AppState.CurrentAutomationElement.Equals(AutomationElement.RootElement))
                    {
                        var point = new MyPoint();
                        WindowsApi.GetCursorPos(out point);
                        currentElement = AutomationElement.FromPoint(new Point(point.X, point.Y));
                    }
                    else
                    {
                        currentElement = AutomationElement.FocusedElement;                        
                    }
                }
            }
            catch (ElementNotAvailableException)
            {
                currentElement = AutomationElement.FocusedElement;
            }

            AppState.CurrentAutomationElement = currentElement;

            var processId = currentElement.Current.ProcessId;

            //microsoft word is check as special.
            if (AppUtilities.IsWINWORD(processId))
            {
                return true;
            }

            if (AppUtilities.IsBrowser(processId))
            {
                return true;
            }

            // A keyboard-focusable element is accepted; a non-focusable one is accepted only if it
            // currently has keyboard focus.
            return !currentElement.Current.IsKeyboardFocusable ? currentElement.Current.HasKeyboardFocus : true;
        }

        public static bool SetInputFocus()
        {
            // Reading Current serves as a liveness probe; if the element is gone there is nothing
            // to focus.
            try
            {
                var value = AppState.CurrentAutomationElement.Current;
            }
            catch (ElementNotAvailableException)
            {
                return false;
            }

            var element = AppState.CurrentAutomationElement;
            try
            {
                var processId = element.Current.ProcessId;
                var done = false;
                // Word, browsers and other processes bring the element's window to the foreground
                // before focusing, and SetFocus runs only if that succeeds. Excel gets SetFocus
                // without the foreground call.
                if (AppUtilities.IsWINWORD(processId))
                {
                    try
                    {
                        if (WindowsApi.SetForegroundWindow(new IntPtr(element.Current.NativeWindowHandle)))
                        {
                            element.SetFocus();
                        }
                    }
                    catch { }
                    done = true;
                }
                else if (AppUtilities.IsBrowser(processId))
                {
                    try
                    {
                        if (WindowsApi.SetForegroundWindow(new IntPtr(element.Current.NativeWindowHandle)))
                        {
                            element.SetFocus();
                        }
                    }
                    catch { }
                    done = true;
                }
                else if (AppUtilities.IsEXCEL(processId))
                {
                    try
                    {
                        element.SetFocus();
                    }
                    catch { }
                    done = true;
                }
                else
                {
                    try
                    {
                        if (WindowsApi.SetForegroundWindow(new IntPtr(element.Current.NativeWindowHandle)))
                        {
                            element.SetFocus();
                        }
                    }
                    catch { }
                    done = true;
                }

                // Gives the target time to take focus before keys are sent. Each branch sets done,
                // so this path returns true.
                Thread.Sleep(100);
                return done;
            }
            catch
            {
                // Reached only when reading the element failed outside the inner try blocks; the
                // result falls back to the element's focus properties.
                Console.WriteLine($"After:{element.Current.IsKeyboardFocusable || element.Current.HasKeyboardFocus}");
                return element.Current.IsKeyboardFocusable || element.Current.HasKeyboardFocus;
            }
        }

        /// <summary>
        /// Starts a mouse-pick mode by swapping the system cursor and installing a hook through
        /// _hookProc. The handle is stored in AppState.HookHandle so that StopLocateFocus can
        /// remove it.
        /// </summary>
        public static void StartLocateFocus()
        {
            using (var process = Process.GetCurrentProcess())
            {
                using (var module = process.MainModule)
                {
                    var info = new CursorInfo();
                    WindowsApi.GetCursorInfo(ref info);
                    WindowsApi.SetSystemCursor(WindowsApi.LoadCursor(IntPtr.Zero, 32515), 32512);
                    // CaptureFocus must be set before the hook is installed, or MouseHookProc
                    // passes every event through.
                    AppState.CaptureFocus = true;
                    var hModule = WindowsApi.GetModuleHandle(module.ModuleName);
                    AppState.HookHandle = WindowsApi.SetWindowsHookEx(14, _hookProc, hModule, 0);
                }
            }
        }

        /// <summary>
        /// A non-empty point re-focuses the located element, unless that element is the desktop
        /// root. An empty point only cancels. Both paths restore the cursors, unhook and clear the
        /// capture state.
        /// </summary>
        public static void StopLocateFocus(MyPoint point)
        {
            if (!MyPoint.Empty().Equals(point))
            {
                if (AppState.LocationAutomationElement != null)
                {
                    if (!AppState.LocationAutomationElement.Equals(AutomationElement.RootElement))
                    {
                        try
                        {
                            AppState.LocationAutomationElement.SetFocus();
                        }
                        catch { }
                    }
                }
                var wnd = WindowsApi.WindowFromPoint(point);
                var info = new CursorInfo();
                WindowsApi.GetCursorInfo(ref info);
                WindowsApi.SystemParametersInfo(0x0057, 0, IntPtr.Zero, 0);//SPI_SETCURSORS，恢复系统光标
                WindowsApi.UnhookWindowsHookEx(AppState.HookHandle);
                AppState.CaptureFocus = false;
                AppState.HookHandle = IntPtr.Zero;
            }
            else
            {
                var wnd = WindowsApi.WindowFromPoint(point);
                var info = new CursorInfo();
                WindowsApi.GetCursorInfo(ref info);
                WindowsApi.SystemParametersInfo(0x0057, 0, IntPtr.Zero, 0);//SPI_SETCURSORS，恢复系统光标
                WindowsApi.UnhookWindowsHookEx(AppState.HookHandle);
                AppState.CaptureFocus = false;
                AppState.HookHandle = IntPtr.Zero;
            }
        }        

        private static IntPtr MouseHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            // Negative codes and events outside pick mode are forwarded untouched, as the hook
            // chain requires.
            if (nCode < 0 || !AppState.CaptureFocus)
                return WindowsApi.CallNextHookEx(IntPtr.Zero, nCode, wParam, lParam);

            // One mouse message ends pick mode at the hooked point; the other passes an empty
            // point, which cancels without re-focusing.
            if (wParam.ToInt32() == 0x0201)
            {
                var mouseHookStruct = (MouseHookStruct)Marshal.PtrToStructure(lParam, typeof(MouseHookStruct));
                StopLocateFocus(mouseHookStruct.point);
            }
            else if (wParam.ToInt32() == 0x0204)
            {
                StopLocateFocus(MyPoint.Empty());
            }

            // Every event, including the one that ended pick mode, is still passed on to the next
            // hook.
            return WindowsApi.CallNextHookEx(IntPtr.Zero, nCode, wParam, lParam);
        }

        /// <summary>
        /// Draws on the whole-desktop device context: first the current element's bounding box
        /// (skipped for the desktop root), then the given rectangle, each with its own 3-pixel red
        /// pen.
        /// </summary>
        public static void DrawRect(System.Windows.Rect rect)
        {
            var hwndDseltop = WindowsApi.GetDesktopWindow();
            var hdc = WindowsApi.GetWindowDC(hwndDseltop);
            try
            {
                if (!AppState.CurrentAutomationElement.Equals(AutomationElement.RootElement))
                {
                    var currentRect = AppState.CurrentAutomationElement.Current.BoundingRectangle;
                    var pen = WindowsApi.CreatePen(0, 3, System.Drawing.ColorTranslator.ToWin32(Color.Red));
                    WindowsApi.SetROP2(hdc, 10);
                    var oldPen = WindowsApi.SelectObject(hdc, pen);
                    WindowsApi.Rectangle(hdc, (int)currentRect.Left, (int)currentRect.Top, (int)currentRect.Right, (int)currentRect.Bottom);
                    // The old pen is restored before the new one is deleted, so no selected object
                    // is deleted; the finally block releases the DC even if reading the element
                    // fails.
                    WindowsApi.SelectObject(hdc, oldPen);
                    WindowsApi.DeleteObject(pen);
                }

                var rectPen = WindowsApi.CreatePen(0, 3, System.Drawing.ColorTranslator.ToWin32(Color.Red));
                WindowsApi.SetROP2(hdc, 10);
                var rectOldPen = WindowsApi.SelectObject(hdc, rectPen);
                WindowsApi.Rectangle(hdc, (int)rect.Left, (int)rect.Top, (int)rect.Right, (int)rect.Bottom);
                WindowsApi.SelectObject(hdc, rectOldPen);
                WindowsApi.DeleteObject(rectPen);
            }
            finally
            {
                WindowsApi.ReleaseDC(hwndDseltop, hdc);
            }
        }

        public static void DrawDesktopText(string text)
        {
            var hwndDseltop = WindowsApi.GetDesktopWindow();
            var hdc = WindowsApi.GetWindowDC(hwndDseltop);
            var screenRect = AutomationElement.RootElement.Current.BoundingRectangle;
            WindowsApi.ReleaseDC(hwndDseltop, hdc);
        }

        /// <summary>
        /// Runs only while the FirstStartup setting is true.
        /// </summary>
        public static void FirstStartup()
        {
            if (!UserSettings.Instance.FirstStartup)
                return;

            try
            {
                ServletApi.IncrementUserAsync();
            }
            catch
            { }

            try
            {
                // The flag is cleared only after Notepad has started and been focused, so a
                // failure here repeats the step at the next start.
                var process = Process.Start("notepad.exe");
                process.WaitForInputIdle();
                var hwnd = process.MainWindowHandle;
                WindowsApi.SetForegroundWindow(hwnd);
                WindowsApi.SetFocus(hwnd);
                UserSettings.Instance.FirstStartup = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs on a background task. Only in check mode with a non-empty LinkId does it restore
        /// saved check data for that link and then start the logger.
        /// </summary>
        public static Task LoadInitDataAsync()
        {
            return Task.Factory.StartNew(() =>
            {
                if (UserSettings.Instance.CheckMode)
                {
                    try
                    {
                        var linkId = UserSettings.Instance.LinkId;
                        if (string.IsNullOrEmpty(linkId))
                            return;

                        AppUtilities.ImportLocalCheckDataByLinkId(linkId);
                        //盘点模式下保存盘点数据到本地
                        CheckDataLogger.StartLogger(linkId);
                    }
                    catch
                    {
                        // Any failure in the import or the logger reaches the caller as a
                        // ScanerException through the returned Task.
                        throw new ScanerException("恢复盘点数据失败");
                    }
                }
            });
        }
    }
}
