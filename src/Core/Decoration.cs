/*
 * Drawing helpers for WPF. Trace builds frozen path geometry, and Sketch wraps a DrawingContext to
 * fill, stroke and clip that geometry. Sketch counts its transform and clip pushes so that each
 * Restore pops exactly what was pushed since the matching Save. Strand holds four numbers with
 * fixed bounds that Fitted applies. DecorationPart pairs placement data with a Draw callback that
 * receives a Sketch.
 */
using System.Windows;
using System.Windows.Media;

namespace MeldaFen;

internal readonly record struct Strand(double Length, double Dip, double Rise = 0, double Shift = 0)
{
    public double Length { get; init; } = Length;
    public double Dip { get; init; } = Dip;
    public double Rise { get; init; } = Rise;
    public double Shift { get; init; } = Shift;

    public static readonly Strand Lights = new(260, 18);

    public static readonly (double Lo, double Hi) Lengths = (110, 4000);
    public static readonly (double Lo, double Hi) Dips = (-260, 260);
    public static readonly (double Lo, double Hi) Rises = (-1500, 1500);

    /// <summary>
    /// Each field is clamped to its range. Shift is limited to half the clamped length minus 30,
    /// and never below zero. For example, Length 50 clamps to 110, giving 55 − 30 = 25, so Shift
    /// stays within ±25; Length 4000 allows ±1970.
    /// </summary>
    public Strand Fitted => new(
        Math.Clamp(Length, Lengths.Lo, Lengths.Hi),
        Math.Clamp(Dip, Dips.Lo, Dips.Hi),
        Math.Clamp(Rise, Rises.Lo, Rises.Hi),
        Math.Clamp(Shift, -Math.Max(0, Math.Clamp(Length, Lengths.Lo, Lengths.Hi) / 2 - 30),
                          Math.Max(0, Math.Clamp(Length, Lengths.Lo, Lengths.Hi) / 2 - 30)));
}

internal sealed record DecorationPart(bool Behind, Point Anchor, DecorationMotion Motion, double Value, bool Solid, Action<Sketch> Draw);

internal sealed class Sketch(DrawingContext context)
{
    private DrawingContext _context = context;
    /// <summary>
    /// _pushes counts pushes since the latest Save, and _saves keeps the counts of the outer
    /// levels.
    /// </summary>
    private readonly Stack<int> _saves = new();
    private int _pushes;

    /// <summary>
    /// The outer count is stashed and the count restarts at zero, so the next Restore undoes only
    /// the pushes made after this Save.
    /// </summary>
    public void Save() { _saves.Push(_pushes); _pushes = 0; }

    public void Restore()
    {
        for (var index = 0; index < _pushes; index++) _context.Pop();
        // Save, Translate, Rotate leaves _pushes at 2, so two Pops happen here and the outer count
        // comes back. A Restore with no Save still pops and then resets the count to 0.
        _pushes = _saves.Count > 0 ? _saves.Pop() : 0;
    }

    public void Translate(double x, double y) => Push(new TranslateTransform(x, y));

    /// <summary>
    /// The angle is in radians and is converted to the degrees RotateTransform expects, so π/2
    /// gives 90.
    /// </summary>
    public void Rotate(double turn) => Push(new RotateTransform(turn * 180 / Math.PI));

    public void Scale(double scale) => Push(new ScaleTransform(scale, scale));

    private void Push(Transform transform) { _context.PushTransform(transform); _pushes++; }

    public void Clip(Geometry path) { _context.PushClip(path); _pushes++; }

    /// <summary>
    /// Translate is pushed before rotate and scale, so those two act about the point (x, y). An
    /// angle of 0 or a scale of 1 skips its push.
    /// </summary>
    public void At(double x, double y, Action draw, double angle = 0, double scale = 1)
    {
        Save();
        Translate(x, y);
        if (angle != 0) Rotate(angle);
        if (scale != 1) Scale(scale);
        draw();
        Restore();
    }

    public void Inside(Geometry path, Action draw)
    {
        Save();
        Clip(path);
        draw();
        Restore();
    }

    public void Fill(Geometry path, Color color) => _context.DrawGeometry(new SolidColorBrush(color), null, path);
    public void Fill(Geometry path, Brush brush) => _context.DrawGeometry(brush, null, path);
    public void Stroke(Geometry path, Color color, double width = 1) => _context.DrawGeometry(null, Pen(color, width), path);

    public void Box(double x, double y, double width, double height, Color color) => _context.DrawRectangle(new SolidColorBrush(color), null, new Rect(x, y, width, height));
    public void Dot(double x, double y, double r, Color color) => _context.DrawEllipse(new SolidColorBrush(color), null, new Point(x, y), r, r);
    /// <summary>
    /// Ellipse and Ring take a top-left corner and a size and convert them to a center and radii: x
    /// 10 and width 20 give center x 20 and radius 10.
    /// </summary>
    public void Ellipse(double x, double y, double width, double height, Color color) => _context.DrawEllipse(new SolidColorBrush(color), null, new Point(x + width / 2, y + height / 2), width / 2, height / 2);
    public void Ring(double x, double y, double width, double height, Color color, double line) => _context.DrawEllipse(null, Pen(color, line), new Point(x + width / 2, y + height / 2), width / 2, height / 2);

    /// <summary>
    /// Absolute mapping puts from and to in drawing coordinates rather than as fractions of the
    /// shape's bounds.
    /// </summary>
    public void Across(Geometry path, Color[] colors, double[]? stops, Point from, Point to) => Fill(path, new LinearGradientBrush(Stops(colors, stops), from, to) { MappingMode = BrushMappingMode.Absolute });

    public void Round(Geometry path, Color[] colors, double[]? stops, Point light, Point center, double radius) => Fill(path, new RadialGradientBrush(Stops(colors, stops)) { MappingMode = BrushMappingMode.Absolute, GradientOrigin = light, Center = center, RadiusX = radius, RadiusY = radius });

    public void Halo(Point center, double radius, Color color)
    {
        // Only the alpha drops to zero and the RGB stays, so the fade runs from full color at the
        // center to transparent at the radius.
        Color faint = Color.FromArgb(0, color.R, color.G, color.B);
        var brush = new RadialGradientBrush(Stops([color, faint], null)) { MappingMode = BrushMappingMode.Absolute, GradientOrigin = center, Center = center, RadiusX = radius, RadiusY = radius };
        _context.DrawEllipse(brush, null, center, radius, radius);
    }

    private static Pen Pen(Color color, double width) => new(new SolidColorBrush(color), width) { StartLineCap = PenLineCap.Round, EndLineCap = PenLineCap.Round, LineJoin = PenLineJoin.Round };

    /// <summary>
    /// Given stops are used per color, so they need an entry for each color. Without stops, offsets
    /// are spaced evenly: three colors give 0, 0.5 and 1, and a single color gives 0.
    /// </summary>
    private static GradientStopCollection Stops(Color[] colors, double[]? stops)
    {
        GradientStopCollection collection = [];
        for (int index = 0; index < colors.Length; index++)
            collection.Add(new GradientStop(colors[index], stops?[index] ?? (colors.Length == 1 ? 0 : index / (double)(colors.Length - 1))));
        return collection;
    }
}

/// <summary>
/// A fluent path builder. Move starts a new filled figure, and segment calls append to the current
/// one. Done freezes the geometry, so it can't be changed afterwards.
/// </summary>
internal sealed class Trace
{
    private readonly PathGeometry _geometry = new() { FillRule = FillRule.Nonzero };
    private PathFigure? _figure;
    /// <summary>
    /// _at is the current pen point, so a segment added before any Move starts a figure there, at
    /// (0,0) at first.
    /// </summary>
    private Point _at;

    public Trace Move(double x, double y) { _figure = new PathFigure { StartPoint = new Point(x, y), IsFilled = true }; _geometry.Figures.Add(_figure); _at = new Point(x, y); return this; }
    public Trace Line(double x, double y) => Add(new LineSegment(new Point(x, y), true), x, y);

    public Trace Lines(params (double X, double Y)[] points)
    {
        for (var index = 0; index < points.Length; index++)
        {
            if (index == 0) Move(points[index].X, points[index].Y);
            else Line(points[index].X, points[index].Y);
        }
        return this;
    }

    public Trace Quad(double x, double y, double cx, double cy) => Add(new QuadraticBezierSegment(new Point(cx, cy), new Point(x, y), true), x, y);

    public Trace Curve(double x, double y, double c1x, double c1y, double c2x, double c2y) => Add(new BezierSegment(new Point(c1x, c1y), new Point(c2x, c2y), new Point(x, y), true), x, y);

    /// <summary>
    /// A line, or a Move if no figure exists, reaches the arc's start. The sweep is then split into
    /// pieces of at most a quarter turn, so the small-arc flag is always correct: a sweep of 3π/2
    /// gives 3 pieces. A negative sweep runs counterclockwise.
    /// </summary>
    public Trace Arc(double cx, double cy, double r, double start, double end)
    {
        double dx0 = cx + r * Math.Cos(start), dy0 = cy + r * Math.Sin(start);
        if (_figure is null) Move(dx0, dy0);
        else Line(dx0, dy0);

        double sweep = end - start;
        int pieces = Math.Max(1, (int)Math.Ceiling(Math.Abs(sweep) / (Math.PI / 2)));
        for (int index = 1; index <= pieces; index++)
        {
            double angle = start + sweep * index / pieces;
            double x = cx + r * Math.Cos(angle), y = cy + r * Math.Sin(angle);
            Add(new ArcSegment(new Point(x, y), new Size(r, r), 0, false, sweep < 0 ? SweepDirection.Counterclockwise : SweepDirection.Clockwise, true), x, y);
        }
        return this;
    }

    /// <summary>
    /// Does nothing when no figure exists yet.
    /// </summary>
    public Trace Close() { if (_figure is not null) _figure.IsClosed = true; return this; }

    public Geometry Done
    {
        get { if (!_geometry.IsFrozen) _geometry.Freeze(); return _geometry; }
    }

    /// <summary>
    /// Lets a Trace be passed straight to Sketch methods that take a Geometry, and freezes it on
    /// the way.
    /// </summary>
    public static implicit operator Geometry(Trace trace) => trace.Done;

    private Trace Add(PathSegment segment, double x, double y)
    {
        _figure ??= Move(_at.X, _at.Y)._figure;
        _figure!.Segments.Add(segment);
        _at = new Point(x, y);
        return this;
    }
}
