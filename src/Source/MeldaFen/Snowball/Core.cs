using System.Collections.Immutable;
using System.Numerics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;

namespace MeldaFen;

public record struct SnowballVector(double X, double Y)
{
    public static readonly SnowballVector Zero = new(0, 0);

    public double Length => Math.Sqrt(X * X + Y * Y);

    public static double Distance(SnowballVector a, SnowballVector b) => (a - b).Length;

    public static SnowballVector operator +(SnowballVector a, SnowballVector b) => new(a.X + b.X, a.Y + b.Y);
    public static SnowballVector operator -(SnowballVector a, SnowballVector b) => new(a.X - b.X, a.Y - b.Y);
    public static SnowballVector operator *(SnowballVector a, double b) => new(a.X * b, a.Y * b);
    /// <summary>
    /// Dividing by zero yields infinities or NaN, not an exception.
    /// </summary>
    public static SnowballVector operator /(SnowballVector a, double b) => new(a.X / b, a.Y / b);
}

/// <summary>Small helpers over <see cref="Random.Shared"/>.</summary>
internal static class SnowballRandom
{
    /// <summary>
    /// NextDouble is below 1, so the result runs from low up toward high.
    /// </summary>
    public static double In(double low, double high) => low + Random.Shared.NextDouble() * (high - low);

    public static bool Coin() => Random.Shared.Next(2) == 0;
}

#region The screens

/// <summary>
/// Every screen, in two languages: points (96 DPI units that follow DPI
/// scaling) and pixels (physical, what the GPU draws in).
///
/// Mixing them is what makes a scale factor hurt, so the app never does it —
/// conversions happen here, once, and nowhere else.
/// </summary>
internal static class SnowballScreens
{
    public static void Update(IReadOnlyList<Frame> frames)
    {
        var primary = Primary();

        if (frames.Count == 0)
        {
            // With no frames the primary stands alone, keeping the array non-empty for every
            // lookup that starts at index 0.
            _monitors = [primary];
            return;
        }

        var monitors = new Monitor[frames.Count];
        for (var i = 0; i < frames.Count; i++)
        {
            var points = frames[i];

            // Each point frame's center goes to pixels through the primary monitor, whose point
            // origin is its bottom-left corner. With a 1920x1080 primary at scale 1.5, a center at
            // (640, 360) lands on pixel (960, 540).
            var (pixels, scale) = Describe(SnowballNative.MonitorFromPoint(new SnowballNative.NativePoint
            {
                X = (int)Math.Round(primary.Pixels.Left + (points.X + points.Width / 2) * primary.Scale),
                Y = (int)Math.Round(primary.Pixels.Bottom - (points.Y + points.Height / 2) * primary.Scale),
            }, SnowballNative.MonitorDefaultToNearest));

            monitors[i] = new Monitor(points, pixels, scale);
        }

        _monitors = monitors;
    }

    /// <summary>A rectangle in points as a physical pixel rectangle, on the monitor it is centered on.</summary>
    public static (int Left, int Top, int Width, int Height) ToPixels(Frame frame)
    {
        var monitor = Nearest(frame.X + frame.Width / 2, frame.Y + frame.Height / 2);

        // Y flips: points count up from the bottom, pixels count down from the top.
        var left = monitor.Pixels.Left + (frame.MinX - monitor.Points.MinX) * monitor.Scale;
        // The pixel top comes from the frame's MaxY, its highest edge in points. At scale 2, with
        // point MinY 0 and pixel bottom 1080, a frame with MaxY 500 gets top 80.
        var top = monitor.Pixels.Bottom - (frame.MaxY - monitor.Points.MinY) * monitor.Scale;

        // Width and height never drop below one pixel, however small the frame.
        return ((int)Math.Round(left), (int)Math.Round(top), Math.Max(1, (int)Math.Round(frame.Width * monitor.Scale)), Math.Max(1, (int)Math.Round(frame.Height * monitor.Scale)));
    }

    /// <summary>A pixel — cursor, Escape — back into points, so the fish swims where you are looking.</summary>
    public static SnowballVector FromPixels(int x, int y)
    {
        var monitor = _monitors[0];
        foreach (var candidate in _monitors)
        {
            // Right and Bottom are exclusive, so a pixel on a shared edge belongs to one monitor.
            // A pixel on no monitor falls back to the first one.
            if (x >= candidate.Pixels.Left && x < candidate.Pixels.Right && y >= candidate.Pixels.Top && y < candidate.Pixels.Bottom)
            {
                monitor = candidate;
                break;
            }
        }

        // The inverse of ToPixels: at scale 1.5, pixel x 300 on a monitor with pixel left 0 and
        // point MinX 0 comes back as 200 points.
        return new SnowballVector(monitor.Points.MinX + (x - monitor.Pixels.Left) / monitor.Scale, monitor.Points.MinY + (monitor.Pixels.Bottom - y) / monitor.Scale);
    }

    /// <summary>
    /// The monitor's geometry in pixels, keyed by the point frame it
    /// represents: DWM works in pixels, and pixels round the fractions
    /// points allow.
    /// </summary>
    public static ScreenPixels Physical(Frame points)
    {
        // The nearest monitor by center is the fallback; a monitor whose point frame equals the
        // given one exactly replaces it.
        var monitor = Nearest(points.X + points.Width / 2, points.Y + points.Height / 2);
        foreach (var candidate in _monitors)
        {
            if (candidate.Points == points)
            {
                monitor = candidate;
            }
        }

        var pixels = monitor.Pixels;
        // This frame holds the pixel Top as its Y, counting down, unlike the point frames.
        return new ScreenPixels(monitor.Points, new Frame(pixels.Left, pixels.Top, pixels.Right - pixels.Left, pixels.Bottom - pixels.Top), monitor.Scale);
    }

    /// <summary>
    /// The monitor under the cursor: its frame, and where its taskbar starts
    /// (null when it has none, or it sits off to the side).
    ///
    /// The work area already subtracts whatever the user shows or hides, so
    /// this ground is right in every taskbar state — and follows the taskbar
    /// when they move or resize it.
    /// </summary>
    public static (Frame Screen, double? Ground) Pointed()
    {
        var monitor = _monitors[0];
        if (SnowballNative.GetCursorPos(out var cursor))
        {
            foreach (var candidate in _monitors)
            {
                // Without a break the last matching monitor wins; the first one stays when the
                // cursor can't be read or lies on none.
                if (cursor.X >= candidate.Pixels.Left && cursor.X < candidate.Pixels.Right && cursor.Y >= candidate.Pixels.Top && cursor.Y < candidate.Pixels.Bottom)
                {
                    monitor = candidate;
                }
            }
        }

        // Monitor keeps no handle, so the handle is looked up again from the monitor's pixel
        // center.
        var center = new SnowballNative.NativePoint { X = (monitor.Pixels.Left + monitor.Pixels.Right) / 2, Y = (monitor.Pixels.Top + monitor.Pixels.Bottom) / 2 };
        var info = new SnowballNative.MonitorInfo { Size = Marshal.SizeOf<SnowballNative.MonitorInfo>() };
        // The ground sits the taskbar's height in points above the bottom: monitor bottom 1080 and
        // work bottom 1032 at scale 1.5 give MinY + 32. A taskbar at the top or a side leaves the
        // bottoms equal, so the ground is null.
        SnowballNative.GetMonitorInfoW(SnowballNative.MonitorFromPoint(center, SnowballNative.MonitorDefaultToNearest), ref info);

        // The work area subtracts only what the user shows: a taskbar set to
        // hide stops the ground cutting the tank.
        var ground = info.Work.Bottom < info.Monitor.Bottom
            ? monitor.Points.MinY + (info.Monitor.Bottom - info.Work.Bottom) / monitor.Scale
            : (double?)null;

        return (monitor.Points, ground);
    }

    /// <summary>The cursor in the points everything else lives in, or null when it can't be read.</summary>
    public static SnowballVector? Pointer() =>
        SnowballNative.GetCursorPos(out var cursor) ? FromPixels(cursor.X, cursor.Y) : null;

    /// <summary>True while the left button is physically down — held, not merely pressed this instant.</summary>
    public static bool LeftButtonDown() => (SnowballNative.GetAsyncKeyState(SnowballNative.VkLeftButton) & 0x8000) != 0;

    private static Monitor Nearest(double x, double y)
    {
        var nearest = _monitors[0];
        // MaxValue makes the first monitor always replace the seed.
        var nearestDistance = double.MaxValue;

        foreach (var monitor in _monitors)
        {
            // How far outside this monitor's frame the point falls — zero when
            // it is on it, so an edge point belongs to the monitor it sits on.
            var frame = monitor.Points;
            var overhang = Math.Max(Math.Max(frame.MinX - x, x - frame.MaxX), 0);
            var deep = Math.Max(Math.Max(frame.MinY - y, y - frame.MaxY), 0);

            // Squared distances order the same as distances without a square root; the strict
            // comparison gives ties to the earlier monitor.
            var distance = overhang * overhang + deep * deep;
            if (distance < nearestDistance)
            {
                nearest = monitor;
                nearestDistance = distance;
            }
        }

        return nearest;
    }

    private static Monitor Primary()
    {
        // The default-to-primary flag returns the primary monitor whatever point is asked.
        var (pixels, scale) = Describe(SnowballNative.MonitorFromPoint(default, SnowballNative.MonitorDefaultToPrimary));
        // The primary's point frame starts at (0, 0), so every point coordinate is measured from
        // its bottom-left corner. A 2560x1440 monitor at scale 1.5 is about 1706.7 by 960 points.
        return new Monitor(new Frame(0, 0, (pixels.Right - pixels.Left) / scale, (pixels.Bottom - pixels.Top) / scale), pixels, scale);
    }

    private static (SnowballNative.NativeRect Pixels, double Scale) Describe(nint monitor)
    {
        var info = new SnowballNative.MonitorInfo { Size = Marshal.SizeOf<SnowballNative.MonitorInfo>() };
        SnowballNative.GetMonitorInfoW(monitor, ref info);

        // Windows builds its frames from floating point screen space, so
        // scales like 1.5 land on fractions of a pixel: rounding the points
        // instead drifts every fish off its screen by up to two pixels.
        var scale = SnowballNative.GetDpiForMonitor(monitor, SnowballNative.MonitorDpiEffective, out var dpi, out _) == 0 && dpi > 0 ? dpi / 96.0 : 1.0;

        // The scale is the effective DPI over 96, so 144 DPI gives 1.5; a failed call or zero DPI
        // falls back to 1.0.
        return (info.Monitor, scale);
    }

    /// <summary>
    /// Seeded with the primary so index 0 is valid even before the first Update.
    /// </summary>
    private static Monitor[] _monitors = [Primary()];

    private readonly record struct Monitor(Frame Points, SnowballNative.NativeRect Pixels, double Scale);
}

#endregion

#region The stage

/// <summary>
/// The art, in points: a visual the window wraps and flips in one move —
/// Top-left origin is what the art is drawn in; Y counting up is what the wall
/// is built in. The content holder is what the window reports for itself; the
/// transform lives on a child, whose TransformToVisual every hit-test consults.
/// </summary>
internal class SnowballStage : FrameworkElement
{
    private readonly MatrixTransform _flip = new();

    public ContainerVisual Root { get; } = new();

    public SnowballStage()
    {
        // Flip maps art (px, py) to (px - x, height + y - py): with height 100 and no cut, y 0
        // goes to 100 and y 100 to 0.
        Root.Transform = _flip;
        AddVisualChild(Root);
    }

    /// <summary>
    /// Matches the single AddVisualChild; GetVisualChild ignores the index because only 0 is ever
    /// asked for.
    /// </summary>
    protected override int VisualChildrenCount => 1;

    protected override Visual GetVisualChild(int index) => Root;

    /// <summary>
    /// Turn the picture upside down to fit a window <paramref name="height"/>
    /// tall, shifted by the part cut off where it leaves the screen.
    /// </summary>
    public void Flip(double height, double x = 0, double y = 0) => _flip.Matrix = new Matrix(1, 0, 0, -1, -x, height + y);
}

/// <summary>
/// One of a window's children, with its own placement matrix.
/// </summary>
internal sealed class SnowballLayer : DrawingVisual
{
    private readonly MatrixTransform _matrix = new();

    public SnowballLayer() => Transform = _matrix;

    /// <summary>Where the picture sits in its window.</summary>
    public void Place(Matrix matrix) => _matrix.Matrix = matrix;
}

#endregion

#region Windows

/// <summary>
/// A borderless, transparent window that never takes focus, stays out of the
/// taskbar and Alt-Tab, and lets the mouse pass through unless told otherwise.
/// </summary>
internal abstract class SnowballWindow : Window
{
    /// <summary>Windows that hide behind the desktop's own covers.</summary>
    public static readonly HashSet<nint> UnderDock = [];

    private readonly nint _handle;
    private readonly SnowballStage? _stage;
    private (double X, double Y) _cut;

    /// <summary>What the window was last given — tests and the toolbag read it.</summary>
    public Frame Placed { get; private set; }

    protected SnowballWindow(UIElement content, double width, double height)
    {
        WindowStyle = WindowStyle.None;
        AllowsTransparency = true;
        ResizeMode = ResizeMode.NoResize;
        ShowInTaskbar = false;
        Topmost = true;
        ShowActivated = false;
        Background = Brushes.Transparent;
        Content = content;
        // Null when the content is not a stage; every Flip is skipped then.
        _stage = content as SnowballStage;

        // The handle exists before Show, so the extended style is in place when the window first
        // appears.
        _handle = new System.Windows.Interop.WindowInteropHelper(this).EnsureHandle();

        // Click-through, never activated, and hidden from Alt-Tab.
        var style = SnowballNative.GetWindowLongPtrW(_handle, SnowballNative.GwlExStyle).ToInt64();
        style |= SnowballNative.WsExNoActivate | SnowballNative.WsExToolWindow | SnowballNative.WsExTransparent;
        SnowballNative.SetWindowLongPtrW(_handle, SnowballNative.GwlExStyle, new IntPtr(style));

        Place(new Frame(0, 0, width, height));
    }

    /// <summary>
    /// Whether the cursor passes straight through. Off while a fish runs, so
    /// a cursor dropped on one can fish it out; on again once it yields.
    /// </summary>
    public bool IgnoresMouse
    {
        get => _ignoresMouse;
        set
        {
            // Skips rewriting the style when nothing changes.
            if (_ignoresMouse == value)
            {
                return;
            }

            _ignoresMouse = value;
            // The flag the handle was made with, with or without it.
            var style = SnowballNative.GetWindowLongPtrW(_handle, SnowballNative.GwlExStyle).ToInt64();
            style = value
                ? style | SnowballNative.WsExTransparent
                : style & ~SnowballNative.WsExTransparent;
            SnowballNative.SetWindowLongPtrW(_handle, SnowballNative.GwlExStyle, new IntPtr(style));
        }
    }

    /// <summary>
    /// Starts true because the constructor already sets the transparent style; the setter's early
    /// return relies on this field matching the handle.
    /// </summary>
    private bool _ignoresMouse = true;

    /// <summary>Place the window, its picture, and its notion of "Placed" — the one wall the settle paths share.</summary>
    public void Place(Frame target)
    {
        var (x, y, width, height) = SnowballScreens.ToPixels(target);
        // SwpNoZOrder leaves stacking alone; order is set only through OrderFront, OrderOnDesk and
        // OrderBelow.
        SnowballNative.SetWindowPos(_handle, IntPtr.Zero, x, y, width, height, SnowballNative.SwpNoActivate | SnowballNative.SwpNoZOrder);
        Placed = target;
        _cut = (0, 0);
        _stage?.Flip(target.Height);
    }

    /// <summary>
    /// Place the window over none of the screen outside <paramref name="clip"/>.
    /// False when the part on screen is too small for anything; the window is
    /// hidden then.
    /// </summary>
    public bool Place(Frame whole, Frame? clip)
    {
        // The picture moves inside the frame and the frame away from the art:
        // the window is always as small as the clip allows.
        var clipped = whole;
        if (clip is { } bounds)
        {
            var left = Math.Max(whole.MinX, bounds.MinX);
            var right = Math.Min(whole.MaxX, bounds.MaxX);
            var bottom = Math.Max(whole.MinY, bounds.MinY);
            var top = Math.Min(whole.MaxY, bounds.MaxY);

            // Under one point on either axis the window is hidden, and Placed keeps its previous
            // frame.
            if (right - left < 1 || top - bottom < 1)
            {
                if (IsVisible)
                {
                    Hide();
                }
                return false;
            }

            // Here the frame's Y is its bottom edge, since points count up.
            clipped = new Frame(left, bottom, right - left, top - bottom);
        }

        // With whole MinX 100 and clip MinX 150 the cut X is 50: the picture shifts 50 left so its
        // part at 150 meets the window's left edge.
        var cut = (X: clipped.MinX - whole.MinX, Y: clipped.MinY - whole.MinY);
        // An unchanged frame and cut skip SetWindowPos altogether.
        if (Placed == clipped && _cut == cut)
        {
            return true;
        }

        // Place(clipped) resets the cut to zero and flips the picture unshifted, so the cut has to
        // be stored and the flip redone after it, never before.
        Place(clipped);

        // The picture slides inside the cut frame: the stage owns the matrix,
        // the cut lives on it so a clipped window stays the frame it was given.
        _cut = cut;
        _stage?.Flip(clipped.Height, cut.X, cut.Y);
        return true;
    }

    /// <summary>Windows that belong on the desktop's plane go beneath its icons while it is shown.</summary>
    protected virtual bool OnDesk => false;

    internal nint Handle => _handle;

    /// <summary>
    /// Above most windows — or on the desktop's own plane for windows that
    /// belong there while the desktop is behind.
    /// </summary>
    public void OrderFront()
    {
        if (OnDesk && DeskThings.Behind)
        {
            OrderOnDesk();
            return;
        }

        OrderBelow(SnowballNative.TopMost);
    }

    /// <summary>
    /// The desk's own plane: the window drops its topmost flag and is brought
    /// to the front of the desktop.
    /// </summary>
    public void OrderOnDesk()
    {
        // UnderDock lists only windows stacked below a desktop window; a window moved onto the
        // desk's plane leaves it.
        UnderDock.Remove(_handle);
        if (Topmost)
        {
            Topmost = false;
        }

        DeskThings.Front(_handle);
        if (IsVisible)
        {
            return;
        }

        Show();

        // The first front goes on before Show maps, so it is done once more.
        DeskThings.Front(_handle);
    }

    /// <summary><paramref name="window"/> is the desktop to hide behind, or <see cref="SnowballNative.TopMost"/>.</summary>
    public void OrderBelow(nint window)
    {
        // OrderBelow always leaves the window shown and topmost before it restacks.
        if (!IsVisible)
        {
            Show();
        }

        if (!Topmost)
        {
            Topmost = true;
        }

        // Only a real desktop window puts the handle in UnderDock; the TopMost marker takes it
        // out.
        if (window == SnowballNative.TopMost)
        {
            UnderDock.Remove(_handle);
        }
        else
        {
            UnderDock.Add(_handle);
        }

        // NoMove and NoSize make the zeros ignored; only the stacking changes.
        SnowballNative.SetWindowPos(_handle, window, 0, 0, 0, 0, SnowballNative.SwpNoActivate | SnowballNative.SwpNoMove | SnowballNative.SwpNoSize);
    }

    /// <summary>
    /// Restack every visible desk window, bottom first.
    /// </summary>
    public static void SettleAll()
    {
        // Without a running Application there are no windows to restack.
        if (Application.Current is not { } app)
        {
            return;
        }

        // Hidden desk windows are left out, so settling never shows one.
        var order = new List<SnowballWindow>();
        foreach (Window window in app.Windows)
        {
            if (window is SnowballWindow snowball && snowball.OnDesk && snowball.IsVisible)
            {
                order.Add(snowball);
            }
        }

        foreach (var window in DeskThings.BottomFirst(order))
        {
            // Each OrderFront raises its window, so going bottom first leaves the last one on top.
            window.OrderFront();
        }
    }
}

#endregion

#region Paint

/// <summary>
/// Drawing helpers: flat colors, gradients, and points in the picture's own
/// coordinates — top of the art at 0, since the stage flips it for the wall.
/// </summary>
internal static class SnowballPaint
{
    public static Color Rgb(double r, double g, double b, double a = 1) =>
        Color.FromArgb(Channel(a), Channel(r), Channel(g), Channel(b));

    public static SolidColorBrush Solid(double r, double g, double b, double a = 1)
    {
        var brush = new SolidColorBrush(Rgb(r, g, b, a));
        // A frozen brush is immutable and can be shared across threads.
        brush.Freeze();
        return brush;
    }

    /// <summary>A frozen pen — flat ends and mitered joins, or round ones when asked.</summary>
    public static Pen Stroke(Brush brush, double width, bool round = false)
    {
        var cap = round ? PenLineCap.Round : PenLineCap.Flat;
        var pen = new Pen(brush, width) { StartLineCap = cap, EndLineCap = cap };
        pen.LineJoin = round ? PenLineJoin.Round : PenLineJoin.Miter;
        pen.Freeze();
        return pen;
    }

    /// <summary>Color stops for a gradient brush — offsets run 0 through 1.</summary>
    public static GradientStopCollection Stops(params (Color Color, double Offset)[] stops)
    {
        var collection = new GradientStopCollection();
        foreach (var (color, offset) in stops)
        {
            collection.Add(new GradientStop(color, offset));
        }

        return collection;
    }

    /// <summary>A frozen shape, drawn by <paramref name="draw"/>.</summary>
    public static StreamGeometry Shape(Action<StreamGeometryContext> draw)
    {
        var geometry = new StreamGeometry { FillRule = FillRule.Nonzero };
        // The content is committed when the context closes, so Freeze comes after the using block.
        using (var context = geometry.Open())
        {
            draw(context);
        }

        geometry.Freeze();
        return geometry;
    }

    public static void Begin(this StreamGeometryContext context, double x, double y, bool closed = false) =>
        context.BeginFigure(new Point(x, y), isFilled: true, isClosed: closed);

    public static void Line(this StreamGeometryContext context, double x, double y) =>
        context.LineTo(new Point(x, y), isStroked: true, isSmoothJoin: false);

    public static void Quad(this StreamGeometryContext context, double x, double y, double controlX, double controlY) =>
        context.QuadraticBezierTo(new Point(controlX, controlY), new Point(x, y), isStroked: true, isSmoothJoin: false);

    public static void Cubic(this StreamGeometryContext context, double x, double y, double x1, double y1, double x2, double y2) =>
        context.BezierTo(new Point(x1, y1), new Point(x2, y2), new Point(x, y), isStroked: true, isSmoothJoin: false);

    public static void Oval(DrawingContext context, double x, double y, double rx, double ry, Brush fill) =>
        context.DrawEllipse(fill, pen: null, new Point(x, y), rx, ry);

    public static void Box(DrawingContext context, double x, double y, double width, double height, Brush fill) =>
        context.DrawRectangle(fill, pen: null, new Rect(x, y, width, height));

    public static void Rounded(DrawingContext context, double x, double y, double width, double height, double radius, Brush fill) =>
        context.DrawRoundedRectangle(fill, pen: null, new Rect(x, y, width, height), radius, radius);

    /// <summary>
    /// The matrix for a part born to a spot: moved so (anchorX, anchorY) is
    /// the origin, scaled on both axes, turned by <paramref name="angle"/>
    /// radians, then moved to (x, y) in points.
    /// </summary>
    public static Matrix Pose(double anchorX, double anchorY, double scaleX, double scaleY, double angle, double x, double y)
    {
        var matrix = Matrix.Identity;
        matrix.Translate(-anchorX, -anchorY);
        matrix.Scale(scaleX, scaleY);
        // Matrix.Rotate takes degrees. Each call appends, so the steps apply in order: anchor (10,
        // 0), scale 2, angle 0 and spot (100, 50) send (11, 0) to (102, 50).
        matrix.Rotate(angle * 180 / Math.PI);
        matrix.Translate(x, y);
        return matrix;
    }

    /// <summary>
    /// Clamped to 0..1, then rounded: 0.5 gives 128 and 1.2 gives 255.
    /// </summary>
    private static byte Channel(double value) => (byte)Math.Round(Math.Clamp(value, 0, 1) * 255);
}

#endregion
