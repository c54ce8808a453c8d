/*
 * Builds the tree picture as layered WPF drawing commands: Tree paints the trunk and tiers, Decor
 * hangs garland, unlit bulbs, ornaments and a topper over them, and Lights paints one group of lit
 * bulbs. All three work in tree-local coordinates around the second item of shape.Canvas and draw
 * through a TreeCanvas, while Image renders whatever a callback drew into a frozen bitmap.
 * Positions for bulbs, garland beads and ornament slots are recomputed from the TreeShape on each
 * call, so calls with the same shape put them in the same places. Single ornaments, toppers, perch
 * points and small icons can also be drawn on their own.
 */
namespace MeldaFen;

using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

/// Paints the tree artwork, and keeps no state at all.
static class TreeArt
{

    /// <summary>
    /// Renders a drawing callback to a bitmap whose pixel size is the logical size times scale. It
    /// returns null without calling draw when either side comes out at zero pixels or less.
    /// </summary>
    public static System.Windows.Media.Imaging.BitmapSource? Image(System.Windows.Size size, double scale, System.Action<TreeCanvas> draw, bool upright = false)
    {
        // Ceiling rounds partial pixels up, so a width of 100.2 at scale 2 gives 201 pixels and no
        // drawn edge is cut off.
        int width = (int)System.Math.Ceiling(size.Width * scale);
        int height = (int)System.Math.Ceiling(size.Height * scale);
        if (width <= 0 || height <= 0) return null;

        // When upright, the canvas receives the logical height; otherwise it receives zero. The
        // callback runs to completion before rendering, so everything it adds is captured.
        TreeCanvas canvas = new TreeCanvas(upright ? size.Height : 0);
        draw(canvas);
        // The DPI is 96 times scale, so one logical unit covers scale pixels and the logical size
        // fills the whole bitmap.
        System.Windows.Media.Imaging.RenderTargetBitmap image = new System.Windows.Media.Imaging.RenderTargetBitmap(
            width, height, 96 * scale, 96 * scale,
            System.Windows.Media.PixelFormats.Pbgra32);
        image.Render(canvas.Visual);
        // Freezing makes the bitmap read-only, which lets it be shared across threads and kept
        // without re-rendering.
        image.Freeze();
        return image;
    }

    /// A soft shadow cast straight down.
    public static DropShadowEffect Shadow(System.Windows.Media.Color color, double down, double blur)
    {
        // WPF takes the shadow colour as opaque plus a separate opacity, so the colour's alpha is
        // moved into Opacity. The blur is widened by half, so a blur of 7 becomes a BlurRadius of
        // 10.5.
        DropShadowEffect effect = new DropShadowEffect
        {
            Color = System.Windows.Media.Color.FromRgb(color.R, color.G, color.B),
            Opacity = color.A / 255.0,
            Direction = 90,
            ShadowDepth = down,
            BlurRadius = blur * 1.5,
        };
        // Frozen so a single effect object can be reused cheaply and across threads.
        effect.Freeze();
        return effect;
    }

    /// <summary>
    /// Gradient helper. Absolute mapping puts the start and end points in the drawing's own
    /// coordinates rather than in fractions of the filled shape's bounds, so the gradient stays in
    /// place whatever shape it fills.
    /// </summary>
    static LinearGradientBrush Linear(double x0, double y0, double x1, double y1,
        params (System.Windows.Media.Color color, double at)[] stops)
    {
        LinearGradientBrush brush = new LinearGradientBrush(SnowballPaint.Stops(stops));
        brush.MappingMode = BrushMappingMode.Absolute;
        brush.StartPoint = new System.Windows.Point(x0, y0);
        brush.EndPoint = new System.Windows.Point(x1, y1);
        brush.Freeze();
        return brush;
    }

    /// <summary>
    /// Radial counterpart of Linear. The highlight origin and the circle's centre are given
    /// separately in drawing coordinates, with equal X and Y radii, so passing the same point twice
    /// gives a plain centred glow.
    /// </summary>
    static RadialGradientBrush Radial(System.Windows.Point start, System.Windows.Point center, double radius,
        params (System.Windows.Media.Color color, double at)[] stops)
    {
        RadialGradientBrush brush = new RadialGradientBrush(SnowballPaint.Stops(stops));
        brush.MappingMode = BrushMappingMode.Absolute;
        brush.GradientOrigin = start;
        brush.Center = center;
        brush.RadiusX = radius;
        brush.RadiusY = radius;
        brush.Freeze();
        return brush;
    }

    /// <summary>
    /// Filled circle with no outline.
    /// </summary>
    static void Circle(System.Windows.Media.DrawingContext context, double x, double y, double r, Brush fill)
    {
        context.DrawEllipse(fill, null, new System.Windows.Point(x, y), r, r);
    }

    /// <summary>
    /// Runs draw inside a transform built from the turn and the offset. draw must leave its own
    /// pushes balanced, because the single Pop here removes whatever was pushed last.
    /// </summary>
    static void Placed(System.Windows.Media.DrawingContext context, double x, double y, double turn, System.Action draw)
    {
        context.PushTransform(new MatrixTransform(SnowballPaint.Pose(0, 0, 1, 1, turn, x, y)));
        draw();
        context.Pop();
    }

    static System.Windows.Point Spot(double x, double y)
    {
        return new System.Windows.Point(x, y);
    }

    /// One tier as a filled cone: a bulged top, two gentle sides, and a hem with one soft scallop
    /// per part of the width.
    static StreamGeometry TierPath(TreeShape.Tier tier)
    {
        // The outline is a single figure: a small bulged cap at the apex, a cubic down the right
        // side, scallops from right to left along the hem, and a cubic back up the left side to
        // the starting point.
        return SnowballPaint.Shape(path =>
        {
            // notch scales the cap with the tier width. For Half 50 it is 6, so the figure begins
            // at (-4.2, Apex - 3).
            double notch = tier.Half * 0.12;
            SnowballPaint.Begin(path, -notch * 0.7, tier.Apex - notch * 0.5, true);
            SnowballPaint.Quad(path, notch * 0.7, tier.Apex - notch * 0.5, 0, tier.Apex + notch * 0.25);

            SnowballPaint.Cubic(path, tier.Half, tier.Hem + tier.Height * 0.05,
                tier.Half * 0.42, tier.Apex - tier.Height * 0.42,
                tier.Half * 0.98, tier.Hem + tier.Height * 0.32);

            // There is one scallop per 17 units of half-width, but never fewer than three: Half 50
            // gives 3 scallops and Half 85 gives 5.
            int scallops = System.Math.Max(3, (int)(tier.Half / 17));
            double from = tier.Half;
            for (int index = 0; index < scallops; index++)
            {
                // Each step covers an equal share of the full width 2·Half. With Half 51 and 3
                // scallops, to runs 17, -17, -51, and the last step always lands exactly on -Half,
                // where the left side begins.
                double to = tier.Half - 2.0 * tier.Half * (index + 1) / scallops;
                double span = from - to;
                double hemY = tier.Hem + tier.Height * 0.05;
                // Both control points sit depth away from the hem line, so wider scallops curve
                // deeper. The small 4% overshoot past each end rounds the joins between
                // neighbouring scallops.
                double depth = span * 0.46;
                SnowballPaint.Cubic(path, to, hemY, from + span * 0.04, hemY - depth, to - span * 0.04, hemY - depth);
                from = to;
            }

            // The left side mirrors the right cubic's control points and closes the figure at the
            // cap's start point.
            SnowballPaint.Cubic(path, -notch * 0.7, tier.Apex - notch * 0.5,
                -tier.Half * 0.98, tier.Hem + tier.Height * 0.32,
                -tier.Half * 0.42, tier.Apex - tier.Height * 0.42);
        });
    }

    /// Tree - trunk first, then the tiers, each shaded and lit on one side; every tier above the
    /// first casts a shadow on the one below.
    public static void Tree(TreeCanvas canvas, TreeShape shape, ulong seed)
    {
        // Everything is drawn in tree-local coordinates, offset to the second item of shape.Canvas
        // with no turn.
        System.Windows.Point at = shape.Canvas.Item2;
        canvas.Placed(at.X, at.Y, 0, () =>
        {
            // The trunk is drawn first so the tiers cover its top. Its rectangle starts 3 units
            // below zero and runs 14 units past TrunkTop, with corners rounded to 40% of the
            // half-width.
            canvas.Draw(context =>
            {
                System.Windows.Rect trunk = new System.Windows.Rect(-shape.TrunkHalf, -3,
                    2 * shape.TrunkHalf, shape.TrunkTop + 14);
                context.DrawRoundedRectangle(Linear(-shape.TrunkHalf, 0, shape.TrunkHalf, 0,
                        (SnowballPaint.Rgb(0.68, 0.46, 0.29), 0), (SnowballPaint.Rgb(0.54, 0.34, 0.20), 1)),
                    null, trunk, shape.TrunkHalf * 0.4, shape.TrunkHalf * 0.4);
            });

            // Tiers are painted in list order, so each later tier overlaps those already drawn.
            for (int index = 0; index < shape.Tiers.Count; index++)
            {
                TreeShape.Tier tier = shape.Tiers[index];
                StreamGeometry path = TierPath(tier);

                // Each paint is a dark solid base, then a vertical gradient and a soft light spot
                // that the clip keeps inside the tier. The clip is pushed and popped within the
                // same callback.
                System.Action<System.Windows.Media.DrawingContext> paint = context =>
                {
                    context.DrawGeometry(
                        SnowballPaint.Solid(0.16, 0.52, 0.38), null, path);
                    context.PushClip(path);
                    context.DrawGeometry(
                        Linear(0, tier.Apex, 0, tier.Hem - tier.Height * 0.05,
                            (SnowballPaint.Rgb(0.50, 0.84, 0.56), 0), (SnowballPaint.Rgb(0.26, 0.67, 0.45), 0.55),
                            (SnowballPaint.Rgb(0.15, 0.50, 0.38), 1)),
                        null, path);
                    System.Windows.Point upper = Spot(-tier.Half * 0.30, tier.Hem + tier.Height * 0.62);
                    RadialGradientBrush light = Radial(upper, upper, tier.Half * 0.75,
                        (SnowballPaint.Rgb(1, 1, 0.9, 0.30), 0), (SnowballPaint.Rgb(1, 1, 0.9, 0), 1));
                    context.DrawEllipse(light, null, upper, tier.Half * 0.75, tier.Half * 0.75);
                    context.Pop();
                };

                // Only tiers after the first go through Shadowed, so their shadow falls on tiers
                // drawn earlier. The first tier has nothing beneath it to shade.
                if (index > 0)
                {
                    canvas.Shadowed(SnowballPaint.Rgb(0.03, 0.22, 0.17, 0.42), 2.5, 7, paint);
                }
                else
                {
                    canvas.Draw(paint);
                }
            }
        });
    }

    /// Where hanging things belong on the tree: two staggered rows of points per tier, kept inside the cone.
    static System.Collections.Generic.List<System.Windows.Point> Slots(TreeShape shape)
    {
        // Slots are listed tier by tier and row by row, from left to right. Decor relies on this
        // order when it picks slots and cycles ornaments.
        System.Collections.Generic.List<System.Windows.Point> slots = new System.Collections.Generic.List<System.Windows.Point>();
        double unit = shape.Unit;
        double spacing = unit * 3.6;
        for (int index = 0; index < shape.Tiers.Count; index++)
        {
            TreeShape.Tier tier = shape.Tiers[index];
            // top is the height span of the tier's visible band. It runs up to the next tier's
            // hem, or, for the last tier, up to 35% of its height below the apex.
            double top = ((index + 1 < shape.Tiers.Count ? shape.Tiers[index + 1].Hem : tier.Apex - tier.Height * 0.35) - tier.Hem);
            double[] rows = { 0.12, 0.62 };
            for (int r = 0; r < rows.Length; r++)
            {
                // Rows sit at 12% and 62% of the band, lifted by 1.2 units. The width is sampled
                // one unit lower and narrowed to 74% so ornaments stay inside the cone.
                double localHeight = tier.Hem + top * rows[r] + unit * 1.2;
                double halfWidth = tier.HalfWidth(localHeight - unit) * 0.74;
                // The first row always gets at least one column; the second row may get none. With
                // unit 10 (spacing 36) and halfWidth 50, cols is floor(100 / 36) = 2.
                int cols = System.Math.Max((int)(2 * halfWidth / spacing), r == 0 ? 1 : 0);
                // A row without columns gets a single centred slot, and only where the cone is
                // wider than one unit at that height.
                if (cols <= 0)
                {
                    if (halfWidth > unit) slots.Add(Spot(0, localHeight));
                    continue;
                }

                double gap = 2.0 * halfWidth / cols;
                // The second row is shifted by half a gap so the rows are staggered. With
                // halfWidth 50 and cols 2, gap is 50: the first row gives -50, 0 and 50, and the
                // second gives -25 and 25. Its third point, 75, fails the width check, so the
                // second row always ends one point short.
                double shift = r == 1 ? gap / 2 : 0;
                for (int c = 0; c <= cols; c++)
                {
                    double x = -halfWidth + gap * c + shift;
                    // The 0.1 tolerance keeps the first row's end point at +halfWidth despite
                    // rounding.
                    if (System.Math.Abs(x) <= halfWidth + 0.1) slots.Add(Spot(x, localHeight));
                }
            }
        }
        return slots;
    }

    /// The swags, one per tier - each droops toward the middle of its span.
    static System.Collections.Generic.List<System.Collections.Generic.List<System.Windows.Point>> Swag(TreeShape shape,
        double share, double dip, double every)
    {
        // share picks the height within each tier's band, dip sets how far the swag sags as a
        // fraction of that band, and every is the rough spacing between points.
        System.Collections.Generic.List<System.Collections.Generic.List<System.Windows.Point>> swags =
            new System.Collections.Generic.List<System.Collections.Generic.List<System.Windows.Point>>();

        for (int index = 0; index < shape.Tiers.Count; index++)
        {
            TreeShape.Tier tier = shape.Tiers[index];
            // For the last tier the band ends 40% of its height below the apex, slightly lower
            // than the 35% used for slots.
            double top = ((index + 1 < shape.Tiers.Count ? shape.Tiers[index + 1].Hem : tier.Apex - tier.Height * 0.4) - tier.Hem);
            double height = tier.Hem + top * share;
            double halfWidth = tier.HalfWidth(height) * 0.9;
            // There are at least three steps, so at least four points. The spacing is only
            // approximate because the step count is floored.
            int steps = System.Math.Max(3, (int)(2 * halfWidth / every));
            System.Collections.Generic.List<System.Windows.Point> swag = new System.Collections.Generic.List<System.Windows.Point>();

            for (int step = 0; step <= steps; step++)
            {
                double t = (double)step / steps;
                // curve is a parabola that is 0 at both ends and 1 at the midpoint. With 4 steps
                // it runs 0, 0.75, 1, 0.75, 0, so the middle point drops by the full top·dip.
                double curve = 1.0 - System.Math.Pow(2 * t - 1, 2);
                swag.Add(Spot(-halfWidth + 2 * halfWidth * t, height - top * dip * curve));
            }
            swags.Add(swag);
        }
        return swags;
    }

    /// Bulbs strung along the swags, cycling colours and alternating between two groups.
    static System.Collections.Generic.List<(double x, double y, int color, int group)> Bulbs(TreeShape shape)
    {
        System.Collections.Generic.List<(double x, double y, int color, int group)> bulbs =
            new System.Collections.Generic.List<(double x, double y, int color, int group)>();

        // Bulbs follow a lower, shallower swag than the garland: 42% up each band, sagging 30%,
        // with points about 1.7 units apart.
        foreach (System.Collections.Generic.List<System.Windows.Point> swag in Swag(shape, 0.42, 0.30, shape.Unit * 1.7))
        {
            for (int index = 0; index < swag.Count; index++)
            {
                // bulbs.Count already equals the earlier total plus index, so the colour advances
                // by two per bulb: 0, 2, 4, 1, 3 in a fresh run. The group alternates along each
                // swag and restarts at 0 on every swag.
                bulbs.Add((swag[index].X, swag[index].Y, (index + bulbs.Count) % BulbColors.Length, index % 2));
            }
        }
        return bulbs;
    }

    /// <summary>
    /// Five warm colours as 0–1 channel values, indexed by the colour number that Bulbs assigns.
    /// </summary>
    static readonly (double r, double g, double b)[] BulbColors =
    {
        (1.00, 0.86, 0.55), (1.00, 0.62, 0.42), (1.00, 0.93, 0.72), (0.98, 0.50, 0.48), (1.00, 0.80, 0.40),
    };

    /// Everything hung on the tree: garland, unlit bulbs, ornaments in a share of the slots, and the topper.
    public static void Decor(TreeCanvas canvas, TreeLook look, TreeShape shape, ulong seed)
    {
        // Layers are drawn in order: garland and unlit bulbs first, then ornaments, then the
        // topper, so each later layer covers the earlier ones.
        System.Windows.Point at = shape.Canvas.Item2;
        canvas.Placed(at.X, at.Y, 0, () =>
        {
            canvas.Draw(context =>
            {
                if (look.Has(TreeTrim.Tinsel)) Garland(context, shape);
                if (look.Has(TreeTrim.Lights))
                {
                    // Unlit bulbs include both groups and are darkened per channel, so (1.00,
                    // 0.86, 0.55) becomes about (0.82, 0.64, 0.33). Lights later paints brighter,
                    // larger bulbs over them at the same points.
                    foreach ((double x, double y, int color, int group) in Bulbs(shape))
                    {
                        (double r, double g, double b) = BulbColors[color];
                        Circle(context, x, y, shape.Unit * 0.20,
                            SnowballPaint.Solid(r * 0.82, g * 0.74, b * 0.6));
                    }
                }
            });

            // Kinds are collected in enum declaration order, and only those that TreeNames.Hangs
            // accepts and the look includes.
            System.Collections.Generic.List<TreeTrim> hanging = new System.Collections.Generic.List<TreeTrim>();
            foreach (TreeTrim trim in System.Enum.GetValues<TreeTrim>())
            {
                if (TreeNames.Hangs(trim) && look.Has(trim)) hanging.Add(trim);
            }

            if (hanging.Count > 0)
            {
                // More kinds fill more slots: one kind fills 55% of them, two fill 70%, three fill
                // 85%, and four or more fill every slot.
                double ratio = System.Math.Min(1, 0.55 + (hanging.Count - 1) * 0.15);
                int filled = 0;
                System.Collections.Generic.List<System.Windows.Point> slots = Slots(shape);
                for (int index = 0; index < slots.Count; index++)
                {
                    // A slot is taken only when the floored running count (index+1)·ratio rises.
                    // For ratio 0.55 this skips slot 0 and takes 1, 3, 5, 7, 9, 10 and so on,
                    // spreading the picks evenly rather than filling the bottom first. With ratio
                    // 1, every slot is taken.
                    if ((int)((index + 1) * ratio) <= (int)(index * ratio)) continue;

                    // Kinds take turns by the number of ornaments hung so far, not by slot index,
                    // so skipped slots do not disturb the rotation.
                    TreeTrim kind = hanging[filled % hanging.Count];
                    // Only candy canes are tilted, alternately one way and then the other.
                    double spin = kind == TreeTrim.Candy ? (filled % 2 == 0 ? 0.14 : -0.14) : 0;
                    // shade cycles 0, 0.25, 0.5, 0.75 over successive ornaments. DrawHanging turns
                    // it into a bauble colour or a light or dark variant.
                    double shade = (filled % 4) / 4.0;
                    canvas.Placed(slots[index].X, slots[index].Y, spin, () =>
                    {
                        Hanging(canvas, kind, shape.Unit, shade);
                    });
                    filled++;
                }
            }

            // Drawn inside the tree placement, so the topper is positioned in the same tree-local
            // coordinates.
            if (look.Topper is TreeTopper topper) Topper(canvas, topper, shape);
        });
    }

    /// One ornament hung at the drawing origin.
    public static void Hanging(TreeCanvas canvas, TreeTrim trim, double u, double shade)
    {
        // Only snowflakes get a zero-offset shadow, which acts as a blue glow. Its blur is 30% of
        // the flake's arm length of 0.92·u.
        if (trim == TreeTrim.Snowflakes)
        {
            canvas.Shadowed(SnowballPaint.Rgb(0.20, 0.45, 0.70, 0.45), 0, u * 0.92 * 0.30,
                context => DrawHanging(context, trim, u, shade));
        }
        else
        {
            canvas.Draw(context => DrawHanging(context, trim, u, shade));
        }
    }

    /// <summary>
    /// Paints the lit bulbs of one group; calling it with groups 0 and 1 in turn alternates which
    /// bulbs shine. Positions come from Bulbs, so they land exactly on the unlit bulbs that Decor
    /// drew for the same shape.
    /// </summary>
    public static void Lights(TreeCanvas canvas, TreeShape shape, int group)
    {
        System.Windows.Point origin = shape.Canvas.Item2;
        canvas.Placed(origin.X, origin.Y, 0, () =>
        {
            canvas.Draw(context =>
            {
                // Lit bulbs are larger than the unlit ones: 0.27 against 0.20 units.
                double radius = shape.Unit * 0.27;
                foreach ((double x, double y, int color, int lineGroup) in Bulbs(shape))
                {
                    if (lineGroup != group) continue;
                    (double r, double g, double b) = BulbColors[color];
                    System.Windows.Point at = Spot(x, y);
                    // The glow reaches four bulb radii and fades from 65% opacity to nothing. The
                    // core raises each channel by 0.3, capped at 1.
                    RadialGradientBrush glow = Radial(at, at, radius * 4,
                        (SnowballPaint.Rgb(r, g, b, 0.65), 0), (SnowballPaint.Rgb(r, g, b, 0), 1));
                    context.DrawEllipse(glow, null, at, radius * 4, radius * 4);
                    Circle(context, x, y, radius, SnowballPaint.Solid(
                        System.Math.Min(1, r + 0.3), System.Math.Min(1, g + 0.3), System.Math.Min(1, b + 0.3)));
                }
            });
        });
    }

    /// <summary>
    /// Draws the tinsel as overlapping beads along one swag per tier.
    /// </summary>
    static void Garland(System.Windows.Media.DrawingContext context, TreeShape shape)
    {
        // Beads are spaced about 1.7 radii apart along a swag 74% up each band. That is less than
        // their 2-radius width, so neighbours overlap into a continuous rope.
        double bump = shape.Unit * 0.17;
        SolidColorBrush gold = SnowballPaint.Solid(0.98, 0.8, 0.38);
        SolidColorBrush deep = SnowballPaint.Solid(0.93, 0.68, 0.26);
        SolidColorBrush shine = SnowballPaint.Solid(1, 0.96, 0.8, 0.8);

        foreach (System.Collections.Generic.List<System.Windows.Point> swag in Swag(shape, 0.74, 0.28, bump * 1.7))
        {
            for (int index = 0; index < swag.Count; index++)
            {
                System.Windows.Point at = swag[index];
                Circle(context, at.X, at.Y, bump, index % 2 == 0 ? gold : deep);
                // A small translucent highlight, offset from each bead's centre.
                Circle(context, at.X - bump * 0.3, at.Y + bump * 0.3, bump * 0.3, shine);
            }
        }
    }

    /// <summary>
    /// Draws one ornament around the origin, extending into negative y. The shade value (0, 0.25,
    /// 0.5 or 0.75) picks a colour variant for baubles, snowflakes and hearts. Kinds without a case
    /// here draw nothing.
    /// </summary>
    public static void DrawHanging(System.Windows.Media.DrawingContext context, TreeTrim trim, double u, double shade)
    {
        switch (trim)
        {
            // Lights and tinsel, when hung as ornaments, share the bauble drawing.
            case TreeTrim.Baubles:
            case TreeTrim.Lights:
            case TreeTrim.Tinsel:
            {
                (double r, double g, double b) = new (double, double, double)[]
                {
                    (0.87, 0.20, 0.27), (0.98, 0.76, 0.30), (0.60, 0.80, 0.97), (0.97, 0.56, 0.65),
                }[(int)(shade * 4) % 4];
                // The colour above is picked by (int)(shade·4) % 4, so the four shade steps select
                // the four colours in order. The ball is drawn with radius diameter: for u = 10
                // that radius is 7.8 and its centre sits at -10.6.
                double diameter = u * 0.78;
                double centre = -u * 0.28 - diameter;
                // The gold cap spans y from -0.34u to -0.04u, overlapping the ball's near edge at
                // -0.28u.
                SnowballPaint.Rounded(context, -u * 0.2, -u * 0.34, u * 0.4, u * 0.3, u * 0.07,
                    SnowballPaint.Solid(0.95, 0.8, 0.42));
                // The clip keeps the gradient's off-centre origin from spilling outside the ball.
                // The highlight oval is drawn after Pop, so it is not clipped.
                context.PushClip(new EllipseGeometry(Spot(0, centre), diameter, diameter));
                RadialGradientBrush glow = Radial(Spot(-diameter * 0.3, centre + diameter * 0.35),
                    Spot(0, centre), diameter * 1.15,
                    (SnowballPaint.Rgb(System.Math.Min(r + 0.2, 1), System.Math.Min(g + 0.2, 1), System.Math.Min(b + 0.2, 1)), 0),
                    (SnowballPaint.Rgb(r, g, b), 0.55),
                    (SnowballPaint.Rgb(r * 0.7, g * 0.68, b * 0.72), 1));
                context.DrawEllipse(glow, null, Spot(0, centre), diameter, diameter);
                context.Pop();
                SnowballPaint.Oval(context, -diameter * 0.58 + diameter * 0.21, centre + diameter * 0.18 +
                    diameter * 0.15, diameter * 0.21, diameter * 0.15, SnowballPaint.Solid(1, 1, 1, 0.85));
                break;
            }
            case TreeTrim.Candy:
            {
                // The cane is an open path: a straight shaft at x = 0.42u from -1.9u to -0.5u,
                // then an arc of radius 0.42u across to x = -0.42u, forming the hook.
                StreamGeometry path = SnowballPaint.Shape(line =>
                {
                    SnowballPaint.Begin(line, u * 0.42, -u * 1.9, false);
                    SnowballPaint.Line(line, u * 0.42, -u * 0.5);
                    line.ArcTo(Spot(-u * 0.42, -u * 0.5), new System.Windows.Size(u * 0.42, u * 0.42), 0,
                        false, SweepDirection.Clockwise, true, false);
                });
                // The same path is painted twice: a solid white stroke, then a dashed red stroke
                // of the same width on top. WPF measures dash lengths in multiples of the pen
                // thickness, so the stripes scale with u.
                context.DrawGeometry(null, SnowballPaint.Stroke(SnowballPaint.Solid(0.99, 0.97, 0.95), u * 0.36, true), path);
                Pen stripe = new Pen(SnowballPaint.Solid(0.89, 0.24, 0.30), u * 0.36);
                stripe.DashStyle = new DashStyle(new double[] { 0.77777777777777790, 0.888888888888889 }, 0);
                stripe.DashCap = PenLineCap.Flat;
                stripe.LineJoin = PenLineJoin.Round;
                stripe.Freeze();
                context.DrawGeometry(null, stripe, path);
                break;
            }
            case TreeTrim.Bells:
            {
                // The bell is drawn with size 1.5u, measured from y = -0.1u.
                DrawBell(context, -u * 0.10, u * 1.50);
                break;
            }
            case TreeTrim.Gingerbread:
            {
                System.Windows.Media.SolidColorBrush cookie = SnowballPaint.Solid(0.74, 0.47, 0.27);
                System.Windows.Media.SolidColorBrush icing = SnowballPaint.Solid(0.20, 0.12, 0.08);
                // The head circle comes first, then the thick body stroke over it, then the icing
                // features on top.
                Circle(context, 0, -u * 0.55, u * 0.5, cookie);
                // Four separate open figures: the arm bar, the torso, and two legs splaying from
                // the torso's end.
                StreamGeometry body = SnowballPaint.Shape(line =>
                {
                    SnowballPaint.Begin(line, -u * 0.62, -u * 1.05, false);
                    SnowballPaint.Line(line, u * 0.62, -u * 1.05);
                    SnowballPaint.Begin(line, 0, -u * 0.95, false);
                    SnowballPaint.Line(line, 0, -u * 1.5);
                    SnowballPaint.Begin(line, 0, -u * 1.50, false);
                    SnowballPaint.Line(line, -u * 0.38, -u * 2.00);
                    SnowballPaint.Begin(line, 0, -u * 1.50, false);
                    SnowballPaint.Line(line, u * 0.38, -u * 2.00);
                });
                // A stroke 0.42u thick turns the thin lines into plump cookie limbs.
                context.DrawGeometry(null, SnowballPaint.Stroke(cookie, u * 0.42, true), body);
                Circle(context, -u * 0.17, -u * 0.50, u * 0.065, icing);
                Circle(context, u * 0.17, -u * 0.50, u * 0.065, icing);
                double smileR = u * 0.18;
                StreamGeometry smile = SnowballPaint.Shape(line =>
                {
                    SnowballPaint.Begin(line, System.Math.Cos(3.6128315516282616) * smileR,
                        -u * 0.62 + System.Math.Sin(3.6128315516282616) * smileR, false);
                    line.ArcTo(Spot(System.Math.Cos(5.811946409141117) * smileR,
                            -u * 0.62 + System.Math.Sin(5.811946409141117) * smileR),
                        new System.Windows.Size(smileR, smileR), 0, false, SweepDirection.Clockwise, true, false);
                });
                context.DrawGeometry(null, SnowballPaint.Stroke(icing, u * 0.07, true), smile);
                System.Windows.Media.SolidColorBrush candy = SnowballPaint.Solid(1.00, 0.98, 0.94);
                // Two buttons down the torso.
                foreach (double y in new[] { -1.02, -1.30 })
                    Circle(context, 0, u * y, u * 0.08, candy);
                break;
            }
            case TreeTrim.Bows:
            {
                DrawBow(context, -u * 0.75, u * 1.25);
                break;
            }
            case TreeTrim.Stars:
            {
                // The star's first point is at angle π/2, so with its centre at -0.95u and radius
                // 0.95u that point lands exactly on the hanging origin.
                DrawStar(context, Spot(0, -u * 0.95), u * 0.95);
                break;
            }
            case TreeTrim.Snowflakes:
            {
                // The first two of every four snowflakes are white; the other two are pale blue.
                DrawFlake(context, Spot(0, -u * 1.00), u * 0.92, shade < 0.5
                    ? SnowballPaint.Solid(1.00, 1.00, 1.00)
                    : SnowballPaint.Solid(0.78, 0.90, 1.00));
                break;
            }
            case TreeTrim.Icicles:
            {
                // Three icicles of different lengths sit side by side at x = -0.42u, 0 and 0.42u.
                double[] lengths = { 1.25, 2.1, 1.55 };
                for (int index = 0; index < lengths.Length; index++)
                {
                    double x = (index - 1) * u * 0.42;
                    StreamGeometry icicle = SnowballPaint.Shape(line =>
                    {
                        // Each icicle is a closed shape of two quadratic curves meeting at a tip
                        // length·u beyond its base at -0.12u.
                        SnowballPaint.Begin(line, x - u * 0.20, -u * 0.12, true);
                        SnowballPaint.Quad(line, x, -u * 0.12 - u * lengths[index], x - u * 0.14, -u * lengths[index] * 0.6);
                        SnowballPaint.Quad(line, x + u * 0.20, -u * 0.12, x + u * 0.14, -u * lengths[index] * 0.6);
                    });
                    context.DrawGeometry(
                        Linear(x - u * 0.2, 0, x + u * 0.2, 0,
                            (SnowballPaint.Rgb(0.98, 1.00, 1.00), 0), (SnowballPaint.Rgb(0.66, 0.86, 1.00), 1)),
                        null, icicle);
                    // A thin white streak down the icicle's left side acts as a highlight.
                    SnowballPaint.Box(context, x - u * 0.09, -u * 0.12 - u * lengths[index] * 0.55,
                        u * 0.06, u * lengths[index] * 0.40, SnowballPaint.Solid(1, 1, 1, 0.9));
                }
                // The snow cap is drawn after the icicles so it covers their bases.
                SnowballPaint.Rounded(context, -u * 0.72, -u * 0.26, u * 1.44, u * 0.34, u * 0.17,
                    SnowballPaint.Solid(1, 1, 1));
                break;
            }
            case TreeTrim.Pinecones:
            {
                // The cone body is a closed shape of two cubics running between bottom + ry and
                // bottom - ry, with a half-width on the order of rx.
                double bottom = -u * 1.05;
                double rx = u * 0.50;
                double ry = u * 0.78;
                StreamGeometry body = SnowballPaint.Shape(line =>
                {
                    SnowballPaint.Begin(line, 0, bottom + ry, true);
                    SnowballPaint.Cubic(line, 0, bottom - ry, -rx * 1.45, bottom + ry * 0.7, -rx * 0.6, bottom - ry * 0.75);
                    SnowballPaint.Cubic(line, 0, bottom + ry, rx * 0.6, bottom - ry * 0.75, rx * 1.45, bottom + ry * 0.7);
                });
                context.DrawGeometry(
                    Linear(-rx, 0, rx, 0, (SnowballPaint.Rgb(0.66, 0.42, 0.24), 0), (SnowballPaint.Rgb(0.44, 0.26, 0.14), 1)),
                    null, body);
                // The seams are clipped to the body, so arcs reaching past its edge are trimmed.
                context.PushClip(body);
                StreamGeometry seams = SnowballPaint.Shape(line =>
                {
                    // Four rows of five scale arcs, built by SnowmanArt.Arc with radius 0.34·rx.
                    // Odd rows are shifted by 0.27·rx, about half the 0.55·rx column spacing, so
                    // the scales interlock.
                    for (int row = 0; row < 4; row++)
                    {
                        double y = bottom + ry * 0.62 - row * ry * 0.42;
                        for (int col = -2; col <= 2; col++)
                        {
                            double x = col * rx * 0.55 + (row % 2 == 0 ? 0 : rx * 0.27);
                            SnowmanArt.Arc(line, Spot(x, y), rx * 0.34, 3.455751918948773, 5.969026041820607, false, true);
                        }
                    }
                });
                context.DrawGeometry(null, SnowballPaint.Stroke(SnowballPaint.Solid(0.30, 0.17, 0.08), u * 0.09, true), seams);
                context.Pop();
                // Two leaves, rotated by +0.7 and -0.7 near the body's bottom + ry end, with a red
                // berry drawn over their join.
                foreach (double way in new[] { -1.0, 1.0 })
                {
                    Placed(context, way * u * 0.12, bottom + ry * 0.92, way * 0.7, () =>
                    {
                        SnowballPaint.Oval(context, (way > 0 ? 0 : -u * 0.62) + u * 0.31, 0,
                            u * 0.31, u * 0.13, SnowballPaint.Solid(0.16, 0.5, 0.3));
                    });
                }
                Circle(context, 0, bottom + ry * 0.92, u * 0.14, SnowballPaint.Solid(0.89, 0.24, 0.30));
                break;
            }
            case TreeTrim.Hearts:
            {
                // The heart is one closed figure of two mirrored cubics between (0, top - 1.45s)
                // and (0, top - 0.32s).
                double top = -u * 0.20;
                double s = u * 0.95;
                StreamGeometry heart = SnowballPaint.Shape(line =>
                {
                    SnowballPaint.Begin(line, 0, top - s * 1.45, true);
                    SnowballPaint.Cubic(line, 0, top - s * 0.32, -s * 1.15, top - s * 0.75, -s * 0.55, top + s * 0.12);
                    SnowballPaint.Cubic(line, 0, top - s * 1.45, s * 0.55, top + s * 0.12, s * 1.15, top - s * 0.75);
                });
                // Shades below 0.5 get the deep red glaze; the rest get the pink one.
                LinearGradientBrush glaze = shade < 0.5
                    ? Linear(0, top, 0, top - s * 1.45,
                        (SnowballPaint.Rgb(0.98, 0.42, 0.50), 0), (SnowballPaint.Rgb(0.80, 0.13, 0.25), 1))
                    : Linear(0, top, 0, top - s * 1.45,
                        (SnowballPaint.Rgb(1.00, 0.70, 0.78), 0), (SnowballPaint.Rgb(0.95, 0.42, 0.58), 1));
                context.DrawGeometry(glaze, null, heart);
                SnowballPaint.Oval(context, -s * 0.52 + s * 0.13, top - s * 0.62 + s * 0.09,
                    s * 0.13, s * 0.09, SnowballPaint.Solid(1, 1, 1, 0.8));
                // A small gold hanger circle near the heart's upper point.
                Circle(context, 0, top - s * 0.28, u * 0.11, SnowballPaint.Solid(0.95, 0.8, 0.42));
                break;
            }
        }
    }

    /// A snowflake centred on the given point.
    static void DrawFlake(System.Windows.Media.DrawingContext context, System.Windows.Point center,
        double arm, Brush ink)
    {
        // Each of the six arms is its own open figure from the centre, with two side branches
        // starting 58% along it at ±0.8 radians and 32% of the arm length long. The first arm
        // points along +y.
        StreamGeometry flake = SnowballPaint.Shape(line =>
        {
            for (int star = 0; star < 6; star++)
            {
                double angle = System.Math.PI / 2 + star * System.Math.PI / 3;
                SnowballPaint.Begin(line, center.X, center.Y, false);
                SnowballPaint.Line(line, center.X + System.Math.Cos(angle) * arm, center.Y + System.Math.Sin(angle) * arm);
                foreach (double side in new[] { -1.0, 1.0 })
                {
                    double sub = arm * 0.58;
                    double sx = center.X + System.Math.Cos(angle) * sub;
                    double sy = center.Y + System.Math.Sin(angle) * sub;
                    SnowballPaint.Begin(line, sx, sy, false);
                    SnowballPaint.Line(line, sx + System.Math.Cos(angle + side * 0.8) * arm * 0.32,
                        sy + System.Math.Sin(angle + side * 0.8) * arm * 0.32);
                }
            }
        });
        // The stroke is 17% of the arm length thick, so the flake scales as a whole.
        context.DrawGeometry(null, SnowballPaint.Stroke(ink, arm * 0.17, true), flake);
    }

    /// <summary>
    /// The star outline has ten points, alternating between the outer radius and half of it,
    /// stepping π/5 and starting at angle π/2.
    /// </summary>
    static void DrawStar(System.Windows.Media.DrawingContext context, System.Windows.Point center, double outer)
    {
        double inner = outer * 0.5;
        StreamGeometry star = SnowballPaint.Shape(line =>
        {
            for (int point = 0; point < 10; point++)
            {
                double angle = System.Math.PI / 2 + point * System.Math.PI / 5;
                double radius = (point % 2 == 0 ? outer : inner);
                double x = center.X + System.Math.Cos(angle) * radius;
                double y = center.Y + System.Math.Sin(angle) * radius;
                if (point == 0)
                {
                    SnowballPaint.Begin(line, x, y, true);
                }
                else
                {
                    SnowballPaint.Line(line, x, y);
                }
            }
        });

        // The thick halo is stroked before the fill, so the fill covers its inner half and only
        // the outer half remains as a gold rim.
        Pen halo = new Pen(SnowballPaint.Solid(1.00, 0.80, 0.30), outer * 0.22) { LineJoin = PenLineJoin.Round };
        halo.Freeze();
        context.DrawGeometry(null, halo, star);
        // The gradient runs diagonally across the star, from one corner of its bounds to the
        // opposite corner.
        context.DrawGeometry(
            Linear(center.X - outer * 0.4, center.Y + outer, center.X + outer * 0.4, center.Y - outer,
                (SnowballPaint.Rgb(1.00, 0.94, 0.58), 0), (SnowballPaint.Rgb(1.00, 0.75, 0.24), 1)),
            null, star);
    }

    /// <summary>
    /// Closed bell outline, 0.2s wide at y = top and flaring through two quadratics on each side to
    /// a straight lip 1.12s wide at top - 1.05s.
    /// </summary>
    static void DrawBell(System.Windows.Media.DrawingContext context, double top, double s)
    {
        StreamGeometry body = SnowballPaint.Shape(line =>
        {
            SnowballPaint.Begin(line, -s * 0.10, top, true);
            SnowballPaint.Quad(line, -s * 0.46, top - s * 0.85, -s * 0.42, top - s * 0.20);
            SnowballPaint.Quad(line, -s * 0.56, top - s * 1.05, -s * 0.50, top - s * 0.98);
            SnowballPaint.Line(line, s * 0.56, top - s * 1.05);
            SnowballPaint.Quad(line, s * 0.46, top - s * 0.85, s * 0.50, top - s * 0.98);
            SnowballPaint.Quad(line, s * 0.10, top, s * 0.42, top - s * 0.20);
        });

        // The knob just past the lip is drawn before the body so the body overlaps it. The red
        // clapper at the top end is drawn last.
        Circle(context, 0, top - s * 1.10, s * 0.12, SnowballPaint.Solid(0.84, 0.56, 0.20));
        context.DrawGeometry(
            Linear(-s * 0.5, 0, s * 0.5, 0, (SnowballPaint.Rgb(1.00, 0.88, 0.5), 0), (SnowballPaint.Rgb(0.95, 0.68, 0.26), 1)),
            null, body);
        Circle(context, 0, top + s * 0.02, s * 0.14, SnowballPaint.Solid(0.89, 0.24, 0.30));
    }

    /// <summary>
    /// Bow centred on (0, y) with size s: tails first, then two loops, then a knot, each painted
    /// over the last.
    /// </summary>
    static void DrawBow(System.Windows.Media.DrawingContext context, double y, double s)
    {
        System.Windows.Media.SolidColorBrush ribbon = SnowballPaint.Solid(0.88, 0.22, 0.28);
        System.Windows.Media.SolidColorBrush deep = SnowballPaint.Solid(0.72, 0.14, 0.22);

        // Each tail is a closed four-point figure; sign mirrors it to the left and right.
        StreamGeometry tails = SnowballPaint.Shape(line =>
        {
            foreach (double sign in new[] { -1.0, 1.0 })
            {
                SnowballPaint.Begin(line, sign * s * 0.05, y, true);
                SnowballPaint.Line(line, sign * s * 0.50, y - s * 0.75);
                SnowballPaint.Line(line, sign * s * 0.22, y - s * 0.68);
                SnowballPaint.Line(line, sign * s * 0.02, y - s * 0.10);
            }
        });
        context.DrawGeometry(deep, null, tails);

        foreach (double way in new[] { -1.0, 1.0 })
        {
            StreamGeometry loop = SnowballPaint.Shape(line =>
            {
                SnowballPaint.Begin(line, 0, y, true);
                // A single cubic that starts and ends at the knot makes a closed teardrop loop;
                // way mirrors it to each side.
                SnowballPaint.Cubic(line, 0, y, way * s * 0.95, y + s * 0.62, way * s * 0.95, y - s * 0.62);
            });
            context.DrawGeometry(ribbon, null, loop);
        }
        Circle(context, 0, y, s * 0.17, deep);
    }

    /// The topper set on the apex of the top tier, or at the tree's height when there are no tiers.
    static void Topper(TreeCanvas canvas, TreeTopper topper, TreeShape shape)
    {
        // The topper overlaps the top by 15% of its size, so it sits down on the apex instead of
        // floating above it.
        double top = shape.Tiers.Count > 0 ? shape.Tiers[shape.Tiers.Count - 1].Apex : shape.Height;
        canvas.Placed(0, top - shape.TopperSize * 0.15, 0, () =>
        {
            DrawTopper(canvas, topper, shape.TopperSize);
        });
    }

    /// Any topper on its own, off the tree, at the drawing origin - the tree puts it on the top tier.
    public static void DrawTopper(TreeCanvas canvas, TreeTopper topper, double s)
    {
        // Toppers grow from the origin into positive y. Star, Angel and Moon use Shadowed for
        // their glow; the others draw only through Draw.
        switch (topper)
        {
            case TreeTopper.Star:
                // The glow is a zero-offset shadow. The star is centred at 0.82s with radius
                // 0.78s, so its upper point reaches 1.6s.
                canvas.Shadowed(SnowballPaint.Rgb(1.00, 0.84, 0.40, 0.7), 0, s * 0.4,
                    context => DrawStar(context, Spot(0, s * 0.82), s * 0.78));
                break;
            case TreeTopper.Snowflake:
            {
                canvas.Draw(context =>
                {
                    // Built like DrawFlake but with its own proportions: branches start 62% along
                    // each arm at ±0.75 radians, are 30% of the arm long, and use a fixed pale
                    // colour.
                    System.Windows.Point middle = Spot(0, s * 0.9);
                    double arm = s * 0.8;
                    StreamGeometry flake = SnowballPaint.Shape(line =>
                    {
                        for (int star = 0; star < 6; star++)
                        {
                            double angle = System.Math.PI / 2 + star * System.Math.PI / 3;
                            SnowballPaint.Begin(line, middle.X, middle.Y, false);
                            SnowballPaint.Line(line, middle.X + System.Math.Cos(angle) * arm,
                                middle.Y + System.Math.Sin(angle) * arm);
                            foreach (double side in new[] { -1.0, 1.0 })
                            {
                                double sub = arm * 0.62;
                                double sx = middle.X + System.Math.Cos(angle) * sub;
                                double sy = middle.Y + System.Math.Sin(angle) * sub;
                                SnowballPaint.Begin(line, sx, sy, false);
                                SnowballPaint.Line(line, sx + System.Math.Cos(angle + side * 0.75) * arm * 0.3,
                                    sy + System.Math.Sin(angle + side * 0.75) * arm * 0.3);
                            }
                        }
                    });
                    context.DrawGeometry(null, SnowballPaint.Stroke(SnowballPaint.Solid(0.82, 0.92, 1.00), s * 0.13, true), flake);
                });
                break;
            }
            case TreeTopper.Bow:
                canvas.Draw(context => DrawBow(context, s * 0.75, s * 0.95));
                break;
            case TreeTopper.Bell:
                canvas.Draw(context =>
                {
                    // The bell is shifted up by 1.5s and drawn with size 1.25s, so its lip ends
                    // about 0.19s above the origin.
                    Placed(context, 0, s * 1.50, 0, () =>
                    {
                        DrawBell(context, 0, s * 1.25);
                    });
                });
                break;
            case TreeTopper.Heart:
                canvas.Draw(context =>
                {
                    StreamGeometry heart = SnowballPaint.Shape(line =>
                    {
                        // The heart starts at its tip, 0.1s above the origin, and both cubics
                        // return there, with the cleft at 1.15s.
                        SnowballPaint.Begin(line, 0, s * 0.10, true);
                        SnowballPaint.Cubic(line, 0, s * 1.15, -s * 1.20, s * 0.80, -s * 0.55, s * 1.62);
                        SnowballPaint.Cubic(line, 0, s * 0.10, s * 0.55, s * 1.62, s * 1.20, s * 0.80);
                    });
                        context.DrawGeometry(
                            Linear(0, s * 1.5, 0, 0, (SnowballPaint.Rgb(0.98, 0.42, 0.50), 0), (SnowballPaint.Rgb(0.84, 0.16, 0.28), 1)),
                            null, heart);
                });
                break;
            case TreeTopper.Spire:
                canvas.Draw(context =>
                {
                    StreamGeometry spire = SnowballPaint.Shape(line =>
                    {
                        // A thin gold triangle from 1.05s to 1.95s, with a bauble hung from 1.15s,
                        // just above its base.
                        SnowballPaint.Begin(line, -s * 0.10, s * 1.05, true);
                        SnowballPaint.Line(line, 0, s * 1.95);
                        SnowballPaint.Line(line, s * 0.10, s * 1.05);
                    });
                    context.DrawGeometry(SnowballPaint.Solid(0.98, 0.8, 0.38), null, spire);
                    Placed(context, 0, s * 1.15, 0, () =>
                    {
                        // Shade 0 gives the bauble the first of the bauble colours.
                        DrawHanging(context, TreeTrim.Baubles, s * 0.72, 0);
                    });
                });
                break;
            case TreeTopper.Angel:
                // Angel and moon take the canvas itself because each combines plain and shadowed
                // layers.
                DrawAngel(canvas, s);
                break;
            case TreeTopper.Moon:
                DrawMoon(canvas, s);
                break;
            case TreeTopper.SantaHat:
                canvas.Draw(context => DrawSantaHat(context, s));
                break;
            case TreeTopper.Bird:
                canvas.Draw(context => DrawBird(context, s));
                break;
        }
    }

    /// An angel with feathered wings, a smiling face and a glowing halo.
    static void DrawAngel(TreeCanvas canvas, double s)
    {
        // Painter's order: both wings, the robe over their roots, the belt, then the head and
        // face.
        canvas.Draw(context =>
        {
            foreach (double way in new[] { -1.0, 1.0 })
            {
                StreamGeometry wing = SnowballPaint.Shape(line =>
                {
                    SnowballPaint.Begin(line, way * s * 0.08, s * 1.02, true);
                    SnowballPaint.Cubic(line, way * s * 0.92, s * 1.62, way * s * 0.35, s * 1.42, way * s * 0.70, s * 1.68);
                    SnowballPaint.Cubic(line, way * s * 0.20, s * 0.62, way * s * 0.98, s * 1.1, way * s * 0.62, s * 0.66);
                });
                context.DrawGeometry(
                    Linear(0, s * 1.6, 0, s * 0.6,
                        (SnowballPaint.Rgb(1, 1, 1), 0), (SnowballPaint.Rgb(0.80, 0.9, 1), 1)),
                    null, wing);

                StreamGeometry quills = SnowballPaint.Shape(line =>
                {
                    for (int quill = 0; quill < 3; quill++)
                    {
                        // Three quill strokes per wing, at 35%, 53% and 71% along a straight line,
                        // mirrored by way.
                        double along = 0.35 + quill * 0.18;
                        SnowballPaint.Begin(line, way * s * (0.25 + along * 0.45), s * (0.78 + along * 0.55), false);
                        SnowballPaint.Line(line, way * s * (0.40 + along * 0.48), s * (0.95 + along * 0.48));
                    }
                });
                context.DrawGeometry(null, SnowballPaint.Stroke(SnowballPaint.Solid(0.62, 0.78, 0.96),
                    s * 0.05, true), quills);
            }

            StreamGeometry body = SnowballPaint.Shape(line =>
            {
                SnowballPaint.Begin(line, -s * 0.16, s * 1.12, true);
                SnowballPaint.Line(line, s * 0.16, s * 1.12);
                SnowballPaint.Quad(line, s * 0.52, s * 0.04, s * 0.30, s * 0.50);
                SnowballPaint.Quad(line, -s * 0.52, s * 0.04, 0, -s * 0.06);
                SnowballPaint.Quad(line, -s * 0.16, s * 1.12, -s * 0.30, s * 0.50);
            });
            context.DrawGeometry(
                Linear(0, s * 1.1, 0, 0, (SnowballPaint.Rgb(1, 0.97, 0.88), 0), (SnowballPaint.Rgb(0.98, 0.84, 0.50), 1)),
                null, body);
            SnowballPaint.Box(context, -s * 0.28, s * 0.66, s * 0.56, s * 0.08, SnowballPaint.Solid(0.98, 0.8, 0.38));

            System.Windows.Point head = Spot(0, s * 1.34);
            Circle(context, head.X, head.Y, s * 0.27, SnowballPaint.Solid(0.99, 0.86, 0.74));
            // An arc shape built by SnowmanArt.Arc around (0, 1.38s) with 0.29s, filled gold. It
            // is drawn over the head before the eyes and cheeks.
            StreamGeometry smile = SnowballPaint.Shape(line =>
            {
                SnowmanArt.Arc(line, Spot(0, s * 1.38), s * 0.29, 0.15, 2.991592653589793, false, true);
            });
            context.DrawGeometry(SnowballPaint.Solid(0.98, 0.78, 0.36), null, smile);
            System.Windows.Media.SolidColorBrush eye = SnowballPaint.Solid(0.24, 0.16, 0.12);
            Circle(context, -s * 0.10, s * 1.30, s * 0.035, eye);
            Circle(context, s * 0.10, s * 1.30, s * 0.035, eye);
            System.Windows.Media.SolidColorBrush cheek = SnowballPaint.Solid(1, 0.55, 0.60, 0.7);
            Circle(context, -s * 0.17, s * 1.22, s * 0.05, cheek);
            Circle(context, s * 0.17, s * 1.22, s * 0.05, cheek);
        });

        // The halo is drawn in its own Shadowed call so that only it glows. It is a flat ellipse
        // 0.26s by 0.075s at height 1.815s.
        canvas.Shadowed(SnowballPaint.Rgb(1.0, 0.84, 0.40, 0.8), 0, s * 0.25, context =>
        {
            context.DrawEllipse(null, SnowballPaint.Stroke(SnowballPaint.Solid(1.00, 0.84, 0.34), s * 0.08, true),
                Spot(0, s * 1.815), s * 0.26, s * 0.075);
        });
    }

    /// A glowing crescent moon with a smile, a rosy cheek and a small star beside it.
    static void DrawMoon(TreeCanvas canvas, double s)
    {
        System.Windows.Point middle = Spot(0, s * 0.95);
        double r = s * 0.78;
        // The crescent is a circle of radius 0.78s with a circle 0.83 times as large, offset
        // toward +x and +y, cut out of it.
        CombinedGeometry crescent = new CombinedGeometry(GeometryCombineMode.Exclude,
            new EllipseGeometry(middle, r, r),
            new EllipseGeometry(Spot(middle.X + r * 0.53, middle.Y + r * 0.21), r * 0.83, r * 0.83));
        // Frozen so the geometry cannot change once it is handed to the drawing callback.
        crescent.Freeze();

        // Only the crescent glows; the face and the star are drawn afterwards without the shadow.
        canvas.Shadowed(SnowballPaint.Rgb(1.0, 0.88, 0.50, 0.7), 0, s * 0.4, context =>
        {
            context.DrawGeometry(
                Linear(-r, middle.Y + r, r * 0.2, middle.Y - r,
                    (SnowballPaint.Rgb(1.00, 0.96, 0.70), 0), (SnowballPaint.Rgb(0.98, 0.74, 0.28), 1)),
                null, crescent);
        });

        canvas.Draw(context =>
        {
            StreamGeometry smile = SnowballPaint.Shape(line =>
            {
                SnowmanArt.Arc(line, Spot(-r * 0.55, middle.Y + r * 0.12), s * 0.10, 3.455751918948773, 5.969026041820607, false, true);
            });
            context.DrawGeometry(null, SnowballPaint.Stroke(SnowballPaint.Solid(0.62, 0.42, 0.16),
                s * 0.06, true), smile);
            Circle(context, -r * 0.62, middle.Y - r * 0.20, s * 0.07, SnowballPaint.Solid(1, 0.55, 0.55, 0.6));
            // A small star beside the cutout, half a radius to the right of the centre.
            DrawStar(context, Spot(r * 0.5, middle.Y + r * 0.15), s * 0.24);
        });
    }

    static void DrawSantaHat(System.Windows.Media.DrawingContext context, double s)
    {
        // The hat is one closed figure of three cubics, running from the left of the base up over
        // the crown, out to (0.86s, s) and back down to (0.56s, 0.3s).
        StreamGeometry hat = SnowballPaint.Shape(line =>
        {
            SnowballPaint.Begin(line, -s * 0.58, s * 0.30, true);
            SnowballPaint.Cubic(line, s * 0.18, s * 1.62, -s * 0.48, s * 1.00, -s * 0.15, s * 1.60);
            SnowballPaint.Cubic(line, s * 0.86, s * 1.00, s * 0.55, s * 1.66, s * 0.82, s * 1.35);
            SnowballPaint.Cubic(line, s * 0.56, s * 0.30, s * 0.62, s * 1.12, s * 0.50, s * 0.80);
        });
        context.DrawGeometry(
            Linear(-s * 0.5, s * 1.4, s * 0.6, s * 0.3,
                (SnowballPaint.Rgb(0.95, 0.30, 0.32), 0), (SnowballPaint.Rgb(0.72, 0.10, 0.18), 1)),
            null, hat);

        System.Windows.Media.SolidColorBrush trim = SnowballPaint.Solid(0.99, 0.98, 0.96);
        // The fur brim is drawn over the hat's base and the pompom over its tip.
        SnowballPaint.Rounded(context, -s * 0.72, s * 0.08, s * 1.44, s * 0.40, s * 0.20, trim);

        Circle(context, s * 0.86, s * 0.92, s * 0.24, trim);

        System.Windows.Media.SolidColorBrush tip = SnowballPaint.Solid(0.86, 0.90, 0.96);
        Circle(context, s * 0.92, s * 0.86, s * 0.10, tip);
        // A thin shaded strip along the lower part of the brim.
        SnowballPaint.Box(context, -s * 0.60, s * 0.10, s * 1.20, s * 0.06, tip);
    }

    static void DrawBird(System.Windows.Media.DrawingContext context, double s)
    {
        System.Windows.Media.SolidColorBrush red = SnowballPaint.Solid(0.86, 0.16, 0.20);
        System.Windows.Media.SolidColorBrush deep = SnowballPaint.Solid(0.64, 0.08, 0.14);

        // Twigs first, so the bird is drawn over them.
        StreamGeometry twigs = SnowballPaint.Shape(line =>
        {
            // Two twig strokes run from 0.36s down to the origin, forming the perch.
            foreach (double along in new[] { -s * 0.08, s * 0.12 })
            {
                SnowballPaint.Begin(line, along, s * 0.36, false);
                SnowballPaint.Line(line, along - s * 0.04, 0);
            }
        });
        context.DrawGeometry(null, SnowballPaint.Stroke(SnowballPaint.Solid(0.45, 0.28, 0.15),
            s * 0.06, true), twigs);

        StreamGeometry tail = SnowballPaint.Shape(line =>
        {
            SnowballPaint.Begin(line, -s * 0.40, s * 0.62, true);
            SnowballPaint.Line(line, -s * 1.00, s * 0.20);
            SnowballPaint.Line(line, -s * 0.86, s * 0.08);
            SnowballPaint.Line(line, -s * 0.30, s * 0.42);
        });
        context.DrawGeometry(deep, null, tail);

        // Body oval with a vertical gradient, drawn over the tail.
        SnowballPaint.Oval(context, -s * 0.04, s * 0.69, s * 0.54, s * 0.41,
            Linear(0, s * 1.1, 0, s * 0.28,
                (SnowballPaint.Rgb(0.98, 0.34, 0.34), 0), (SnowballPaint.Rgb(0.86, 0.16, 0.20), 1)));

        StreamGeometry legs = SnowballPaint.Shape(line =>
        {
            SnowballPaint.Begin(line, s * 0.12, s * 1.20, true);
            SnowballPaint.Line(line, s * 0.18, s * 1.68);
            SnowballPaint.Line(line, s * 0.44, s * 1.30);
        });
        context.DrawGeometry(red, null, legs);

        // The head circle is drawn after the body and the figure above it, so it overlaps both.
        Circle(context, s * 0.32, s * 1.08, s * 0.34, red);

        // The wing is an oval tilted by -0.35 about a point on the body.
        Placed(context, -s * 0.12, s * 0.66, -0.35, () =>
        {
            SnowballPaint.Oval(context, -s * 0.03, 0, s * 0.33, s * 0.16, deep);
        });

        // A dark patch on the face, then the beak and the eye drawn on top of it.
        SnowballPaint.Oval(context, s * 0.55, s * 1.02, s * 0.17, s * 0.16, SnowballPaint.Solid(0.12, 0.08, 0.08));
        StreamGeometry beak = SnowballPaint.Shape(line =>
        {
            SnowballPaint.Begin(line, s * 0.56, s * 1.10, true);
            SnowballPaint.Line(line, s * 0.86, s * 1.00);
            SnowballPaint.Line(line, s * 0.56, s * 0.92);
        });
        context.DrawGeometry(SnowballPaint.Solid(1, 0.62, 0.18), null, beak);
        Circle(context, s * 0.40,s * 1.16, s * 0.07, SnowballPaint.Solid(1, 1, 1));
        Circle(context, s * 0.41,s * 1.16, s * 0.04, SnowballPaint.Solid(0.08, 0.06, 0.06));
    }

    /// Where something perches on a topper, and at what scale.
    public static (double x, double y, double scale) Perch(TreeTopper? topper, double s)
    {
        // Returns the point and scale for something sitting on the given topper, in the same units
        // as DrawTopper with size s. For s = 40, a star gives (0, 62, 5.6).
        if (topper is TreeTopper chosen)
        {
            switch (chosen)
            {
                case TreeTopper.Star: return (0, s * 1.55, s * 0.14);
                case TreeTopper.Snowflake: return (0, s * 1.68, s * 0.12);
                case TreeTopper.Bow: return (0, s * 1.30, s * 0.20);
                case TreeTopper.Bell: return (0, s * 1.48, s * 0.12);
                case TreeTopper.Heart: return (s * 0.42, s * 1.32, s * 0.16);
                case TreeTopper.Spire: return (0, s * 1.92, s * 0.08);
            }
        }
        // Angel, Moon, SantaHat, Bird and no topper all fall through to a low perch near the base
        // at scale 0.16s.
        return (0, s * 0.1, s * 0.16);
    }

    /// <summary>
    /// Four bulbs in an arch across a square of the given side, coloured from the first four
    /// BulbColors. The glow radius of 9 and the core radius of 3.2 are fixed, so they do not scale
    /// with side.
    /// </summary>
    public static void DrawLightsIcon(System.Windows.Media.DrawingContext context, double side)
    {
        (double x, double y)[] points = { (0.15, 0.62), (0.38, 0.42), (0.62, 0.42), (0.85, 0.62) };
        for (int index = 0; index < points.Length; index++)
        {
            (double r, double g, double b) = BulbColors[index % BulbColors.Length];
            System.Windows.Point at = Spot(points[index].x * side, points[index].y * side);
            context.DrawEllipse(Radial(at, at, 9, (SnowballPaint.Rgb(r, g, b, 0.7), 0),
                (SnowballPaint.Rgb(r, g, b, 0), 1)), null, at, 9, 9);
            Circle(context, at.X, at.Y, 3.2, SnowballPaint.Solid(r, g, b));
        }
    }

    /// <summary>
    /// Seventeen beads along the same parabola Swag uses, from 10% to 90% across the square. The
    /// curve lifts y from 0.62·side at the ends to 0.32·side at the middle. The bead radius of 2.1
    /// is fixed.
    /// </summary>
    public static void DrawTinselIcon(System.Windows.Media.DrawingContext context, double side)
    {
        System.Windows.Media.SolidColorBrush gold = SnowballPaint.Solid(0.98, 0.8, 0.38);
        System.Windows.Media.SolidColorBrush dark = SnowballPaint.Solid(0.93, 0.68, 0.26);
        for (int step = 0; step <= 16; step++)
        {
            double t = step / 16.0;
            double x = side * (0.10 + 0.80 * t);
            double y = side * (0.62 - 0.30 * (1 - System.Math.Pow(2 * t - 1, 2)));
            Circle(context, x, y, 2.1, step % 2 == 0 ? gold : dark);
        }
    }
}
