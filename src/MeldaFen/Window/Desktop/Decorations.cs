using System.Globalization;
using System.Text.Json.Serialization;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Win32;

namespace MeldaFen;

// The ornaments placed on the desktop. Each one is its own panel, kept just above
// the desktop host so that open windows cover it, and the whole list is saved with
// the preferences.
internal sealed class Decorations
{
    // At most this many ornaments on the desktop at once.
    public const int Most = 30;
    const string Key = "decorations";

    // Places handed to the window ordering: into the topmost group, and out of it again.
    const nint Topmost = -1;
    const nint NotTopmost = -2;
    // The extended style of a tool window.
    const uint ToolWindow = 0x80;

    // Every ornament currently on the desktop, and the one under the pointer, whose
    // controls are the ones shown.
    readonly List<DecorationPanel> _placed = [];
    DecorationPanel? _hovered;

    // Polls the pointer and the stacking while the ornaments are shown.
    DispatcherTimer? _poll;
    DeskNative.POINT? _lastPointer;
    int _ticks;

    public static Decorations Shared { get; } = new();

    public event Action? Changed;
    public int Count => _placed.Count;
    public bool Full => Count >= Most;

    public Action? PlantTree { get; set; }

    private bool _on;

    public void Show(bool on)
    {
        // A repeated call with the same state does nothing.
        if (on == _on) return;
        _on = on;
        if (on)
        {
            DeskScreens.Refresh();
            Load();
            Watch();
        }
        else
        {
            Unwatch();
            // Hiding closes the panels without saving, so the saved list survives for the next
            // Show.
            foreach (var item in _placed) item.Close();
            _placed.Clear();
            _hovered = null;
            Changed?.Invoke();
        }
    }

    // A new one is put in a free spot and saved; when the desktop is full that is
    // only reported.
    public void Add(Decoration kind)
    {
        // Ignored while the ornaments are hidden.
        if (!_on) return;
        if (Full)
        {
            Analytics.Capture("decorations full",
                new Dictionary<string, object?>
                {
                    ["kind"] = DecorationNames.Raw(kind),
                });
            return;
        }
        DeskScreens.Refresh();
        Make(kind, Spot(kind)).PopIn();
        Save();
        Analytics.Capture("decoration added",
            new Dictionary<string, object?>
            {
                ["kind"] = DecorationNames.Raw(kind),
                ["count"] = Text(_placed.Count),
            });
    }

    public void RemoveAll()
    {
        if (_placed.Count == 0) return;
        Analytics.Capture("decorations taken down",
            new Dictionary<string, object?> { ["count"] = Text(_placed.Count) });
        // The list is copied because it is emptied before the pop-outs finish. Each panel closes
        // only after its animation.
        var gone = _placed.ToList();
        _placed.Clear();
        _hovered = null;
        foreach (var item in gone) item.PopOut(item.Close);
        // This runs after the list is cleared, so an empty list is saved.
        Save();
        Changed?.Invoke();
    }

    private DecorationPanel Make(Decoration kind, Point center, Strand? wire = null,
        double zoom = 1, double turn = 0)
    {
        var item = new DecorationPanel(kind, wire, zoom, turn);
        item.Moved = () => Moved(item);
        item.Stretched = () => Stretched(item);
        item.Turned = () => Turned(item);
        item.Pressed = () => Raise(item);
        item.Remove = how => Remove(item, how);
        item.Pointer = Track;
        item.Settle = () => Settle(item);
        // The ornament joins the list before Settle and Stack so that both include it.
        _placed.Add(item);
        item.CenterAt(center);
        item.ShowBehind();
        Settle(item);
        Stack();
        Changed?.Invoke();
        return item;
    }

    // Where to put a new one: a random spot in the work area of the screen under the
    // pointer, tried up to forty times and judged on the ornament's whole body against
    // the open windows and the ornaments already up. The first spot that touches
    // nothing wins, otherwise the least overlapping one.
    private Point Spot(Decoration kind)
    {
        var cursor = DeskNative.Cursor();
        var screen = DeskScreens.AtPixel(cursor.X, cursor.Y);
        var scale = screen.Scale;
        var work = screen.Work;
        var size = DecorationArt.Box(kind, null);
        // Box is in points, and scale turns it into pixels: 100 wide at 1.5 gives a half width of
        // 75.
        var halfWidth = size.Width * scale / 2;
        var halfHeight = size.Height * scale / 2;
        var inset = 16 * scale;
        double left = work.Left + halfWidth + inset, right;
        // When the work area is narrower than the ornament, right equals left, and every try lands
        // on that one x.
        right = Math.Max(left, work.Right - halfWidth - inset);
        // Tinsel hangs along the top, so it wants the top band; the other ornaments
        // may go anywhere below it.
        double top, bottom;
        if (kind == Decoration.Lights)
        {
            top = work.Top + halfHeight + 4 * scale;
            // The lights get a band 120 points deep, 180 px at scale 1.5.
            bottom = top + 120 * scale;
        }
        else
        {
            top = work.Top + halfHeight + 16 * scale;
            // When the area is shorter than the ornament, bottom equals top, so the span is never
            // negative.
            bottom = Math.Max(top, work.Bottom - halfHeight - 16 * scale);
        }
        var frames = DeskNative.WindowFrames();
        // The decorate page, with a margin around it, counts as land already taken.
        if (DecoratePanel.Bounds is { } page)
            frames.Add(new Rect(page.Left - 12 * scale, page.Top - 12 * scale,
                page.Width + 24 * scale, page.Height + 24 * scale));
        var others = _placed.Select(item => item.PixelFrame).ToList();
        Point? best = null;
        double least = double.MaxValue;
        for (var attempt = 0; attempt < 40; attempt++)
        {
            var point = new Point(left + Random.Shared.NextDouble() * (right - left),
                top + Random.Shared.NextDouble() * (bottom - top));
            var area = new Rect(point.X - halfWidth, point.Y - halfHeight,
                halfWidth * 2, halfHeight * 2);
            double cost = 0;
            // Overlap with a window costs four times as much: 100 px² over a window weighs 400,
            // against 100 over an ornament.
            foreach (var frame in frames) cost += Overlap(area, frame) * 4;
            foreach (var frame in others) cost += Overlap(area, frame);
            if (cost < least) { best = point; least = cost; }
            if (cost == 0) break;
        }
        return best ?? new Point((work.Left + work.Right) / 2, (work.Top + work.Bottom) / 2);
    }

    private static double Overlap(Rect a, Rect b)
    {
        var crossing = Rect.Intersect(a, b);
        return crossing.IsEmpty ? 0 : crossing.Width * crossing.Height;
    }

    // Where a point should really land: where it is when a display holds it,
    // otherwise pulled inside the closest one.
    private static Point OnScreen(Point point)
    {
        var all = DeskScreens.All;
        if (all.Any(screen => screen.Points.Contains(point.X, point.Y))) return point;
        var nearest = all.OrderBy(screen => Distance(point, screen.Points)).FirstOrDefault();
        // With no displays, FirstOrDefault yields an empty frame, and the point is kept unchanged.
        if (nearest.Points.Width <= 0) return point;
        var frame = nearest.Points;
        // The point is pulled 30 points inside the nearest frame. In a frame narrower than 60 the
        // Min is applied last, so MaxX − 30 wins.
        return new Point(Math.Min(Math.Max(point.X, frame.MinX + 30), frame.MaxX - 30),
            Math.Min(Math.Max(point.Y, frame.MinY + 30), frame.MaxY - 30));
    }

    private static double Distance(Point point, Frame frame)
    {
        // This is zero inside the frame. A point at x = −50 against MinX = 0 gives dx = 50.
        var dx = Math.Max(Math.Max(frame.MinX - point.X, 0), point.X - frame.MaxX);
        var dy = Math.Max(Math.Max(frame.MinY - point.Y, 0), point.Y - frame.MaxY);
        return Math.Sqrt(dx * dx + dy * dy);
    }

    // A press brings that ornament to the end of the list, and so to the front of
    // the stack.
    private void Raise(DecorationPanel item)
    {
        // Moving the ornament to the end of the list puts it at the front.
        _placed.Remove(item);
        _placed.Add(item);
        Stack();
    }

    // Where it ends up is where it is left, pulled back onto a screen if it went off.
    private void Moved(DecorationPanel item)
    {
        var center = item.Center;
        var landed = OnScreen(center);
        if (landed != center) item.PlaceAt(landed);
        Settle(item);
        Save();
    }

    private void Stretched(DecorationPanel item) => Save();

    private void Turned(DecorationPanel item)
    {
        Save();
        Analytics.Capture("decoration rotated",
            new Dictionary<string, object?>
            {
                ["kind"] = DecorationNames.Raw(item.Kind),
                ["angle"] = Text(item.Degrees),
            });
    }

    private void Remove(DecorationPanel item, string how)
    {
        _placed.Remove(item);
        // Clears the hover so that no removed panel keeps it.
        if (ReferenceEquals(_hovered, item)) _hovered = null;
        item.PopOut(item.Close);
        Save();
        Changed?.Invoke();
        Analytics.Capture("decoration removed",
            new Dictionary<string, object?>
            {
                ["kind"] = DecorationNames.Raw(item.Kind),
                ["how"] = how,
                ["count"] = Text(_placed.Count),
            });
    }

    // A number written the way the file carries it, with a point and nothing
    // about who is reading it.
    private static string Text(double value)
        => value.ToString(CultureInfo.InvariantCulture);

    // One saved ornament. Values that are absent are not written.
    private sealed class Saved
    {
        [JsonPropertyName("kind")] public string Kind { get; set; } = "";
        [JsonPropertyName("x")] public double X { get; set; }
        [JsonPropertyName("y")] public double Y { get; set; }
        [JsonPropertyName("length")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public double? Length { get; set; }
        [JsonPropertyName("dip")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public double? Dip { get; set; }
        [JsonPropertyName("rise")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public double? Rise { get; set; }
        [JsonPropertyName("shift")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public double? Shift { get; set; }
        [JsonPropertyName("size")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public double? Size { get; set; }
        [JsonPropertyName("angle")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public double? Angle { get; set; }
    }

    // Saved in the order of the list, with each center rounded. The wire is kept only
    // for an ornament that has one, and its rise and shift, the size and the angle
    // only when they differ from the usual.
    private void Save()
    {
        var list = _placed.Select(item =>
        {
            var center = item.Center;
            var wire = item.Wire;
            return new Saved
            {
                Kind = DecorationNames.Raw(item.Kind),
                X = Math.Round(center.X, 2),
                Y = Math.Round(center.Y, 2),
                Length = wire?.Length,
                Dip = wire?.Dip,
                Rise = wire is { Rise: not 0 } ? wire.Value.Rise : null,
                Shift = wire is { Shift: not 0 } ? wire.Value.Shift : null,
                Size = item.Zoom != 1 ? Math.Round(item.Zoom, 4) : null,
                Angle = item.Turn != 0 ? item.Turn * 180 / Math.PI : null,
            };
        }).ToList();
        Prefs.Set(Key, list);
    }

    /// <summary>
    /// Counts the raw saved entries, unknown kinds and entries past the limit included.
    /// </summary>
    public static int SavedCount
        => Prefs.Get<List<Saved>>(Key)?.Count ?? 0;

    // Puts back at most the allowed number, each moved onto a screen that exists.
    private void Load()
    {
        // A missing preference loads nothing. Entries past the limit are dropped.
        foreach (var saved in (Prefs.Get<List<Saved>>(Key) ?? []).Take(Most))
        {
            var kind = DecorationNames.Parse(saved.Kind);
            // Unknown kinds are skipped, and they vanish from the file at the next Save, which
            // writes only the placed ornaments.
            if (kind is not { } decoration) continue;
            var wire = saved.Length is { } length
                ? new Strand(length, saved.Dip ?? Strand.Lights.Dip,
                    saved.Rise ?? 0, saved.Shift ?? 0).Fitted
                : (Strand?)null;
            // The saved center is checked against the display frames in points, then turned into
            // pixels for placement.
            var at = DeskScreens.ToPixels(OnScreen(new Point(saved.X, saved.Y)));
            // Degrees back to radians: 90 becomes π/2.
            Make(decoration, at, wire, saved.Size ?? 1, (saved.Angle ?? 0) * Math.PI / 180);
        }
    }

    // The pointer is read from the native cursor position rather than given an event,
    // because these panels let it pass through until one is hovered. The ornament
    // under it gets its controls; the one it left loses them.
    private void Track()
    {
        if (_placed.Count == 0) return;
        // The hover must not switch away from an ornament that is being dragged.
        if (_placed.Any(item => item.Dragging)) return;
        var point = DeskNative.Cursor();
        DecorationPanel? under;
        // The hovered ornament keeps the hover over its whole frame, transparent parts included. A
        // new one is taken only where it is solid, so the controls do not flicker at the
        // ornament's edges.
        if (_hovered is { } current && _placed.Contains(current)
            && current.PixelFrame.Contains(point.X, point.Y))
            under = current;
        else
            under = _placed.LastOrDefault(item
                => item.PixelFrame.Contains(point.X, point.Y)
                   && item.Solid(point.X, point.Y));
        // An ornament with a window drawn over it at this point is not hovered, so its
        // controls do not show over that window.
        if (under is not null && Covered(under, point)) under = null;
        if (under == _hovered) return;
        if (_hovered is { } left)
        {
            // The ornament that lost the hover lets clicks pass through again.
            left.IgnoresMouse = true;
            left.Hovered = false;
        }
        if (under is not null)
        {
            under.IgnoresMouse = false;
            under.Hovered = true;
        }
        _hovered = under;
    }

    // Something else owns this point: a window stacked above this ornament. Another
    // ornament's panel does not count as a cover.
    private bool Covered(DecorationPanel item, DeskNative.POINT point)
    {
        var root = DeskNative.RootAt(point);
        // No window found, or the ornament itself, means nothing covers it.
        if (root == 0 || root == item.Handle) return false;
        if (_placed.Any(other => other.Handle == root)) return false;
        // This climbs the z order from the ornament upward. The pointer's window counts as a cover
        // only if it is met on the way up.
        for (var above = DeskNative.GetWindow(item.Handle, DeskNative.GW_HWNDPREV);
             above != 0; above = DeskNative.GetWindow(above, DeskNative.GW_HWNDPREV))
            if (above == root) return true;
        return false;
    }

    // Adding or removing a display, or one being moved, means the points have to be
    // worked out again.
    private void Watch()
    {
        SystemEvents.DisplaySettingsChanged += DisplaysChanged;
        _poll = new DispatcherTimer(DispatcherPriority.Background)
        { Interval = TimeSpan.FromSeconds(0.1) };
        _poll.Tick += (_, _) => Tick();
        _poll.Start();
    }

    private void Unwatch()
    {
        SystemEvents.DisplaySettingsChanged -= DisplaysChanged;
        _poll?.Stop();
        _poll = null;
        // Cleared so tracking starts afresh when the ornaments are shown again.
        _lastPointer = null;
    }

    private void DisplaysChanged(object? sender, EventArgs e)
        => Application.Current?.Dispatcher.BeginInvoke(() =>
        {
            // The handler runs queued on the dispatcher and can arrive after Show(false) has
            // closed the panels.
            if (!_on) return;
            DeskScreens.Refresh();
            foreach (var item in _placed)
            {
                // Each panel is placed again from its remembered point and pulled onto a display
                // that still exists.
                item.PlaceAt(OnScreen(item.Remembered));
                Settle(item);
            }
            Stack();
        });

    // Every tenth of a second: follows the pointer when it has moved, lets each
    // ornament settle every third tick, and restacks them about once a second.
    private void Tick()
    {
        // Ticks stop counting while the desktop is empty.
        if (_placed.Count == 0) return;
        _ticks++;
        var point = DeskNative.Cursor();
        // The first tick after Watch has no remembered pointer, so it always tracks. After that,
        // tracking runs only when the pointer has moved.
        if (_lastPointer is not { } remembered
            || remembered.X != point.X || remembered.Y != point.Y)
        {
            _lastPointer = point;
            Track();
        }
        // At 0.1 s a tick, this is every 0.3 s.
        if (_ticks % 3 == 0)
            foreach (var item in _placed) Settle(item);
        if (_ticks % 10 == 0) // About once a second.
        {
            DeskScreens.Refresh();
            Stack();
        }
    }

    // While an ornament reaches over a taskbar it is put among the topmost windows so
    // the bar does not hide it, and put there again whenever the bar has come above it.
    // Once it clears every taskbar it leaves the topmost group and is restacked.
    private void Settle(DecorationPanel item)
    {
        // Judged on the frame shrunk a little, so the panel's transparent edge does
        // not count.
        var frame = item.PixelFrame;
        if (frame.IsEmpty) return;
        var inset = 12 * item.Scale;
        // The inset is capped at a quarter of each side, so at least half the frame remains. At
        // scale 1.5 the inset is 18; a frame 40 wide is shrunk by 10 on each side, leaving 20.
        frame.Inflate(-Math.Min(inset, frame.Width / 4), -Math.Min(inset, frame.Height / 4));
        var full = DeskNative.FullScreen();
        // Screens showing a full-screen window are left out.
        var over = DeskScreens.All.Any(screen =>
            !full.Any(rect => rect.Contains(screen.Middle))
            && screen.TaskbarAreas().Any(area => area.IntersectsWith(frame)));
        if (over)
        {
            // Ordering happens again when the taskbar has risen above the ornament, not on every
            // call.
            if (!item.OverTaskbar || DeskNative.TaskbarAbove(item.Handle))
            {
                item.OverTaskbar = true;
                DeskNative.Order(item.Handle, Topmost);
            }
            return;
        }
        if (!item.OverTaskbar) return;
        item.OverTaskbar = false;
        DeskNative.Order(item.Handle, NotTopmost);
        // Leaving the topmost group drops it to the top of the normal band, so the ladder is
        // rebuilt.
        Stack(); // Back among the other ornaments.
    }

    // Keeps the ornaments just above the desktop host in the order of the list, the
    // first one lowest. The windows right above the host are read first, as long as
    // they are our own, visible, not topmost and either ornaments or tool windows;
    // nothing is moved when the ornaments already stand there in order.
    private void Stack()
    {
        var desk = DeskNative.DesktopHost();
        if (desk == 0) return;
        // Only visible ones that are not lifted over a taskbar.
        var wanted = _placed.Where(item => !item.OverTaskbar && item.IsVisible).ToList();
        if (wanted.Count == 0) return;
        var ladder = new List<nint>();
        var mine = (uint)Environment.ProcessId;
        for (var above = DeskNative.GetWindow(desk, DeskNative.GW_HWNDPREV);
             above != 0; above = DeskNative.GetWindow(above, DeskNative.GW_HWNDPREV))
        {
            if (!SnowNative.IsWindowVisible(above)) continue;
            SnowNative.GetWindowThreadProcessId(above, out var process);
            // Our ornament panels and our tool windows are part of the ladder.
            var counted = _placed.Any(item => item.Handle == above)
                          || (SnowNative.ExStyle(above) & ToolWindow) != 0;
            // The walk ends at the first window that is foreign, topmost, or neither an ornament
            // nor a tool window. Invisible windows are skipped without ending it.
            if (process != mine || DeskNative.Topmost(above) || !counted) break;
            ladder.Add(above);
        }
        var last = -1;
        var inOrder = true;
        foreach (var item in wanted)
        {
            var at = ladder.IndexOf(item.Handle);
            // Ladder index 0 is the window just above the host, so the list must map to rising
            // indices. IndexOf gives -1 for an ornament missing from the ladder, which is never
            // above the starting -1, so one missing ornament forces a restack. Tool windows may
            // sit between ornaments, so the indices need not be consecutive.
            if (at <= last)
            {
                inOrder = false;
                break;
            }
            last = at;
        }
        if (inOrder) return;
        // Last of the set first, each slipped in just above the desktop host, so the
        // first of the list ends up lowest.
        for (var i = wanted.Count - 1; i >= 0; i--)
        {
            var above = DeskNative.GetWindow(desk, DeskNative.GW_HWNDPREV);
            // Already directly above the host, so leave it where it is.
            if (above == wanted[i].Handle) continue;
            // Inserting after the window just above the host puts the ornament directly above the
            // host. If that neighbour is topmost, inserting after it would pull the ornament into
            // the topmost group, so the top of the normal band is used instead.
            DeskNative.Order(wanted[i].Handle, above == 0 || DeskNative.Topmost(above)
                ? DeskNative.HWND_TOP : above);
        }
    }
}

// One monitor, in pixels with its work area and scale, and in points.
internal readonly record struct DeskScreen(RECT Pixels, RECT Work, double Scale,
    Frame Points)
{
    public Point Middle => new((Pixels.Left + Pixels.Right) / 2.0,
        (Pixels.Top + Pixels.Bottom) / 2.0);

    // The strips of this screen outside its work area, on each of the four sides,
    // where taskbars sit.
    public IEnumerable<Rect> TaskbarAreas() => new[]
    {
        new Rect(Pixels.Left, Work.Bottom, Pixels.Width,
            Math.Max(0, Pixels.Bottom - Work.Bottom)),
        new Rect(Pixels.Left, Pixels.Top, Pixels.Width,
            Math.Max(0, Work.Top - Pixels.Top)),
        new Rect(Pixels.Left, Pixels.Top, Math.Max(0, Work.Left - Pixels.Left),
            Pixels.Height),
        new Rect(Work.Right, Pixels.Top, Math.Max(0, Pixels.Right - Work.Right),
            Pixels.Height),
    }.Where(area => area.Width > 0 && area.Height > 0);
}
