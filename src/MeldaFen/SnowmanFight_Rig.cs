/*
 * Builds the pictures every snowman is put together from, and the Rig that stacks them into one
 * man who can be posed. Art draws its parts into frozen Drawings in a space where y grows upward:
 * the head ball sits above the body, and the hat and emotes sit higher still. Most parts are
 * static pictures made once, but Ball makes a new one on each call. Rig copies these pictures into
 * its own layers once, in back-to-front order. Each frame, Apply sets the root and the two arms
 * from a FighterPose, and it repaints the face or emote layer only when the picture it needs has
 * changed.
 */
using System.Windows;
using System.Windows.Media;
using static MeldaFen.SnowballPaint;

namespace MeldaFen;

/// <summary>
/// How this pair of grubby little things are drawn, and the men you make of them.
/// 
/// Everything below is made out of balls of snow - which is the whole of what a
/// snowman is - so a man can be drawn the same way in a panel, stood behind a waist-high
/// screen, or made small enough to hang about a system tray, without anything having to
/// know about the others.
/// </summary>
internal sealed partial class SnowmanFight
{
    /// <summary>
    /// Facing right, so both men look the way they walk and the panel's own mirror is what
    /// turns one of them round. Drawn once, and shared by every rig.
    /// </summary>
    private static class Art
    {
        // SnowballPaint's path steps by their simple names, which the fight's own Begin would otherwise take.
        static void Begin(StreamGeometryContext path, double x, double y, bool closed) => path.Begin(x, y, closed);
        static void Line(StreamGeometryContext path, double x, double y) => path.Line(x, y);
        static void Quad(StreamGeometryContext path, double x, double y, double controlX, double controlY) => path.Quad(x, y, controlX, controlY);
        static void Cubic(StreamGeometryContext path, double x, double y, double x1, double y1, double x2, double y2) => path.Cubic(x, y, x1, y1, x2, y2);

        /// <summary>
        /// Records the drawing into a DrawingGroup and freezes it. A frozen WPF Drawing cannot be
        /// changed, so one instance can be drawn into any number of layers, and that is how the
        /// static pictures below are shared by every Rig and panel.
        /// </summary>
        public static Drawing Picture(Action<DrawingContext> draw)
        {
            var group = new DrawingGroup();
            using (var context = group.Open()) draw(context);
            group.Freeze();
            return group;
        }

        /// <summary>
        /// Replaces whatever the layer showed with this one picture. Rig depends on this to swap a
        /// face or an emote by painting over the same layer.
        /// </summary>
        public static void Paint(SnowballLayer layer, Drawing picture)
        {
            using var context = layer.RenderOpen();
            context.DrawDrawing(picture);
        }

        /// <summary>
        /// The translate is pushed and popped around this one picture, so later drawing on the same
        /// context is not shifted.
        /// </summary>
        public static void Stamp(DrawingContext context, Drawing picture, double x, double y)
        {
            context.PushTransform(new TranslateTransform(x, y));
            context.DrawDrawing(picture);
            context.Pop();
        }

        public static readonly SolidColorBrush Blue = Solid(0.12, 0.44, 0.88), DeepBlue = Solid(0.08, 0.31, 0.68);
        public static readonly SolidColorBrush Red = Solid(0.87, 0.2, 0.25), DeepRed = Solid(0.64, 0.11, 0.17);
        public static readonly SolidColorBrush White = Solid(1, 1, 1);
        public static readonly SolidColorBrush Drop = Solid(0.55, 0.82, 1);

        /// <summary>
        /// The index is the rig number. Rig(i) paints Hats[i], so 0 is blue and 1 is red, and any
        /// other index is out of range.
        /// </summary>
        public static readonly Drawing[] Hats = [Picture(c => DrawHat(c, Blue, DeepBlue)), Picture(c => DrawHat(c, Red, DeepRed))];
        /// <summary>
        /// Enum.GetValues returns the members in value order, and these enums number from zero
        /// without gaps, so the array index matches the (int) cast Rig uses to look a face or emote
        /// up. Giving a member an explicit value out of order would break that lookup.
        /// </summary>
        public static readonly Drawing[] Faces = Enum.GetValues<Face>().Select(face => Picture(c => DrawFace(c, face))).ToArray();
        public static readonly Drawing[] Emotes = Enum.GetValues<Emote>().Select(emote => Picture(c => DrawEmote(c, emote))).ToArray();
        /// <summary>
        /// Builds a ball of radius r inside a box that is (r + 1) * 2 wide. The extra unit on each
        /// side leaves room for the outline stroke. Each call makes a new picture.
        /// </summary>
        public static Drawing Ball(double r, bool buttons) => Picture(context =>
        {
            var centre = new Point(r + 1, r + 1);
            // The gradient goes from white at the origin to pale blue at the rim. The origin is
            // moved left and toward +y, so the bright side is at the top left once drawn upright.
            var brush = new RadialGradientBrush(Stops((Rgb(1, 1, 1), 0), (Rgb(0.97, 0.98, 1), 0.55), (Rgb(0.8, 0.87, 0.97), 1)))
            {
                MappingMode = BrushMappingMode.Absolute,
                GradientOrigin = new(centre.X - r * 0.3, centre.Y + r * 0.4),
                Center = centre,
                RadiusX = r * 1.25,
                RadiusY = r * 1.25
            };
            context.DrawEllipse(brush, null, centre, r, r);
            context.DrawEllipse(null, Stroke(Solid(0.68, 0.77, 0.9), 0.6, round: false), centre, r, r);
            // Only the middle ball of a man asks for buttons. The two dots sit a little right of
            // centre, on the side he faces.
            if (!buttons) return;
            Oval(context, centre.X + 2.5, centre.Y + 2, 1.05, 1.05, Solid(0.16, 0.17, 0.22));
            Oval(context, centre.X + 3, centre.Y - 2.5, 1.05, 1.05, Solid(0.16, 0.17, 0.22));
        });
        public static readonly Drawing SmallBall = Ball(4, false);
        public static readonly Drawing Flag = Picture(DrawFlag);
        public static readonly Drawing Peace = Picture(DrawPeace);
        public static readonly Drawing Wall = Picture(DrawWall);
        public static readonly Drawing Mound = Picture(DrawMound);
        /// <summary>
        /// The arm is a short twig from (5, 1) to (5, 16) with a mitten ball at its far end. Rig
        /// rotates it about (5, 1), so that end is the shoulder and the pose angle swings the
        /// mitten.
        /// </summary>
        public static void DrawArm(DrawingContext context, Brush mitten)
        {
            var twig = Shape(path =>
            {
                Begin(path, 5, 1, false);
                Line(path, 5, 16);
            });
            context.DrawGeometry(null, Stroke(Solid(0.42, 0.28, 0.18), 1.7, round: true), twig);
            Oval(context, 5, 18, 3.3, 3.3, mitten);
        }

        private static void DrawHat(DrawingContext context, Brush main, Brush deep)
        {
            var shape = Shape(path =>
            {
                Begin(path, 3.5, 3, true);
                Cubic(path, 20.5, 3, 4, 15, 20, 15);
            });
            context.DrawGeometry(main, null, shape);
            // The brim band is drawn after the crown, so it covers the crown's bottom edge.
            Rounded(context, 2, 0.5, 20, 4.5, 2.2, deep);

            // The pompom.
            Oval(context, 12, 12.6, 3, 3, White);
        }

        public static void DrawScarf(DrawingContext context, Brush main, Brush deep)
        {
            // The hanging end first, then the wrap over it.
            Rounded(context, 5, 0.5, 5, 9, 2, deep);
            Rounded(context, 2.5, 6, 19, 5.2, 2.6, main);
        }

        /// <summary>
        /// Every face is drawn on the same layout: cheeks first, then the eyes and mouth for the
        /// case, then the carrot last, so the nose covers anything underneath it. Eye x positions
        /// 14 and 19.5 are shared, and a few cases move them slightly.
        /// </summary>
        private static void DrawFace(DrawingContext context, Face face)
        {
            var coal = Solid(0.12, 0.13, 0.18);
            var edge = Stroke(coal, 0.9, round: true);
            var eyes = new[] { 14.0, 19.5 };
            Oval(context, 12.5, 10.5, 1.6, 1.1, Solid(1, 0.55, 0.62, 0.55));
            Oval(context, 20.2, 10.5, 1.6, 1.1, Solid(1, 0.55, 0.62, 0.55));
            // In this space a mouth curve lies below the eyes (y near 7 to 8, the eyes near 15). A
            // quad whose control point is lower than its ends bends downward in y-up terms, and
            // that bend is what tells Normal from Angry or Sad.
            switch (face)
            {
                case Face.Normal:
                    foreach (var eye in eyes) Oval(context, eye, 15, 1.35, 1.6, coal);
                    context.DrawGeometry(null, edge, Shape(path =>
                    {
                        Begin(path, 14.5, 8, false);
                        Quad(path, 18.5, 8, 16.5, 6.4);
                    }));
                    break;
                case Face.Blink:
                    context.DrawGeometry(null, edge, Shape(path =>
                    {
                        foreach (var eye in eyes)
                        {
                            Begin(path, eye - 1.5, 15, false);
                            Line(path, eye + 1.5, 15);
                        }
                        Begin(path, 14.5, 8, false);
                        Quad(path, 18.5, 8, 16.5, 6.4);
                    }));
                    break;
                case Face.Happy:
                    context.DrawGeometry(null, edge, Shape(path =>
                    {
                        foreach (var eye in eyes)
                        {
                            Begin(path, eye - 1.7, 14.3, false);
                            Quad(path, eye + 1.7, 14.3, eye, 17.6);
                        }
                    }));
                    Oval(context, 16.5, 7.4, 2, 1.5, Solid(0.72, 0.2, 0.26));
                    break;
                case Face.Shock:
                    foreach (var eye in new[] { 13.8, 19.8 })
                    {
                        Oval(context, eye, 15.2, 2.1, 2.5, White);
                        Oval(context, eye, 15.2, 1.2, 1.5, coal);
                    }
                    Oval(context, 16.5, 7, 1.5, 1.9, coal);
                    break;
                case Face.Dizzy:
                    context.DrawGeometry(null, edge, Shape(path =>
                    {
                        foreach (var eye in eyes)
                        {
                            Begin(path, eye - 1.5, 13.5, false);
                            Line(path, eye + 1.5, 16.5);
                            Begin(path, eye - 1.5, 16.5, false);
                            Line(path, eye + 1.5, 13.5);
                        }
                        Begin(path, 14, 7.5, false);
                        Quad(path, 16.5, 7.5, 15.2, 9);
                        Quad(path, 19, 7.5, 17.7, 6);
                    }));
                    break;
                case Face.Angry:
                    foreach (var eye in eyes) Oval(context, eye, 14.6, 1.3, 1.4, coal);
                    context.DrawGeometry(null, Stroke(coal, 1.1, round: true), Shape(path =>
                    {
                        Begin(path, 11.8, 18, false);
                        Line(path, 15.6, 16.6);
                        Begin(path, 21.7, 18, false);
                        Line(path, 17.9, 16.6);
                    }));
                    context.DrawGeometry(null, edge, Shape(path =>
                    {
                        Begin(path, 14.5, 6.6, false);
                        Quad(path, 18.5, 6.6, 16.5, 8.4);
                    }));
                    break;
                case Face.Sly:
                    foreach (var eye in eyes) Oval(context, eye, 14.5, 1.3, 1.1, coal);
                    context.DrawGeometry(null, edge, Shape(path =>
                    {
                        Begin(path, 17.7, 16.1, false);
                        Line(path, 21.3, 16.1);
                        Begin(path, 13.8, 8, false);
                        Quad(path, 19.8, 7.6, 17, 5.4);
                    }));
                    break;
                case Face.Sad:
                    foreach (var eye in eyes)
                    {
                        Oval(context, eye, 14.8, 1.5, 1.8, coal);
                        Oval(context, eye - 0.4, 15.5, 0.5, 0.55, White);
                    }
                    context.DrawGeometry(null, edge, Shape(path =>
                    {
                        Begin(path, 11.8, 17.4, false);
                        Line(path, 15.2, 18.6);
                        Begin(path, 21.7, 17.4, false);
                        Line(path, 18.3, 18.6);
                        Begin(path, 14.8, 6.6, false);
                        Quad(path, 18.2, 6.6, 16.5, 8.2);
                    }));
                    break;
            }

            // The carrot - it can reach past the cheek without leaving the ball.
            var snout = Shape(path =>
            {
                Begin(path, 18, 13.2, true);
                Line(path, 28, 11);
                Line(path, 18, 9.8);
            });
            context.DrawGeometry(Solid(1, 0.55, 0.15), null, snout);
        }

        /// <summary>
        /// The text is black only because BuildGeometry needs a FormattedText; callers fill the
        /// glyph outline with their own brush. A pixels-per-dip of 1 keeps its size in the same
        /// units as the other drawings.
        /// </summary>
        private static FormattedText Words(string text, double size) => new(text, System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
            new(new FontFamily("Segoe UI"), FontStyles.Normal, FontWeights.Black, FontStretches.Normal), size, Brushes.Black, 1);

        private static void DrawEmote(DrawingContext context, Emote emote)
        {
            switch (emote)
            {
                case Emote.Alert:
                    // The same stroke is drawn twice: first wide in white, then narrower in red on
                    // top, so a white rim is left around the mark. The dot below it is done the
                    // same way.
                    var mark = Shape(path =>
                    {
                        Begin(path, 7, 8.5, false);
                        Line(path, 7, 14.5);
                    });
                    context.DrawGeometry(null, Stroke(White, 6, round: true), mark);
                    Oval(context, 7, 3.5, 3.3, 3.3, White);
                    var red = Solid(0.95, 0.27, 0.27);
                    context.DrawGeometry(null, Stroke(red, 3.4, round: true), mark);
                    Oval(context, 7, 3.5, 1.9, 1.9, red);
                    return;
                case Emote.Question:
                    // Glyph geometry is built with y growing downward from the top of the line,
                    // the opposite of this space.
                    var words = Words("?", 15);
                    var glyph = words.BuildGeometry(new(0, 0));
                    void Mark(Brush brush, double x, double y)
                    {
                        // Mirrors y and moves the baseline to y, so the glyph stands the same way
                        // up as the other shapes.
                        context.PushTransform(new MatrixTransform(1, 0, 0, -1, x, y + words.Baseline));
                        context.DrawGeometry(brush, null, glyph);
                        context.Pop();
                    }
                    // Eight white copies shifted by about 1.2 in every direction make a halo. The
                    // blue one drawn last on top reads clearly against any background.
                    foreach (var (dx, dy) in new[] { (-1.2, 0.0), (1.2, 0.0), (0, -1.2), (0, 1.2), (-0.9, -0.9), (0.9, 0.9), (-0.9, 0.9), (0.9, -0.9) })
                        Mark(White, 2.8 + dx, 3 + dy);
                    Mark(Solid(0.2, 0.5, 0.95), 2.8, 3);
                    return;
                case Emote.Heart:
                    var heart = Shape(path =>
                    {
                        Begin(path, 7, 2.5, false);
                        Cubic(path, 7, 12, -3, 9, 3.5, 16);
                        Cubic(path, 7, 2.5, 10.5, 16, 17, 9);
                    });
                    // The white stroke goes down before the fill, so the fill covers its inner
                    // half and only a thin white outline is left outside the heart.
                    context.DrawGeometry(null, Stroke(White, 2, round: false), heart);
                    context.DrawGeometry(Solid(0.96, 0.3, 0.46), null, heart);
                    return;
            }
        }

        /// <summary>
        /// A jagged speech burst around the word. The centre is (Tallest, 29), and Tallest is used
        /// here as an x coordinate. Rig.Apply passes the same Tallest as the bubble's anchor x, so
        /// the picture scales about that column.
        /// </summary>
        private static void DrawPeace(DrawingContext context)
        {
            const int Teeth = 30;
            var burst = Shape(path =>
            {
                for (var tooth = 0; tooth < Teeth; tooth++)
                {
                    // Starts at -π/2, the bottom of the burst. Even teeth reach out and odd teeth
                    // fall back, which makes the zigzag.
                    var angle = tooth / (double)Teeth * Math.PI * 2 - Math.PI / 2;
                    var outer = tooth % 2 == 0;
                    var peak = tooth == 0;
                    var px = Tallest + Math.Cos(angle) * (outer ? 43 : 36);
                    // Tooth 0 is the longest spike and points straight down: sin(-π/2) = -1 gives
                    // y = 29 - 28 = 1. Other outer teeth reach 20 up or down and inner teeth 15,
                    // so the burst is wider than it is tall.
                    var py = 29 + Math.Sin(angle) * (peak ? 28 : outer ? 20 : 15);
                    if (tooth == 0) Begin(path,
                        px, py, true);
                    else Line(path,
                        px, py);
                }
            });
            context.DrawGeometry(White, null, burst);
            context.DrawGeometry(null, Stroke(Solid(0.08, 0.08, 0.1), 1.5, round: true), burst);

            var words = Words("PEACE!", 15.5);
            var glyph = words.BuildGeometry(new(0, 0));
            var bounds = glyph.Bounds;
            // Moves the glyph's bounding-box centre onto the burst's centre column, less one unit.
            var x = Tallest - (bounds.X + bounds.Width / 2) - 1;
            // Works out an offset so that, after the flip below, the glyph's box centre lands at y
            // = 29. Flipping about the baseline sends a glyph y of g to B - g + y, and the box
            // centre then comes out at exactly 29.
            var y = 29 - (words.Baseline - (bounds.Y + bounds.Height / 2));

            // Flipped upright and slanted forward.
            context.PushTransform(new MatrixTransform(1, 0, -0.2, -1, 0.2 * words.Baseline + x, words.Baseline + y));
            context.DrawGeometry(Solid(0.88, 0.1, 0.14), null, glyph);
            context.Pop();
        }

        /// <summary>
        /// The pole runs from y 0.5 up to 23, and the cloth hangs off its top half. The pole's foot
        /// is near the origin, where Rig hangs the flag from the mitten.
        /// </summary>
        private static void DrawFlag(DrawingContext context)
        {
            var pole = Shape(path =>
            {
                Begin(path, 2, 0.5, false);
                Line(path, 2, 23);
            });
            context.DrawGeometry(null, Stroke(Solid(0.55, 0.39, 0.24), 1.4, round: true), pole);

            // The white cloth.
            var cloth = Shape(path =>
            {
                Begin(path, 2.5, 22.5, true);
                Quad(path, 18.5, 21.5, 10, 25);
                Line(path, 18.5, 12.5);
                Quad(path, 2.5, 13, 10, 10);
            });
            // Filled before it is outlined, so the thin blue-grey edge stays visible on a white
            // background.
            context.DrawGeometry(White, null, cloth);
            context.DrawGeometry(null, Stroke(Solid(0.68, 0.77, 0.9), 0.6, round: true), cloth);
        }

        /// <summary>
        /// Each row is (y of the row, bricks), and each brick pair is used as the x and then the
        /// width of the rectangle, though it is named Y. Rows step by 9.6 with bricks 9.2 high,
        /// which leaves a thin gap between courses. The middle row's brick edges fall between those
        /// of the rows around it.
        /// </summary>
        private static void DrawWall(DrawingContext context)
        {
            // A wall, not a fortress - three rows of snow bricks is all it is ever built to.
            foreach (var (row, bricks) in new[]
            {
                (0.5, new (double X, double Y)[] { (1, 12.5), (14.5, 12.5) }),
                (10.1, new (double X, double Y)[] { (0, 7), (7.5, 13), (21, 7) }),
                (19.7, new (double X, double Y)[] { (2, 11.5), (14.5, 11.5) })
            })
            {
                foreach (var (x, y) in bricks)
                    context.DrawRoundedRectangle(Solid(0.95, 0.97, 1), Stroke(Solid(0.68, 0.77, 0.9), 0.6, round: false), new(x, row, y, 9.2), 2.8, 2.8);
            }
        }

        private static void DrawMound(DrawingContext context)
        {
            // A lump in the snow - where there was a man, and a snowball of one.
            var lump = Shape(path =>
            {
                Begin(path, 1, 0.5, true);
                Cubic(path, 20, 13, 5, 8, 12, 13);
                Cubic(path, 34, 18, 25, 17, 30, 19);
                Cubic(path, 61, 0.5, 46, 16, 55, 9);
            });
            // The gradient runs from white at y 18 down to pale blue at y 0, so the mound is
            // shaded toward the ground. The path closes straight back along y 0.5, which gives the
            // mound its flat base.
            context.DrawGeometry(new LinearGradientBrush(Stops((Rgb(1, 1, 1), 0), (Rgb(0.8, 0.87, 0.97), 1)))
            {
                MappingMode = BrushMappingMode.Absolute,
                StartPoint = new(0, 18),
                EndPoint = new(0, 0)
            }, Stroke(Solid(0.68, 0.77, 0.9), 0.6, round: false), lump);
            Oval(context, 22, 7, 1.5, 1.5, Solid(0.16, 0.17, 0.22));
            Oval(context, 29, 9, 1.5, 1.5, Solid(0.16, 0.17, 0.22));

            // ...and his carrot.
            var rock = Shape(path =>
            {
                Begin(path, 35, 10.5, true);
                Line(path, 47, 5);
                Line(path, 37, 6.5);
            });
            context.DrawGeometry(Solid(1, 0.55, 0.15), null, rock);
        }
    }

    /// <summary>One man, drawn to his own size, high or low where there is room.</summary>
    private sealed partial class Rig
    {
        /// <summary>
        /// The full height of a man, hat included: the top ball ends near 47 and the hat sits above
        /// it. Callers divide a wanted height by this to get a scale.
        /// </summary>
        public const double Tall = 58;
        private const double Middle = 35;
        private const double ShoulderY = 28;

        /// <remarks>Faces and emotes are pictures, and there are a fixed eight and three of them - swapping which one is waiting costs a brush, not a redraw.</remarks>
        private Face? _shownFace;

        /// <summary>
        /// Faces and emotes are tracked separately. Apply repaints a layer only when what it shows
        /// differs from these; while no sign is wanted, _shownEmote keeps its last value and the
        /// layer is just hidden.
        /// </summary>
        private Emote? _shownEmote;

        /// <summary>
        /// Root holds all the other layers except _held and _flag, which belong to _front. Apply
        /// moves and scales Root as a whole.
        /// </summary>
        public readonly SnowballLayer Root = new();
        private readonly SnowballLayer _front = new();
        private readonly SnowballLayer _back = new();
        private readonly SnowballLayer _face = new();
        private readonly SnowballLayer _hat = new();
        private readonly SnowballLayer _held = new();
        private readonly SnowballLayer _flag = new();
        private readonly SnowballLayer _emote = new();
        private readonly SnowballLayer _bubble = new();

        /// <summary>
        /// i picks the colours and the hat: 0 is blue, and anything else is red.
        /// </summary>
        public Rig(int i)
        {
            var blue = i == 0;
            var mitten = blue ? Art.Blue : Art.Red;
            var deep = blue ? Art.DeepBlue : Art.DeepRed;

            // The back arm goes in first, to stand behind the ball - the face and scarf after.
            using (var context = _back.RenderOpen()) Art.DrawArm(context, mitten);
            Root.Children.Add(_back);
            // The three balls and the scarf are fixed relative to one another, so they are drawn
            // once into a single layer that never changes. Only the arms, face, hat and signs are
            // separate layers.
            var body = new SnowballLayer();
            using (var context = body.RenderOpen())
            {
                // Bottom, middle and head balls are all centred on the x column Middle. The bottom
                // ball's radius equals its y, so it rests on y 0. Only the middle ball has
                // buttons.
                StampBall(context, 11.5, 11.5, false);
                StampBall(context, 8.5, 26, true);
                StampBall(context, 9, 38, false);
                context.PushTransform(new TranslateTransform(23, 22.5));
                Art.DrawScarf(context, mitten, deep);
                context.Pop();
            }
            Root.Children.Add(body);
            _face.Place(Pose(0, 0, 1, 1, 0, 23, 25));
            Root.Children.Add(_face);
            Art.Paint(_hat, Art.Hats[i]);
            // The hat's rest position, tipped slightly, on top of the head ball. The panel draws a
            // knocked-off hat on its own layer, so this one only needs to be shown or hidden.
            _hat.Place(Pose(12, 8, 1, 1, -0.1, Middle, 50.5));
            Root.Children.Add(_hat);
            using (var context = _front.RenderOpen()) Art.DrawArm(context, mitten);
            // The held snowball and the flag are children of the front arm, so they swing with it
            // and need no placing of their own each frame.
            Art.Paint(_held, Art.SmallBall);
            _held.Place(Pose(0, 0, 1, 1, 0, 0, 19));
            _held.Opacity = 0;
            _front.Children.Add(_held);
            Art.Paint(_flag, Art.Flag);
            _flag.Place(Pose(0, 0, 1, 1, 0, 3, 12));
            _flag.Opacity = 0;
            _front.Children.Add(_flag);
            Root.Children.Add(_front);
            // These layers start hidden. Nothing appears until a pose asks for it.
            _emote.Opacity = 0;
            Root.Children.Add(_emote);
            Art.Paint(_bubble, Art.Peace);
            _bubble.Opacity = 0;
            Root.Children.Add(_bubble);
        }

        /// <summary>Stand the man as the pose says - where, which way, how bent, and what is in his hands and on his face.</summary>
        public void Apply(FighterPose pose, double size, double left)
        {
            // A hidden man returns before any transform is worked out, so his layers keep their
            // last placement.
            Root.Opacity = pose.Visible ? 1 : 0;
            if (!pose.Visible) return;
            // With no explicit Wide, a squash widens him by half of what it takes off his height.
            // For example, Squash 0.8 gives a width of 1.1.
            var wide = pose.Wide ?? 1 + (1 - pose.Squash) / 2;
            // Way is ±1, so a man facing left is the whole figure mirrored through a negative x
            // scale. The lean is multiplied by Way too, so a positive Lean tips him the same way
            // relative to where he faces.
            Root.Place(Pose(Middle, 0, pose.Way * size * wide, size * pose.Squash, -pose.Lean * pose.Way, pose.X - left, pose.Lift));
            // The arms hang 6 either side of the centre column at shoulder height. Front and Back
            // are the rotations about each twig's top end.
            _front.Place(Pose(5, 1, 1, 1, pose.Front, Middle + 6, ShoulderY));
            _back.Place(Pose(5, 1, 1, 1, pose.Back, Middle - 6, ShoulderY));
            if (_shownFace != pose.Look)
            {
                _shownFace = pose.Look;
                Art.Paint(_face, Art.Faces[(int)pose.Look]);
            }
            _hat.Opacity = pose.Hat ? 1 : 0;
            _held.Opacity = pose.Holding ? 1 : 0;
            _flag.Opacity = pose.Flag ? 1 : 0;

            // Signs and the bubble are turned back round, so they read the right way either way he faces.
            if (pose.Sign is { } sign && sign != _shownEmote)
            {
                _shownEmote = sign;
                Art.Paint(_emote, Art.Emotes[(int)sign]);
            }
            // Set every frame whether or not the picture changed, so a pose with no Sign hides the
            // old emote without repainting.
            _emote.Opacity = pose.Sign is null ? 0 : 1;
            // Way is applied here inside the already mirrored root, so it cancels the mirror and
            // the sign reads left to right either way he faces.
            _emote.Place(Pose(7, 0, pose.Way, 1, 0, Middle + 8, Tall + 2));
            // The bubble's scale is kept at 0.01 or more, so the transform never collapses to
            // zero; its opacity does the hiding.
            var bubble = Math.Max(pose.Bubble, 0.01);
            _bubble.Opacity = pose.Bubble > 0 ? 1 : 0;
            _bubble.Place(Pose(Tallest, 0, pose.Way * bubble, bubble, 0, Middle, Tall + 4));
        }

        /// <summary>
        /// Art.Ball puts its centre at (r + 1, r + 1), and this offset cancels that. For example,
        /// radius 11.5 at y 11.5 is stamped at (22.5, -1), which puts the centre exactly at
        /// (Middle, 11.5).
        /// </summary>
        private static void StampBall(DrawingContext context, double radius, double y, bool buttons) => Art.Stamp(context, Art.Ball(radius, buttons), Middle - radius - 1, y - radius - 1);
    }
}
