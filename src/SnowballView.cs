/*
 * Paints a snowball onto four stacked drawing layers and re-poses them each frame. Show remembers
 * which radius, decor and look the layers last drew. It calls Draw again only when the radius
 * moves by half a unit or more, the decor changes, or the look changes on a decorated ball.
 * Otherwise it scales the existing drawings by the ratio of the new size to the drawn size. The
 * speck layer also turns by the given angle, and its pattern comes from the seed, so every redraw
 * puts the specks in the same places.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace MeldaFen;

/// <summary>
/// The rolled snowball, painted with WPF: an off-white sphere with a bluish shade on top and scattered
/// speckles, optionally dressed as a snowman's head or body.
/// </summary>
internal sealed class SnowballView : SnowballStage
{
    public enum Decor
    {
        Plain,
        /// <summary>the snowman's head on the ball</summary>
        Head,
        /// <summary>the snowman's body on the ball</summary>
        Body,
    }

    private readonly ulong _seed;
    /// <summary>
    /// Null until the first Show; afterwards it holds the parameters that the layer contents were
    /// drawn with.
    /// </summary>
    private (double Radius, Decor Decor, SnowmanLook Look)? _drawn;

    private readonly SnowballLayer _back = new(), _body = new(), _specks = new(), _front = new();

    public SnowballView(ulong seed)
    {
        _seed = seed;
        // The order of these additions sets the stacking: back decor, then ball, then specks, then
        // front decor on top.
        Root.Children.Add(_back);
        Root.Children.Add(_body);
        Root.Children.Add(_specks);
        Root.Children.Add(_front);
    }

    /// <summary>Extra painted room around the ball for its decor.</summary>
    public static double Pad(Decor decor, double radius) => decor switch
    {
        Decor.Plain => Math.Max(3, radius * 0.1),
        Decor.Head => radius * 0.95,
        _ => radius * 0.75,
    };

    public Action? Grabbed { get; set; }

    public Action? Released { get; set; }

    /// <summary>redraws only when the size, decor or look changes; otherwise rescales the last drawing</summary>
    public void Show(double radius, double angle, Decor decor, SnowmanLook look)
    {
        // The look is only compared for Head and Body, because a Plain ball draws no snowman art.
        if (_drawn is not { } drawn || Math.Abs(drawn.Radius - radius) >= .5 || drawn.Decor != decor || (decor != Decor.Plain && drawn.Look != look))
        {
            Draw(radius, decor, look);
            _drawn = (radius, decor, look);
        }
        var drawnRadius = _drawn.Value.Radius;
        var pad = Pad(decor, radius);
        var fit = radius / drawnRadius;
        // Example: a Plain ball drawn at radius 20 has pad 3 and width 46; Show at radius 20.4
        // keeps that drawing, giving fit 1.02 and framing 46.8/46 ≈ 1.017. For Head and Body the
        // pad is proportional to the radius, so framing equals fit.
        var framing = 2 * (radius + pad) / (2 * (drawnRadius + Pad(decor, drawnRadius)));
        _back.Place(SnowballPaint.Pose(anchorX: 0, anchorY: 0, scaleX: framing, scaleY: framing, angle: 0, x: 0, y: 0));
        _front.Place(SnowballPaint.Pose(anchorX: 0, anchorY: 0, scaleX: framing, scaleY: framing, angle: 0, x: 0, y: 0));
        _body.Place(SnowballPaint.Pose(anchorX: 0, anchorY: 0, scaleX: fit, scaleY: fit, angle: 0, x: pad, y: pad));
        // Only the specks take the angle, and they are placed at the current ball centre, pad +
        // radius.
        _specks.Place(SnowballPaint.Pose(anchorX: drawnRadius, anchorY: drawnRadius, scaleX: fit, scaleY: fit, angle: angle, x: pad + radius, y: pad + radius));
    }

    private void Draw(double radius, Decor decor, SnowmanLook look)
    {
        using (var context = _body.RenderOpen())
        {
            DrawBall(context, radius);
        }
        using (var context = _specks.RenderOpen())
        {
            DrawSpecks(context, radius, _seed);
        }
        var width = 2 * (radius + Pad(decor, radius));
        var center = new Point(width / 2, width / 2);
        // These using declarations keep both contexts open until the method returns. For a Plain
        // ball they still open and close empty, which replaces any earlier decor drawing.
        using var backArt = _back.RenderOpen();
        using var frontArt = _front.RenderOpen();
        if (decor == Decor.Head)
        {
            SnowmanArt.Head(frontArt, look, center, radius);
        }
        else if (decor == Decor.Body)
        {
            SnowmanArt.Back(backArt, look, center, radius);
            SnowmanArt.Front(frontArt, look, center, radius);
        }
    }

    public static void DrawBall(DrawingContext context, double r)
    {
        var side = 2 * r;
        var center = new Point(r, r);
        // Inset by half a unit so the ellipse stays inside the 2r square that the layer's pad
        // offset assumes.
        var ball = r - .5;
        var sheen = new RadialGradientBrush(SnowballPaint.Stops(
        [
            (SnowballPaint.Rgb(1, 1, 1, 1), 0),
            (SnowballPaint.Rgb(.96, .975, 1), .4),
            (SnowballPaint.Rgb(.84, .88, .95), .82),
            (SnowballPaint.Rgb(.72, .78, .89), 1),
        ]))
        {
            MappingMode = BrushMappingMode.Absolute,
            GradientOrigin = new Point(r * .7, r * 1.35),
            Center = center,
            RadiusX = r * 1.05,
            RadiusY = r * 1.05,
        };
        context.DrawEllipse(sheen, null, center, ball, ball);
        var skyShade = new LinearGradientBrush(SnowballPaint.Stops(
        [
            (SnowballPaint.Rgb(.5, .58, .72, .28), 0),
            (SnowballPaint.Rgb(.5, .58, .72, 0), 1),
        ]))
        {
            // Absolute coordinates: the bluish tint fades from 0.28 alpha at the top edge to none
            // at mid-height (y = r).
            MappingMode = BrushMappingMode.Absolute,
            StartPoint = new Point(0, 0),
            EndPoint = new Point(0, side * .5),
        };
        context.DrawEllipse(skyShade, null, center, ball, ball);
        context.DrawEllipse(null, SnowballPaint.Stroke(SnowballPaint.Solid(.45, .53, .66, .35), 1), center, ball - .3, ball - .3);
    }

    /// <summary>seeded confetti, kept inside the ball: bright flecks mixed among darker ones</summary>
    private static void DrawSpecks(DrawingContext context, double r, ulong seed)
    {
        // The OR with 1 makes the starting state odd, so a zero seed does not start the generator
        // at zero.
        var state = seed | 1;
        double Next()
        {
            state = state * 6364136223846793005 + 1442695040888963407;
            // Keeps the top 53 bits and divides by 2^53, giving a double in [0, 1).
            return (state >> 11) / (double)(1ul << 53);
        }
        // Clips specks to a disc one unit inside the ball; the Pop below removes the clip.
        context.PushClip(new EllipseGeometry(new Point(r, r), r - 1, r - 1));
        // Example: r = 40 gives 8 + 8 = 16 specks.
        var count = 8 + (int)(r / 5);
        for (var i = 0; i < count; i++)
        {
            var angle = Next() * 2 * Math.PI;
            // The square root spreads the specks evenly over the area of a disc of radius 0.8r,
            // instead of bunching them at the centre.
            var distance = Math.Sqrt(Next()) * 0.8 * r;
            var size = r * (0.07 + Next() * 0.11);
            // Indices 0, 3, 6… are bright. Only darker specks draw one more number for their
            // alpha, so the sequence depends on this branch.
            var brush = i % 3 == 0 ? SnowballPaint.Solid(1, 1, 1, 0.7) : SnowballPaint.Solid(.6, .68, .8, .1 + Next() * .12);
            SnowballPaint.Oval(context, r + Math.Cos(angle) * distance, r + Math.Sin(angle) * distance, size, size * .8, brush);
        }
        context.Pop();
    }
}
