/*
 * Draws a small national flag chosen by a Language value as a lightweight WPF element that sizes
 * itself at a 3:2 ratio from the width it is given. OnRender clips to a rounded rectangle, paints
 * the flag for the language, and then strokes a faint outline on top. Simple striped flags are
 * drawn inline. Korea, Portugal and Turkey use helper methods, and Korea's helper places four
 * trigrams through Trigram. Every instance shares the static brushes and pen.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace MeldaFen;

/// <summary>
/// Hit testing is turned off, so pointer input goes to whatever lies under the flag.
/// </summary>
internal sealed class Flag : FrameworkElement
{
    private readonly Language _language;

    public Flag(Language language, double width)
    {
        _language = language;
        Width = width;
        // The height is two thirds of the width; for example, a width of 30 gives a height of 20.
        Height = width * 2.0 / 3.0;
        IsHitTestVisible = false;
        SnapsToDevicePixels = true;
    }

    protected override void OnRender(DrawingContext drawingContext)
    {
        var dc = drawingContext;
        double w = Width, h = Height;
        var rect = new Rect(0, 0, w, h);
        // The 2-unit rounded clip trims every fill to rounded corners, so stripes and fields never
        // show past the corners.
        dc.PushClip(new RectangleGeometry(rect, 2, 2));

        switch (_language)
        {
            case MeldaFen.Language.Ja:   // Japan
                dc.DrawRectangle(Brushes.White, null, rect);
                dc.DrawEllipse(Red, null, new Point(w / 2, h / 2), h * 0.30, h * 0.30);
                break;

            case MeldaFen.Language.Es:   // Spain
                dc.DrawRectangle(SpainRed, null, rect);
                dc.DrawRectangle(Gold, null, new Rect(0, h / 4, w, h / 2));
                break;

            case MeldaFen.Language.De:   // Germany
                dc.DrawRectangle(Brushes.Black, null, new Rect(0, 0, w, h / 3));
                dc.DrawRectangle(GermanyRed, null, new Rect(0, h / 3, w, h / 3));
                dc.DrawRectangle(GermanyGold, null, new Rect(0, h * 2 / 3, w, h / 3));
                break;

            case MeldaFen.Language.Fr:   // France
                dc.DrawRectangle(Brushes.White, null, rect);
                dc.DrawRectangle(FranceBlue, null, new Rect(0, 0, w / 3, h));
                dc.DrawRectangle(FranceRed, null, new Rect(w * 2 / 3, 0, w / 3, h));
                break;

            case MeldaFen.Language.Ko:   // South Korea — taegeuk on white
                DrawKorea(dc, w, h);
                break;

            case MeldaFen.Language.Ru:   // Russia
                dc.DrawRectangle(Brushes.White, null, rect);
                dc.DrawRectangle(RussiaBlue, null, new Rect(0, h / 3, w, h / 3));
                dc.DrawRectangle(RussiaRed, null, new Rect(0, h * 2 / 3, w, h / 3));
                break;

            case MeldaFen.Language.Pt:   // Portugal
                DrawPortugal(dc, w, h);
                break;

            case MeldaFen.Language.It:   // Italy
                dc.DrawRectangle(Brushes.White, null, rect);
                dc.DrawRectangle(ItalyGreen, null, new Rect(0, 0, w / 3, h));
                dc.DrawRectangle(ItalyRed, null, new Rect(w * 2 / 3, 0, w / 3, h));
                break;

            case MeldaFen.Language.Tr:   // Turkey
                DrawTurkey(dc, w, h);
                break;

            case MeldaFen.Language.Nl:   // Netherlands
                dc.DrawRectangle(Brushes.White, null, rect);
                dc.DrawRectangle(NetherlandsRed, null, new Rect(0, 0, w, h / 3));
                dc.DrawRectangle(NetherlandsBlue, null, new Rect(0, h * 2 / 3, w, h / 3));
                break;

            case MeldaFen.Language.Pl:   // Poland
                dc.DrawRectangle(Brushes.White, null, rect);
                dc.DrawRectangle(PolandRed, null, new Rect(0, h / 2, w, h / 2));
                break;

            // Any language without its own case falls through to this flag.
            default:            // Stars and stripes
                dc.DrawRectangle(Brushes.White, null, rect);
                double stripe = h / 13;
                // i steps 0, 2, …, 12, which paints 7 red stripes over the white field and leaves
                // 6 white ones between them.
                for (int i = 0; i < 13; i += 2)
                    dc.DrawRectangle(Red, null, new Rect(0, i * stripe, w, stripe));
                // The blue union covers 40% of the width and the top 7 stripes.
                var union = new Rect(0, 0, w * 0.40, stripe * 7);
                dc.DrawRectangle(Blue, null, union);
                // Draws a 4×5 grid of 20 dots, each centred in its cell. For w=30 and h=20 the
                // union is 12 by about 10.77, so the first dot sits near (1.2, 1.35) with a radius
                // of 0.36.
                for (int r = 0; r < 4; r++)
                    for (int c = 0; c < 5; c++)
                        dc.DrawEllipse(Brushes.White, null,
                            new Point(union.Width * (c + 0.5) / 5, union.Height * (r + 0.5) / 4),
                            w * 0.012, w * 0.012);
                break;
        }

        // The clip is popped before the outline is drawn, so the half of the 0.6 pen that falls
        // outside the rectangle is not cut off.
        dc.Pop();
        // Thin edge so white flags (France stripe) stay visible on white cards.
        dc.DrawRoundedRectangle(null, Edge, rect, 2, 2);
    }

    // ---- Korea: white field, red/blue taegeuk, four trigrams ---------------

    private static void DrawKorea(DrawingContext dc, double w, double h)
    {
        dc.DrawRectangle(Brushes.White, null, new Rect(0, 0, w, h));
        var center = new Point(w / 2, h / 2);
        double d = h / 4;                                  // taegeuk radius
        // This is the angle of the flag's diagonal in degrees. For a 3:2 flag it is atan2(2, 3),
        // about 33.69°, so the emblem and trigrams tilt along the diagonals.
        double angle = Math.Atan2(h, w) * 180 / Math.PI;   // diagonal orientation

        dc.PushTransform(new RotateTransform(angle, center.X, center.Y));
        // Drawing order makes the swirl. A full blue disc is drawn first and the red upper half
        // covers it. Then a red half-size disc on the left and a blue one on the right overlap the
        // dividing line to form the S curve.
        dc.DrawEllipse(KoreaBlue, null, center, d, d);
        // Red top hemisphere...
        dc.DrawGeometry(KoreaRed, null, new CombinedGeometry(
            GeometryCombineMode.Intersect,
            new EllipseGeometry(center, d, d),
            new RectangleGeometry(new Rect(center.X - d, center.Y - d, d * 2, d))));
        // ...with red and blue drops.
        dc.DrawEllipse(KoreaRed, null, new Point(center.X - d / 2, center.Y), d / 2, d / 2);
        dc.DrawEllipse(KoreaBlue, null, new Point(center.X + d / 2, center.Y), d / 2, d / 2);
        dc.Pop();

        // Four trigrams rotated with the emblem.
        Trigram(dc, center, h, 180 + angle, new[] { false, false, false });
        // Each trigram is a rotated copy of bars placed to the right of centre. Angles of ±angle
        // and 180±angle put the four trigrams on the two diagonals, one in each corner.
        Trigram(dc, center, h, angle, new[] { true, true, true });
        Trigram(dc, center, h, -angle, new[] { true, false, true });
        Trigram(dc, center, h, 180 - angle, new[] { false, true, false });
    }

    private static void DrawPortugal(DrawingContext dc, double w, double h)
    {
        dc.DrawRectangle(PortugalRed, null, new Rect(0, 0, w, h));
        // The green band covers the left 2/5 of the red field, and the emblem is centred on the
        // boundary between them.
        dc.DrawRectangle(PortugalGreen, null, new Rect(0, 0, w * 2 / 5, h));
        var c = new Point(w * 2 / 5, h / 2);
        double r = h * 0.22;
        // The ring is stroked, not filled, with a pen 0.06h wide, so the band straddles the radius
        // r = 0.22h.
        dc.DrawEllipse(null, new Pen(PortugalYellow, h * 0.06), c, r, r * 1.0);
        double s = r * 0.9, t = r * 1.05;
        var inner = new Rect(c.X - s / 2, c.Y - t / 2, s, t);
        dc.DrawRoundedRectangle(PortugalRed, null, inner, s * 0.2, s * 0.2);
        // Inflating by a negative amount shrinks the rectangle by 0.2s on every side. The white
        // panel is 0.6s wide and 1.05r − 0.36r tall, which keeps it inside the red shield.
        inner.Inflate(-s * 0.2, -s * 0.2);
        dc.DrawRoundedRectangle(Brushes.White, null, inner, s * 0.1, s * 0.1);
    }

    private static void DrawTurkey(DrawingContext dc, double w, double h)
    {
        dc.DrawRectangle(TurkeyRed, null, new Rect(0, 0, w, h));
        double cy = h / 2;
        double rO = h * 0.25, rI = h * 0.2;
        dc.DrawEllipse(Brushes.White, null, new Point(h * 0.5, cy), rO, rO);
        // The red disc is smaller and shifted 0.0625h to the right, so it covers the white disc
        // except for a crescent opening toward the star.
        dc.DrawEllipse(TurkeyRed, null, new Point(h * 0.5625, cy), rI, rI);
        // Five-pointed star.
        var star = new StreamGeometry();
        using (var sc = star.Open())
        {
            double sx = h * 0.82, sy = cy, outer = h * 0.125, inner = outer * 0.382;
            for (int i = 0; i < 10; i++)
            {
                // Ten vertices step 36° from angle π, alternating between the outer and inner
                // radius. The first point therefore aims left, toward the crescent, and the result
                // is a five-pointed star.
                double a = Math.PI + i * Math.PI / 5;
                double rad = i % 2 == 0 ? outer : inner;
                var p = new Point(sx + rad * Math.Cos(a), sy + rad * Math.Sin(a));
                // The figure is filled and closed, and its segments are unstroked because the star
                // is drawn with no pen.
                if (i == 0) sc.BeginFigure(p, true, true); else sc.LineTo(p, false, false);
            }
        }
        // Freeze is called after the using block closes the stream context, so the geometry is
        // complete and can no longer be changed.
        star.Freeze();
        dc.DrawGeometry(Brushes.White, null, star);
    }

    // One trigram: three bars, each optionally broken in the middle,
    // rotated about the emblem center.
    private static void Trigram(DrawingContext dc, Point center, double h,
                                double angle, bool[] broken)
    {
        // For h=20, bars are 0.9 wide with 0.6 gaps and 5 long. They start at centre.X + 7 and
        // step out to +8.5 and +10.
        double barH = h * 0.045, gap = h * 0.03, halfSpan = h * 0.25;
        double left = center.X + h * 0.35;
        dc.PushTransform(new RotateTransform(angle, center.X, center.Y));
        for (int i = 0; i < broken.Length; i++)
        {
            // Each bar is vertical before rotation, and y is set so the bar is centred on the
            // horizontal line through the emblem centre.
            double x = left + i * (barH + gap), y = center.Y - halfSpan / 2;
            if (broken[i])
            {
                // Each half of a broken bar is 45% of the bar length, which leaves a 10% gap in
                // the middle; for h=20 that is 2.25, 0.5 and 2.25.
                double seg = halfSpan * 0.45;
                dc.DrawRectangle(Brushes.Black, null, new Rect(x, y, barH, seg));
                dc.DrawRectangle(Brushes.Black, null, new Rect(x, y + halfSpan - seg, barH, seg));
            }
            else
            {
                dc.DrawRectangle(Brushes.Black, null, new Rect(x, y, barH, halfSpan));
            }
        }
        dc.Pop();
    }

    /// <summary>
    /// These brushes are static, so every Flag instance shares them. All fills are built through
    /// Brand.Solid with the same second argument of 1.
    /// </summary>
    static readonly Brush Red        = Brand.Solid(Brand.Rgb(0.74, 0.00, 0.18), 1);
    static readonly Brush Blue       = Brand.Solid(Brand.Rgb(0.00, 0.16, 0.41), 1);
    static readonly Brush Gold       = Brand.Solid(Brand.Rgb(1.00, 0.77, 0.00), 1);
    static readonly Brush SpainRed   = Brand.Solid(Brand.Rgb(0.67, 0.08, 0.11), 1);
    static readonly Brush GermanyRed = Brand.Solid(Brand.Rgb(0.87, 0.00, 0.00), 1);
    static readonly Brush GermanyGold= Brand.Solid(Brand.Rgb(1.00, 0.81, 0.00), 1);
    static readonly Brush FranceBlue = Brand.Solid(Brand.Rgb(0.00, 0.33, 0.64), 1);
    static readonly Brush FranceRed  = Brand.Solid(Brand.Rgb(0.94, 0.25, 0.21), 1);
    static readonly Brush KoreaRed   = Brand.Solid(Brand.Rgb(0.80, 0.18, 0.23), 1);
    static readonly Brush KoreaBlue  = Brand.Solid(Brand.Rgb(0.00, 0.28, 0.63), 1);
    static readonly Brush RussiaBlue = Brand.Solid(Brand.Rgb(0.00, 0.22, 0.65), 1);
    static readonly Brush RussiaRed  = Brand.Solid(Brand.Rgb(0.84, 0.17, 0.12), 1);
    static readonly Brush PortugalGreen  = Brand.Solid(Brand.Rgb(0.02, 0.42, 0.22), 1);
    static readonly Brush PortugalRed    = Brand.Solid(Brand.Rgb(0.85, 0.16, 0.11), 1);
    static readonly Brush PortugalYellow = Brand.Solid(Brand.Rgb(1.00, 0.88, 0.00), 1);
    static readonly Brush ItalyGreen = Brand.Solid(Brand.Rgb(0.00, 0.57, 0.27), 1);
    static readonly Brush ItalyRed   = Brand.Solid(Brand.Rgb(0.81, 0.17, 0.22), 1);
    static readonly Brush TurkeyRed  = Brand.Solid(Brand.Rgb(0.89, 0.04, 0.09), 1);
    static readonly Brush NetherlandsRed  = Brand.Solid(Brand.Rgb(0.68, 0.11, 0.16), 1);
    static readonly Brush NetherlandsBlue = Brand.Solid(Brand.Rgb(0.13, 0.27, 0.55), 1);
    static readonly Brush PolandRed = Brand.Solid(Brand.Rgb(0.86, 0.08, 0.24), 1);
    static readonly Pen   Edge    = MakeEdge();

    static Pen MakeEdge()
    {
        // The outline uses black through Brand.Solid with 0.18 instead of 1, and a 0.6 width.
        // Freezing the pen makes it immutable, so every instance can share it during rendering.
        var p = new Pen(Brand.Solid(System.Windows.Media.Colors.Black, 0.18), 0.6);
        p.Freeze();
        return p;
    }
}
