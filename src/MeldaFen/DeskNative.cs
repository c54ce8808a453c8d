/*
 * Reads the connected monitors and the desktop's top-level windows through Win32 calls, and
 * converts positions between physical pixels and a point space in which y grows upward.
 * DeskScreens keeps a cached list built from DeskNative.Monitors. Its lookups pick the screen that
 * contains a position, or the nearest one, so the conversions have a screen to work from whenever
 * any monitor is known. DeskNative also answers window questions: which root window is under a
 * point, which window hosts the desktop icon view, whether a taskbar sits above a window in the
 * topmost band, and which monitors the foreground window covers or which ordinary windows are
 * open.
 */
using System.Runtime.InteropServices;
using System.Windows;

namespace MeldaFen;

internal static class DeskScreens
{
    /// <summary>
    /// Empty until the first Refresh that finds monitors; All treats an empty list as the signal to
    /// build it.
    /// </summary>
    private static List<DeskScreen> _all = [];

    public static IReadOnlyList<DeskScreen> All
    {
        get
        {
            // Refreshes lazily. If no monitor is found the list stays empty and the next read
            // tries again.
            if (_all.Count == 0) Refresh();
            return _all;
        }
    }

    public static void Refresh()
    {
        var monitors = DeskNative.Monitors();
        // When no monitors are reported, the previous list is kept rather than cleared.
        if (monitors.Count == 0) return;

        var primary = monitors.FirstOrDefault(monitor => monitor.Primary);
        // FirstOrDefault yields a zero-sized tuple when no monitor carries the primary flag, so
        // the first monitor stands in as the reference.
        if (primary.Pixels.Width == 0) primary = monitors[0];
        // Point y is measured upward from the bottom of the primary monitor. Example: a primary of
        // 1920×1080 pixels at scale 1.5 is 720 points tall. A monitor whose bottom is at pixel
        // 1080 with scale 1.5 gets y = 720 − 720 = 0, and one stacked above with its bottom at
        // pixel 0 gets y = 720.
        var heightInPoints = primary.Pixels.Height / primary.Scale;

        _all = monitors.Select((monitor) => new DeskScreen(monitor.Pixels, monitor.Work, monitor.Scale, new Frame(
            monitor.Pixels.Left / monitor.Scale,
            heightInPoints - monitor.Pixels.Bottom / monitor.Scale,
            monitor.Pixels.Width / monitor.Scale,
            monitor.Pixels.Height / monitor.Scale)))
            .ToList();
    }

    public static DeskScreen AtPixel(double x, double y)
    {
        var displays = All;
        // Containment is half-open, so a position on the shared edge of two side-by-side screens
        // belongs to the right or lower one.
        foreach (var display in displays)
            if (x >= display.Pixels.Left && x < display.Pixels.Right && y >= display.Pixels.Top && y < display.Pixels.Bottom)
                return display;
        // Outside every screen, the screen with the smallest squared distance to its rectangle
        // wins. With no screens at all, the default DeskScreen comes back.
        return displays
            .OrderBy((screen) =>
            {
                // Both terms are negative inside the span, so the distance there is zero. For
                // example, Left 0, Right 1920 and x 2000 give dx = 80.
                var dx = Math.Max(Math.Max(screen.Pixels.Left - x, 0), x - screen.Pixels.Right);
                var dy = Math.Max(Math.Max(screen.Pixels.Top - y, 0), y - screen.Pixels.Bottom);
                return dx * dx + dy * dy;
            })
            .FirstOrDefault();
    }

    public static DeskScreen AtPoint(Point point)
    {
        var displays = All;
        // Same lookup as AtPixel, but tested against each screen's point frame.
        foreach (var display in displays)
            if (display.Points.Contains(point.X, point.Y))
                return display;
        return displays
            .OrderBy((screen) =>
            {
                var dx = Math.Max(Math.Max(screen.Points.MinX - point.X, 0), point.X - screen.Points.MaxX);
                var dy = Math.Max(Math.Max(screen.Points.MinY - point.Y, 0), point.Y - screen.Points.MaxY);
                return dx * dx + dy * dy;
            })
            .FirstOrDefault();
    }

    public static Point ToPoints(Point pixel)
    {
        var display = AtPixel(pixel.X, pixel.Y);
        // A screen without a positive scale, such as a default one, leaves the position unchanged
        // instead of dividing by that scale.
        if (display.Scale <= 0) return pixel;
        // Offsets from the screen's left and bottom edges are divided by its scale, and y is
        // flipped. Example: with Left 0, Bottom 1080, scale 1.5 and a point frame at (0, 0), pixel
        // (300, 780) becomes (200, 200).
        return new Point(display.Points.MinX + (pixel.X - display.Pixels.Left) / display.Scale, display.Points.MinY + (display.Pixels.Bottom - pixel.Y) / display.Scale);
    }

    public static Point ToPixels(Point point)
    {
        var display = AtPoint(point);
        if (display.Scale <= 0) return point;
        // Exact inverse of ToPoints: point (200, 200) on that screen gives back pixel (300, 780).
        return new Point(display.Pixels.Left + (point.X - display.Points.MinX) * display.Scale, display.Pixels.Bottom - (point.Y - display.Points.MinY) * display.Scale);
    }
}

internal static class DeskNative
{
    /// <summary>
    /// Field order and sizes must match the Win32 MONITORINFO layout. Size has to hold the struct's
    /// byte size before GetMonitorInfoW will fill it in.
    /// </summary>
    private struct MONITORINFO
    {
        public uint Size;
        public RECT Monitor;
        public RECT Work;
        public uint Flags;
    }

    public struct POINT
    {
        public int X;
        public int Y;
    }

    private delegate bool MonitorEnumProc(nint monitor, nint hdc, nint bounds, nint param);

    [DllImport("user32", EntryPoint = "EnumDisplayMonitors")]
    private static extern bool EnumDisplayMonitors(nint hdc, nint clip, MonitorEnumProc callback, nint param);

    [DllImport("user32", EntryPoint = "GetMonitorInfoW", CharSet = CharSet.Unicode)]
    private static extern bool GetMonitorInfoW(nint monitor, ref MONITORINFO info);

    [DllImport("shcore", EntryPoint = "GetDpiForMonitor")]
    private static extern int GetDpiForMonitor(nint monitor, int type, out uint x, out uint y);

    [DllImport("user32", EntryPoint = "GetCursorPos")]
    private static extern bool GetCursorPos(out POINT point);

    [DllImport("user32", EntryPoint = "WindowFromPoint")]
    private static extern nint WindowFromPoint(POINT point);

    [DllImport("user32", EntryPoint = "GetAncestor")]
    private static extern nint GetAncestor(nint hwnd, uint flags);

    [DllImport("user32", EntryPoint = "GetWindow")]
    public static extern nint GetWindow(nint hwnd, uint command);

    [DllImport("user32", EntryPoint = "GetTopWindow")]
    private static extern nint GetTopWindow(nint hwnd);

    [DllImport("user32", EntryPoint = "GetForegroundWindow")]
    private static extern nint GetForegroundWindow();

    [DllImport("user32", EntryPoint = "GetWindowRect")]
    private static extern bool GetWindowRect(nint hwnd, out RECT bounds);

    [DllImport("user32", EntryPoint = "FindWindowExW", CharSet = CharSet.Unicode)]
    private static extern nint FindWindowExW(nint parent, nint after, string className, string title);

    [DllImport("user32", EntryPoint = "SetWindowPos")]
    private static extern bool SetWindowPos(nint hwnd, nint insertAfter, int x, int y, int width, int height, uint flags);

    /// <summary>
    /// Win32 constant values; the public ones are for callers passing them to GetWindow or Order.
    /// </summary>
    private const uint GW_HWNDNEXT = 2;
    public const uint GW_HWNDPREV = 3;
    private const uint GA_ROOT = 2;
    public const nint HWND_TOP = 0;
    public const nint HWND_TOPMOST = -1;
    public const nint HWND_NOTOPMOST = -2;
    private const uint SWP_NOSIZE = 0x0001;
    private const uint SWP_NOMOVE = 0x0002;
    private const uint SWP_NOACTIVATE = 0x0010;
    private const uint SWP_NOOWNERZORDER = 0x0200;
    private const uint MONITORINFOF_PRIMARY = 1;
    public const uint ToolWindow = SnowballNative.WsExToolWindow;

    /// <summary>
    /// A failed GetCursorPos yields (0, 0) rather than an error.
    /// </summary>
    public static POINT Cursor() => GetCursorPos(out var point) ? point : default;

    public static nint RootAt(POINT point)
    {
        var hwnd = WindowFromPoint(point);
        // GA_ROOT climbs from the child control under the point to its top-level window; zero
        // means no window was there.
        return hwnd == 0 ? 0 : GetAncestor(hwnd, GA_ROOT);
    }

    public static bool Topmost(nint hwnd) => (SnowNative.ExStyle(hwnd) & Native.WsExTopmost) != 0;

    /// <summary>
    /// Only the z-order changes: position and size are ignored, the window is not activated, and
    /// its owner windows keep their place.
    /// </summary>
    public static void Order(nint hwnd, nint after) =>
        SetWindowPos(hwnd, after, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_NOACTIVATE | SWP_NOOWNERZORDER);

    public static unsafe List<(RECT Pixels, RECT Work, double Scale, bool Primary)> Monitors()
    {
        var found = new List<(RECT, RECT, double, bool)>();
        EnumDisplayMonitors(0, 0, (monitor, _, _, _) =>
        {
            var info = new MONITORINFO { Size = (uint)sizeof(MONITORINFO) };
            // A monitor whose info can't be read is skipped, and returning true keeps the
            // enumeration going.
            if (!GetMonitorInfoW(monitor, ref info)) return true;
            double scale;
            // Type 0 asks for the effective DPI, and a return of 0 is S_OK. For example, 144 DPI
            // gives scale 1.5, and any failure falls back to 1.0.
            if (GetDpiForMonitor(monitor, 0, out var dpiX, out _) == 0 && dpiX > 0)
                scale = dpiX / 96.0;
            else scale = 1.0;
            found.Add((info.Monitor, info.Work, scale, (info.Flags & MONITORINFOF_PRIMARY) != 0));
            return true;
        }, 0);
        return found;
    }

    private static unsafe string ClassOf(nint hwnd)
    {
        // The 64-character buffer truncates longer class names, and a zero or negative count gives
        // an empty string.
        var cls = stackalloc char[64];
        var count = SnowNative.GetClassNameW(hwnd, cls, 64);
        return new string(cls, 0, Math.Max(0, count));
    }

    public static nint DesktopHost()
    {
        var progman = SnowNative.GetShellWindow();
        // The host of the desktop icon view is the window with a SHELLDLL_DefView child. The shell
        // window is tried first.
        if (progman != 0 && FindWindowExW(progman, 0, "SHELLDLL_DefView", null) != 0)
            return progman;
        nint found = 0;
        // Otherwise the first top-level window found with that child wins; returning false stops
        // the enumeration there.
        SnowNative.EnumWindows((hwnd, _) =>
        {
            if (FindWindowExW(hwnd, 0, "SHELLDLL_DefView", null) == 0) return true;
            found = hwnd;
            return false;
        }, 0);
        // If no host is found, the shell window is returned, and it may itself be zero.
        return found != 0 ? found : progman;
    }

    public static bool TaskbarAbove(nint hwnd)
    {
        // Walks the z-order from the top down toward hwnd.
        for (var w = GetTopWindow(0); w != 0 && w != hwnd; w = GetWindow(w, GW_HWNDNEXT))
        {
            // Topmost windows come first in the z-order, so the first ordinary window ends the
            // band without finding a taskbar.
            if (!Topmost(w)) return false;
            var cls = ClassOf(w);
            // These are the class names of the primary and secondary taskbars.
            if (cls == "Shell_TrayWnd" || cls == "Shell_SecondaryTrayWnd") return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the pixel rectangle of each monitor the foreground window covers completely. This
    /// process's windows, the desktop and the taskbars never count.
    /// </summary>
    public static List<Rect> FullScreen()
    {
        var blocked = new List<Rect>();
        var foreground = GetForegroundWindow();
        // With no foreground window, or no readable rectangle, nothing is covered.
        if (foreground == 0 || !GetWindowRect(foreground, out var frame)) return blocked;
        SnowNative.GetWindowThreadProcessId(foreground, out var owner);
        var us = owner == (uint)Environment.ProcessId;
        if (!us)
        {
            var cls = ClassOf(foreground);
            us = cls == "Progman" || cls == "WorkerW" || cls == "Shell_TrayWnd" || cls == "Shell_SecondaryTrayWnd";
        }
        if (us) return blocked;
        foreach (var screen in DeskScreens.All)
        {
            // The window must reach or pass all four edges of the monitor, so a window spanning
            // two monitors covers both.
            if (frame.Left > screen.Pixels.Left || frame.Top > screen.Pixels.Top || frame.Right < screen.Pixels.Right || frame.Bottom < screen.Pixels.Bottom) continue;
            blocked.Add(new Rect(screen.Pixels.Left, screen.Pixels.Top, screen.Pixels.Width, screen.Pixels.Height));
        }
        return blocked;
    }

    /// <summary>
    /// Lists the frames of visible ordinary windows belonging to other processes, in the order
    /// EnumWindows reports them.
    /// </summary>
    public static List<Rect> WindowFrames()
    {
        var frames = new List<Rect>();
        var own = (uint)Environment.ProcessId;
        SnowNative.EnumWindows((hwnd, _) =>
        {
            // Hidden, minimized and cloaked windows are skipped.
            if (!SnowNative.IsWindowVisible(hwnd) || SnowNative.IsIconic(hwnd) || SnowNative.IsCloaked(hwnd)) return true;
            var ex = SnowNative.ExStyle(hwnd);
            // Tool windows are dropped unless they also carry the app-window style.
            if ((ex & ToolWindow) != 0 && (ex & Native.WsExAppWindow) == 0) return true;
            // Windows that are non-activating or topmost are skipped as well.
            if ((ex & (Native.WsExNoActivate | Native.WsExTopmost)) != 0) return true;
            SnowNative.GetWindowThreadProcessId(hwnd, out var owner);
            var mine = owner == own;
            if (!mine)
            {
                var cls = ClassOf(hwnd);
                // The shell's desktop windows are treated like our own, so the desktop itself is
                // never listed.
                mine = cls == "Progman" || cls == "WorkerW";
            }
            if (mine) return true;
            // Windows without readable frame bounds, or with an empty frame, are left out.
            if (!SnowNative.FrameBounds(hwnd, out var frame) || frame.Width <= 0 || frame.Height <= 0) return true;
            frames.Add(new Rect(frame.Left, frame.Top, frame.Width, frame.Height));
            return true;
        }, 0);
        return frames;
    }
}
