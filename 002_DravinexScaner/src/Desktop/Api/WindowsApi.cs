/*
 * Declares user32, gdi32 and kernel32 functions for P/Invoke, together with the structs and flag
 * enums they exchange. The structs use sequential layout, so their fields line up with the Win32
 * POINT, CURSORINFO and MOUSEHOOKSTRUCT in declared order.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Dravinex.Scaner.Desktop.Api
{
    /// <summary>
    /// Win32 函数声明(user32、gdi32、kernel32)。
    /// </summary>
    public static class WindowsApi
    {
        /// <summary>
        /// 钩子回调。
        /// </summary>
        public delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern bool SetProcessDPIAware();

        [DllImport("user32.dll")]
        public static extern bool MessageBeep(uint uType);

        [DllImport("user32.dll")]
        public static extern bool GetCursorPos(out MyPoint lpPoint);

        /// <summary>
        /// pci.cbSize must hold Marshal.SizeOf of CursorInfo before the call, or Windows rejects
        /// the call.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool GetCursorInfo(ref CursorInfo pci);

        /// <summary>
        /// Windows takes ownership of hcur and destroys it, so the handle must not be used again
        /// afterwards.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SetSystemCursor(IntPtr hcur, uint id);

        [DllImport("user32.dll", EntryPoint = "SystemParametersInfoW")]
        public static extern bool SystemParametersInfo(uint uiAction, uint uiParam, IntPtr pvParam, uint fWinIni);

        /// <summary>
        /// Passing lpCursorName as an int sends a predefined cursor ID, which is used with a zero
        /// hInstance.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "LoadCursorW")]
        public static extern IntPtr LoadCursor(IntPtr hInstance, int lpCursorName);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr SetFocus(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr WindowFromPoint(MyPoint point);

        [DllImport("user32.dll", EntryPoint = "SetWindowsHookExW")]
        public static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);

        [DllImport("user32.dll")]
        public static extern bool UnhookWindowsHookEx(IntPtr hhk);

        /// <summary>
        /// A hook procedure returns this call's result so that later hooks in the chain still run.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, KeyModifiers fsModifiers, Keys vk);

        [DllImport("user32.dll")]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        [DllImport("user32.dll")]
        public static extern IntPtr GetDesktopWindow();

        /// <summary>
        /// Each DC from GetWindowDC must be released with ReleaseDC on the same window handle.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        /// <summary>
        /// A pen from CreatePen is freed with DeleteObject once SelectObject has put the previous
        /// object back in the DC.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern IntPtr CreatePen(int fnPenStyle, int nWidth, int crColor);

        [DllImport("gdi32.dll")]
        public static extern int SetROP2(IntPtr hdc, int fnDrawMode);

        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        [DllImport("gdi32.dll")]
        public static extern bool Rectangle(IntPtr hdc, int nLeftRect, int nTopRect, int nRightRect, int nBottomRect);

        /// <summary>
        /// A null name returns the handle of the executable's own module.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "GetModuleHandleW")]
        public static extern IntPtr GetModuleHandle(string lpModuleName);
    }

    /// <summary>
    /// 屏幕坐标点(POINT)。
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MyPoint
    {
        public int X;
        public int Y;

        public MyPoint(int x, int y)
        {
            X = x;
            Y = y;
        }

        public static MyPoint Empty()
        {
            return new MyPoint(0, 0);
        }

        public override bool Equals(object obj)
        {
            // Compares points by their coordinates. MyPoint declares no == operator, so
            // comparisons go through Equals.
            return obj is MyPoint && ((MyPoint)obj).X == X && ((MyPoint)obj).Y == Y;
        }

        public override int GetHashCode()
        {
            // Swapped coordinates hash differently: (1, 2) gives 397 ^ 2 = 399, and (2, 1) gives
            // 794 ^ 1 = 795.
            return (X * 397) ^ Y;
        }
    }

    /// <summary>
    /// 光标信息(CURSORINFO)。
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CursorInfo
    {
        public int cbSize;
        public int flags;
        public IntPtr hWndCursor;
        public MyPoint ptScreenPos;
    }

    /// <summary>
    /// 鼠标钩子数据(MOUSEHOOKSTRUCT)。
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MouseHookStruct
    {
        public MyPoint point;
        public IntPtr hwnd;
        public int wHitTestCode;
        public IntPtr dwExtraInfo;
    }

    /// <summary>
    /// 热键的组合键(RegisterHotKey)。
    /// </summary>
    [Flags]
    public enum KeyModifiers
    {
        /// <summary>
        /// The flags combine by OR, e.g. Alt | Control = 3.
        /// </summary>
        None = 0,
        Alt = 1,
        Control = 2,
        Shift = 4,
        Windows = 8
    }

    /// <summary>
    /// 版本片段。
    /// </summary>
    [Flags]
    public enum VersionFragment
    {
        Major = 1,
        Minor = 2,
        Build = 4,
        Revision = 8
    }
}
