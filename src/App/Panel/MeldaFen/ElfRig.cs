/*
 * Builds a jointed elf from separately drawn parts and animates it by re-placing each part every
 * frame. The constructor draws the legs, body and arms once and stacks them in Layer in that
 * order, so the arms render over the body and the body over the legs. Place positions and mirrors
 * the whole figure, while Show recomputes the leg, arm and body poses from the time and the active
 * actions.
 */
using System.Windows;
using System.Windows.Media;

namespace MeldaFen;

internal sealed class ElfRig
{
    /// <summary>
    /// Joint points where each leg and arm layer is attached. Index 0 sits at negative x and index
    /// 1 at positive x.
    /// </summary>
    private static readonly Point[] Hips = { new(-4, 15), new(4, 15) };
    private static readonly Point[] Shoulders = { new(-8, 30), new(8, 30) };

    private readonly SnowballLayer[] _legs = { new(), new() };
    private readonly SnowballLayer[] _arms = { new(), new() };
    private readonly SnowballLayer _body = new();

    public SnowballLayer Layer { get; } = new();

    public ElfRig()
    {
        foreach (SnowballLayer leg in _legs)
        {
            using (DrawingContext context = leg.RenderOpen()) DrawLeg(context);
            Layer.Children.Add(leg);
        }
        using (DrawingContext context = _body.RenderOpen()) DrawBody(context);
        Layer.Children.Add(_body);
        foreach (SnowballLayer arm in _arms)
        {
            using (DrawingContext context = arm.RenderOpen()) DrawArm(context);
            Layer.Children.Add(arm);
        }
    }

    public void Place(double x, double y, double facing, double size = 1, double tilt = 0)
    {
        // Facing multiplies both the horizontal scale and the tilt, so facing -1 mirrors the
        // figure and its lean together.
        Layer.Place(SnowballPaint.Pose(0, 0, facing * size, size, facing * tilt, x, y));
    }

    public void Show(double time, bool walking, bool carrying, bool waving, bool holdingUp, bool hopping,
        double? reach = null, double? running = null)
    {
        // A running phase, when given, drives the stride instead of the clock; otherwise the swing
        // follows time * 11. Cadence scales it by 0.95 when running, 0.6 when walking and 0 when
        // standing. The two legs take opposite signs so they alternate.
        double swing = running != null ? Math.Sin(running.Value) : Math.Sin(time * 11);
        double cadence = running != null ? 0.95 * swing : walking ? 0.6 * swing : 0;
        // Hopping adds the same-signed offset to both legs: 0.8 to the first and 0.48 to the
        // second.
        double lift = hopping ? 0.8 : 0;
        _legs[0].Place(SnowballPaint.Pose(4, 16.15, 1, 1, cadence + lift, Hips[0].X, Hips[0].Y));
        _legs[1].Place(SnowballPaint.Pose(4, 16.15, 1, 1, -cadence + lift * 0.6, Hips[1].X, Hips[1].Y));
        // Arms default to swinging against the legs at 80% of the cadence. The branches below
        // replace that in priority order: a free-armed run, carrying, holding up, then waving.
        // Only the first matching branch applies.
        double left = -cadence * 0.8;
        double right = cadence * 0.8;
        if (running != null && carrying == false && waving == false)
        {
            left = 0.5 - Math.Sin(running.Value) * 1.1;
            right = 0.5 + Math.Sin(running.Value) * 1.1;
        }
        else if (carrying)
        {
            left = Math.PI - 0.35 + Math.Sin(time * 3) * 0.05;
            right = -(Math.PI - 0.35) - Math.Sin(time * 3) * 0.05;
        }
        else if (holdingUp)
        {
            right = -(Math.PI - 0.2) + Math.Sin(time * 2.5) * 0.08;
            left = 0.25;
        }
        else if (waving)
        {
            right = -(Math.PI - 0.5) + Math.Sin(time * 9) * 0.35;
        }
        // Hopping overrides the earlier arm choice unless the elf is carrying. A reach value then
        // overrides everything, setting the arms 0.24 apart around the reach angle.
        if (hopping && !carrying)
        {
            double arms = 0.9;
            right = -arms;
            left = arms;
        }
        if (reach != null)
        {
            double level = reach.Value;
            right = level - 0.12;
            left = level + 0.12;
        }
        _arms[0].Place(SnowballPaint.Pose(4, 15.3, 1, 1, left, Shoulders[0].X, Shoulders[0].Y));
        _arms[1].Place(SnowballPaint.Pose(4, 15.3, 1, 1, right, Shoulders[1].X, Shoulders[1].Y));
        // The body rises with the absolute swing, so it lifts twice per stride. At full swing a
        // walk raises it from 13 to 14.2, and a run raises it to 15.5.
        _body.Place(SnowballPaint.Pose(17, 0, 1, 1, 0, 0,
            13 + (running != null ? Math.Abs(swing) * 2.5 : walking ? Math.Abs(swing) * 1.2 : 0)));
    }

    private static void DrawBody(DrawingContext context)
    {
        var skin = SnowballPaint.Solid(0.98, 0.84, 0.72);
        var fur = SnowballPaint.Solid(0.98, 0.98, 1.00);

        SnowballPaint.Rounded(context, 9, 0, 16, 19, 4, TrainPanel.Red);
        SnowballPaint.Box(context, 9, 6, 16, 3, TrainPanel.Gold);
        SnowballPaint.Box(context, 15, 5.5, 4, 4, TrainPanel.Iron);
        TrainPanel.SnowLine(context, 10, 24, 18, 2.5);

        SnowballPaint.Oval(context, 17, 26, 7.5, 7.0, skin);
        var ears = SnowballPaint.Shape(path =>
        {
            SnowballPaint.Begin(path, 10, 27, true);
            SnowballPaint.Line(path, 5, 30);
            SnowballPaint.Line(path, 11, 30);
            SnowballPaint.Begin(path, 24, 27, true);
            SnowballPaint.Line(path, 29, 30);
            SnowballPaint.Line(path, 23, 30);
        });
        context.DrawGeometry(skin, null, ears);
        SnowballPaint.Oval(context, 14.5, 27, 1.0, 1.1, TrainPanel.Iron);
        SnowballPaint.Oval(context, 19.5, 27, 1.0, 1.1, TrainPanel.Iron);
        SnowballPaint.Oval(context, 20.5, 24.5, 1.4, 0.9, SnowballPaint.Solid(0.95, 0.50, 0.45));

        var hat = SnowballPaint.Shape(path =>
        {
            SnowballPaint.Begin(path, 8, 30, true);
            SnowballPaint.Line(path, 26, 30);
            SnowballPaint.Quad(path, 30, 38, 24, 36);
            SnowballPaint.Quad(path, 8, 30, 15, 38);
        });
        context.DrawGeometry(TrainPanel.Green, null, hat);
        SnowballPaint.Rounded(context, 7, 29, 20, 3.5, 1.5, fur);
        SnowballPaint.Oval(context, 30, 38, 2.4, 2.4, fur);
    }

    private static void DrawLeg(DrawingContext context)
    {
        SnowballPaint.Rounded(context, 1, 3, 6, 14, 2, TrainPanel.Red);
        var cuff = SnowballPaint.Solid(0.98, 0.98, 1.00);
        // Stripes fall at y 5, 9 and 13; the next value, 17, fails the bound, so each leg gets
        // three.
        for (double y = 5; y < 16; y += 4)
            SnowballPaint.Box(context, 1, y, 6, 2, cuff);
        SnowballPaint.Rounded(context, 0, 0, 9, 4.5, 2, TrainPanel.Green);
        SnowballPaint.Oval(context, 9, 3.5, 1.8, 1.8, TrainPanel.Green);
    }

    private static void DrawArm(DrawingContext context)
    {
        SnowballPaint.Rounded(context, 1.5, 4, 5, 12, 2.5, TrainPanel.Red);
        SnowballPaint.Rounded(context, 1, 3.5, 6, 2.5, 1, SnowballPaint.Solid(0.98, 0.98, 1.00));
        SnowballPaint.Oval(context, 4, 2.2, 2.4, 2.2, SnowballPaint.Solid(0.98, 0.84, 0.72));
    }
}
