/*
 * Draws a small snowplough into its own overlay window and animates it frame by frame. The
 * constructor renders the body, four wheel layers and a flashing beacon layer once. The wheels and
 * the beacon are children of the vehicle layer, so they share its pose and its mirroring. After
 * that, Show only changes the window rectangle, the poses and the opacities. OrderUnderDock sets
 * the window's stacking order relative to the handle that SnowballNative reports.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace MeldaFen;

internal sealed class SnowploughPanel : SnowballWindow
{
    /// <summary>
    /// Unscaled size of the drawing; Show multiplies both by scale to size the window.
    /// </summary>
    public const double Length = 112;
    public const double Tall = 66;
    /// <summary>
    /// X of the blade tip in drawing units; Show places this point at the requested front
    /// coordinate.
    /// </summary>
    private const double Tip = 110;
    private const double WheelRadius = 7;
    /// <summary>
    /// X centres of the wheels inside the vehicle layer; every wheel sits at y 10, and Show indexes
    /// this array in step with _wheels.
    /// </summary>
    private static readonly double[] WheelsAt = [15, 33, 51, 69];
    private readonly SnowballStage _stage;
    private readonly List<SnowballLayer> _wheels = new();
    /// <summary>
    /// Accumulated wheel angle; it only ever decreases, by distance over scaled radius.
    /// </summary>
    private double _turned;

    public SnowploughPanel() : this(new SnowballStage())
    {
    }

    private readonly SnowballLayer _vehicle = new();
    private readonly SnowballLayer _beacon = new();

    /// <summary>
    /// Drawing happens once here; later frames reuse these layers and only re-pose them.
    /// </summary>
    private SnowploughPanel(SnowballStage stage) : base(stage, Length, Tall)
    {
        _stage = stage;
        using (DrawingContext context = _vehicle.RenderOpen()) DrawVehicle(context);
        _vehicle.Place(SnowballPaint.Pose(56, 33, 1, 1, 0, 56, 33));
        stage.Root.Children.Add(_vehicle);

        foreach (double wheel in WheelsAt)
        {
            var layer = new SnowballLayer();
            using (DrawingContext context = layer.RenderOpen()) DrawWheel(context);
            // Pivoting at (WheelRadius, WheelRadius) matches DrawWheel's centre of 7,7, so the
            // rotation set in Show spins each wheel in place.
            layer.Place(SnowballPaint.Pose(WheelRadius, WheelRadius, 1, 1, 0, wheel, 10));
            _vehicle.Children.Add(layer);
            _wheels.Add(layer);
        }

        using (DrawingContext context = _beacon.RenderOpen())
        {
            SnowballPaint.Rounded(context, 37, 59, 8, 6, 2, SnowballPaint.Solid(1.0, 0.55, 0.10, 1.0));
        }
        _vehicle.Children.Add(_beacon);
    }

    public void OrderUnderDock()
    {
        // A zero handle falls back to plain front ordering.
        var dock = SnowballNative.LowestTaskbar();
        if (dock == IntPtr.Zero) OrderFront();
        else OrderBelow(dock);
    }

    public bool Show(double front, double way, double bottom, double scale, Frame? clip, double alpha,
        double moved, double time)
    {
        // the blade leads the way it is heading; a negative way mirrors the body
        double left = way > 0 ? front - Tip * scale : front - 2 * scale;
        // Either branch puts the tip at front. With front 500 and scale 2, way 1 gives left 280,
        // so the tip at 220 lands at 500. Way -1 mirrors the tip to x 2, so left 496 plus 4 is
        // again 500.
        var rect = new Frame(left, bottom, Length * scale, Tall * scale);
        // When Place fails, nothing is moved or animated for this frame.
        if (!Place(rect, clip)) return false;
        _stage.Root.Opacity = alpha;

        // Math.Abs keeps the spin direction fixed in body space; mirroring flips it on screen. For
        // example, moved 14 at scale 1 subtracts 2.
        _turned -= Math.Abs(moved) / (WheelRadius * scale);
        // Pivot (56, 33) is the drawing's centre and goes to the window centre; way's sign mirrors
        // it horizontally.
        _vehicle.Place(SnowballPaint.Pose(56, 33, way * scale, scale, 0, rect.Width / 2, rect.Height / 2));
        for (int i = 0; i < _wheels.Count; i++)
            _wheels[i].Place(SnowballPaint.Pose(WheelRadius, WheelRadius, 1, 1, _turned, WheelsAt[i], 10));

        // the flasher toggles every 0.35 seconds
        _beacon.Opacity = (long)(time / 0.35) % 2 == 0 ? 1.0 : 0.35;
        return true;
    }

    private static void DrawVehicle(DrawingContext context)
    {
        var body = SnowballPaint.Solid(0.99, 0.77, 0.20, 1.0);
        var deck = SnowballPaint.Solid(0.86, 0.58, 0.08, 1.0);
        var trim = SnowballPaint.Solid(0.17, 0.19, 0.23, 1.0);

        SnowballPaint.Rounded(context, 66, 32, 4, 14, 1.5, trim);

        SnowballPaint.Rounded(context, 4, 1, 80, 18, 9, trim);
        SnowballPaint.Rounded(context, 80, 11, 16, 6, 2, SnowballPaint.Solid(0.30, 0.33, 0.38, 1.0));

        // a low, flat deck under the cab
        SnowballPaint.Rounded(context, 8, 18, 74, 15, 4, body);
        SnowballPaint.Rounded(context, 8, 18, 74, 3, 1.5, deck);

        // the cab and its window
        SnowballPaint.Rounded(context, 20, 32, 42, 26, 6, body);
        SnowballPaint.Rounded(context, 18, 56, 46, 4, 2, trim);

        var window = new Rect(26, 37, 30, 16);
        // The rounded clip keeps both the pane gradient and the glare inside the window until the
        // Pop.
        context.PushClip(new RectangleGeometry(window, 3, 3));
        var pane = new LinearGradientBrush(SnowballPaint.Stops(
            (SnowballPaint.Rgb(0.80, 0.93, 1.00, 1.0), 0),
            (SnowballPaint.Rgb(0.47, 0.68, 0.90, 1.0), 1)));
        // Absolute mapping makes StartPoint and EndPoint drawing coordinates, so the fade runs
        // from the window's bottom edge to its top edge.
        pane.MappingMode = BrushMappingMode.Absolute;
        pane.StartPoint = new Point(0, window.Bottom);
        pane.EndPoint = new Point(0, window.Top);
        context.DrawRectangle(pane, null, window);
        Geometry glare = SnowballPaint.Shape(path =>
        {
            SnowballPaint.Begin(path, 32, window.Bottom, true);
            SnowballPaint.Line(path, 40, window.Bottom);
            SnowballPaint.Line(path, 31, window.Top);
            SnowballPaint.Line(path, 26, window.Top);
        });
        context.DrawGeometry(SnowballPaint.Solid(1, 1, 1, 0.45), null, glare);
        context.Pop();

        // the blade: a curled, shaded scoop at the front end
        Geometry blade = SnowballPaint.Shape(path =>
        {
            SnowballPaint.Begin(path, 94, 0, true);
            SnowballPaint.Line(path, Tip, 0);
            SnowballPaint.Quad(path, 107, 38, 99, 16);
            SnowballPaint.Line(path, 97, 36);
        });
        // Clipping to the blade lets the plain gradient box fill only the curved scoop.
        context.PushClip(blade);
        var hollow = new LinearGradientBrush(SnowballPaint.Stops(
            (SnowballPaint.Rgb(0.86, 0.90, 0.95, 1.0), 0),
            (SnowballPaint.Rgb(0.55, 0.62, 0.72, 1.0), 1)));
        hollow.MappingMode = BrushMappingMode.Absolute;
        hollow.StartPoint = new Point(96, 0);
        hollow.EndPoint = new Point(Tip, 0);
        SnowballPaint.Box(context, 96, -1, 14, 41, hollow);
        context.Pop();
        // The outline is stroked after the Pop, so the clip does not trim it.
        context.DrawGeometry(null, SnowballPaint.Stroke(SnowballPaint.Solid(0.30, 0.35, 0.42, 1.0), 1, false), blade);

        // the cutting edge along the bottom of the scoop
        SnowballPaint.Rounded(context, 95, 0, 15, 2.5, 1, SnowballPaint.Solid(0.90, 0.30, 0.20, 1.0));
    }

    private static void DrawWheel(DrawingContext context)
    {
        SnowballPaint.Oval(context, 7, 7, 6.5, 6.5, SnowballPaint.Solid(0.74, 0.77, 0.82, 1.0));
        Geometry spokes = SnowballPaint.Shape(path =>
        {
            for (int i = 0; i < 3; i++)
            {
                // This gives three spokes 120 degrees apart, at 0, 2π/3 and 4π/3.
                double angle = i * 2 * Math.PI / 3;
                SnowballPaint.Begin(path, 7, 7, false);
                SnowballPaint.Line(path, 7 + Math.Cos(angle) * 5.5, 7 + Math.Sin(angle) * 5.5);
            }
        });
        context.DrawGeometry(null, SnowballPaint.Stroke(SnowballPaint.Solid(0.30, 0.33, 0.38, 1.0), 1.4, false),
            spokes);
        // The hub is drawn last and covers the spokes' shared inner ends.
        SnowballPaint.Oval(context, 7, 7, 2, 2, SnowballPaint.Solid(0.25, 0.27, 0.31, 1.0));
    }
}
