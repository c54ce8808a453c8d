namespace MeldaFen;

/// Placing the windows drawn on the desktop in the z-order.
internal static class DeskThings
{
    private const uint GwHwndPrev = 3;

    public static volatile bool Behind;

    /// Puts a window just above the desktop host and the process's own visible tool windows
    /// directly above it, but below any other window.
    public static void Front(nint window)
    {
        var host = DeskNative.DesktopHost();
        if (host == 0) return;
        var own = (uint)Environment.ProcessId;
        var above = host;
        // Walks upward from the host, skipping this window and hidden ones, and stops at the first
        // visible window that belongs to another process, is topmost or is not a tool window.
        for (var walker = DeskNative.GetWindow(host, GwHwndPrev);
             walker != 0; walker = DeskNative.GetWindow(walker, GwHwndPrev))
        {
            if (walker == window || !SnowNative.IsWindowVisible(walker)) continue;
            SnowNative.GetWindowThreadProcessId(walker, out var walkerProcess);
            if (walkerProcess != own || DeskNative.Topmost(walker)
                || (SnowNative.ExStyle(walker) & DeskNative.ToolWindow) == 0) break;
            above = walker;
        }
        var belowWindow = DeskNative.GetWindow(above, GwHwndPrev);
        // The window already sits directly above the host's group, so nothing moves.
        if (belowWindow == window) return;
        DeskNative.Order(window, belowWindow != 0 && !DeskNative.Topmost(belowWindow)
            ? belowWindow : nint.Zero);
    }

    /// The given windows ordered from the bottom of the z-order up; windows not found in it
    /// come first.
    public static IEnumerable<SnowballWindow> BottomFirst(IEnumerable<SnowballWindow> windows)
    {
        var depth = new Dictionary<nint, int>();
        var position = 0;
        // Positions count down from the top, so the highest position is the bottom window, and
        // handles not found sort first.
        for (var z = SnowNative.GetTopWindow(nint.Zero); z != 0; z = SnowNative.GetWindow(z, SnowNative.GwHwndNext))
            depth[z] = position++;
        return windows.OrderByDescending(window => depth.GetValueOrDefault(window.Handle, int.MaxValue)).ToList();
    }
}
