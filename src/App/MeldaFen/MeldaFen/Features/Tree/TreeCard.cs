/*
 * Wraps a TreeCardView in a borderless window, places it beside the tree and closes it when a
 * mouse press lands outside this process. The window is the card plus a Room margin on every side.
 * A DispatcherTimer checks the mouse buttons every 15 ms, and only an up-to-down change counts as
 * a press. The window under the cursor is then traced to its process id, and a foreign id posts
 * the close action. Closing stops the timer and sets _closed, so a tick that is still queued does
 * nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;

namespace MeldaFen;

/// <summary>
/// The picker beside the tree: pick its height, its topper, its trim. A click anywhere outside
/// the program closes it.
/// </summary>
internal sealed class TreeCard : SnowballWindow
{
    public const double CardWidth = 340, CardHeight = 433;
    public const double Room = 22;

    /// <summary>
    /// A property, so the array is rebuilt on each read; one entry is picked at random when the
    /// caller passes no line.
    /// </summary>
    private static string[] Lines => [Localized.L.Tree.QuipProblem, Localized.L.Tree.QuipNobody, Localized.L.Tree.QuipResponsibly, Localized.L.Tree.QuipStop];

    private readonly Action _close;
    private readonly DispatcherTimer _clicks;
    private readonly double _height;
    /// <summary>
    /// _down holds the button state seen on the previous tick, which is how a new press is told
    /// apart from a held one.
    /// </summary>
    private bool _down, _closed;

    public TreeCard(TreeLook look, string? line, Action<TreeLook> changed, Action chop, Func<string?> send, Action close)
        : this(new TreeCardView(look, line ?? Lines[System.Random.Shared.Next(Lines.Length)], changed, chop, send, close), close)
    { }

    private TreeCard(TreeCardView view, Action close)
        : base(view, CardWidth + 2 * Room, view.Height + 2 * Room)
    {
        _height = view.Height;
        _close = close;
        IgnoresMouse = false;
        // Seeds the previous state with the current one, so a button still held from the click
        // that opened the card isn't read as a fresh outside press.
        _down = ButtonDown();
        _clicks = new DispatcherTimer(DispatcherPriority.Input) { Interval = TimeSpan.FromMilliseconds(15) };
        _clicks.Tick += (_, _) => Watch();
        _clicks.Start();
    }

    [DllImport("user32.dll")]
    private static extern nint WindowFromPoint(SnowballNative.NativePoint point);

    [DllImport("user32.dll")]
    private static extern uint GetWindowThreadProcessId(nint window, out uint process);

    /// <summary>Beside the tree, toward whatever has the room.</summary>
    public void Beside(SnowballVector foot, TreeShape shape, Frame screen)
    {
        var gap = shape.Half + 18;
        // Goes right if the card fits 8 px inside the right edge, else left, clamped 8 px inside
        // the left edge; e.g. foot.X 1000 and Half 40 give gap 58, and the right side needs 1398 ≤
        // MaxX − 8.
        var x = foot.X + gap + CardWidth <= screen.MaxX - 8 ? foot.X + gap : Math.Max(screen.MinX + 8, foot.X - gap - CardWidth);
        // A quarter of the tree's height below the foot, at least 70 below the top, and far enough
        // up that the card ends 40 above the bottom; when the two bounds clash, the upper one
        // wins.
        var y = Math.Min(Math.Max(foot.Y + shape.Height * 0.25, screen.MinY + 70), screen.MaxY - _height - 40);
        // The frame grows by Room on each side because the view sits inside that margin, which
        // holds its drop shadow.
        Place(new Frame(x - Room, y - Room, CardWidth + 2 * Room, _height + 2 * Room));
    }

    public void Open() => OrderFront();

    protected override void OnClosed(EventArgs e)
    {
        _closed = true;
        _clicks.Stop();
        base.OnClosed(e);
    }

    // 0x02 is the right mouse button's virtual key.
    private static bool ButtonDown() => SnowballScreens.LeftButtonDown() || (SnowballNative.GetAsyncKeyState(0x02) & 0x8000) != 0;

    private void Watch()
    {
        var down = ButtonDown();
        var press = down && !_down;
        _down = down;
        if (!press || _closed || !SnowballNative.GetCursorPos(out var point)) return;
        GetWindowThreadProcessId(WindowFromPoint(point), out var process);
        // Posted rather than called directly, so the close action runs after this tick returns.
        if (process != Environment.ProcessId)
            Dispatcher.BeginInvoke(_close);
    }
}
