/*
 * Draws the decorations as WPF vector art and renders them to bitmaps. ArtSize, Pivot and Box fix
 * each kind's frame, Draw hands the still art to one painter per kind, and Parts lists the moving
 * overlays (blinking bulbs, glows, flames, steam, sparks) that are painted apart from it. Base
 * renders the still art into the padded Box under a shadow, and Part renders one overlay into that
 * same box with the same Pad shift, so the two line up when stacked. Picture composes everything
 * unpadded, and Mask reads back the alpha of the art plus its solid parts, so a decoration can be
 * picked up by its visible pixels. The numbers put y growing upward: a candle's flame (79 to 105)
 * sits above its holder (2 to 15), and a bauble's loop ends at 125 of its 128 height. Only the
 * light strand is sized by data: Span, Ends, Bulbs and Lit all recompute from the same Strand, so
 * every picture of one strand agrees.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace MeldaFen;

/// <summary>The decorations' art: each drawn in its own coordinates, with its moving parts kept apart so they
/// can be played over the settled picture.</summary>
internal static class DecorationArt
{
    /// <summary>The breathing room each picture keeps all round, in the picture's own coordinates.</summary>
    public const double Pad = 12;

    /// <summary>How large a decoration draws, before the room around it — the lights follow their cable, so
    /// that rides with the choice rather than sitting fixed.</summary>
    public static Size ArtSize(Decoration kind, Strand? stretch = null) => kind switch
    {
        Decoration.Lights => LightsSize(stretch ?? Strand.Lights),
        Decoration.Candle => new(52, 112),
        Decoration.RedBauble or Decoration.GoldBauble => new(60, 128),
        Decoration.Star => new(72, 72),
        Decoration.Wreath => new(100, 100),
        Decoration.Stocking => new(70, 98),
        Decoration.CandyCane => new(52, 100),
        Decoration.Gift or Decoration.GreenGift => new(80, 82),
        Decoration.Bells => new(86, 82),
        Decoration.Gingerbread => new(72, 86),
        Decoration.Holly => new(86, 62),
        Decoration.SantaHat => new(94, 76),
        Decoration.SnowGlobe => new(76, 94),
        Decoration.Cocoa => new(82, 88),
        Decoration.Campfire => new(112, 120),
        Decoration.Reindeer => new(116, 118),
        Decoration.Penguin => new(76, 100),
        _ => new(96, 96),
    };

    /// <summary>The cable's width, and the height its curve spans plus room for the bulbs and their glow.</summary>
    private static Size LightsSize(Strand wire)
    {
        // Span gives how far the curve reaches below and above the posts; the extra 46 is room for
        // the bulbs hanging off the cable and their glow. Example: a level strand (Rise 0) with
        // Dip 10 spans -10..0, so the height is 0 - (-10) + 46 = 56.
        var (low, high) = Span(wire);
        return new(wire.Length, high - low + 46);
    }

    /// <summary>Where it hangs or stands, and how far it leans when it sways.</summary>
    public static (Point Pivot, double Lean) Pivot(Decoration kind, Strand? stretch = null)
    {
        // The Lights pivot depends on the size, so the strand is resolved first. With Length 262,
        // Rise 0 and Dip 10 the size is 262 × 56 and the pivot lands at (131, 48), the same height
        // Ends gives the posts of that level strand.
        var size = ArtSize(kind, stretch);
        // Each case pairs a point in art coordinates with a lean; a lean of 0, as for the lights
        // and the campfire, means no sway. Hanging kinds put their point high, like the bauble's
        // 125 where its loop ends, while the default rests at the bottom centre, 2 up. Boat has no
        // size case, so it takes the 96 × 96 default and pivots at the middle of its base.
        return kind switch
        {
            // Hung from the middle of its cable.
            Decoration.Lights => (new(size.Width / 2, size.Height - 8), 0),
            Decoration.RedBauble or Decoration.GoldBauble => (new(30, 125), 0.045),
            Decoration.Bells => (new(43, 76), 0.04),
            Decoration.Stocking => (new(Pad, 94), 0.03),
            Decoration.CandyCane => (new(23, 80), 0.035),
            Decoration.Wreath => (new(50, 92), 0.02),
            // A star turns about its centre.
            Decoration.Star => (new(36, 36), 0.035),
            Decoration.Boat => (new(48, 4), 0.04),
            Decoration.Campfire => (new(56, 2), 0),
            _ => (new(size.Width / 2, 2), 0.018),
        };
    }

    /// <summary>The room a decoration's own reckoning is a picture of: its art with the padding all round.</summary>
    public static Size Box(Decoration kind, Strand? stretch = null)
    {
        // Box is ArtSize grown by Pad on every side, so a star's 72 × 72 becomes 96 × 96; Base,
        // Part and Mask all draw into this box after shifting by Pad, so their pixels coincide.
        var size = ArtSize(kind, stretch);
        return new(size.Width + 2 * Pad, size.Height + 2 * Pad);
    }

    /// <summary>What <paramref name="kind"/> draws settled, padded into its box under a soft shadow.</summary>
    public static BitmapSource Base(Decoration kind, Strand? stretch, double scale) =>
        TreeArt.Image(Box(kind, stretch), scale, canvas => canvas.Shadowed(
            SnowballPaint.Rgb(0, 0, 0.05, 0.38), 2, 5,
            context => { var c = new Sketch(context); c.Translate(Pad, Pad); Draw(kind, c, stretch); }), upright: true);

    /// <summary>One movable part on its own, padded like <see cref="Base"/>, so it can be played over the
    /// settled picture.</summary>
    public static BitmapSource Part(DecorationPart part, Decoration kind, Strand? stretch, double scale) =>
        TreeArt.Image(Box(kind, stretch), scale, canvas =>
            canvas.Draw(context => { var c = new Sketch(context); c.Translate(Pad, Pad); part.Draw(c); }), upright: true);

    /// <summary>The whole decoration settled — behind parts, art, front parts — drawn into its own size,
    /// unpadded and unshadowed.</summary>
    public static BitmapSource Picture(Decoration kind, double scale, Strand? stretch = null)
    {
        // Parts is built once and filtered twice, so the behind and front passes come from the
        // same list.
        var all = Parts(kind, stretch);
        return TreeArt.Image(ArtSize(kind, stretch), scale, canvas => canvas.Draw(context =>
        {
            var c = new Sketch(context);
            // Order decides overlap: behind parts go first so the art covers them, and front parts
            // paint over the art.
            foreach (var part in all.Where(part => part.Behind)) part.Draw(c);
            Draw(kind, c, stretch);
            foreach (var part in all.Where(part => !part.Behind)) part.Draw(c);
        }), upright: true);
    }

    /// <summary>The solid parts of a decoration on their own — its art and the parts that count as solid,
    /// without glows, steam or sparks — so it can be picked up by what it shows. Drawn at scale one in the
    /// dimensions Box answers, with its padding: (width, height, alpha).</summary>
    public static (int Width, int Height, byte[] Alpha) Mask(Decoration kind, Strand? stretch = null)
    {
        // Only parts flagged Solid count, so glows, steam and sparks leave the mask transparent.
        // They are drawn after the art whatever their Behind flag; that cannot change the result,
        // since the alpha of two layers blended one over the other is the same in either order.
        var solid = Parts(kind, stretch).Where(part => part.Solid).ToList();
        var image = TreeArt.Image(Box(kind, stretch), 1, canvas => canvas.Draw(context =>
        {
            var c = new Sketch(context);
            // The same Pad shift as Base, so the mask's pixels line up with the shadowed
            // picture's, though the shadow itself is left out.
            c.Translate(Pad, Pad);
            Draw(kind, c, stretch);
            foreach (var part in solid) part.Draw(c);
        }), upright: true);
        // A null image gives an empty 0 × 0 mask.
        if (image is null) return (0, 0, []);
        int w = image.PixelWidth, h = image.PixelHeight;
        // The copy takes four bytes per pixel with rows packed w * 4 bytes apart, and the loop
        // keeps byte 3 of each pixel as its alpha: a 10 × 10 box reads 400 bytes and keeps 100.
        var pixels = new byte[w * h * 4];
        image.CopyPixels(pixels, w * 4, 0);
        var alpha = new byte[w * h];
        for (var i = 0; i < alpha.Length; i++) alpha[i] = pixels[i * 4 + 3];
        return (w, h, alpha);
    }

    /// <summary>Each thing a decoration does to itself, in the picture's coordinates — the bulbs blinking, the
    /// candle's glow and flame, the star's halo, the cocoa's steam, the fire's glow, flames and sparks, the
    /// reindeer's nose — each marked as behind the art or not, and as solid or not.</summary>
    public static List<DecorationPart> Parts(Decoration kind, Strand? stretch = null) => kind switch
    {
        // Two groups blinking apart; the first starts at once.
        Decoration.Lights => Enumerable.Range(0, 2).Select(group => new DecorationPart(
            false, new(0, 0), DecorationMotion.Blink, group == 0 ? 0 : .9, true,
            c => Lit(c, group, stretch ?? Strand.Lights))).ToList(),
        Decoration.Candle => new List<DecorationPart>(2)
        {
            new(true, new(26, 92), DecorationMotion.Glow, 1.7, false, c =>
                c.Halo(new(26, 92), 26, Rgb(1, .78, .38, .45))),
            new(false, new(26, 79), DecorationMotion.Flicker, 0, true, Flame),
        },
        Decoration.Star => new List<DecorationPart>(1)
        {
            new(true, new(36, 36), DecorationMotion.Glow, 2.4, false, c =>
                c.Halo(new(36, 36), 44, Rgb(1, .85, .35, .55))),
        },
        Decoration.Cocoa => new List<DecorationPart>(1) { new(false, new(36, 64), DecorationMotion.Steam, 0, false, Steam) },
        Decoration.Campfire =>
        [
            // The glow first, behind the logs; then the flames, then the sparks.
            new(true, new(56, 36), DecorationMotion.Glow, 1.3, false, c => c.Halo(new(56, 36), 56, Rgb(1, .55, .15, .5))),
            .. new (double X, double Width, double Height, double Phase)[]
                { (40, 22, 44, .35), (72, 22, 40, .7), (56, 32, 70, 0) }
                .Select(f => new DecorationPart(false, new(f.X, 26), DecorationMotion.Blaze, f.Phase, true,
                    c => Blaze(c, f.X, f.Width, f.Height))),
            .. new (double X, double Phase)[] { (50, 0), (62, .55), (56, 1.1) }.Select(e =>
                new DecorationPart(false, new(e.X, 60), DecorationMotion.Spark, e.Phase, false, c =>
                {
                    // Each spark is a small halo with a bright dot at its centre, both at the
                    // point the part reports, (e.X, 60).
                    c.Halo(new(e.X, 60), 4, Rgb(1, .7, .25, .9));
                    c.Dot(e.X, 60, 1.3, Rgb(1, .92, .6));
                })),
        ],
        Decoration.Reindeer => new List<DecorationPart>(1) { new(false, new(97, 74), DecorationMotion.Glow, 1.1, false, c =>
        {
            // The nose's glow and its shaded ball share the centre (97, 74), the part's reported
            // point; the oval spans 92 to 102 each way.
            c.Halo(new(97, 74), 15, Rgb(1, .2, .2, .75));
            c.Round(Oval(92, 69, 10, 10), [Rgb(1, .6, .6), Rgb(.95, .12, .15), Rgb(.7, .04, .08)], [0, .4, 1], P(95, 76), P(97, 74), 6);
        }) },
        _ => [],
    };

    /// <summary>
    /// Shorthands for the painters below. Each shape is frozen as it is made, which makes it
    /// read-only so one instance can be drawn many times, as the wreath's single leaf is, 72 times.
    /// </summary>
    private static Color Rgb(double r, double g, double b, double a = 1) => SnowballPaint.Rgb(r, g, b, a);
    private static Point P(double x, double y) => new(x, y);
    private static Geometry RoundRect(double x, double y, double w, double h, double r) => Frozen(new RectangleGeometry(new(x, y, w, h), r, r));
    private static Geometry Oval(double x, double y, double w, double h) => Frozen(new EllipseGeometry(new(x, y, w, h)));
    private static Geometry Rect(double x, double y, double w, double h) => Frozen(new RectangleGeometry(new(x, y, w, h)));
    private static Geometry Frozen(Geometry geometry) { geometry.Freeze(); return geometry; }
    private static Geometry Mirrored(Geometry path)
    {
        // The input is cloned so the left-hand shape stays usable; the transform flips x about 0,
        // so a shape built left of the origin, like the bow's loop, lands to its right.
        var flipped = path.Clone();
        flipped.Transform = new ScaleTransform(-1, 1);
        flipped.Freeze();
        return flipped;
    }

    /// <summary>
    /// These two are properties, so each use builds a fresh five-colour array, dark at both ends
    /// and light in the middle, shading a surface across a gradient.
    /// </summary>
    private static Color[] RedCloth => [DarkRed, Red, LightRed, Red, DarkRed];
    private static Color[] GoldMetal => [DarkGold, Gold, LightGold, Gold, DarkGold];
    private static readonly Color Red = Rgb(.86, .15, .2), DarkRed = Rgb(.55, .05, .1), LightRed = Rgb(.98, .42, .42);
    private static readonly Color Gold = Rgb(.98, .78, .3), DarkGold = Rgb(.74, .5, .12), LightGold = Rgb(1, .94, .66);
    private static readonly Color DarkGreen = Rgb(.06, .32, .16), Cream = Rgb(1, .98, .95);
    /// <summary>
    /// Positions for the five cloth colours; RedCloth is mostly paired with these, while GoldMetal
    /// goes in with null.
    /// </summary>
    private static readonly double[] ClothStops = [0, .3, .45, .72, 1];

    /// <summary>
    /// Paints the still art in the decoration's own coordinates, leaving any Pad shift to the
    /// caller; a kind with no case draws nothing.
    /// </summary>
    private static void Draw(Decoration kind, Sketch c, Strand? stretch)
    {
        switch (kind)
        {
            // A null strand falls back to Strand.Lights, as in ArtSize and Parts, so size, art and
            // overlays use one strand.
            case Decoration.Lights: Lights(c, stretch ?? Strand.Lights); break;
            case Decoration.Candle: Candle(c); break;
            case Decoration.RedBauble: Bauble(c, (.86, .14, .2), Gold); break;
            case Decoration.GoldBauble: Bauble(c, (.96, .72, .22), Cream); break;
            case Decoration.Star: Star(c); break;
            case Decoration.Wreath: Wreath(c); break;
            case Decoration.Stocking: Stocking(c); break;
            case Decoration.CandyCane: CandyCane(c); break;
            case Decoration.Gift: Gift(c); break;
            case Decoration.Bells: Bells(c); break;
            case Decoration.Gingerbread: Gingerbread(c); break;
            case Decoration.Holly: Holly(c); break;
            case Decoration.SantaHat: SantaHat(c); break;
            case Decoration.SnowGlobe: SnowGlobe(c); break;
            case Decoration.Cocoa: Cocoa(c); break;
            case Decoration.Boat: Boat(c); break;
            case Decoration.Campfire: Campfire(c); break;
            case Decoration.Reindeer: Reindeer(c); break;
            case Decoration.GreenGift: Gift(c, green: true); break;
            case Decoration.Penguin: Penguin(c); break;
        }
    }

    // --- the cable ----------------------------------------------------------------------------------

    /// The cable's control point, relative to its left post.
    private static Point Pull(Strand wire) => P(wire.Length / 2 + wire.Shift, wire.Rise / 2 - 2 * wire.Dip);

    /// How far the cable's curve reaches past its posts, up and down.
    private static (double Low, double High) Span(Strand wire)
    {
        // The cable is a quadratic Bézier from (0, 0) to (Length, Rise) with this control height,
        // so its height at t is 2(1 - t)t·pull + t²·Rise.
        var pull = Pull(wire).Y;
        // The derivative of that height is 2·pull + 2t(Rise - 2·pull), which is zero at t = -pull
        // / shape.
        var shape = wire.Rise - 2 * pull;
        // The ends alone bound the curve when it has no turning point inside the cable.
        double low = Math.Min(0, wire.Rise), high = Math.Max(0, wire.Rise);
        // A near-zero shape means the height changes linearly along t, with no turning point, and
        // the division would blow up.
        if (Math.Abs(shape) > .001)
        {
            var at = -pull / shape; // where the derivative is zero, along the cable
            // Only a turning point strictly inside the cable can widen the span. Example: Rise 0,
            // Dip 10 gives pull -20, shape 40, at 0.5 and y = 2·0.25·(-20) = -10, so the span is
            // (-10, 0).
            if (at is > 0 and < 1)
            {
                var y = 2 * (1 - at) * at * pull + at * at * wire.Rise;
                low = Math.Min(low, y);
                high = Math.Max(high, y);
            }
        }
        return (low, high);
    }

    /// How high the posts sit in the picture, left and right, so the whole curve and its bulbs fit.
    public static (double Left, double Right) Ends(Strand wire)
    {
        // Posts are raised so the curve's lowest point sits 38 above the bottom, room for bulbs
        // whose glass hangs to 21 below the cable. Level strand with Dip 10: inset 48, both posts
        // at 48, the cable's bottom at 38.
        var inset = 38 - Span(wire).Low;
        // The right post sits Rise above the left, matching the curve's end at (Length, Rise).
        return (inset, inset + wire.Rise);
    }

    private static (Point Start, Point End, Point Pull) Wire(Strand wire)
    {
        // The ends are drawn 6 in from the picture's sides, while the control point keeps Pull's x
        // as it stands and takes its height from the left post.
        var (left, right) = Ends(wire);
        var pull = Pull(wire);
        return (P(6, left), P(wire.Length - 6, right), P(pull.X, left + pull.Y));
    }

    /// Where along the cable its middle sits, settled.
    public static Point Middle(Strand stretch)
    {
        var (start, end, pull) = Wire(stretch);
        // A quadratic Bézier at t = 0.5 is (start + 2·control + end) / 4. For the level strand
        // above that is y (48 + 2·28 + 48) / 4 = 38, the sagged bottom, while Pivot gives 48.
        return P((start.X + 2 * pull.X + end.X) / 4, (start.Y + 2 * pull.Y + end.Y) / 4);
    }

    private static List<(Point Spot, double Lean, int Tone)> Bulbs(Strand stretch)
    {
        var (start, end, pull) = Wire(stretch);
        // One bulb per 25 units of cable after taking off Pad, rounded half away from zero and
        // never fewer than three: Length 262 gives 250 / 25 = 10 bulbs; Length 50 gives 1.52,
        // rounded to 2 and raised to 3.
        int count = Math.Max(3, (int)Math.Round((stretch.Length - Pad) / 25, MidpointRounding.AwayFromZero));
        return Enumerable.Range(0, count).Select(i =>
        {
            // Each bulb sits at the middle of its equal slice of t, so the first and last keep
            // clear of the posts; equal steps in t are not equal lengths along a strongly bent
            // cable.
            var t = (i + .5) / count;
            var h = 1 - t;
            var point = P(h * h * start.X + 2 * h * t * pull.X + t * t * end.X, h * h * start.Y + 2 * h * t * pull.Y + t * t * end.Y);
            // slope0 and slope1 are the curve's derivative in x and y at t.
            var slope0 = 2 * h * (pull.X - start.X) + 2 * t * (end.X - pull.X); // along the cable's row
            var slope1 = 2 * h * (pull.Y - start.Y) + 2 * t * (end.Y - pull.Y);
            // Bulbs tilt to 60% of the cable's slope angle, and colours cycle through the five
            // BulbColors, so bulb 5 repeats bulb 0's colour.
            return (point, Math.Atan2(slope1, slope0) * .6, i % BulbColors.Length);
        }).ToList();
    }

    private static readonly (double R, double G, double B)[] BulbColors =
        [(1, .25, .3), (1, .78, .22), (.3, .85, .45), (.35, .62, 1), (1, .5, .82)];

    private static void Lights(Sketch c, Strand stretch)
    {
        var (start, end, pull) = Wire(stretch);
        var strap = Rgb(.1, .24, .14);
        // Quad takes the end point first and the control point second.
        c.Stroke(new Trace().Move(start.X, start.Y).Quad(end.X, end.Y, pull.X, pull.Y).Done, strap, 2.2);
        c.Ring(start.X - 5, start.Y - 2, 6, 6, strap, 1.8); // rings for a hook of bent wire
        c.Ring(end.X - 1, end.Y - 2, 6, 6, strap, 1.8);
        // Bulbs is recomputed from the same strand in Lit, so each lit overlay lands on the very
        // bulb it brightens.
        foreach (var (spot, lean, tone) in Bulbs(stretch))
        {
            var (red, green, blue) = BulbColors[tone];
            c.At(spot.X, spot.Y, () =>
            {
                // In the bulb's own frame, which At turns by its lean, the socket spans -7 to 0.5
                // and the glass hangs below it from -6 to -21.
                c.Fill(RoundRect(-3.4, -7, 6.8, 7.5, 1.6), Rgb(.12, .3, .17));
                // Unlit glass is the bulb colour pulled toward grey: 75% of it plus 0.2 on the
                // light side, 55% of it on the dark.
                c.Round(Oval(-4.8, -21, 9.6, 15),
                    [Rgb(red * .75 + .2, green * .75 + .2, blue * .75 + .2), Rgb(red * .55, green * .55, blue * .55)],
                    null, P(-1.5, -11), P(0, -13.5), 9);
                c.Ellipse(-3, -12, 2.2, 4.5, Rgb(1, 1, 1, .4)); // glint on the glass
            }, angle: lean);
        }
    }

    /// One half of the bulbs lit — the even-numbered ones are one group, the odd ones the other.
    private static void Lit(Sketch c, int group, Strand wire)
    {
        var bulbs = Bulbs(wire);
        for (int i = 0; i < bulbs.Count; i++)
        {
            // Group 0 takes bulbs 0, 2, 4…, group 1 takes 1, 3, 5…; Parts makes one part per
            // group, with phases 0 and 0.9, so the halves blink apart.
            if (i % 2 != group) continue;
            var (spot, lean, tone) = bulbs[i];
            var (red, green, blue) = BulbColors[tone];
            c.At(spot.X, spot.Y, () =>
            {
                // The lit glass reuses the unlit oval so it covers it exactly, with a near-white
                // centre fading to the bulb colour; the halo is centred on the glass at (0,
                // -13.5).
                c.Halo(P(0, -13.5), 16, Rgb(red, green, blue, .55));
                c.Round(Oval(-4.8, -21, 9.6, 15), [Rgb(1, 1, .95), Rgb(red + .3, green + .3, blue + .3), Rgb(red, green, blue)], [0, .35, 1], P(-1, -12), P(0, -13.5), 9);
            }, angle: lean);
        }
    }

    // --- the candle ---------------------------------------------------------------------------------

    private static void Candle(Sketch c)
    {
        // The holder first, a ring at its right side, the dish and its inside, so the wax drawn
        // next stands in the dish.
        c.Ring(42.5, 5, 9, 9, DarkGold, 3);
        c.Across(Oval(3, 2, 46, 13), GoldMetal, null, P(3, 0), P(49, 0));
        c.Fill(Oval(9, 6, 34, 6.5), Rgb(.85, .6, .18)); // the inside of the holder
        // The wax column rises from 9 to 75, shaded across its width; the ellipses and two rounded
        // strips at its top shape the rim.
        c.Across(Rect(16, 9, 20, 66), RedCloth, ClothStops, P(16, 0), P(36, 0));
        c.Fill(Oval(16, 71, 20, 8), Rgb(.95, .38, .4));
        c.Fill(Oval(19, 73, 14, 4.5), Rgb(.78, .12, .16));
        c.Fill(RoundRect(18, 60, 5, 16, 2.5), Rgb(.93, .3, .33));
        c.Fill(RoundRect(30, 65, 4.5, 11, 2.2), Rgb(.93, .3, .33));
        // The wick runs from 75 to 81; Parts places the flame's part at (26, 79) and the glow's at
        // (26, 92).
        c.Stroke(new Trace().Move(26, 75).Line(26.6, 81).Done, Rgb(.15, .1, .08), 1.6);
        // A holly sprig at 42% size on the holder's left edge.
        c.At(13, 9, () => Sprig(c), scale: .42);
    }

    private static void Flame(Sketch c)
    {
        // The outer flame, its bright core, and the blue at the wick.
        var outer = new Trace().Move(26, 105).Curve(26, 78, 19, 93, 18, 79).Curve(26, 105, 34, 79, 33, 93).Close().Done;
        // The outer flame is two curves meeting at the tip (26, 105) and the base (26, 78), with a
        // gradient running up from orange to pale.
        c.Across(outer, [Rgb(1, .5, .1), Rgb(1, .8, .28), Rgb(1, .95, .7, .9)], [0, .45, 1], P(0, 78), P(0, 105));
        var dart = new Trace().Move(26, 93).Curve(26, 80, 22.5, 88, 22, 80.5).Curve(26, 93, 30, 80.5, 29.5, 88).Close().Done;
        c.Fill(dart, Rgb(1, 1, .92));
        // The blue ellipse at 79 to 83 sits at the flame's foot, over the wick's top.
        c.Ellipse(23.5, 79, 5, 4, Rgb(.45, .6, 1, .55));
    }

    // --- the bauble ---------------------------------------------------------------------------------

    private static void Bauble(Sketch c, (double R, double G, double B) tone, Color band)
    {
        // The hanging loop, in one stroke.
        var ring = Rgb(.78, .1, .16);
        // The loop runs from the cap at 73 up to 125 and back down as two curves; the dot at 124.5
        // marks its top, the Pivot point (30, 125).
        c.Stroke(new Trace().Move(28.6, 73).Curve(30, 125, 27.5, 95, 28.5, 115).Curve(31.4, 73, 31.5, 115, 32.5, 95).Done, ring, 1.4);
        c.Dot(30, 124.5, 2, ring);
        c.Ring(26, 67, 8, 8, DarkGold, 1.8);
        c.Across(RoundRect(23, 57, 14, 11, 2.5), GoldMetal, null, P(23, 0), P(37, 0));
        var ribbing = new Trace();
        // Grooves at x 26.5, 30 and 33.5; the next step, 37, passes 34 and ends the loop.
        for (double x = 26.5; x <= 34; x += 3.5) ribbing.Move(x, 58.5).Line(x, 66.5);
        c.Stroke(ribbing.Done, DarkGold, .8);
        var frame = Oval(3, 5, 54, 54);
        // The glass is the 54-wide circle centred on (30, 32), lit from (20, 44) toward its upper
        // left.
        c.Round(frame, [
            Rgb(tone.R + .25, tone.G + .25, tone.B + .25),
            Rgb(tone.R, tone.G, tone.B),
            Rgb(tone.R * .55, tone.G * .5, tone.B * .55),
        ], [0, .5, 1], P(20, 44), P(30, 32), 31);
        // Inside clips the stripes and dots to the glass, so lines drawn from x 0 to 60 stay
        // within the circle's 3 to 57.
        c.Inside(frame, () =>
        {
            var stripes = new Trace();
            // Each stripe goes from (0, y+3) to (60, y+3) through control (30, y-4), so its middle
            // reaches y - 0.5, a dip of 3.5, the same bow the dots follow.
            foreach (var y in new[] { 27.0, 38 })
                stripes.Move(0, y + 3).Quad(60, y + 3, 30, y - 4); // bowed with the glass
            c.Stroke(stripes.Done, band, 2);
            // Seven dots, x 6 to 54, between the two stripes: at x 30 the dot sits at 32.5, at x 6
            // at 32.5 + 3.5·0.64 ≈ 34.7.
            for (var x = 6.0; x <= 54; x += 8)
                c.Dot(x, 32.5 + 3.5 * Math.Pow((x - 30) / 30, 2), 2, band);
        });
        // The glint.
        c.At(18, 46, () => c.Ellipse(-6, -3.2, 12, 6.4, Rgb(1, 1, 1, .8)), angle: .6);
    }

    private static Geometry StarPath(Point center, double outer, double inner)
    {
        var path = new Trace();
        for (var point = 0; point < 10; point++)
        {
            // Ten vertices 36° apart, alternating outer and inner radius, the first at π/2.
            var angle = Math.PI / 2 + point * Math.PI / 5; // up first
            var reach = point % 2 == 0 ? outer : inner;
            var (x, y) = (center.X + reach * Math.Cos(angle), center.Y + reach * Math.Sin(angle));
            if (point == 0) path.Move(x, y); else path.Line(x, y);
        }
        return path.Close().Done;
    }

    // --- the star -----------------------------------------------------------------------------------

    private static void Star(Sketch c)
    {
        var center = P(36, 36);
        var star = StarPath(center, 32, 14);
        // A radial fill from (30, 44), pale at the centre to dark gold at the tips.
        c.Round(star, [Rgb(1, .96, .7), Rgb(1, .8, .26), Rgb(.86, .56, .1)], [0, .5, 1], P(30, 44), center, 34);
        // One shaded facet on each point, drawn per slice.
        var burst = new Trace();
        for (var slice = 0; slice < 5; slice++)
        {
            // Each slice takes one outer tip and the inner vertex 36° after it, so the triangle
            // from the centre shades one side of each point.
            var angle = Math.PI / 2 + slice * 2 * Math.PI / 5;
            var edge = angle + Math.PI / 5;
            burst.Move(center.X, center.Y)
                .Line(center.X + 32 * Math.Cos(angle), center.Y + 32 * Math.Sin(angle))
                .Line(center.X + 14 * Math.Cos(edge), center.Y + 14 * Math.Sin(edge)).Close();
        }
        // Drawn after the fill and before the outline, so the outline sits on top of the shading.
        c.Fill(burst.Done, SnowballPaint.Rgb(.6, .35, 0, .14));
        c.Stroke(star, Rgb(.74, .46, .06), 1.2);
        c.Dot(30, 46, 3, Rgb(1, 1, 1, .75)); // the glint on its surface
    }

    // --- the wreath: the needles in three shades, the berries, the bow -----------------------------

    private static Geometry LeafPath(double length) =>
        new Trace().Move(-length / 2, 0).Quad(length / 2, 0, 0, length * 0.45)
            .Quad(-length / 2, 0, 0, -length * 0.45).Close().Done;

    private static void Berry(Sketch c, double x, double y, double r)
    {
        c.Round(Oval(x - r, y - r, 2 * r, 2 * r),
            [Rgb(1, .45, .45), Rgb(.88, .1, .16), Rgb(.55, .02, .08)],
            [0, .45, 1], P(x - r * .35, y + r * .35), P(x, y), r * 1.1);
        c.Dot(x - r * .35, y + r * .35, r * .25, Rgb(1, 1, 1, .75));
    }

    private static void Wreath(Sketch c)
    {
        var center = P(50, 54);
        Color[] shades = [Rgb(.07, .36, .18), Rgb(.13, .5, .26), Rgb(.22, .62, .32)];
        // Leaves sit at radius 31 - 7, 31 or 31 + 7, so the band of needles is about 14 deep.
        double[] reach = [-7, 0, 7];
        // Twice round, the rings offset by half a step so gaps meet leaves.
        var leaf = LeafPath(19);
        for (var ring = 0; ring < 2; ring++)
            for (var i = 0; i < 36; i++)
            {
                // Ring 0 places 36 leaves 10° apart; ring 1 is turned by 5°, half a step.
                var turn = i / 36.0 * 2 * Math.PI + (ring == 0 ? 0 : .5 / 36 * 2 * Math.PI);
                // Radius and shade both cycle with the index, shifted by the ring: at i = 0, ring
                // 0 takes radius 24 and the darkest shade, ring 1 radius 31 and the lightest.
                var spot = 31 + reach[(i + ring) % 3];
                var color = shades[(i + ring * 2) % 3];
                // Leaves lie along the circle (turn + π/2) and tip alternately half a radian one
                // way and the other.
                c.At(center.X + spot * Math.Cos(turn), center.Y + spot * Math.Sin(turn),
                    () => c.Fill(leaf, color), angle: turn + Math.PI / 2 + (i % 2 == 0 ? .5 : -.5));
            }
        // Clusters of three berries round the ring.
        foreach (var turn in new[] { .25, 1.1, 1.95, 2.8, 3.6, 5.85 })
        {
            // Six clusters on the middle radius at uneven angles, in radians; each is three
            // berries in a triangle.
            var spot = P(center.X + 31 * Math.Cos(turn), center.Y + 31 * Math.Sin(turn));
            Berry(c, spot.X - 3, spot.Y, 3.4);
            Berry(c, spot.X + 3.2, spot.Y + 1, 3.4);
            Berry(c, spot.X, spot.Y + 4.4, 3.4);
        }
        // The bow goes at y 20, just beyond the ring's nearest edge at 54 - 31 = 23.
        c.At(50, 20, () => Bow(c, Rgb(.88, .12, .18), DarkRed));
    }

    // --- holly (the berry, the serrated leaf, the sprig it grows in) --------------------------------

    private static void Holly(Sketch c)
    {
        var spot = P(43, 32);
        // Four leaves round the base, the berries over them.
        var compass = new[] { (Math.PI - .35, 37.0), (.35, 37.0), (-Math.PI / 2 - .5, 28.0), (-Math.PI / 2 + .5, 28.0) };
        for (var i = 0; i < compass.Length; i++)
        {
            var turn = compass[i].Item1;
            var length = compass[i].Item2;
            // Every leaf starts at the shared base and is turned by its angle.
            c.At(spot.X, spot.Y, () => HollyLeaf(c, length), angle: turn);
        }
        // The berries come last, so they cover the leaves' bases.
        Berry(c, 38.5, spot.Y + 4, 5.6);
        Berry(c, 47.5, spot.Y + 4, 5.6);
        Berry(c, spot.X, spot.Y + 10.5, 5.6);
    }

    private static void HollyLeaf(Sketch c, double length)
    {
        // A leaf runs along x from its base (0, 0) to its tip (length, 0); depth, 0.3 of the
        // length, is its widest bulge.
        var depth = length * .3;
        double[] stations = [0, .25, .5, .75, 1];
        var outline = new Trace().Move(0, 0);
        foreach (var side in new double[] { 1, -1 })
        {
            // One side walks stations 0.25 to 1, the other 0.75 back to 0, so the tip is reached
            // once and the outline ends at the base.
            var path = side > 0 ? stations.Skip(1).ToArray() : Enumerable.Reverse(stations).Skip(1).ToArray(); // tip's kept as one corner
            var from = side > 0 ? 0.0 : 1.0;
            foreach (var t in path)
            {
                var between = (t + from) / 2;
                // Math.Sin(Math.PI) is not exactly 0, so the factor pins base and tip to the axis.
                // Length 30: depth 9, and the point at t = 0.5 sits 9 off the axis.
                var swell = Math.Sin(Math.PI * t) * depth * (t == 0 || t == 1 ? 0 : 1);
                // Each control sits at the midway station but only 0.42 as far out, so the edge
                // curves in between points and the leaf reads as serrated: for length 30 the
                // control at t 0.375 is only about 3.5 off the axis.
                outline.Quad(length * t, side * swell, length * between, side * Math.Sin(Math.PI * between) * depth * .42);
                from = t;
            }
        }
        outline.Close();
        // A diagonal gradient, then a pale midrib stopping 2 short of the base and 5 short of the
        // tip.
        c.Across(outline.Done, [Rgb(.25, .65, .34), Rgb(.08, .38, .19)], null, P(0, depth), P(length * .3, -depth));
        c.Stroke(new Trace().Move(2, 0).Line(length - 5, 0).Done, Rgb(.55, .85, .55, .5), 1.1);
    }

    private static void Sprig(Sketch c)
    {
        // Two 30-long leaves splayed 0.25 rad from straight left and right, with three berries
        // over their shared base.
        c.At(0, 0, () => HollyLeaf(c, 30), angle: Math.PI - .25);
        c.At(0, 0, () => HollyLeaf(c, 30), angle: .25);
        Berry(c, -4, 3, 5);
        Berry(c, 4, 3, 5);
        Berry(c, 0, 9, 5);
    }

    // --- the bow: two loops, two tails, the knot ----------------------------------------------------

    private static void Bow(Sketch c, Color main, Color dark)
    {
        // Loop and tail built on the left, mirrored for the right.
        var loop = new Trace().Move(-2, 1).Curve(-2, -2, -20, 17, -27, -10).Close().Done;
        // A tail: a five-point polygon to the left of the knot; the loop above is a closed curve
        // ending back near the origin.
        var threads = new Trace().Lines([(-3, -2), (-14, -19), (-9, -17), (-6, -21), (1, -3)]).Close().Done;
        // The order puts both tails under both loops; each piece is mirrored about x = 0, so the
        // bow is symmetric around its knot at the origin.
        foreach (var shape in new[] { threads, Mirrored(threads), loop, Mirrored(loop) })
        {
            c.Fill(shape, main);
            // Outlined, so overlapping ones read apart.
            c.Stroke(shape, dark);
        }
        // The loop shadows use dark at 45% of its own alpha: an opaque dark red becomes alpha 115
        // of 255.
        var shadow = Color.FromArgb((byte)Math.Round(dark.A * .45), dark.R, dark.G, dark.B);
        c.Ellipse(-15, -1, 9, 5, shadow);
        c.Ellipse(6, -1, 9, 5, shadow);
        // The knot, a 9-unit square centred on the origin, is drawn last so it covers the pieces'
        // inner ends.
        c.Fill(RoundRect(-4.5, -4.5, 9, 9, 3), main);
        c.Stroke(RoundRect(-4.5, -4.5, 9, 9, 3), dark);
    }

    // --- the stocking -------------------------------------------------------------------------------

    private static void Stocking(Sketch c)
    {
        // The outline starts at the top of the leg, runs down its left side, round the foot out
        // toward x 64, and back up to the cuff at y 76.
        var sock = new Trace().Move(18, 76).Line(18, 38).Curve(32, 10, 18, 20, 22, 10)
            .Line(50, 10).Curve(64, 25, 59, 10, 64, 16)
            .Curve(46, 40, 64, 34, 54, 38).Line(46, 76).Close().Done;
        c.Across(sock, RedCloth, ClothStops, P(16, 0), P(52, 0));
        // Clipped to the sock: green patches at heel and toe and two cream stripes at 47 and 59.
        c.Inside(sock, () =>
        {
            c.Dot(20, 14, Pad, Rgb(.15, .55, .3)); // green heel and toe
            c.Dot(63, 20, 13, Rgb(.15, .55, .3));
            c.Box(10, 47, 60, 5, Cream);
            c.Box(10, 59, 60, 5, Cream);
        });
        c.Stroke(sock, DarkRed, 1.2);
        // The loop comes before the cuff, which covers its lower part; it sits around the Pivot
        // point (12, 94).
        c.Ring(8, 84, 9, Pad, Cream, 2.5); // the hanging loop
        // The fur cuff.
        c.Fill(RoundRect(Pad, 72, 40, 20, 7), Cream);
        // Bobbles at x 15 to 45, six per edge, the row at y 91 shifted 2 along x from the row at
        // 73.
        for (var x = 15.0; x <= 50; x += 6)
        {
            c.Dot(x, 73, 4, Cream);
            c.Dot(x + 2, 91, 3.5, Cream); // the other edge, staggered
        }
        c.Fill(RoundRect(14, 76, 36, 3, 1.5), Rgb(.86, .88, .92, .6));
    }

    // --- the cocoa: a mug with its handle, steam off the top ---------------------------------------

    private static void Cocoa(Sketch c)
    {
        // The mug's body below spans x 12 to 60 and y 6 to 56.
        c.Ring(50, 17, 24, 26, Rgb(.7, .08, .14), 7); // the handle, behind the mug
        var mug = RoundRect(Pad, 6, 48, 50, 9);
        c.Across(mug, RedCloth, ClothStops, P(Pad, 0), P(60, 0));
        c.Inside(mug, () =>
        {
            c.Box(0, 22, 80, 13, Cream);
            // Seven red dots, x 16 to 58, on the cream band, all clipped to the mug.
            for (var lap = 16.0; lap <= 58; lap += 7) c.Dot(lap, 28.5, 2, Rgb(.86, .15, .2));
        });
        // The rim, then the drink inside it, then three cream pieces resting on the drink.
        c.Fill(Oval(Pad, 49, 48, 13), Cream); // the rim from above
        c.Fill(Oval(15, 51, 42, 9), Rgb(.42, .22, .1)); // the cocoa's skin
        foreach (var (spot, dip, lean) in new[] { (25.0, 56.0, .3), (35.0, 57.5, -0.2), (45.0, 55.5, .15) })
            c.At(spot, dip, () =>
            {
                c.Fill(RoundRect(-4, -3.5, 8, 7, 2), Cream);
                c.Fill(RoundRect(-4, -3.5, 8, 2.2, 1), Rgb(.82, .84, .88)); // the shaded side
            }, angle: lean);
    }

    private static void Steam(Sketch c)
    {
        var wisps = new Trace();
        // Curve takes its end first, then two controls: each wisp rises 18 from (x, top), pulled
        // left at 6 up and right at 12 up, an S bend; the Steam part's point, (36, 64), is the
        // middle wisp's foot.
        foreach (var (x, top) in new[] { (26.0, 64.0), (36, 66), (46, 64) })
            wisps.Move(x, top).Curve(x, top + 18, x - 6, top + 6, x + 6, top + Pad); // always upward: straight, curving out
        c.Stroke(wisps.Done, Rgb(1, 1, 1, .6), 2.6);
    }

    // --- the boat: hull, mast and striped sail, a little tree and gifts aboard ---------------------

    private static void Boat(Sketch c)
    {
        var wood = Rgb(.5, .3, .15);
        // The mast and flag come first, so the hull and rail drawn later cover their lower ends.
        c.Fill(Rect(47, 42, 4, 48), wood); // the mast
        c.Fill(new Trace().Lines([(47, 90), (34, 85.5), (47, 81)]).Close().Done, Rgb(.15, .58, .32)); // the flag
        var sail = new Trace().Move(53, 88).Quad(86, 60, 80, 80).Line(53, 60).Close().Done;
        c.Fill(sail, Cream);
        // Red stripes at 63, 72 and 81, clipped to the sail.
        c.Inside(sail, () =>
        {
            for (var y = 63.0; y <= 88; y += 9) c.Box(50, y, 40, 4.5, Rgb(.88, .14, .2));
        });
        c.Stroke(sail, Rgb(.6, .62, .68, .6));
        c.Fill(RoundRect(14, 43, 4, 6, 1), wood); // the tree's stump
        // Three stacked triangles on x 16, each higher one narrower.
        foreach (var (above, reach, tip, colour) in new[] { (47.0, 13.0, 61.0, Rgb(.1, .42, .22)), (55.0, 10.0, 67.0, Rgb(.14, .5, .27)), (62.0, 7.0, 73.0, Rgb(.2, .58, .32)) })
            c.Fill(new Trace().Lines([(16 - reach, above), (16 + reach, above), (16, tip)]).Close().Done, colour);
        c.Dot(12, 52, 1.6, Rgb(1, .3, .35));
        c.Dot(20, 58, 1.6, Rgb(1, .3, .35));
        c.Dot(14, 64, 1.6, Gold);
        c.Dot(19, 50, 1.6, Gold);
        c.Fill(StarPath(P(16, 75), 4.2, 1.9), Gold);
        // The gifts on deck.
        c.Across(Rect(60, 43, 18, 14), [Rgb(.1, .45, .25), Rgb(.2, .62, .36)], null, P(0, 43), P(0, 57));
        // A red ribbon down the green gift and a bow at 32% on its top.
        c.Fill(Rect(67, 43, 4, 14), Rgb(.88, .14, .2));
        c.At(69, 58, () => Bow(c, Rgb(.88, .12, .18), DarkRed), scale: .32);
        c.Across(Rect(30, 43, 12, 10), [Rgb(.7, .08, .14), Rgb(.92, .25, .3)], null, P(0, 43), P(0, 53));
        c.Fill(Rect(34.5, 43, 3, 10), Gold);
        // The hull is flat at the deck, y 44, and narrows to a keel at y 8 between x 26 and 72.
        var hull = new Trace().Move(4, 44).Line(92, 44).Curve(72, 8, 90, 26, 82, 10).Line(26, 8).Curve(4, 44, 14, 10, 6, 26).Close().Done;
        c.Across(hull, [Rgb(.62, .06, .12), Red, LightRed], [0, .6, 1], P(0, 8), P(0, 44));
        // Clipped to the hull: a cream band at 27 and a gold strip along the keel.
        c.Inside(hull, () =>
        {
            c.Box(0, 27, 96, 5, Cream);
            c.Box(0, 8, 96, 3, Gold);
        });
        foreach (var x in new[] { 30.0, 48, 66 }) // portholes
        {
            // Three portholes: a gold rim, blue glass and a white glint.
            c.Dot(x, 18, 4.6, Gold);
            c.Dot(x, 18, 3.2, Rgb(.7, .88, 1));
            c.Dot(x - 1, 19, 1, Rgb(1, 1, 1, .8));
        }
        c.Stroke(hull, DarkRed, 1.2);
        // The rail goes on last, over the hull's top edge and the feet of everything on deck.
        c.Fill(RoundRect(2, 41, 92, 5.5, 2.7), Rgb(.62, .38, .2)); // the rail
        c.Fill(RoundRect(4, 44, 88, 1.5, .7), Rgb(.8, .56, .32));
    }

    // --- the candy cane: the hook, the stripes, the bow ---------------------------------------------

    private static void CandyCane(Sketch c)
    {
        // One stroked line, outlined into a real shape with round caps and joins.
        var rod = new Trace().Move(34, 6).Line(34, 70).Arc(23, 70, 11, 0, Math.PI).Line(Pad, 60).Done;
        // The rod runs up from (34, 6) to 70, round a half circle of radius 11 about (23, 70), and
        // down to (12, 60); widening turns it into the outline of a 12-wide stroke with round
        // caps, in overlapping pieces.
        var stroked = rod.GetWidenedPathGeometry(new Pen(Brushes.Black, Pad)
            { StartLineCap = PenLineCap.Round, EndLineCap = PenLineCap.Round, LineJoin = PenLineJoin.Round });
        // With Nonzero filling, the overlapping pieces all count as inside.
        stroked.FillRule = FillRule.Nonzero;
        // Outlining merges those pieces into one shape, which Fill and Inside can then use whole.
        var outline = stroked.GetOutlinedPathGeometry();
        outline.Freeze();
        c.Fill(outline, Rgb(1, .97, .95));
        c.Inside(outline, () =>
        {
            c.At(26, 50, () =>
            {
                // Seventeen red stripes 10 apart, spanning ±80 in a frame turned -0.6 rad (about
                // 34°) round (26, 50), long enough to cross the whole cane.
                for (var s = -80.0; s <= 80; s += 10)
                    c.Box(-60, s, 120, 4.6, Rgb(.88, .12, .18)); // across, shy of 45° so the grain reads
            }, angle: -.6);
            // The centre line again, shifted 3 left and 1 up, as a pale highlight inside the cane.
            c.At(-3, 1, () => c.Stroke(rod, Rgb(1, 1, 1, .55), 2));
        });
        c.Stroke(outline, Rgb(.6, .1, .15, .5), 1);
        // A green bow at 60% size on the straight part of the cane.
        c.At(34, 46, () => Bow(c, Rgb(.16, .58, .32), DarkGreen), scale: .6);
    }

    // --- the bells: two little bells with a red bow -------------------------------------------------

    private static void Bell(Sketch c)
    {
        // Drawn about the origin that Bells sets at each bell: the crown is at y 0, the mouth
        // flares to ±17 near y -32, and the dark dot at -35 shows just past the mouth.
        var body = new Trace().Move(-3, 0).Curve(-12, -22, -12, -2, -12, -14).Curve(-17, -32, -12, -28, -15, -30)
            .Quad(17, -32, 0, -37).Curve(Pad, -22, 15, -30, Pad, -28).Curve(3, 0, Pad, -14, Pad, -2).Close().Done;
        c.Dot(0, -35, 4.2, DarkGold);
        c.Across(body, GoldMetal, null, P(-17, 0), P(17, 0));
        c.Stroke(new Trace().Move(-14.5, -28).Quad(14.5, -28, 0, -32).Done, DarkGold, 1.4); // the rim ridge
        c.Stroke(body, Rgb(.6, .38, .06), 1);
        c.Ellipse(-8, -20, 3, 13, Rgb(1, 1, 1, .55));
    }

    private static void Bells(Sketch c)
    {
        // Two bells 16 apart, tilted ±0.35 rad away from each other, with the bow over both.
        c.At(35, 64, () => Bell(c), angle: -0.35);
        c.At(51, 64, () => Bell(c), angle: .35);
        c.At(43, 68, () => Bow(c, Rgb(.88, .12, .18), DarkRed), scale: .75);
    }

    // --- the gingerbread man: body, limbs, icing, buttons -------------------------------------------

    private static void Gingerbread(Sketch c)
    {
        var bone = Rgb(.55, .3, .12);
        var skin = Rgb(.82, .52, .26);
        Point A(double x, double y) => P(x, y);
        // Limbs from the body out to hand or foot: the outline pass first, then the dough over it.
        (Point End, Point Pit, double Width)[] shoulders =
            [(A(27, 52), A(10, 44), 14), (A(45, 52), A(62, 44), 14), (A(31, 34), A(23, 10), 15), (A(41, 34), A(49, 10), 15)];
        // Two passes over the same shapes: first the dark colour grown by 3, then the dough on
        // top, leaving a 1.5-wide outline on every side of limbs, body and head.
        foreach (var (band, grow) in new[] { (bone, 3.0), (skin, 0) })
        {
            foreach (var (end, pit, width) in shoulders)
                c.Stroke(new Trace().Move(end.X, end.Y).Line(pit.X, pit.Y).Done, band, width + grow);
            c.Fill(RoundRect(22 - grow / 2, 28 - grow / 2, 28 + grow, 30 + grow, Pad), band);
            c.Dot(36, 68, 14 + grow / 2, band); // the round head bulging out of the flat body top
        }
        // The icing: a zigzag across the end of each limb.
        foreach (var (end, pit, width) in shoulders)
        {
            // A unit vector from each limb's End toward its Pit: for the first, (27, 52) to (10,
            // 44) gives about (-0.905, -0.426).
            var along = pit.X - end.X;
            var drop = pit.Y - end.Y;
            var reach = Math.Sqrt(along * along + drop * drop);
            var across = A(along / reach, drop / reach); // out along the limb
            var normal = A(-across.Y, across.X); // the cut's width across to either side
            // The zigzag centres 4 short of the Pit, about (13.6, 45.7) for that limb, and spans
            // ±5 across it.
            var start = A(pit.X - across.X * 4, pit.Y - across.Y * 4); // just short of the limb's end
            var front = new Trace();
            var stations = new[] { -5.0, -2.5, 0, 2.5, 5 };
            for (var i = 0; i < stations.Length; i++)
            {
                // Stations step 1.4 one way and the other along the limb, which makes the zigzag.
                var swing = i % 2 == 0 ? 1.4 : -1.4;
                var cx = start.X + normal.X * stations[i] + across.X * swing;
                var cy = start.Y + normal.Y * stations[i] + across.Y * swing;
                if (i == 0) front.Move(cx, cy); else front.Line(cx, cy);
            }
            c.Stroke(front.Done, Cream, 1.8);
        }
        // The arc from π + 0.6 to 2π - 0.6 round (36, 67) is the part whose points have negative
        // sine, below the head's centre.
        c.Stroke(new Trace().Arc(36, 67, 5.5, Math.PI + .6, 2 * Math.PI - .6).Done, Cream, 1.8); // the grin
        c.Dot(31, 71.5, 2, Rgb(.3, .15, .06));
        c.Dot(41, 71.5, 2, Rgb(.3, .15, .06));
        c.Dot(27.5, 66, 2.6, Rgb(1, .5, .55, .5)); // the cheeks
        c.Dot(44.5, 66, 2.6, Rgb(1, .5, .55, .5));
        // Three buttons at y 50, 42 and 34, each with a small white glint.
        foreach (var (drop, colour) in new[] { (50.0, Rgb(.9, .15, .2)), (42.0, Rgb(.15, .6, .32)), (34.0, Rgb(.9, .15, .2)) })
        {
            c.Dot(36, drop, 2.8, colour);
            c.Dot(35.2, drop + .8, .8, Rgb(1, 1, 1, .7));
        }
    }

    // --- the hat's fur, the hat, and the snow globe: glass dome, a tree, drifting flakes ------------

    private static void Fluff(Sketch c, double x, double y, double w, double h)
    {
        // A pill-shaped band, corner radius half its height, with bobbles every 8 along both long
        // edges, the far row shifted 3; SantaHat's 74-wide band gets nine per edge.
        c.Fill(RoundRect(x, y, w, h, h / 2), Cream);
        for (var lap = x + 5; lap <= x + w - 5; lap += 8)
        {
            c.Dot(lap, y + 1, 4.5, Cream);
            c.Dot(lap + 3, y + h - 1, 4.5, Cream);
        }
        c.Box(x + 4, y + 2, w - 8, 3, Rgb(.8, .84, .9, .35)); // shadowed underside where white meets red
    }

    private static void SantaHat(Sketch c)
    {
        // The body runs from the band's left end round to its tip at (76, 48), beside the pom at
        // (78, 47).
        var hat = new Trace().Move(16, 20).Curve(76, 48, 18, 62, 60, 76).Curve(72, 20, 76, 36, 72, 28).Close().Done;
        c.Round(hat, [LightRed, Red, DarkRed], [0, .45, 1], P(36, 56), P(44, 36), 46);
        c.Stroke(new Trace().Move(46, 62).Quad(66, 34, 66, 54).Done, SnowballPaint.Rgb(.4, 0, .05, .35), 2);
        // The fur band comes after the hat body, so it covers the hat's lower edge.
        Fluff(c, 8, 6, 74, 20);
        for (var i = 0; i < 8; i++) // eight puffs round the pom
            c.Dot(78 + 7.5 * Math.Cos(i * Math.PI / 4), 47 + 7.5 * Math.Sin(i * Math.PI / 4), 4, Cream);
        // The pom's 8.5-radius centre goes over the eight puffs, which lie 7.5 out with radius 4,
        // so only their outer 3 show.
        c.Dot(78, 47, 8.5, Cream);
        c.Dot(80, 44, 5, Rgb(.75, .8, .9, .3));
    }

    private static void SnowGlobe(Sketch c)
    {
        // The dome is a 60-wide circle centred on (38, 54); the hill, tree and flakes below are
        // clipped to it.
        var dome = Oval(8, 24, 60, 60);
        c.Across(dome, [Rgb(.82, .92, 1), Rgb(.5, .72, .98)], null, P(0, 30), P(0, 84)); // lit from above
        c.Inside(dome, () =>
        {
            c.Ellipse(4, 20, 68, 24, Cream); // the snowy hill
            c.Box(36, 42, 4, 5, Rgb(.45, .28, .14)); // stump
            foreach (var (above, reach, tip, colour) in new[] { (46.0, 14.0, 60.0, Rgb(.1, .42, .22)), (54.0, 11.0, 66.0, Rgb(.14, .5, .27)), (61.0, 8.0, 72.0, Rgb(.2, .58, .32)) })
                c.Fill(new Trace().Lines([(38 - reach, above), (38 + reach, above), (38, tip)]).Close().Done, colour);
            c.Fill(StarPath(P(38, 73), 4, 1.8), Gold); // the topper, clear of the lid
            // A fixed seed gives the same flakes each time the globe is drawn, so Base, Picture
            // and Mask agree.
            ulong seed = 7;
            for (var n = 0; n < 26; n++)
            {
                // A 64-bit linear congruential step, which relies on ulong multiplication wrapping
                // modulo 2^64 as unchecked C# arithmetic does.
                seed = seed * 6364136223846793005 + 1442695040888963407; // deterministic
                // Shifted-down high bits feed the positions, since the low bits of a power-of-two
                // congruential generator repeat quickly; each byte over 255 maps to 10 to 66
                // across and 40 to 82 up, within the dome's 8 to 68 by 24 to 84.
                var x = 10 + (seed >> 40 & 255) / 255.0 * 56;
                var y = 40 + (seed >> 24 & 255) / 255.0 * 42;
                // Radius runs from 0.8 to 1.8 in sixteen steps.
                c.Dot(x, y, .8 + (seed >> 16 & 15) / 15.0, Rgb(1, 1, 1, .9));
            }
        });
        c.Stroke(new Trace().Arc(38, 54, 24, 2, 2.8).Done, Rgb(1, 1, 1, .6), 3); // the reflection's arc
        c.Stroke(dome, Rgb(.55, .7, .88, .8), 1.4);
        // The lid is a trapezoid, 60 wide at y 4 narrowing to 44 at y 26, in red cloth with a gold
        // band clipped into it.
        var lid = new Trace().Lines([(8, 4), (68, 4), (60, 26), (16, 26)]).Close().Done;
        c.Across(lid, RedCloth, ClothStops, P(8, 0), P(68, 0));
        c.Inside(lid, () => c.Across(Rect(0, 13, 76, 4), GoldMetal, null, P(8, 0), P(68, 0)));
        // A darker rounded strip along its edge at y 2 to 7.
        c.Fill(RoundRect(6, 2, 64, 5, 2), DarkRed);
    }

    private static void Campfire(Sketch c)
    {
        // The logs, two crossed and one level; then the embers, and the stones in front.
        Color[] wood = [Rgb(.32, .17, .08), Rgb(.55, .32, .16), Rgb(.4, .22, .1)];
        // Three logs centred on x 56: two crossed at ±0.32 rad at y 18, and one level at y 12,
        // drawn last and on top.
        foreach (var (turn, dip) in new[] { (.32, 18.0), (-.32, 18.0), (0.0, Pad) })
            c.At(56, dip, () =>
            {
                c.Across(RoundRect(-40, -7, 80, 14, 7), wood, null, P(0, -7), P(0, 7));
                // Each log's ends at ±38 show a pale cut face with one ring.
                foreach (var lap in new[] { -38.0, 38 })
                {
                    c.Fill(Oval(lap - 5, -6.5, 10, 13), Rgb(.78, .56, .32));
                    c.Ring(lap - 2.5, -3.5, 5, 7, Rgb(.5, .3, .14), 1);
                }
            }, angle: turn);
        c.Fill(Oval(34, 20, 44, Pad), Rgb(1, .45, .1, .85)); // embers, over the logs
        // Seven stones at x 8 to 104, drawn last so they sit in front of the logs.
        for (var center = 8.0; center <= 104; center += 16)
            c.Round(Oval(center - 8, 1, 16, 11), [Rgb(.78, .78, .8), Rgb(.48, .48, .52)], null,
                P(center - 2, 9), P(center, 6), 9);
    }

    private static void Blaze(Sketch c, double x, double width, double height)
    {
        // Each flame stands on y 22 and reaches height up from there; the middle one in Parts, 32
        // wide and 70 high, tops out at 92.
        var base0 = 22.0;
        var top = base0 + height;
        var half = width / 2;
        // Two curves from the tip down to the base point and back: the controls reach 1.4
        // half-widths out at the base, so the flame bulges low and tapers up.
        var outer = new Trace().Move(x, top).Curve(x, base0, x - half * .5, top - height * .35, x - half * 1.4, base0)
            .Curve(x, top, x + half * 1.4, base0, x + half * .5, top - height * .35).Close().Done;
        c.Across(outer, [Rgb(.95, .3, .06), Rgb(1, .62, .12), Rgb(1, .85, .35, .85)], [0, .5, 1], P(0, base0), P(0, top));
        // The pale core is half the height and starts 2 above the base, spanning 24 to 59 in the
        // 70-high flame.
        var core = height * .5;
        var root = base0 + 2;
        var inner = new Trace().Move(x, root + core).Curve(x, root, x - half * .3, root + core * .6, x - half * .8, root)
            .Curve(x, root + core, x + half * .8, root, x + half * .3, root + core * .6).Close().Done;
        c.Fill(inner, Rgb(1, .95, .7));
    }

    private static void Reindeer(Sketch c)
    {
        Color[] coat = [Rgb(.5, .3, .15), Rgb(.66, .43, .24), Rgb(.5, .3, .15)];
        var hoof = Rgb(.32, .18, .08);
        var muzzle = Rgb(.86, .7, .48);
        // Legs at x 22 and 60 are darker, at 16 and 54 lighter; the lighter pair is drawn second,
        // so where they overlap it covers the darker pair.
        foreach (var (post, near) in new[] { (22.0, true), (60.0, true), (16.0, false), (54.0, false) })
        {
            c.Fill(RoundRect(post, 4, 9, 40, 4.5), near ? Rgb(.42, .24, .11) : Rgb(.56, .35, .18));
            c.Fill(RoundRect(post - .5, 2, 10, 7, 3), hoof);
        }
        // Tail, body, neck forward-left, head with its ear and muzzle.
        c.Fill(Oval(4, 52, Pad, 10), Cream);
        // The body oval spans y 32 to 68, shaded dark, light, dark upward, with a pale oval over
        // its middle.
        c.Across(Oval(8, 32, 66, 36), coat, null, P(0, 32), P(0, 68));
        c.Fill(Oval(22, 34, 38, 14), Rgb(.86, .72, .55));
        // A polygon rising from the body toward the head, then two red rounded bars across it.
        c.Fill(new Trace().Lines([(56, 58), (72, 84), (84, 78), (72, 46)]).Close().Done, Rgb(.6, .38, .2));
        c.Fill(RoundRect(54, 52, 26, 9, 4.5), Red);
        c.Fill(RoundRect(60, 38, 7, 18, 3.5), Red);
        foreach (var side in new double[] { -1, 1 })
        {
            // Antler roots sit at x 70 and 78, y 88; each antler is a main curve plus two tines
            // started with Move, and the left one takes a different tint from the right.
            var root = P(74 + side * 4, 88);
            var antler = new Trace().Move(root.X, root.Y).Curve(root.X - 10 + side * 6, 114, root.X - 2, 98, root.X - Pad + side * 6, 104)
                .Move(root.X - 3, 99).Line(root.X + 6 + side * 2, 108).Move(root.X - 7 + side * 4, 106).Line(root.X - 16 + side * 4, 112);
            c.Stroke(antler.Done, side < 0 ? Rgb(.74, .58, .38) : muzzle, 4);
        }
        // A small oval drawn before the head, so the head covers its edge.
        c.Fill(Oval(66, 84, 10, 7), Rgb(.5, .3, .15));
        c.Across(Oval(68, 68, 30, 22), coat, null, P(0, 68), P(0, 90));
        // The head oval spans 68 to 98 by 68 to 90, with a paler oval at 84 to 100 by 68 to 81
        // under the nose part's point (97, 74).
        c.Fill(Oval(84, 68, 16, 13), Rgb(.72, .5, .3));
        c.Dot(82, 82, 2.6, Rgb(.1, .06, .04));
        c.Dot(83, 83, .9, Cream); // the glint
        c.Fill(Oval(75, 73, 7, 4), Rgb(.95, .5, .5, .5));
    }

    private static void Penguin(Sketch c)
    {
        Color[] suit = [Rgb(.08, .09, .14), Rgb(.22, .24, .32), Rgb(.08, .09, .14)];
        var beak = Rgb(1, .6, .12);
        // Feet and wings behind the body, the scarf and hat in front.
        foreach (var lap in new[] { 22.0, 42 })
            c.Fill(Oval(lap, 1, 16, 8), beak);
        // The wings, each in its own frame 25 either side of x 38 and tilted ±0.35 rad, come
        // before the body so it covers their roots.
        foreach (var side in new double[] { -1, 1 })
            c.At(38 + side * 25, 34, () => c.Fill(Oval(-5, -18, 10, 30), Rgb(.12, .13, .2)), angle: side * .35);
        c.Across(Oval(Pad, 4, 52, 62), suit, null, P(Pad, 0), P(64, 0));
        c.Round(Oval(20, 6, 36, 50), [Cream, Rgb(.86, .88, .94)], null, P(34, 36), P(38, 30), 28);
        // The head oval, 16 to 60 by 44 to 84, then its pale face patch.
        c.Across(Oval(16, 44, 44, 40), suit, null, P(16, 0), P(60, 0));
        c.Fill(Oval(22, 48, 32, 26), Cream);
        foreach (var eye in new[] { 31.0, 45 })
        {
            c.Dot(eye, 64, 3, Rgb(.08, .08, .12));
            c.Dot(eye + 1, 65, 1, Cream);
        }
        c.Fill(Oval(28, 58, 4, 3), Rgb(1, .5, .55, .6));
        c.Fill(Oval(44, 58, 4, 3), Rgb(1, .5, .55, .6));
        c.Fill(new Trace().Lines([(33, 60), (43, 60), (38, 53)]).Close().Done, beak);
        // A red band at 43 to 52 and a hanging end at x 44 with three cream stripes.
        c.Fill(RoundRect(16, 43, 44, 9, 4.5), Red);
        c.Fill(RoundRect(44, 26, 9, 21, 4), Red);
        foreach (var line in new double[] { 30, 36, 40 }) c.Fill(Rect(44, line, 9, 2), Cream);
        // The hat: a red cloth shape from 76 up to 98, a cream brim over its base, and a pom at
        // (38, 93).
        var tail = new Trace().Move(18, 76).Curve(58, 76, 20, 98, 56, 98).Close().Done;
        c.Across(tail, RedCloth, ClothStops, P(18, 0), P(58, 0));
        c.Fill(RoundRect(16, 72, 44, 9, 4.5), Cream);
        c.Dot(38, 93, 5.5, Cream);
    }

    private static void Gift(Sketch c, bool green = false)
    {
        // The box spans x 12 to 68 and y 4 to 46 under a lid from 44 to 58; green swaps the paper
        // to greens, the ribbon to red cloth and the bow to red.
        var box = Rect(Pad, 4, 56, 42);
        Color[] paper = green ? [Rgb(.05, .36, .18), Rgb(.14, .58, .3)] : [Rgb(.62, .06, .12), Rgb(.86, .16, .22)];
        Color[] ribbon = green ? RedCloth : GoldMetal;
        c.Across(box, paper, null, P(0, 4), P(0, 46));
        // Polka dots over the paper, every other row staggered.
        c.Inside(box, () =>
        {
            // Five rows of seven dots 8 apart; odd rows shift 4 along x, so rows 0, 2 and 4 start
            // at 16 and rows 1 and 3 at 20.
            for (var lap = 0; lap < 5; lap++)
                for (var spot = 0; spot < 7; spot++)
                    c.Dot(16 + spot * 8 + lap % 2 * 4, 9 + lap * 8, 1.6, Rgb(1, 1, 1, .35));
        });
        c.Across(Rect(35, 4, 10, 42), ribbon, null, P(35, 0), P(45, 0));
        c.Fill(Rect(Pad, 42, 56, 4), green ? Rgb(0, .15, .05, .3) : Rgb(.3, 0, .05, .3)); // shadow under the lid
        var lid = RoundRect(8, 44, 64, 14, 2.5);
        c.Across(lid, green ? [Rgb(.08, .44, .22), Rgb(.22, .68, .38)] : [Rgb(.74, .1, .16), Rgb(.95, .28, .32)], null, P(0, 44), P(0, 58));
        c.Across(Rect(35, 44, 10, 14), ribbon, null, P(35, 0), P(45, 0));
        c.Stroke(lid, green ? DarkGreen : DarkRed); // the lid's edge
        // The bow sits at y 62, above the lid's top at 58, centred on the ribbon at x 40.
        c.At(40, 62, () =>
        {
            if (green) Bow(c, Red, DarkRed);
            else Bow(c, Gold, DarkGold);
        }, scale: .9);
    }
}
