/*
 * Declares the Win32 entry points and constants the snowball windows use to find a monitor, its
 * work area and DPI, read the cursor and left button, and change a window's extended style and
 * z-order. The structs copy the native layouts field for field, so the calls depend on their field
 * order. The coordinates these calls return are physical screen pixels with y growing downward,
 * unlike Frame.
 */
using System.Runtime.InteropServices;

namespace MeldaFen;

/// <summary>The Win32 calls the snowball windows stand on: monitors, the cursor, window styles and the z-order.</summary>
internal static class SnowballNative
{
    public struct NativePoint
    {
        public int X;
        public int Y;
    }

    public struct NativeRect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }

    public struct MonitorInfo
    {
        /// <summary>
        /// Set this to Marshal.SizeOf&lt;MonitorInfo&gt;() before calling GetMonitorInfoW, or the
        /// call fails and returns false.
        /// </summary>
        public int Size;
        public NativeRect Monitor;
        /// <summary>
        /// The work area is the monitor rectangle minus the space taken by taskbars and docked
        /// bars.
        /// </summary>
        public NativeRect Work;
        public uint Flags;
    }

    [DllImport("user32", EntryPoint = "MonitorFromPoint")]
    public static extern nint MonitorFromPoint(NativePoint point, uint flags);

    [DllImport("user32", EntryPoint = "GetMonitorInfoW", CharSet = CharSet.Unicode)]
    public static extern bool GetMonitorInfoW(nint monitor, ref MonitorInfo info);

    /// <summary>
    /// Returns an HRESULT, which is zero on success. With MonitorDpiEffective, 96 is 100% scale, so
    /// 144 gives a factor of 1.5.
    /// </summary>
    [DllImport("shcore", EntryPoint = "GetDpiForMonitor")]
    public static extern int GetDpiForMonitor(nint monitor, int type, out uint x, out uint y);

    [DllImport("user32", EntryPoint = "GetCursorPos")]
    public static extern bool GetCursorPos(out NativePoint point);

    /// <summary>
    /// The result is negative, with its high bit set, while the key is held down.
    /// </summary>
    [DllImport("user32", EntryPoint = "GetAsyncKeyState")]
    public static extern short GetAsyncKeyState(int key);

    [DllImport("user32", EntryPoint = "GetWindowLongPtrW")]
    public static extern nint GetWindowLongPtrW(nint hwnd, int index);

    [DllImport("user32", EntryPoint = "SetWindowLongPtrW")]
    public static extern nint SetWindowLongPtrW(nint hwnd, int index, nint value);

    [DllImport("user32", EntryPoint = "SetWindowPos")]
    public static extern bool SetWindowPos(nint hwnd, nint insertAfter, int x, int y, int width, int height, uint flags);

    public const uint MonitorDefaultToPrimary = 1;
    public const uint MonitorDefaultToNearest = 2;
    public const int MonitorDpiEffective = 0;
    public const int VkLeftButton = 0x01;
    public const int GwlExStyle = -20;
    public const int WsExTransparent = 0x00000020;
    public const int WsExToolWindow = 0x00000080;
    public const int WsExNoActivate = 0x08000000;
    public const uint SwpNoSize = 0x0001;
    public const uint SwpNoMove = 0x0002;
    public const uint SwpNoZOrder = 0x0004;
    public const uint SwpNoActivate = 0x0010;
    public const uint SWP_NOSIZE = SwpNoSize;
    public const uint SWP_NOZORDER = SwpNoZOrder;
    public const uint SWP_NOACTIVATE = SwpNoActivate;
    public const nint TopMost = DeskNative.HWND_TOPMOST;

    /// <summary>The taskbar lowest in the z-order, primary or secondary, or zero when there is none.</summary>
    public static nint LowestTaskbar() => SnowNative.Taskbars().LastOrDefault();
}
