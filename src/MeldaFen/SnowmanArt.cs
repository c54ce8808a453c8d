/*
 * Draws a snowman's face, neckwear, hats, capes, body outfits, stick arms and held items onto a
 * WPF DrawingContext, measuring every shape in head radii from a centre point. The three public
 * entry points split the work into layers. Back draws the cape and arms, Head draws the face,
 * neckwear and hat, and Front draws the body outfit, buttons and held item; their summaries place
 * Back behind the snowball and Front over it. A SnowmanLook value chooses, through switches, which
 * branch draws each part. The Frame record converts frame units to pixels for all shapes, and
 * small wrappers feed points into geometry built through SnowballPaint.Shape. Every clip or
 * transform pushed onto the context is popped before the branch ends, so callers get the context
 * stack back unchanged.
 */
using System.Windows;
using System.Windows.Media;

namespace MeldaFen;

/// <summary>Draws the snowman's faces, hats, neckwear, outfits and held items. Coordinates are in head radii relative to the head center.</summary>
internal static class SnowmanArt
{
    /// <summary>
    /// Five brushes shared by many shapes below. SnowballPaint.Solid is called with red, green,
    /// blue and alpha channel values between 0 and 1 throughout this class.
    /// </summary>
    private static readonly SolidColorBrush Coal = SnowballPaint.Solid(0.13, 0.13, 0.16, 1.0);
    private static readonly SolidColorBrush Red = SnowballPaint.Solid(0.84, 0.16, 0.20, 1.0);
    private static readonly SolidColorBrush White = SnowballPaint.Solid(0.98, 0.98, 1.0, 1.0);
    private static readonly SolidColorBrush Gold = SnowballPaint.Solid(0.98, 0.76, 0.20, 1.0);
    private static readonly SolidColorBrush Wood = SnowballPaint.Solid(0.42, 0.27, 0.15, 1.0);

    /// <summary>
    /// Maps head-radius units to pixels around centre C with radius R. With C = (200, 300) and R =
    /// 50, P(0.5, -1) gives (225, 250). In this frame, hat shapes use positive y, while the mouth
    /// and neckwear use negative y.
    /// </summary>
    private readonly record struct Frame(Point C, double R)
    {
        /// <summary>
        /// Scales and offsets separately on each axis, so both axes share the single scale R and
        /// circles stay round.
        /// </summary>
        public Point P(double x, double y) => new(C.X + x * R, C.Y + y * R);
        /// <summary>
        /// Accepts the two corners in either order. It takes the smaller x and y as the origin and
        /// the absolute spans as the size. With C = (0, 0) and R = 100, Rect(-0.66, -0.16, -0.38,
        /// 0.02) gives origin (-66, -16), width 28 and height 18.
        /// </summary>
        public Rect Rect(double x0, double y0, double x1, double y1)
        {
            var o = P(Math.Min(x0, x1), Math.Min(y0, y1));
            return new Rect(o.X, o.Y, Math.Abs(x1 - x0) * R, Math.Abs(y1 - y0) * R);
        }
    }

    /// <summary>
    /// Draws a filled circle with no outline. Both the position and the radius size are in head
    /// radii, so Dot(f, 0, 0.1, 0.075, ...) at R = 40 draws a circle of radius 3 pixels.
    /// </summary>
    private static void Dot(DrawingContext context, Frame f, double x, double y, double size, Brush fill)
        => context.DrawEllipse(fill, null, f.P(x, y), size * f.R, size * f.R);

    /// <summary>
    /// Converts a rectangle into the centre-plus-radii form that DrawEllipse needs, so every
    /// ellipse can be laid out with Frame.Rect corners. Either the fill or the pen may be null,
    /// giving an outline-only or a fill-only shape.
    /// </summary>
    private static void Ellipse(DrawingContext context, Rect rect, Brush? fill, Pen? pen = null)
        => context.DrawEllipse(fill, pen, new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2), rect.Width / 2, rect.Height / 2);

    /// <summary>
    /// Uses the same corner radius on both axes, so the rounded corners are circular.
    /// </summary>
    private static void Round(DrawingContext context, Rect rect, double corner, Brush fill)
        => context.DrawRoundedRectangle(fill, null, rect, corner, corner);

    /// <summary>
    /// Builds a frozen pen whose cap style applies to both line ends and to each dash end. The
    /// width is in pixels, so callers pass values such as Math.Max(1.0, f.R * 0.06). This keeps
    /// strokes at least one pixel wide when the snowman is drawn small.
    /// </summary>
    private static Pen Line(Brush brush, double width, PenLineCap cap = PenLineCap.Round, PenLineJoin join = PenLineJoin.Miter, double[]? dashes = null)
    {
        var pen = new Pen(brush, width) { StartLineCap = cap, EndLineCap = cap, DashCap = cap, LineJoin = join };
        if (dashes is not null)
        {
            // WPF measures dash and gap lengths in multiples of the pen thickness, so each pixel
            // length is divided by the width. Dashes of 7 and 3.5 pixels on a 7-pixel pen become 1
            // and 0.5.
            var list = new DoubleCollection();
            foreach (var d in dashes) list.Add(d / width);
            pen.DashStyle = new DashStyle(list, 0);
        }
        // Freezing makes the pen immutable, which WPF requires before it can be shared or used off
        // its creating thread. No caller changes the pen after this point.
        pen.Freeze();
        return pen;
    }

    /// <summary>
    /// Starts a figure whose isFilled flag is always true. Open figures such as arms and strokes
    /// still get no fill, because those callers pass a null brush to DrawGeometry.
    /// </summary>
    private static void Move(StreamGeometryContext path, Point point, bool closed = false) => path.BeginFigure(point, true, closed);
    /// <summary>
    /// Adds a stroked segment with smooth joins. Because the figure is filled, the segment also
    /// bounds the filled area.
    /// </summary>
    private static void To(StreamGeometryContext path, Point point) => path.LineTo(point, true, true);
    /// <summary>
    /// The argument order differs from BezierTo: the end point comes first, then the two control
    /// points. Every Curve call in this class follows that order.
    /// </summary>
    private static void Curve(StreamGeometryContext path, Point to, Point c1, Point c2) => path.BezierTo(c1, c2, to, true, true);
    /// <summary>
    /// As with Curve, the end point is the first argument and the control point is the second.
    /// </summary>
    private static void QuadTo(StreamGeometryContext path, Point to, Point control) => path.QuadraticBezierTo(control, to, true, true);

    /// <summary>Circular arc made of line segments, angles in radians. Without begin it continues from the current point.</summary>
    public static void Arc(StreamGeometryContext path, Point c, double radius, double start, double end, bool clockwise, bool begin = false)
    {
        // Moves end by whole turns so the sweep runs in the requested direction. Clockwise means
        // decreasing angle, so end is lowered until it is no larger than start. Otherwise it is
        // raised until it is no smaller. From 1.1π to 0 clockwise, the sweep stays -1.1π. If end
        // equals start, the sweep is zero and every point is the same.
        if (clockwise) while (end > start) end -= Math.PI * 2;
        else while (end < start) end += Math.PI * 2;
        // Uses one segment per π/32 of sweep, with a minimum of 8. A half circle gives 32 segments
        // (33 points), a full circle 64 segments, and a short arc of 0.1 rad still 8.
        var steps = Math.Max(8, (int)(Math.Abs(end - start) / (Math.PI / 32)));
        for (var i = 0; i <= steps; i++)
        {
            // Interpolates linearly from start to end, so the first and last points lie exactly on
            // the requested angles. The loop is inclusive, so the arc ends precisely at end.
            var angle = start + (end - start) * i / steps;
            var point = new Point(c.X + Math.Cos(angle) * radius, c.Y + Math.Sin(angle) * radius);
            // When begin is false, the first arc point is joined by a straight line from wherever
            // the path currently ends. The heart and the candy-cane hook chain their arcs this
            // way.
            if (i == 0 && begin) Move(path, point); else To(path, point);
        }
    }

    /// <summary>
    /// Builds a closed heart whose notch is at (x, y − 0.5s). It runs a Bézier out to the left
    /// lobe, two clockwise arcs of radius 0.25s centred at y + 0.18s, and a mirrored Bézier back to
    /// the notch. The arcs each sweep 1.1π, so they overlap slightly where the lobes meet at the
    /// centre line. The shape is filled only, with no outline.
    /// </summary>
    public static void Heart(DrawingContext context, Point point, double s, Brush fill)
    {
        var heart = SnowballPaint.Shape(path =>
        {
            // The closed flag makes WPF join the final curve back to this notch point
            // automatically.
            Move(path, new Point(point.X, point.Y - s * 0.50), true);
            Curve(path, new Point(point.X - s * 0.50, point.Y + s * 0.15), new Point(point.X - s * 0.20, point.Y - s * 0.25), new Point(point.X - s * 0.50, point.Y - s * 0.10));
            // This arc starts at angle 1.1π, which lies at (x − 0.488s, y + 0.103s). The preceding
            // curve ended at (x − 0.5s, y + 0.15s), so a short straight connector bridges the two.
            Arc(path, new Point(point.X - s * 0.25, point.Y + s * 0.18), s * 0.25, Math.PI * 1.1, 0, true);
            Arc(path, new Point(point.X + s * 0.25, point.Y + s * 0.18), s * 0.25, Math.PI, -Math.PI * 0.1, true);
            Curve(path, new Point(point.X, point.Y - s * 0.50), new Point(point.X + s * 0.50, point.Y - s * 0.10), new Point(point.X + s * 0.20, point.Y - s * 0.25));
        });
        context.DrawGeometry(fill, null, heart);
    }

    /// <summary>
    /// Draws the face first, then any neckwear, then the hat, so each later part covers the earlier
    /// ones. The carrot nose is drawn inside Face. Body outfits for which OnNeck is false are left
    /// to Front.
    /// </summary>
    public static void Head(DrawingContext context, SnowmanLook look, Point center, double radius)
    {
        var f = new Frame(center, radius);
        Face(context, look.Face, f);
        // The property pattern skips this step when Outfit is null. SnowmanLook.OnNeck decides
        // whether the outfit belongs to the head layer here or to the body layer in Front.
        if (look.Outfit is { } outfit && SnowmanLook.OnNeck(outfit)) Neck(context, outfit, f);
        if (look.Hat is { } hat) Hat(context, hat, f);
    }

    /// <summary>
    /// Chooses eyes and a mouth for the face kind from a switch, then always adds the carrot. The
    /// local helpers capture the frame, the context and the eye anchors, so every case places its
    /// features relative to the same two eye points.
    /// </summary>
    private static void Face(DrawingContext context, SnowmanFace face, Frame f)
    {
        // Anchors for the left and right eye in head radii. The eyes are deliberately unequal,
        // with the right one 0.03 higher and closer to the centre. Most cases offset from these
        // constants rather than using fixed coordinates.
        const double lx = -0.30, ly = 0.22, rx = 0.16, ry = 0.25;
        // The default stroke width is 6.5% of the radius, but never under one pixel. At R = 10
        // this gives 1.0 rather than 0.65.
        var line = Math.Max(1.0, f.R * 0.065);
        void Both(double size = 0.085)
        {
            Dot(context, f, lx, ly, size, Coal);
            Dot(context, f, rx, ry, size, Coal);
        }
        // Places count coal dots on an arc of 1.6 rad. A happy mouth spans −2.35 to −0.75 rad on
        // radius 0.42. A sad mouth spans 0.75 to 2.35 rad on radius 0.30, shifted down by 0.62.
        // The count must be at least 2, because t divides by count − 1.
        void Mouth(int count = 5, bool sad = false)
        {
            for (var i = 0; i < count; i++)
            {
                // Spreads the dots evenly from t = 0 to t = 1. With the default count of 5, t
                // takes the values 0, 0.25, 0.5, 0.75 and 1.
                var t = (double)i / (count - 1);
                // For the happy mouth with five dots, the middle dot has a = −1.55. Its x is
                // cos(a)·0.45 − 0.05 ≈ −0.04, and its y is sin(a)·0.42 + 0.02 ≈ −0.40, the lowest
                // point. The sad mouth reverses this: the middle is at y ≈ −0.32 and the ends at
                // about −0.42.
                var a = sad ? 0.75 + t * 1.6 : -2.35 + t * 1.6;
                var y = sad ? -0.62 + Math.Sin(a) * 0.30 : Math.Sin(a) * 0.42 + 0.02;
                Dot(context, f, Math.Cos(a) * 0.45 - 0.05, y, 0.045, Coal);
            }
        }
        // Strokes an arc of radius size around (x, y), trimmed by 0.2 rad at each end. With up set
        // it sweeps from 0.2 to π − 0.2. Otherwise it sweeps the opposite half, from π + 0.2 to 2π
        // − 0.2. Both sweeps run with increasing angle.
        void Smile(double x, double y, bool up, double width, double size = 0.10)
        {
            // Passes begin as true so the arc opens its own figure, because the geometry holds
            // nothing else.
            var arc = SnowballPaint.Shape(path => Arc(path, f.P(x, y), size * f.R, up ? 0.2 : 0.2 + Math.PI, up ? -0.2 + Math.PI : -0.2 + Math.PI * 2, false, true));
            context.DrawGeometry(null, Line(Coal, width), arc);
        }
        // Creates a fresh 45%-alpha pink brush on each call and uses it for two cheek ellipses at
        // slightly different heights. The unequal heights follow the unequal eye anchors.
        void Blush()
        {
            var blush = SnowballPaint.Solid(1.0, 0.45, 0.55, 0.45);
            Ellipse(context, f.Rect(-0.66, -0.16, -0.38, 0.02), blush);
            Ellipse(context, f.Rect(0.34, -0.12, 0.60, 0.05), blush);
        }

        // An enum value without a case draws no eyes or mouth, but still gets the carrot below the
        // switch.
        switch (face)
        {
            case SnowmanFace.Classic:
                Both();
                Mouth();
                break;
            case SnowmanFace.Happy:
                // Eyes drawn as arcs placed 0.04 below the anchors, rather than as coal dots.
                Smile(lx, ly - 0.04, true, line);
                Smile(rx, ry - 0.04, true, line);
                Blush();
                // A closed, filled half-disc mouth. The Bézier dips to control points at y −0.62
                // and the closing edge returns straight to the start. The pink ellipse drawn next
                // sits inside it as a tongue.
                var happyMouth = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(-0.42, -0.20), true);
                    Curve(path, f.P(0.24, -0.20), f.P(-0.36, -0.62), f.P(0.18, -0.62));
                });
                context.DrawGeometry(Coal, null, happyMouth);
                Ellipse(context, f.Rect(-0.20, -0.47, 0.04, -0.36), SnowballPaint.Solid(0.95, 0.42, 0.45, 1.0), null);
                break;
            case SnowmanFace.Wink:
                Dot(context, f, lx, ly, 0.085, Coal);
                // The right eye becomes an open chevron: out to the upper left, in to a point 0.04
                // right of the anchor, and back down.
                var wink = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(rx - 0.11, ry + 0.06));
                    To(path, f.P(rx + 0.04, ry));
                    To(path, f.P(rx - 0.11, ry - 0.06));
                });
                context.DrawGeometry(null, Line(Coal, line), wink);
                Mouth();
                Blush();
                break;
            case SnowmanFace.Cool:
                var lens = SnowballPaint.Solid(0.08, 0.08, 0.11, 1.0);
                // Each lens is a rounded rectangle 0.38 wide and 0.25 tall, centred 0.005 below
                // its eye anchor. The tuple loop keeps both lenses identical.
                foreach (var (gx, gy) in new[] { (lx, ly), (rx, ry) })
                    Round(context, f.Rect(gx - 0.19, gy - 0.13, gx + 0.19, gy + 0.12), f.R * 0.08, lens);
                // One geometry holds two open segments. The first is the bridge from the left
                // lens's right edge to the right lens's left edge. The second is a temple arm from
                // the left lens's outer edge to (−0.82, 0.32).
                var bridge = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(lx + 0.18, ly + 0.06));
                    To(path, f.P(rx - 0.18, ry + 0.06));
                    Move(path, f.P(lx - 0.18, ly + 0.06));
                    To(path, f.P(-0.82, 0.32));
                });
                context.DrawGeometry(null, Line(lens, Math.Max(1.0, f.R * 0.05)), bridge);
                // A short diagonal glint inside each lens, drawn in translucent white at a thinner
                // pen width.
                var shine = SnowballPaint.Shape(path =>
                {
                    foreach (var (gx, gy) in new[] { (lx, ly), (rx, ry) })
                    {
                        Move(path, f.P(gx - 0.11, gy + 0.05));
                        To(path, f.P(gx - 0.03, gy - 0.04));
                    }
                });
                context.DrawGeometry(null, Line(SnowballPaint.Solid(1, 1, 1, 0.55), Math.Max(0.6, f.R * 0.03)), shine);
                // The quadratic curve bends toward control point (−0.05, −0.42). Its ends, at
                // −0.30 and −0.20, sit at different heights, which gives a lopsided mouth line.
                var frown = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(-0.36, -0.30));
                    QuadTo(path, f.P(0.18, -0.20), f.P(-0.05, -0.42));
                });
                context.DrawGeometry(null, Line(Coal, Math.Max(1.0, f.R * 0.06)), frown);
                break;
            case SnowmanFace.Surprised:
                // Eyes enlarged to radius 0.11, each with a small white catch-light offset up and
                // to the right. These are drawn after the coal dots so they show on top.
                Both(0.11);
                Dot(context, f, lx + 0.035, ly + 0.04, 0.035, White);
                Dot(context, f, rx + 0.035, ry + 0.04, 0.035, White);
                // Raised brows: 0.17-radius arcs placed 0.08 above each eye, stroked with a
                // thinner pen than the default line.
                Smile(lx, ly + 0.08, true, Math.Max(1.0, f.R * 0.045), 0.17);
                Smile(rx, ry + 0.08, true, Math.Max(1.0, f.R * 0.045), 0.17);
                // The O-shaped mouth is an unfilled ellipse drawn with a pen of at least 1.2
                // pixels.
                Ellipse(context, f.Rect(-0.20, -0.50, 0.00, -0.24), null, Line(Coal, Math.Max(1.2, f.R * 0.07)));
                break;
            case SnowmanFace.Sleepy:
                // With up set to false, these arcs bow the other way from Happy's eyes.
                Smile(lx, ly + 0.03, false, line);
                Smile(rx, ry + 0.03, false, line);
                // Despite the local name, this curve sits at y −0.34 in the mouth region, not at
                // the eye anchors.
                var closedEyes = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(-0.20, -0.34));
                    QuadTo(path, f.P(0.02, -0.34), f.P(-0.09, -0.40));
                });
                context.DrawGeometry(null, Line(Coal, Math.Max(1.0, f.R * 0.055)), closedEyes);
                var zzz = SnowballPaint.Shape(path =>
                {
                    // Each tuple gives a letter's lower-left corner and its size. The path draws a
                    // Z: top edge, diagonal down to (x, y), then bottom edge. The second letter is
                    // 0.22 in size, up and to the right of the first at 0.16.
                    foreach (var (x, y, s) in new[] { (0.50, 0.62, 0.16), (0.78, 0.90, 0.22) })
                    {
                        Move(path, f.P(x, y + s));
                        To(path, f.P(x + s, y + s));
                        To(path, f.P(x, y));
                        To(path, f.P(x + s, y));
                    }
                });
                context.DrawGeometry(null, Line(SnowballPaint.Solid(0.35, 0.5, 0.85, 1.0), Math.Max(1.0, f.R * 0.05)), zzz);
                break;
            case SnowmanFace.Grumpy:
                Both();
                // Each brow runs from outer-high to inner-low: from 0.24 above the eye at the
                // outside edge down to 0.12 above it at the inside edge. The right brow mirrors
                // the left by swapping the signs of the offsets.
                var brows = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(lx - 0.15, ly + 0.24));
                    To(path, f.P(lx + 0.12, ly + 0.12));
                    Move(path, f.P(rx + 0.15, ry + 0.24));
                    To(path, f.P(rx - 0.12, ry + 0.12));
                });
                context.DrawGeometry(null, Line(Coal, Math.Max(1.0, f.R * 0.07)), brows);
                // Five dots on the sad arc, whose middle sits higher than its ends.
                Mouth(5, true);
                break;
            case SnowmanFace.Love:
                // Each heart is 0.22 radii in size, placed 0.02 below its eye anchor. A new red
                // brush is created for each heart.
                Heart(context, f.P(lx, ly - 0.02), f.R * 0.22, SnowballPaint.Solid(0.9, 0.12, 0.25, 1.0));
                Heart(context, f.P(rx, ry - 0.02), f.R * 0.22, SnowballPaint.Solid(0.9, 0.12, 0.25, 1.0));
                Mouth();
                Blush();
                break;
            case SnowmanFace.Tongue:
                var sparkles = SnowballPaint.Shape(path =>
                {
                    // side mirrors the chevrons: the left one points right (side 1) and the right
                    // one points left (side −1). Each runs 0.10 outward, then to its tip 0.07
                    // inward from the anchor.
                    foreach (var (centerX, centerY, side) in new[] { (lx, ly, 1.0), (rx, ry, -1.0) })
                    {
                        Move(path, f.P(centerX - side * 0.10, centerY + 0.09));
                        To(path, f.P(centerX + side * 0.07, centerY));
                        To(path, f.P(centerX - side * 0.10, centerY - 0.09));
                    }
                });
                context.DrawGeometry(null, Line(Coal, Math.Max(1.0, f.R * 0.07)), sparkles);
                // The same half-disc shape as Happy's mouth, with its controls at −0.60 instead of
                // −0.62.
                var tongueMouth = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(-0.42, -0.20), true);
                    Curve(path, f.P(0.24, -0.20), f.P(-0.36, -0.60), f.P(0.18, -0.60));
                });
                context.DrawGeometry(Coal, null, tongueMouth);
                // The tongue is a rounded rectangle reaching from −0.30 down to −0.66, past the
                // mouth's edge. The darker stroke drawn next marks its centre line.
                Round(context, f.Rect(-0.20, -0.66, 0.06, -0.30), f.R * 0.13, SnowballPaint.Solid(0.96, 0.42, 0.50, 1.0));
                var tongueStroke = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(-0.07, -0.42));
                    To(path, f.P(-0.07, -0.58));
                });
                context.DrawGeometry(null, Line(SnowballPaint.Solid(0.78, 0.24, 0.32, 1.0), Math.Max(0.7, f.R * 0.03)), tongueStroke);
                break;
            case SnowmanFace.StarEyes:
                // Each eye is a filled gold star of outer radius 0.17, outlined by a thin orange
                // pen.
                var starPen = Line(SnowballPaint.Solid(0.80, 0.50, 0.05, 1.0), Math.Max(0.6, f.R * 0.025));
                foreach (var (x, y) in new[] { (lx, ly), (rx, ry) })
                    context.DrawGeometry(Gold, starPen, StarPath(f.P(x, y), f.R * 0.17));
                var starMouth = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(-0.42, -0.20), true);
                    Curve(path, f.P(0.24, -0.20), f.P(-0.36, -0.58), f.P(0.18, -0.58));
                });
                context.DrawGeometry(Coal, null, starMouth);
                Ellipse(context, f.Rect(-0.20, -0.45, 0.04, -0.35), SnowballPaint.Solid(0.95, 0.42, 0.45, 1.0), null);
                break;
            case SnowmanFace.Blush:
                // Small eyes of radius 0.075, with 0.12-radius arcs placed 0.16 above them.
                Both(0.075);
                Smile(lx, ly + 0.16, true, Math.Max(0.8, f.R * 0.045), 0.12);
                Smile(rx, ry + 0.16, true, Math.Max(0.8, f.R * 0.045), 0.12);
                var blushMarks = SnowballPaint.Solid(1.0, 0.40, 0.52, 0.6);
                Ellipse(context, f.Rect(-0.74, -0.20, -0.36, 0.06), blushMarks);
                Ellipse(context, f.Rect(0.30, -0.16, 0.66, 0.08), blushMarks);
                // Six short diagonal ticks, three on each cheek, each rising 0.06 right and 0.10
                // up. They are drawn over the blush ellipses.
                var lashes = SnowballPaint.Shape(path =>
                {
                    foreach (var x in new[] { -0.66, -0.56, -0.46, 0.38, 0.48, 0.58 })
                    {
                        Move(path, f.P(x, -0.12));
                        To(path, f.P(x + 0.06, -0.02));
                    }
                });
                context.DrawGeometry(null, Line(SnowballPaint.Solid(0.9, 0.25, 0.38, 0.8), Math.Max(0.6, f.R * 0.03)), lashes);
                var smile = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(-0.22, -0.36));
                    QuadTo(path, f.P(0.04, -0.36), f.P(-0.09, -0.46));
                });
                context.DrawGeometry(null, Line(Coal, Math.Max(1.0, f.R * 0.055)), smile);
                break;
            case SnowmanFace.Mustache:
                Both();
                Mouth(4);
                // The loop runs once per side (dir −1 then +1). Both halves start at (−0.04,
                // −0.12) and make two quadratic swoops outward, ending 0.52 radii from that start
                // point at y −0.16.
                var mustache = SnowballPaint.Shape(path =>
                {
                    foreach (var dir in new[] { -1.0, 1.0 })
                    {
                        Move(path, f.P(-0.04, -0.12));
                        // The first control point drops to y −0.30 and the second segment's
                        // control rises to −0.02. This turns each half into an S-shaped curl.
                        QuadTo(path, f.P(-0.04 + dir * 0.36, -0.20), f.P(-0.04 + dir * 0.18, -0.30));
                        QuadTo(path, f.P(-0.04 + dir * 0.44, -0.02), f.P(-0.04 + dir * 0.52, -0.16));
                    }
                });
                context.DrawGeometry(null, Line(SnowballPaint.Solid(0.24, 0.15, 0.10, 1.0), Math.Max(1.5, f.R * 0.12)), mustache);
                break;
        }
        // The nose is drawn after every face, so it overlaps any feature that crosses the centre
        // line.
        Carrot(context, f);
    }

    /// <summary>
    /// Builds a closed ten-point star. Vertices alternate between the outer radius s and an inner
    /// radius of 0.45s, spaced π/5 (36°) apart from the starting angle π/2. This gives five points
    /// with notches between them.
    /// </summary>
    private static Geometry StarPath(Point point, double s) => SnowballPaint.Shape(path =>
    {
        for (var i = 0; i < 10; i++)
        {
            var angle = Math.PI / 2 + i * Math.PI / 5;
            // The even vertices are the tips and the odd ones are the notches. With s = 20, the
            // tips lie 20 pixels from the centre and the notches 9 pixels.
            var radius = i % 2 == 0 ? s : s * 0.45;
            var vertex = new Point(point.X + Math.Cos(angle) * radius, point.Y + Math.Sin(angle) * radius);
            if (i == 0) Move(path, vertex, true); else To(path, vertex);
        }
    });

    /// <summary>A carrot nose, pointing at an angle.</summary>
    private static void Carrot(DrawingContext context, Frame f)
    {
        // A filled triangle whose base runs vertically from (−0.02, 0.07) to (−0.02, −0.10) and
        // whose tip is at (0.82, −0.08). The base is therefore just left of the head centre, and
        // the tip leans slightly off the horizontal.
        var nose = SnowballPaint.Shape(path =>
        {
            Move(path, f.P(-0.02, 0.07), true);
            To(path, f.P(0.82, -0.08));
            To(path, f.P(-0.02, -0.10));
        });
        context.DrawGeometry(SnowballPaint.Solid(0.96, 0.50, 0.12, 1.0), null, nose);
        // Two short strokes at x 0.20 and 0.40. Each one starts a little lower than the last,
        // following the taper of the nose.
        var ridges = SnowballPaint.Shape(path =>
        {
            for (var i = 1; i <= 2; i++)
            {
                var x = 0.20 * i;
                Move(path, f.P(x, 0.05 - 0.03 * i), false);
                To(path, f.P(x - 0.03, -0.02 - 0.02 * i));
            }
        });
        context.DrawGeometry(null, Line(SnowballPaint.Solid(0.72, 0.33, 0.06, 0.8), Math.Max(0.8, f.R * 0.025)), ridges);
    }

    private static void Neck(DrawingContext context, SnowmanOutfit outfit, Frame f)
    {
        // Handles only the neck outfits listed here. Any other value falls through and draws
        // nothing.
        switch (outfit)
        {
            case SnowmanOutfit.Scarf:
                // A red scarf with one pale stripe, which takes Scarf's single-stripe layout.
                Scarf(context, f, Red, SnowballPaint.Solid(0.98, 0.86, 0.86, 1.0), 1);
                break;
            case SnowmanOutfit.StripedScarf:
                Scarf(context, f, SnowballPaint.Solid(0.12, 0.55, 0.32, 1.0), White, 3);
                break;
            case SnowmanOutfit.BowTie:
                // Each wing is a closed figure from the centre knot point out to (±0.36, −0.78). A
                // quadratic curve bulging toward (±0.42, −0.94) carries it to (±0.36, −1.10), and
                // the close returns it to the centre.
                var bow = SnowballPaint.Shape(path =>
                {
                    foreach (var side in new[] { -1.0, 1.0 })
                    {
                        Move(path, f.P(0, -0.93), true);
                        To(path, f.P(side * 0.36, -0.78));
                        QuadTo(path, f.P(side * 0.36, -1.10), f.P(side * 0.42, -0.94));
                    }
                });
                context.DrawGeometry(SnowballPaint.Solid(0.82, 0.10, 0.18, 1.0), null, bow);
                var bowDots = SnowballPaint.Solid(1.0, 1.0, 1.0, 0.75);
                // Polka dots, two on each wing, in translucent white.
                foreach (var (dx, dy) in new[] { (-0.22, -0.88), (-0.24, -1.0), (0.20, -0.86), (0.25, -0.99) })
                    Dot(context, f, dx, dy, 0.035, bowDots);
                // The knot rectangle is drawn last so it covers the point where both wings meet.
                Round(context, f.Rect(-0.09, -1.02, 0.09, -0.84), f.R * 0.05, SnowballPaint.Solid(0.60, 0.05, 0.12, 1.0));
                break;
            case SnowmanOutfit.Tie:
                var tie = SnowballPaint.Solid(0.16, 0.30, 0.72, 1.0);
                // A trapezoid knot that narrows from 0.24 to 0.16 wide.
                var knot = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(-0.12, -0.86), true);
                    To(path, f.P(0.12, -0.86));
                    To(path, f.P(0.08, -1.04));
                    To(path, f.P(-0.08, -1.04));
                });
                context.DrawGeometry(tie, null, knot);
                // The blade is a pentagon that widens to 0.40 and then ends in a point at y −1.88.
                // It starts from the knot's bottom edge so the two join without a gap.
                var blade = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(-0.08, -1.04), true);
                    To(path, f.P(0.08, -1.04));
                    To(path, f.P(0.20, -1.72));
                    To(path, f.P(0, -1.88));
                    To(path, f.P(-0.20, -1.72));
                });
                context.DrawGeometry(tie, null, blade);
                // Clipping to the blade lets the stripes below run as plain straight lines from
                // −0.25 to 0.25 and still stay inside the tie's outline. The Pop after them
                // removes this clip.
                context.PushClip(blade);
                var tieLines = SnowballPaint.Shape(path =>
                {
                    // Five parallel stripes starting at y −1.08 and spaced 0.18 apart. Each one
                    // falls 0.14 across its width, which slants them.
                    for (var i = 0; i < 5; i++)
                    {
                        var height = -1.08 - i * 0.18;
                        Move(path, f.P(-0.25, height), false);
                        To(path, f.P(0.25, height - 0.14));
                    }
                });
                context.DrawGeometry(null, Line(Gold, Math.Max(1.0, f.R * 0.06)), tieLines);
                context.Pop();
                break;
            case SnowmanOutfit.Lights:
                // An open quadratic cord from (−0.98, −0.60) to (0.98, −0.60) with control point
                // (0, −1.32). The bulb positions below are computed from this same curve.
                var cord = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(-0.98, -0.60), false);
                    QuadTo(path, f.P(0.98, -0.60), f.P(0, -1.32));
                });
                context.DrawGeometry(null, Line(SnowballPaint.Solid(0.10, 0.32, 0.18, 1.0), Math.Max(1.0, f.R * 0.05)), cord);
                (double r, double g, double b)[] bulbs = { (0.96, 0.22, 0.26), (1.00, 0.80, 0.20), (0.20, 0.75, 0.40), (0.30, 0.60, 1.00), (0.96, 0.22, 0.26), (1.00, 0.80, 0.20) };
                var r = f.R;
                var cap = SnowballPaint.Solid(0.20, 0.25, 0.22, 1.0);
                var gloss = SnowballPaint.Solid(1, 1, 1, 0.7);
                for (var i = 0; i < bulbs.Length; i++)
                {
                    // Centres each of the six bulbs in an equal share of the curve parameter: t =
                    // 1/12, 3/12 and so on up to 11/12.
                    var t = (i + 0.5) / bulbs.Length;
                    // This is the quadratic Bézier for the cord, written out. Its x is −0.98 +
                    // 1.96t, and its y is −0.60 − 1.44·t·(1 − t). At t = 1/12, the bulb sits at
                    // about (−0.82, −0.71), exactly on the cord. Changing the cord's points
                    // without changing this line would detach the bulbs.
                    var c = f.P(-0.98 + 1.96 * t, -0.60 - 1.44 * t * (1 - t));
                    // The names r2 and b2 avoid clashing with the local r, which holds the head
                    // radius.
                    var (r2, g, b2) = bulbs[i];
                    // Pose receives the bulb's cord point and a tilt of (t − 0.5)·0.9. The tilt
                    // runs from about −0.375 for the first bulb to +0.375 for the last. The parts
                    // that follow are drawn around the origin in pixel multiples of r, and the Pop
                    // after them ends the transform so the next bulb starts fresh.
                    context.PushTransform(new MatrixTransform(SnowballPaint.Pose(0, 0, 1, 1, (t - 0.5) * 0.9, c.X, c.Y)));
                    // The drawing order is a faint halo first, then the socket, the bulb and its
                    // gloss. Each later part overlaps the earlier ones.
                    context.DrawEllipse(SnowballPaint.Solid(r2, g, b2, 0.30), null, new Point(0, -0.10 * r), 0.17 * r, 0.20 * r); // flash
                    SnowballPaint.Box(context, -0.05 * r, -0.06 * r, 0.10 * r, 0.07 * r, cap);
                    context.DrawEllipse(SnowballPaint.Solid(r2, g, b2, 1.0), null, new Point(0, -0.15 * r), 0.08 * r, 0.11 * r);
                    context.DrawEllipse(gloss, null, new Point(-0.025 * r, -0.16 * r), 0.025 * r, 0.04 * r);
                    context.Pop();
                }
                break;
            case SnowmanOutfit.Bandana:
                var bandana = SnowballPaint.Solid(0.86, 0.18, 0.22, 1.0);
                // Clips the band to a circle one pixel larger than the head. This lets the band's
                // straight rectangle, which is 2.2 radii wide, follow the round outline.
                context.PushClip(new EllipseGeometry(f.C, f.R + 1, f.R + 1));
                context.DrawRectangle(bandana, null, f.Rect(-1.10, -0.98, 1.10, -0.78));
                context.Pop();
                // The knotted tail below the band: a closed figure with a straight top edge, one
                // quadratic curve down to the tip at (0.30, −1.3), and one back up to the start.
                var tail = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(-0.58, -0.84), true);
                    To(path, f.P(0.58, -0.84));
                    QuadTo(path, f.P(0.02, -1.5), f.P(0.30, -1.3));
                    QuadTo(path, f.P(-0.58, -0.84), f.P(-0.28, -1.3));
                });
                context.DrawGeometry(bandana, null, tail);
                // Clipping to the tail lets the six dots sit near and across its edges without
                // spilling outside it.
                context.PushClip(tail);
                var dots = SnowballPaint.Solid(1, 1, 1, 0.9);
                foreach (var (x, y) in new[] { (-0.30, -0.95), (0.00, -0.95), (0.30, -0.95), (-0.15, -1.12), (0.15, -1.12), (0.00, -1.30) })
                    Dot(context, f, x, y, 0.045, dots);
                context.Pop();
                // The knot dot is drawn last, on the band's left end, after the tail clip has been
                // removed.
                Dot(context, f, -0.62, -0.84, 0.09, SnowballPaint.Solid(0.62, 0.08, 0.12, 1.0));
                break;
        }
    }

    /// <summary>
    /// Draws a band across the lower head plus a hanging tail. The band has stripes evenly spread,
    /// or a single one for stripes = 1. Both parts use pixel arithmetic from f.C and f.R rather
    /// than Frame.P. The tail is drawn under a rotating transform.
    /// </summary>
    private static void Scarf(DrawingContext context, Frame f, Brush main, Brush stripe, int stripes)
    {
        var r = f.R;
        var center = f.C;
        // One stripe gets a minimum width of 1 pixel and several stripes a minimum of 0.6. Above
        // those floors the width is 5% of the radius, so at R = 40 every stripe is 2 pixels wide.
        var width = Math.Max(stripes == 1 ? 1.0 : 0.6, r * 0.05);
        // The circle clip of radius r + 1 trims the band, which is drawn 2r + 4 pixels wide, to
        // just past the head's outline.
        context.PushClip(new EllipseGeometry(center, r + 1, r + 1));
        // The band's top lies 0.94r below the centre in this frame's terms and it is 0.30r tall,
        // so it spans frame y −0.94 to −0.64.
        SnowballPaint.Box(context, center.X - r - 2, center.Y - r * 0.94, 2 * r + 4, r * 0.30, main);
        for (var i = 0; i < stripes; i++)
        {
            // A single stripe sits at −0.82, midway through the band. Three stripes sit at −0.89,
            // −0.80 and −0.71. Larger counts would step on by 0.09 and leave the band's span,
            // where the circle clip would still trim them.
            var offset = stripes == 1 ? -0.82 : -0.89 + i * 0.09;
            SnowballPaint.Box(context, center.X - r - 2, center.Y + r * offset, 2 * r + 4, width, stripe);
        }
        context.Pop();
        // Pose receives the tail's anchor, 0.32r right of the centre and 0.68r down, and an angle
        // of 0.16. The tail is then drawn around that anchor, and the Pop at the end of the method
        // removes this transform.
        context.PushTransform(new MatrixTransform(SnowballPaint.Pose(0, 0, 1, 1, 0.16, center.X + r * 0.32, center.Y - r * 0.68)));
        var tailWidth = r * 0.26;
        var tailX = -r * 0.13;
        var tailY = -r * 0.82;
        // The tail is 0.26r wide and starts at x −0.13r, which centres it horizontally on the
        // transform's origin.
        SnowballPaint.Rounded(context, tailX, tailY, tailWidth, r * 0.82, r * 0.05, main);
        // Tail stripes begin 0.20r into the tail and are spaced 0.18r apart, in the same count as
        // the band's stripes.
        for (var i = 0; i < stripes; i++)
        {
            SnowballPaint.Box(context, tailX, tailY + r * (0.20 + i * 0.18), tailWidth, width, stripe);
        }
        var loose = SnowballPaint.Shape(path =>
        {
            // Four fringe strands sit at the centres of quarter-width slots across the tail. Each
            // starts one pixel inside the tail edge and extends 0.10r past it, so no gap shows
            // where they meet.
            for (var i = 0; i < 4; i++)
            {
                var x = tailX + tailWidth * (i + 0.5) / 4;
                Move(path, new Point(x, tailY + 1), false);
                To(path, new Point(x, tailY - r * 0.10));
            }
        });
        context.DrawGeometry(null, Line(main, Math.Max(1.0, r * 0.04)), loose);
        // Removes the tail transform pushed above. The clip was already popped after the band.
        context.Pop();
    }

    /// <summary>
    /// Draws one hat per value. Values without a case draw nothing. Within each case, later shapes
    /// overlap earlier ones, so the order of calls sets what shows on top.
    /// </summary>
    private static void Hat(DrawingContext context, SnowmanHat hat, Frame f)
    {
        switch (hat)
        {
            case SnowmanHat.TopHat:
                var top = SnowballPaint.Solid(0.10, 0.10, 0.13, 1.0);
                // The crown rectangle spans 0.80 to 1.72. The top ellipse at 1.64–1.80 rounds it
                // off, and the brim ellipse at 0.66–0.92 covers its base.
                context.DrawRectangle(top, null, f.Rect(-0.50, 0.80, 0.50, 1.72));
                Ellipse(context, f.Rect(-0.50, 1.64, 0.50, 1.80), top);
                Ellipse(context, f.Rect(-0.82, 0.66, 0.82, 0.92), top);
                context.DrawRectangle(Red, null, f.Rect(-0.50, 0.90, 0.50, 1.06));
                // A faint vertical highlight stripe at 14% white.
                context.DrawRectangle(SnowballPaint.Solid(1, 1, 1, 0.14), null, f.Rect(-0.40, 1.10, -0.30, 1.66));
                break;
            case SnowmanHat.Bobble:
                // One closed Bézier from (−0.90, 0.55) to (0.90, 0.55), rising toward controls at
                // 1.62. The closing straight edge forms the hat's base.
                var hatShape = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(-0.90, 0.55), true);
                    Curve(path, f.P(0.90, 0.55), f.P(-0.92, 1.62), f.P(0.92, 1.62));
                });
                context.DrawGeometry(SnowballPaint.Solid(0.20, 0.45, 0.86, 1.0), null, hatShape);
                // The hat's own outline clips the white band and the row of dots, so the band can
                // be drawn as a plain rectangle 2.0 wide.
                context.PushClip(hatShape);
                context.DrawRectangle(White, null, f.Rect(-1.0, 0.92, 1.0, 1.04));
                var snow = SnowballPaint.Solid(0.95, 0.30, 0.35, 1.0);
                for (var i = 0; i < 6; i++)
                    Dot(context, f, -0.62 + i * 0.25, 1.16, 0.045, snow);
                context.Pop();
                Round(context, f.Rect(-0.96, 0.42, 0.96, 0.70), f.R * 0.12, SnowballPaint.Solid(0.14, 0.34, 0.70, 1.0));
                var ribs = SnowballPaint.Shape(path =>
                {
                    // Nine vertical ribs spaced 0.20 apart from x −0.80 to 0.80, spanning the
                    // rolled cuff.
                    for (var i = 0; i < 9; i++)
                    {
                        var x = -0.80 + i * 0.20;
                        Move(path, f.P(x, 0.46), false);
                        To(path, f.P(x, 0.66));
                    }
                });
                context.DrawGeometry(null, Line(SnowballPaint.Solid(1, 1, 1, 0.25), Math.Max(0.6, f.R * 0.03)), ribs);
                // The pompom is drawn last so it covers the crown of the hat.
                Dot(context, f, 0, 1.42, 0.22, White);
                break;
            case SnowmanHat.Santa:
                // Two Bézier curves take the tip out to (1.00, 1.14) to one side and back to
                // (0.84, 0.62). The closing edge forms the base, and the fur band drawn next hides
                // it.
                var santa = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(-0.84, 0.62), true);
                    Curve(path, f.P(1.00, 1.14), f.P(-0.60, 1.72), f.P(0.50, 1.78));
                    Curve(path, f.P(0.84, 0.62), f.P(0.76, 1.30), f.P(0.80, 1.00));
                });
                context.DrawGeometry(Red, null, santa);
                Round(context, f.Rect(-0.96, 0.46, 0.96, 0.76), f.R * 0.15, White);
                // The pompom sits at the drooping tip, off to the side rather than on top.
                Dot(context, f, 1.02, 1.12, 0.20, White);
                break;
            case SnowmanHat.Crown:
                // A closed seven-point outline whose three peaks are at x −0.66, 0 and 0.66. The
                // middle peak is the tallest, at 1.52.
                var crown = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(-0.62, 0.72), true);
                    To(path, f.P(-0.66, 1.42));
                    To(path, f.P(-0.33, 1.08));
                    To(path, f.P(0.00, 1.52));
                    To(path, f.P(0.33, 1.08));
                    To(path, f.P(0.66, 1.42));
                    To(path, f.P(0.62, 0.72));
                });
                context.DrawGeometry(Gold, null, crown);
                var crownBand = SnowballPaint.Solid(0.85, 0.58, 0.10, 1.0);
                context.DrawRectangle(crownBand, null, f.Rect(-0.63, 0.72, 0.63, 0.86));
                // Places a jewel on each peak. The comparison x == 0 is exact because the array
                // holds the literal 0.00, which lifts the middle jewel to 1.54 to match its higher
                // peak.
                foreach (var x in new[] { -0.66, 0.00, 0.66 })
                    Dot(context, f, x, x == 0 ? 1.54 : 1.44, 0.07, crownBand);
                Dot(context, f, 0, 0.98, 0.09, Red);
                var crownBlue = SnowballPaint.Solid(0.20, 0.45, 0.90, 1.0);
                Dot(context, f, -0.36, 0.95, 0.065, crownBlue);
                Dot(context, f, 0.36, 0.95, 0.065, crownBlue);
                break;
            case SnowmanHat.Cowboy:
                // The crease dips between two lobes: the first Bézier reaches (−0.08, 1.40), the
                // quadratic curve passes through the low control at 1.30 to (0.08, 1.40), and the
                // last Bézier returns down to the right base.
                var dome = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(-0.52, 0.76), true);
                    Curve(path, f.P(-0.08, 1.40), f.P(-0.60, 1.20), f.P(-0.40, 1.46));
                    QuadTo(path, f.P(0.08, 1.40), f.P(0.00, 1.30));
                    Curve(path, f.P(0.52, 0.76), f.P(0.40, 1.46), f.P(0.60, 1.20));
                });
                context.DrawGeometry(SnowballPaint.Solid(0.60, 0.38, 0.20, 1.0), null, dome);
                context.DrawRectangle(SnowballPaint.Solid(0.30, 0.17, 0.08, 1.0), null, f.Rect(-0.54, 0.80, 0.54, 0.94));
                // A closed lens-shaped brim, made of two Béziers between (±1.18, 0.98) that bow to
                // controls at 0.50 and 0.76. It is drawn after the dome and band so it covers
                // their base.
                var brim = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(-1.18, 0.98), true);
                    Curve(path, f.P(1.18, 0.98), f.P(-0.70, 0.50), f.P(0.70, 0.50));
                    Curve(path, f.P(-1.18, 0.98), f.P(0.70, 0.76), f.P(-0.70, 0.76));
                });
                context.DrawGeometry(SnowballPaint.Solid(0.52, 0.32, 0.16, 1.0), null, brim);
                break;
            case SnowmanHat.Party:
                // Tilts the hat by −0.18 around a point 0.05 radii right of the centre and 0.82
                // up. The cone, sprinkles and pompom are then drawn in pixel offsets from that
                // pivot, not through Frame.P.
                context.PushTransform(new MatrixTransform(SnowballPaint.Pose(0, 0, 1, 1, -0.18, f.C.X + 0.05 * f.R, f.C.Y + 0.82 * f.R)));
                var cone = SnowballPaint.Shape(path =>
                {
                    // A closed triangle 0.9 radii wide at its base with its apex 0.90 radii along
                    // the tilted axis.
                    Move(path, new Point(-0.45 * f.R, 0), true);
                    To(path, new Point(0, 0.90 * f.R));
                    To(path, new Point(0.45 * f.R, 0));
                });
                context.DrawGeometry(SnowballPaint.Solid(0.62, 0.30, 0.88, 1.0), null, cone);
                context.PushClip(cone);
                var sprinkles = SnowballPaint.Solid(1.0, 0.84, 0.25, 1.0);
                foreach (var (x, y) in new[] { (-0.20, 0.15), (0.15, 0.30), (-0.05, 0.50), (0.20, 0.08), (0.02, 0.72) })
                    context.DrawEllipse(sprinkles, null, new Point(x * f.R, y * f.R), 0.06 * f.R, 0.06 * f.R);
                // Pops are last-in, first-out: this removes the cone clip and the next Pop removes
                // the tilt. After the first Pop, the pompom is drawn still tilted but unclipped.
                context.Pop();
                context.DrawEllipse(SnowballPaint.Solid(1.0, 0.45, 0.60, 1.0), null, new Point(0, 0.93 * f.R), 0.13 * f.R, 0.13 * f.R);
                context.Pop();
                break;
            case SnowmanHat.Earmuffs:
                // The band is an arc of radius 0.96 centred at (0, 0.28), running from 0.08 to π −
                // 0.08 rad. It has no fill and is stroked only.
                var band = SnowballPaint.Shape(path =>
                {
                    Arc(path, f.P(0, 0.28), 0.96 * f.R, 0.08, Math.PI - 0.08, false, true);
                });
                context.DrawGeometry(null, Line(SnowballPaint.Solid(0.30, 0.30, 0.36, 1.0), Math.Max(1.5, f.R * 0.10)), band);
                var cup = SnowballPaint.Solid(1.0, 0.55, 0.72, 1.0);
                // The two cups differ slightly in height and spacing, following the unequal eye
                // positions. The gloss dots below are each offset by (−0.06, +0.08) from their
                // cup.
                foreach (var (x, y) in new[] { (-0.97, 0.26), (0.95, 0.32) })
                    Dot(context, f, x, y, 0.27, cup);
                var gloss2 = SnowballPaint.Solid(1, 1, 1, 0.35);
                foreach (var (x, y) in new[] { (-1.03, 0.34), (0.89, 0.40) })
                    Dot(context, f, x, y, 0.09, gloss2);
                break;
            case SnowmanHat.Viking:
                // The horns are two closed shapes mirrored by side. Each starts at (±0.62, 0.92),
                // curves out to a tip at (±1.32, 1.62) and comes back to (±0.70, 1.18). The helmet
                // drawn next covers their bases.
                var wings = SnowballPaint.Shape(path =>
                {
                    foreach (var side in new[] { -1.0, 1.0 })
                    {
                        Move(path, f.P(side * 0.62, 0.92), true);
                        Curve(path, f.P(side * 1.32, 1.62), f.P(side * 1.15, 0.92), f.P(side * 1.30, 1.20));
                        Curve(path, f.P(side * 0.70, 1.18), f.P(side * 1.10, 1.30), f.P(side * 0.95, 1.18));
                    }
                });
                context.DrawGeometry(SnowballPaint.Solid(0.96, 0.92, 0.80, 1.0), null, wings);
                // A dome from (−0.84, 0.66) to (0.84, 0.66) with controls at 1.60, closed along
                // its base.
                var viking = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(-0.84, 0.66), true);
                    Curve(path, f.P(0.84, 0.66), f.P(-0.86, 1.60), f.P(0.86, 1.60));
                });
                context.DrawGeometry(SnowballPaint.Solid(0.62, 0.66, 0.72, 1.0), null, viking);
                Ellipse(context, f.Rect(-0.50, 1.05, -0.20, 1.30), SnowballPaint.Solid(1, 1, 1, 0.25));
                var band2 = SnowballPaint.Solid(0.55, 0.38, 0.20, 1.0);
                Round(context, f.Rect(-0.90, 0.56, 0.90, 0.78), f.R * 0.08, band2);
                // Five studs spaced 0.32 apart on the band's centre line at y 0.67. A new brush is
                // created for each stud.
                foreach (var x in new[] { -0.64, -0.32, 0.00, 0.32, 0.64 })
                    Dot(context, f, x, 0.67, 0.045, SnowballPaint.Solid(0.85, 0.75, 0.45, 1.0));
                break;
            case SnowmanHat.Elf:
                // Three chained Béziers make a cap that leans to the right with its tip near
                // (1.20, 1.12), then return to the base at (0.84, 0.64).
                var tuque = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(-0.84, 0.64), true);
                    Curve(path, f.P(0.12, 1.78), f.P(-0.72, 1.30), f.P(-0.30, 1.78));
                    Curve(path, f.P(1.20, 1.12), f.P(0.60, 1.80), f.P(1.02, 1.50));
                    Curve(path, f.P(0.84, 0.64), f.P(0.94, 1.12), f.P(0.86, 0.90));
                });
                context.DrawGeometry(SnowballPaint.Solid(0.13, 0.56, 0.30, 1.0), null, tuque);
                // The darker region is clipped to the cap, so its outline only needs to be rough
                // beyond the cap's edge.
                context.PushClip(tuque);
                var point = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(0.20, 1.80), true);
                    Curve(path, f.P(1.25, 1.10), f.P(0.75, 1.62), f.P(1.10, 1.30));
                    To(path, f.P(1.40, 1.90));
                });
                context.DrawGeometry(SnowballPaint.Solid(0.08, 0.42, 0.22, 1.0), null, point);
                context.Pop();
                // A zigzag cuff. Eight teeth, each 0.24 wide, span −0.96 to 0.96 (8 × 0.24 =
                // 1.92), dipping to 0.50 between points at 0.78. The cuff then closes along a
                // straight top edge at 0.86.
                var elfBand = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(-0.96, 0.78), true);
                    for (var i = 0; i < 8; i++)
                    {
                        var x = -0.96 + i * 0.24;
                        To(path, f.P(x + 0.12, 0.50));
                        To(path, f.P(x + 0.24, 0.78));
                    }
                    To(path, f.P(0.96, 0.86));
                    To(path, f.P(-0.96, 0.86));
                });
                context.DrawGeometry(Red, null, elfBand);
                // The bell at the cap's tip, with a smaller dark dot slightly lower inside it.
                Dot(context, f, 1.22, 1.08, 0.17, Gold);
                Dot(context, f, 1.22, 1.02, 0.05, SnowballPaint.Solid(0.80, 0.50, 0.05, 1.0));
                break;
            case SnowmanHat.Antlers:
                // Three open strokes per side: a main curved beam and two straight tines. Each
                // Move starts a separate figure, so the tines are not joined to the beam.
                var antlers = SnowballPaint.Shape(path =>
                {
                    foreach (var side in new[] { -1.0, 1.0 })
                    {
                        Move(path, f.P(side * 0.42, 1.10), false);
                        QuadTo(path, f.P(side * 0.92, 1.82), f.P(side * 0.50, 1.60));
                        Move(path, f.P(side * 0.52, 1.42), false);
                        To(path, f.P(side * 0.20, 1.72));
                        Move(path, f.P(side * 0.74, 1.66), false);
                        To(path, f.P(side * 1.12, 1.72));
                    }
                });
                context.DrawGeometry(null, Line(SnowballPaint.Solid(0.55, 0.36, 0.20, 1.0), Math.Max(1.5, f.R * 0.11)), antlers);
                // A headband arc like the earmuffs band, but trimmed by 0.25 rad at each end, so
                // it stops short of the head's sides.
                var antlerBand = SnowballPaint.Shape(path => Arc(path, f.P(0, 0.28), 0.96 * f.R, 0.25, Math.PI - 0.25, false, true));
                context.DrawGeometry(null, Line(Red, Math.Max(1.5, f.R * 0.10)), antlerBand);
                var bells = SnowballPaint.Solid(0.16, 0.56, 0.30, 1.0);
                // Two ellipses side by side at x ±0.10, both drawn with the same bells brush, and
                // a red dot at y 1.22 drawn over the gap between them.
                foreach (var s in new[] { -1.0, 1.0 })
                    Ellipse(context, f.Rect(s * 0.10 - 0.16, 1.12, s * 0.10 + 0.16, 1.26), bells);
                Dot(context, f, 0, 1.22, 0.08, Red);
                break;
            case SnowmanHat.Headphones:
                var cups = SnowballPaint.Solid(0.22, 0.22, 0.27, 1.0);
                // A strap arc of radius one head radius, centred at (0, 0.30), from 0.15 to π −
                // 0.15 rad.
                var strap = SnowballPaint.Shape(path => Arc(path, f.P(0, 0.30), f.R, 0.15, Math.PI - 0.15, false, true));
                context.DrawGeometry(null, Line(cups, Math.Max(1.5, f.R * 0.11)), strap);
                var pads = SnowballPaint.Solid(0.96, 0.33, 0.40, 1.0);
                var felt = SnowballPaint.Solid(1, 1, 1, 0.35);
                // For each side, the order is the outer cup, then a narrower pad shifted 0.08
                // outward, then a felt highlight dot near the pad's lower edge.
                foreach (var s in new[] { -1.0, 1.0 })
                {
                    Round(context, f.Rect(s * 0.92 - 0.20, -0.02, s * 0.92 + 0.20, 0.62), f.R * 0.16, cups);
                    Round(context, f.Rect(s * 1.00 - 0.16, 0.04, s * 1.00 + 0.16, 0.56), f.R * 0.14, pads);
                    Dot(context, f, s * 1.00 - 0.05, 0.42, 0.05, felt);
                }
                break;
            case SnowmanHat.Pirate:
                var dark = SnowballPaint.Solid(0.12, 0.12, 0.16, 1.0);
                // The bicorne is a closed shape. It has a brim edge sagging to controls at 0.48
                // between (±1.10, 0.76), and two Béziers up to a peak at (0, 1.58).
                var bicorne = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(-1.10, 0.76), true);
                    Curve(path, f.P(1.10, 0.76), f.P(-0.45, 0.48), f.P(0.45, 0.48));
                    Curve(path, f.P(0.00, 1.58), f.P(0.98, 1.24), f.P(0.52, 1.66));
                    Curve(path, f.P(-1.10, 0.76), f.P(-0.52, 1.66), f.P(-0.98, 1.24));
                });
                context.DrawGeometry(dark, null, bicorne);
                // The gold trim retraces the brim edge with controls at 0.54, slightly inside the
                // shape.
                var edge = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(-1.04, 0.78), false);
                    Curve(path, f.P(1.04, 0.78), f.P(-0.45, 0.54), f.P(0.45, 0.54));
                });
                context.DrawGeometry(null, Line(Gold, Math.Max(1.0, f.R * 0.06)), edge);
                Dot(context, f, 0, 1.10, 0.15, White);
                context.DrawRectangle(White, null, f.Rect(-0.08, 0.90, 0.08, 1.00));
                // Two crossing segments under the skull dot form crossed bones. The two dark dots
                // drawn last are the skull's eyes.
                var marks = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(-0.22, 0.80), false);
                    To(path, f.P(0.22, 0.98));
                    Move(path, f.P(0.22, 0.80), false);
                    To(path, f.P(-0.22, 0.98));
                });
                context.DrawGeometry(null, Line(White, Math.Max(0.8, f.R * 0.05)), marks);
                Dot(context, f, -0.06, 1.12, 0.04, dark);
                Dot(context, f, 0.06, 1.12, 0.04, dark);
                break;
        }
    }

    /// <summary>Drawn behind the snowball: the cape and the stick arms.</summary>
    public static void Back(DrawingContext context, SnowmanLook look, Point center, double radius)
    {
        // The cape is drawn before the arms, so the arms show over it. Both parts come before the
        // snowball, which covers their inner ends.
        var f = new Frame(center, radius);
        if (look.Outfit is SnowmanOutfit.Cape) Cape(context, f);
        // Both arms are built as one geometry and stroked with a single pen. Only the right arm
        // (side 1) can wave. Every other arms value uses the straight pose ending at (±1.60,
        // 0.55), which is where Hands places held items.
        var arms = SnowballPaint.Shape(path =>
        {
            foreach (var side in new[] { -1.0, 1.0 })
            {
                // The right arm waves only when Arms is exactly Waving. Every held item is its own
                // Arms value, so the waving pose and a held item never occur together.
                var waving = look.Arms == SnowmanArms.Waving && side == 1;
                var start = f.P(side * 0.55, waving ? 0.25 : 0.10);
                var end = waving ? f.P(1.28, 1.42) : f.P(side * 1.60, 0.55);
                // The elbow twig branches 72% of the way along the arm. For the left arm: start
                // (−0.55, 0.10), end (−1.60, 0.55), elbow (−1.306, 0.424) in radii.
                var elbow = new Point(start.X + (end.X - start.X) * 0.72, start.Y + (end.Y - start.Y) * 0.72);
                Move(path, start);
                To(path, end);
                Move(path, elbow);
                // The twig offsets below are pixel multiples of f.R, added to points that are
                // already in pixels. A new Move before each twig starts a fresh open figure, so
                // twigs are not joined to the previous stroke's end.
                if (waving)
                {
                    To(path, new Point(elbow.X + f.R * 0.28, elbow.Y + f.R * 0.08));
                    Move(path, end);
                    To(path, new Point(end.X - f.R * 0.14, end.Y + f.R * 0.14));
                    Move(path, end);
                    To(path, new Point(end.X + f.R * 0.16, end.Y + f.R * 0.08));
                }
                else To(path, new Point(elbow.X + side * f.R * 0.12, elbow.Y + f.R * 0.30));
            }
        });
        // Round caps and joins keep the stick ends blunt.
        context.DrawGeometry(null, Line(Wood, Math.Max(1.5, f.R * 0.06), PenLineCap.Round, PenLineJoin.Round), arms);
    }

    private static void Cape(DrawingContext context, Frame f)
    {
        // A closed outline that curves from the left shoulder at (−0.70, 0.78) down to (−1.42,
        // −0.98). It runs across four scalloped hem segments to (1.42, −0.98) and curves back up
        // to (0.70, 0.78).
        var cape = SnowballPaint.Shape(path =>
        {
            Move(path, f.P(-0.70, 0.78), true);
            Curve(path, f.P(-1.42, -0.98), f.P(-1.12, 0.40), f.P(-1.40, -0.40));
            // Each scallop is 0.71 wide, ending at x −0.71, 0, 0.71 and 1.42. The control sits at
            // the scallop's midpoint, 0.14 higher at −0.84, so four scallops cover the 2.84-wide
            // hem exactly.
            for (var i = 0; i < 4; i++)
            {
                var x = -1.42 + (i + 1) * 0.71;
                QuadTo(path, f.P(x, -0.98), f.P(x - 0.355, -0.84));
            }
            Curve(path, f.P(0.70, 0.78), f.P(1.40, -0.40), f.P(1.12, 0.40));
        });
        context.DrawGeometry(SnowballPaint.Solid(0.84, 0.14, 0.20, 1.0), null, cape);
        // Clipping to the cape lets the darker hem band be a plain rectangle that follows the
        // scallops.
        context.PushClip(cape);
        context.DrawRectangle(SnowballPaint.Solid(0.58, 0.05, 0.12, 1.0), null, f.Rect(-1.50, -1.00, 1.50, -0.84));
        context.Pop();
    }

    /// <summary>Drawn over the snowball: the body outfit, the button row and what the hands hold.</summary>
    public static void Front(DrawingContext context, SnowmanLook look, Point center, double radius)
    {
        var f = new Frame(center, radius);
        // Body outfits go through Jacket only when OnNeck is false. Neck outfits were already
        // drawn by Head.
        if (look.Outfit is { } outfit && !SnowmanLook.OnNeck(outfit)) Jacket(context, outfit, f);
        // The three default buttons appear when there is no outfit or when the outfit is worn on
        // the neck. For body outfits, Jacket draws whatever buttons it needs.
        if (look.Outfit is not { } o || SnowmanLook.OnNeck(o)) Buttons(context, f, 0.10, -0.22, -0.54);
        Hands(context, look.Arms, f);
    }

    /// <summary>
    /// Draws one coal dot of radius 0.075 on the centre line for each height given. An empty list
    /// draws nothing.
    /// </summary>
    private static void Buttons(DrawingContext context, Frame f, params double[] heights)
    {
        foreach (var height in heights)
            Dot(context, f, 0, height, 0.075, Coal);
    }

    /// <summary>
    /// Draws one body outfit. GoldChain and Cape draw over the body directly and return early
    /// without any clip. Every other outfit is drawn inside a circle clip, followed by a shading
    /// overlay and the matching Pop. Outfits with no case below still receive the shading.
    /// </summary>
    private static void Jacket(DrawingContext context, SnowmanOutfit outfit, Frame f)
    {
        if (outfit is SnowmanOutfit.GoldChain)
        {
            var chain = SnowballPaint.Shape(path =>
            {
                Move(path, f.P(-0.50, 0.72), false);
                Curve(path, f.P(0.50, 0.72), f.P(-0.4, 0.0), f.P(0.4, 0.0));
            });
            var widthChain = Math.Max(1.2, f.R * 0.07);
            // The chain is a dashed flat-capped pen. Dash lengths are at least 1.5 pixels and gaps
            // at least 0.8, so the links stay visible at small radii; Line converts these into
            // multiples of the width.
            context.DrawGeometry(null, Line(Gold, widthChain, PenLineCap.Flat, PenLineJoin.Miter,
                new[] { Math.Max(1.5, f.R * 0.07), Math.Max(0.8, f.R * 0.035) }), chain);
            Dot(context, f, 0, 0.20, 0.17, Gold);
            Dot(context, f, 0, 0.20, 0.10, SnowballPaint.Solid(0.85, 0.58, 0.10, 1.0));
            Dot(context, f, -0.06, 0.27, 0.035, SnowballPaint.Solid(1, 1, 1, 0.6));
            // Only the lower two default buttons are drawn, because the medallion takes the place
            // of the top one at 0.10.
            Buttons(context, f, -0.22, -0.54);
            return;
        }
        if (outfit is SnowmanOutfit.Cape)
        {
            // An open quadratic curve across the shoulders, dipping toward (0, 0.42). It is drawn
            // with the cape's red and a flat cap so its ends stop squarely.
            var neck = SnowballPaint.Shape(path =>
            {
                Move(path, f.P(-0.62, 0.72), false);
                QuadTo(path, f.P(0.62, 0.72), f.P(0, 0.42));
            });
            context.DrawGeometry(null, Line(SnowballPaint.Solid(0.84, 0.14, 0.20, 1.0), Math.Max(1.2, f.R * 0.08), PenLineCap.Flat), neck);
            Dot(context, f, 0, 0.56, 0.11, Gold);
            Dot(context, f, 0, 0.56, 0.05, SnowballPaint.Solid(0.85, 0.58, 0.10, 1.0));
            Buttons(context, f, 0.10, -0.22, -0.54);
            return;
        }

        // The radius is 0.5 pixels inside the ball, so fabric rectangles up to 2.2 radii wide stay
        // within the outline. The matching Pop comes after the shading overlay at the end.
        context.PushClip(new EllipseGeometry(f.C, f.R - 0.5, f.R - 0.5));
        switch (outfit)
        {
            case SnowmanOutfit.Sweater:
                context.DrawRectangle(SnowballPaint.Solid(0.78, 0.12, 0.17, 1.0), null, f.Rect(-1.10, -0.72, 1.10, 1.10));
                context.DrawRectangle(SnowballPaint.Solid(0.60, 0.06, 0.12, 1.0), null, f.Rect(-1.10, -0.72, 1.10, -0.56));
                // Two zigzag rows, each with ten 0.2-wide steps from x −1.0 to 1.0. The upper row
                // alternates between 0.42 and 0.30, and the lower between −0.22 and −0.10.
                var stripes = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(-1.0, 0.30), false);
                    for (var i = 0; i < 10; i++)
                        To(path, f.P(-1.0 + (i + 1) * 0.2, i % 2 == 0 ? 0.42 : 0.30));
                    Move(path, f.P(-1.0, -0.10), false);
                    for (var i = 0; i < 10; i++)
                        To(path, f.P(-1.0 + (i + 1) * 0.2, i % 2 == 0 ? -0.22 : -0.10));
                });
                context.DrawGeometry(null, Line(White, Math.Max(1.0, f.R * 0.07), PenLineCap.Flat), stripes);
                // Five white dots 0.4 apart between the zigzags, and four green dots offset by 0.2
                // below them.
                for (var j = 0; j < 5; j++)
                    Dot(context, f, -0.8 + j * 0.4, 0.10, 0.04, White);
                var green = SnowballPaint.Solid(0.20, 0.60, 0.35, 1.0);
                for (var j = 0; j < 4; j++)
                    Dot(context, f, -0.6 + j * 0.4, -0.38, 0.05, green);
                break;
            case SnowmanOutfit.Puffer:
                context.DrawRectangle(SnowballPaint.Solid(0.16, 0.56, 0.86, 1.0), null, f.Rect(-1.10, -0.80, 1.10, 1.10));
                // Four horizontal seams, each a quadratic curve sagging 0.12 at the centre.
                // Together they divide the jacket into puffed bands.
                var baffles = SnowballPaint.Shape(path =>
                {
                    foreach (var h in new[] { 0.50, 0.12, -0.26, -0.62 })
                    {
                        Move(path, f.P(-1.10, h), false);
                        QuadTo(path, f.P(1.10, h), f.P(0, h - 0.12));
                    }
                });
                context.DrawGeometry(null, Line(SnowballPaint.Solid(0.08, 0.36, 0.62, 0.8), Math.Max(1.0, f.R * 0.045), PenLineCap.Flat), baffles);
                var zip = SnowballPaint.Solid(0.85, 0.88, 0.92, 1.0);
                // The zipper runs from 0.90 to −0.80, and the pull tab sits near its top.
                var seam = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(0.05, 0.90), false);
                    To(path, f.P(0.05, -0.80));
                });
                context.DrawGeometry(null, Line(zip, Math.Max(1.0, f.R * 0.05), PenLineCap.Flat), seam);
                context.DrawRectangle(zip, null, f.Rect(0.02, 0.38, 0.14, 0.56));
                break;
            case SnowmanOutfit.Tuxedo:
                context.DrawRectangle(SnowballPaint.Solid(0.10, 0.10, 0.13, 1.0), null, f.Rect(-1.10, -1.10, 1.10, 1.10));
                // A white shirt triangle narrowing from 0.72 wide at the neck to a point at y
                // −0.30. The lapel lines run along its sides.
                var shirt = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(-0.36, 1.00), true);
                    To(path, f.P(0.36, 1.00));
                    To(path, f.P(0.00, -0.30));
                });
                context.DrawGeometry(White, null, shirt);
                var lapel = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(-0.44, 0.90), false);
                    To(path, f.P(-0.04, -0.34));
                    Move(path, f.P(0.44, 0.90), false);
                    To(path, f.P(0.04, -0.34));
                });
                context.DrawGeometry(null, Line(SnowballPaint.Solid(0.30, 0.30, 0.36, 1.0), Math.Max(1.0, f.R * 0.045), PenLineCap.Flat), lapel);
                foreach (var height in new[] { 0.30, 0.06 })
                    Dot(context, f, 0, height, 0.045, Coal);
                Dot(context, f, -0.52, 0.34, 0.09, SnowballPaint.Solid(0.85, 0.10, 0.20, 1.0));
                // Two closed triangles meeting at (0, 0.62), with a coal dot covering their shared
                // point.
                var bow = SnowballPaint.Shape(path =>
                {
                    foreach (var side in new[] { -1.0, 1.0 })
                    {
                        Move(path, f.P(0, 0.62), true);
                        To(path, f.P(side * 0.26, 0.74));
                        To(path, f.P(side * 0.26, 0.50));
                    }
                });
                context.DrawGeometry(Coal, null, bow);
                Dot(context, f, 0, 0.62, 0.06, Coal);
                foreach (var height in new[] { -0.50, -0.74 })
                    Dot(context, f, -0.18, height, 0.05, Coal);
                break;
            // The lower body is filled up to −0.18 and the bib is a separate rounded panel. Both
            // are drawn with the same brush, so they read as one garment.
            case SnowmanOutfit.Overalls:
                var blue = SnowballPaint.Solid(0.24, 0.44, 0.76, 1.0);
                context.DrawRectangle(blue, null, f.Rect(-1.10, -1.10, 1.10, -0.18));
                Round(context, f.Rect(-0.42, -0.30, 0.42, 0.50), f.R * 0.06, blue);
                var straps = SnowballPaint.Shape(path =>
                {
                    foreach (var side in new[] { -1.0, 1.0 })
                    {
                        Move(path, f.P(side * 0.34, 0.46), false);
                        To(path, f.P(side * 0.72, 0.90));
                    }
                });
                context.DrawGeometry(null, Line(blue, Math.Max(1.5, f.R * 0.14), PenLineCap.Flat), straps);
                // One dashed stitching pen, with a dash of at least 1 pixel and a gap of at least
                // 0.8. It is shared by the bib outline and the pocket seams.
                var stitch = Line(SnowballPaint.Solid(0.62, 0.76, 0.96, 0.9), Math.Max(0.6, f.R * 0.03), PenLineCap.Flat, PenLineJoin.Miter,
                    new[] { Math.Max(1.0, f.R * 0.06), Math.Max(0.8, f.R * 0.04) });
                context.DrawRoundedRectangle(null, stitch, f.Rect(-0.22, -0.08, 0.22, 0.28), f.R * 0.04, f.R * 0.04);
                var pocket = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(-1.10, -0.26), false);
                    To(path, f.P(1.10, -0.26));
                    Move(path, f.P(0.00, -0.30), false);
                    To(path, f.P(0.00, -1.10));
                });
                context.DrawGeometry(null, stitch, pocket);
                foreach (var side in new[] { -1.0, 1.0 })
                    Dot(context, f, side * 0.30, 0.40, 0.075, Gold);
                break;
        }
        // A radial gradient with a 22% white highlight at the focus, clear at half radius, and a
        // 32% dark-blue edge. It is painted over the whole clipped outfit to make it look rounded.
        var shade = new RadialGradientBrush(SnowballPaint.Stops(
            (SnowballPaint.Rgb(1, 1, 1, 0.22), 0), (SnowballPaint.Rgb(1, 1, 1, 0), 0.5), (SnowballPaint.Rgb(0, 0, 0.10, 0.32), 1)));
        // Absolute mapping makes the origin, centre and radii below pixel positions, not fractions
        // of the drawn rectangle.
        shade.MappingMode = BrushMappingMode.Absolute;
        // Moving the focus up and to the left of the centre shifts the highlight there, while the
        // centre and 1.05R radius place the dark ring just beyond the clipped edge.
        shade.GradientOrigin = f.P(-0.30, 0.35);
        shade.Center = f.C;
        shade.RadiusX = f.R * 1.05;
        shade.RadiusY = f.R * 1.05;
        shade.Freeze();
        context.DrawRectangle(shade, null, f.Rect(-1.10, -1.10, 1.10, 1.10));
        // Removes the circle clip pushed before the switch. Any push made inside a case must be
        // popped there, or this Pop would remove the wrong entry.
        context.Pop();
    }

    /// <summary>
    /// Draws the held item for the arms value, near the right stick's end at about (1.60, 0.55).
    /// Values without a case, such as plain or waving arms, draw nothing.
    /// </summary>
    private static void Hands(DrawingContext context, SnowmanArms arms, Frame f)
    {
        switch (arms)
        {
            case SnowmanArms.Mittens:
                foreach (var side in new[] { -1.0, 1.0 })
                {
                    // Each mitten is centred at x ±1.58, which matches the stick ends at ±1.60.
                    // The thumb is offset toward the body by side, and the white cuff overlaps the
                    // mitten's lower edge.
                    var cx = side * 1.58;
                    Ellipse(context, f.Rect(cx - 0.16, 0.43, cx + 0.16, 0.79), Red);
                    Ellipse(context, f.Rect(cx - side * 0.26, 0.53, cx - side * 0.06, 0.69), Red);
                    Round(context, f.Rect(cx - 0.17, 0.35, cx + 0.17, 0.49), f.R * 0.05, White);
                }
                break;
            case SnowmanArms.Broom:
                // The handle is a vertical stroke at x 1.55 from 1.35 down to −0.50, where the
                // broom head begins.
                var handle = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(1.55, 1.35), false);
                    To(path, f.P(1.55, -0.50));
                });
                context.DrawGeometry(null, Line(SnowballPaint.Solid(0.72, 0.52, 0.30, 1.0), Math.Max(1.5, f.R * 0.07)), handle);
                // The broom head is a trapezoid that widens from 0.20 to 0.38 as it goes down to
                // −1.05. The bristle strokes fan out across it, and a red binding strip covers its
                // top.
                var brush = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(1.45, -0.50), true);
                    To(path, f.P(1.65, -0.50));
                    To(path, f.P(1.74, -1.05));
                    To(path, f.P(1.36, -1.05));
                });
                context.DrawGeometry(SnowballPaint.Solid(0.92, 0.76, 0.36, 1.0), null, brush);
                var bristles = SnowballPaint.Shape(path =>
                {
                    for (var i = 0; i < 4; i++)
                    {
                        Move(path, f.P(1.47 + i * 0.055, -0.6), false);
                        To(path, f.P(1.40 + i * 0.1, -1.02));
                    }
                });
                context.DrawGeometry(null, Line(SnowballPaint.Solid(0.72, 0.55, 0.20, 0.8), Math.Max(0.6, f.R * 0.025)), bristles);
                context.DrawRectangle(Red, null, f.Rect(1.44, -0.6, 1.66, -0.5));
                break;
            case SnowmanArms.CandyCane:
                // One open path: a straight shaft up to (1.60, 1.08), then a counterclockwise half
                // circle of radius 0.18. The arc starts at the shaft's end and stops at (1.24,
                // 1.08), and a short line drops to 0.95.
                var stick = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(1.60, -0.45), false);
                    To(path, f.P(1.60, 1.08));
                    // begin is false, so this arc continues the same figure from the shaft's end
                    // point.
                    Arc(path, f.P(1.42, 1.08), 0.18 * f.R, 0, Math.PI, false);
                    To(path, f.P(1.24, 0.95));
                });
                var width = Math.Max(2.0, f.R * 0.13);
                // The shaft is stroked twice over the same geometry. A solid white pass comes
                // first, then a red dashed pass of equal width with flat caps, which leaves
                // alternating stripes.
                context.DrawGeometry(null, Line(White, width, PenLineCap.Round, PenLineJoin.Round), stick);
                var dash = Math.Max(1.5, f.R * 0.10);
                // Equal dash and gap lengths of at least 1.5 pixels. Line divides them by the
                // width, so at width 13 a dash of 10 pixels becomes 10/13.
                context.DrawGeometry(null, Line(Red, width, PenLineCap.Flat, PenLineJoin.Round, new[] { dash, dash }), stick);
                break;
            case SnowmanArms.Cocoa:
                // Two wavy steam strokes at x 1.42 and 1.56, each an S-shaped Bézier rising from
                // the mug's rim at 0.84 to 1.24.
                var steam = SnowballPaint.Shape(path =>
                {
                    foreach (var x in new[] { 1.42, 1.56 })
                    {
                        Move(path, f.P(x, 0.84), false);
                        Curve(path, f.P(x, 1.24), f.P(x + 0.08, 0.96), f.P(x - 0.08, 1.10));
                    }
                });
                context.DrawGeometry(null, Line(SnowballPaint.Solid(1, 1, 1, 0.75), Math.Max(0.8, f.R * 0.035)), steam);
                var mug = SnowballPaint.Solid(0.85, 0.20, 0.25, 1.0);
                // The handle ring is drawn before the mug body, so the body covers its inner half.
                Ellipse(context, f.Rect(1.22, 0.50, 1.38, 0.70), null, Line(mug, Math.Max(1.0, f.R * 0.05)));
                Round(context, f.Rect(1.30, 0.40, 1.66, 0.80), f.R * 0.05, mug);
                Ellipse(context, f.Rect(1.32, 0.74, 1.64, 0.84), SnowballPaint.Solid(0.42, 0.24, 0.12, 1.0));
                context.DrawRectangle(White, null, f.Rect(1.30, 0.52, 1.66, 0.58));
                break;
            case SnowmanArms.Gift:
                context.DrawRectangle(SnowballPaint.Solid(0.16, 0.60, 0.36, 1.0), null, f.Rect(1.26, 0.38, 1.70, 0.80));
                context.DrawRectangle(Red, null, f.Rect(1.44, 0.38, 1.52, 0.80));
                context.DrawRectangle(Red, null, f.Rect(1.26, 0.55, 1.70, 0.63));
                var loops = Line(Red, Math.Max(1.0, f.R * 0.06));
                Ellipse(context, f.Rect(1.30, 0.80, 1.48, 0.94), null, loops);
                Ellipse(context, f.Rect(1.48, 0.80, 1.66, 0.94), null, loops);
                break;
            case SnowmanArms.Snowball:
                // A full snowball held in the right hand, and a smaller one by the left stick end
                // at (−1.60, 0.60). Both share the same outline pen.
                var snow = SnowballPaint.Solid(0.97, 0.98, 1.0, 1.0);
                var rim = Line(SnowballPaint.Solid(0.45, 0.53, 0.66, 0.6), Math.Max(0.7, f.R * 0.03));
                context.DrawEllipse(snow, rim, f.P(1.60, 0.66), 0.20 * f.R, 0.20 * f.R);
                Ellipse(context, f.Rect(1.50, 0.48, 1.76, 0.60), SnowballPaint.Solid(0.72, 0.78, 0.89, 0.6));
                context.DrawEllipse(snow, rim, f.P(-1.60, 0.60), 0.13 * f.R, 0.13 * f.R);
                break;
            case SnowmanArms.Lantern:
                // The glow fades from 60% gold at the centre to fully transparent at its edge. It
                // uses absolute mapping with the origin equal to the centre, so it is symmetric,
                // and the ellipse drawn with it has the same 0.5R radius.
                var glow = new RadialGradientBrush(SnowballPaint.Stops(
                    (SnowballPaint.Rgb(1.0, 0.85, 0.40, 0.6), 0), (SnowballPaint.Rgb(1.0, 0.8, 0.30, 0.0), 1)));
                glow.MappingMode = BrushMappingMode.Absolute;
                glow.GradientOrigin = f.P(1.56, 0.12);
                glow.Center = f.P(1.56, 0.12);
                glow.RadiusX = f.R * 0.5;
                glow.RadiusY = f.R * 0.5;
                glow.Freeze();
                context.DrawEllipse(glow, null, f.P(1.56, 0.12), f.R * 0.5, f.R * 0.5);
                var iron = SnowballPaint.Solid(0.20, 0.20, 0.24, 1.0);
                var wire = Line(iron, Math.Max(0.8, f.R * 0.04), PenLineCap.Flat);
                // The hook and ring hang from y 0.56 down to the roof. Everything below them is
                // drawn in order: the glass, the flame, the roof, the base and two side bars.
                var hook = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(1.56, 0.56), false);
                    To(path, f.P(1.56, 0.44));
                });
                context.DrawGeometry(null, wire, hook);
                Ellipse(context, f.Rect(1.50, 0.40, 1.62, 0.50), null, wire);
                context.DrawRectangle(SnowballPaint.Solid(1.0, 0.86, 0.45, 1.0), null, f.Rect(1.42, -0.12, 1.70, 0.30));
                Ellipse(context, f.Rect(1.50, -0.02, 1.62, 0.18), SnowballPaint.Solid(1.0, 0.98, 0.80, 1.0));
                var roof = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(1.38, 0.30), true);
                    To(path, f.P(1.74, 0.30));
                    To(path, f.P(1.56, 0.42));
                });
                context.DrawGeometry(iron, null, roof);
                context.DrawRectangle(iron, null, f.Rect(1.40, -0.18, 1.72, -0.10));
                context.DrawRectangle(iron, null, f.Rect(1.42, -0.12, 1.46, 0.30));
                context.DrawRectangle(iron, null, f.Rect(1.66, -0.12, 1.70, 0.30));
                break;
            case SnowmanArms.Balloon:
                // The cord runs from the hand at (1.58, 0.56) to the knot at (1.28, 1.12). The
                // balloon ellipse starts at 1.12 so it meets the cord's end.
                var cord = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(1.58, 0.56), false);
                    Curve(path, f.P(1.28, 1.12), f.P(1.46, 0.76), f.P(1.40, 0.92));
                });
                context.DrawGeometry(null, Line(SnowballPaint.Solid(0.40, 0.40, 0.45, 1.0), Math.Max(0.6, f.R * 0.025), PenLineCap.Flat), cord);
                var red = SnowballPaint.Solid(0.92, 0.16, 0.24, 1.0);
                Ellipse(context, f.Rect(1.02, 1.12, 1.56, 1.74), red);
                var knot = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(1.24, 1.14), true);
                    To(path, f.P(1.34, 1.14));
                    To(path, f.P(1.29, 1.06));
                });
                context.DrawGeometry(red, null, knot);
                Ellipse(context, f.Rect(1.12, 1.44, 1.24, 1.62), SnowballPaint.Solid(1, 1, 1, 0.55));
                break;
            case SnowmanArms.Wand:
                // The rod runs from the hand up and to the left to (1.34, 1.24). The star is
                // centred just beyond it, so the star's lower points overlap the rod's tip.
                var rod = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(1.60, 0.50), false);
                    To(path, f.P(1.34, 1.24));
                });
                context.DrawGeometry(null, Line(SnowballPaint.Solid(0.36, 0.22, 0.50, 1.0), Math.Max(1.2, f.R * 0.06)), rod);
                // A gold star of radius 0.30, then a pale inner star of radius 0.12 on the same
                // centre, drawn on top.
                context.DrawGeometry(Gold, null, StarPath(f.P(1.32, 1.38), f.R * 0.30));
                context.DrawGeometry(SnowballPaint.Solid(1.0, 0.96, 0.70, 1.0), null, StarPath(f.P(1.32, 1.38), f.R * 0.12));
                var sparks = SnowballPaint.Solid(1.0, 0.92, 0.5, 1.0);
                foreach (var (x, y) in new[] { (1.0, 1.50), (1.66, 1.62), (1.66, 1.18), (1.10, 1.18) })
                    Dot(context, f, x, y, 0.035, sparks);
                break;
            case SnowmanArms.Flowers:
                (double x, double y, SolidColorBrush colour)[] heads =
                {
                    (1.42, 1.02, SnowballPaint.Solid(1.0, 0.45, 0.65, 1.0)),
                    (1.62, 0.94, SnowballPaint.Solid(1.0, 0.82, 0.25, 1.0)),
                    (1.52, 1.22, SnowballPaint.Solid(0.90, 0.20, 0.30, 1.0)),
                };
                // One geometry holds three open stems. Each runs from the shared hand point (1.58,
                // 0.50) to its flower head, so they fan out.
                var stem = SnowballPaint.Shape(path =>
                {
                    foreach (var (sx, sy, _) in heads)
                    {
                        Move(path, f.P(1.58, 0.50), false);
                        To(path, f.P(sx, sy));
                    }
                });
                context.DrawGeometry(null, Line(SnowballPaint.Solid(0.20, 0.55, 0.25, 1.0), Math.Max(1.0, f.R * 0.04)), stem);
                var button = SnowballPaint.Solid(1.0, 0.95, 0.60, 1.0);
                foreach (var (hx, hy, colour) in heads)
                {
                    // Five petals placed 2π/5 apart on a circle of radius 0.07 around the head.
                    // Each petal is a dot of radius 0.06, so neighbouring petals overlap. The pale
                    // centre dot is drawn over them.
                    for (var j = 0; j < 5; j++)
                    {
                        var a = j * 2 * Math.PI / 5;
                        Dot(context, f, hx + Math.Cos(a) * 0.07, hy + Math.Sin(a) * 0.07, 0.06, colour);
                    }
                    Dot(context, f, hx, hy, 0.04, button);
                }
                // A pale wrapping triangle drawn last, so it covers the lower stems around the
                // hand.
                var leaves = SnowballPaint.Shape(path =>
                {
                    Move(path, f.P(1.42, 0.72), true);
                    To(path, f.P(1.74, 0.72));
                    To(path, f.P(1.60, 0.36));
                });
                context.DrawGeometry(SnowballPaint.Solid(0.98, 0.85, 0.9, 1.0), null, leaves);
                break;
        }
    }
}
