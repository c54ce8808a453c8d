using System;
using System.Runtime.InteropServices;
using System.Windows.Threading;

namespace MeldaFen;

/// <summary>Finds a dismissing click on the desktop by polling the mouse buttons.</summary>
internal sealed class OutsideClicks
{
    private readonly DispatcherTimer _timer;
    private bool _down;

    /// <param name="anywhere">Every click counts, even our own windows. Use it on
    /// per-pet dialogs, where clicking another pet is as good as the ground.</param>
    public OutsideClicks(System.Action clicked, bool anywhere = false)
    {
        // Starts from the current state, so a button already held when this is created, such as
        // the click that opened the dialog, is not counted.
        _down = Down();
        _timer = new DispatcherTimer(DispatcherPriority.Input) { Interval = TimeSpan.FromMilliseconds(15) };
        _timer.Tick += (_, _) =>
        {
            bool down = Down();
            // Only the moment a button goes down counts, not holding it.
            bool down_now = down && !_down;
            _down = down;
            if (!down_now || !SnowballNative.GetCursorPos(out SnowballNative.NativePoint point))
            {
                return;
            }
            if (!anywhere)
            {
                // Clicks on windows of this process are ignored unless anywhere is set.
                GetWindowThreadProcessId(WindowFromPoint(point), out uint process);
                if (process == (uint)Environment.ProcessId)
                {
                    return;
                }
            }
            // Stopped first, so one dismissal fires at most once. The callback runs after this
            // tick.
            _timer.Stop();
            Dispatcher.CurrentDispatcher.BeginInvoke(clicked);
        };
        _timer.Start();
    }

    public void Stop() => _timer.Stop();

    /// <summary>
    /// Either button counts. 0x02 is the right mouse button, and the high bit means held now.
    /// </summary>
    static bool Down() => SnowballScreens.LeftButtonDown() || (SnowballNative.GetAsyncKeyState(0x02) & 0x8000) != 0;

    [DllImport("user32.dll", EntryPoint = "WindowFromPoint")]
    private static extern nint WindowFromPoint(SnowballNative.NativePoint point);

    [DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId")]
    private static extern uint GetWindowThreadProcessId(nint window, out uint process);
}
