using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using static System.Math;

namespace MeldaFen;

/// <summary>A red sleigh with Santa, pulled by three reindeer across the desktop,
/// or drawn as a still for the sheet.</summary>
internal sealed class SantaPanel : SnowballWindow
{
    private readonly SnowballStage _stage;
    private readonly SnowballLayer _team = new();
    private readonly SnowballLayer _arm = new();
    private readonly List<SnowballLayer> _deer = new();
    private readonly List<SnowballLayer> _legs = new();

    /// <summary>The team's footprint as a framed still for the sheet.</summary>
    public const double Length = 266, Tall = 86;

    public SantaPanel() : this(new SnowballStage()) { }

    private SantaPanel(SnowballStage stage) : base(stage, Length, 158)
    {
        _stage = stage;
        using (var context = _team.RenderOpen())
        {
            DrawSleigh(context);
        }

        _stage.Root.Children.Add(_team);

        using (var context = _arm.RenderOpen())
        {
            DrawArm(context);
        }

        _arm.Place(SnowballPaint.Pose(7, 0, 1, 1, 0, ShoulderX, ShoulderY));
        _team.Children.Add(_arm);

        // The leader is the last added, drawn over the others.
        foreach (var at in DeerAt)
        {
            var deer = new SnowballLayer();
            deer.Place(SnowballPaint.Pose(0, 0, 1, 1, 0, at, 2));

            for (var i = 0; i < Hips.Length; i++)
            {
                var leg = new SnowballLayer();
                using (var context = leg.RenderOpen())
                {
                    SnowballPaint.Rounded(context, 0, 0, 4.5, LegLength, 2,
                        i % 2 == 0 ? SnowballPaint.Solid(0.42, 0.27, 0.16) : SnowballPaint.Solid(0.55, 0.36, 0.21));
                    SnowballPaint.Rounded(context, 0, 0, 4.5, 4, 1.5, SnowballPaint.Solid(0.16, 0.12, 0.1));
                }
                leg.Place(SnowballPaint.Pose(2.25, LegLength, 1, 1, 0, Hips[i], 22));
                deer.Children.Add(leg);
                _legs.Add(leg);
            }

            var body = new SnowballLayer();
            using (var context = body.RenderOpen())
            {
                DrawDeer(context, at == DeerAt[^1]);
            }
            deer.Children.Add(body);

            _team.Children.Add(deer);
            _deer.Add(deer);
        }
    }

    /// <summary>Upright, standing on the screen's bottom edge.</summary>
    protected override bool OnDesk => true;

    private static ImageSource? _still;
    public static ImageSource Still => _still ??= TourArt.Picture(Length, Tall, context =>
    {
        DrawSleigh(context);
        context.PushTransform(new TranslateTransform(43, 45));
        DrawArm(context);
        context.Pop();
        foreach (var at in DeerAt)
        {
            context.PushTransform(new TranslateTransform(at, 2));
            for (var i = 0; i < Hips.Length; i++)
            {
                SnowballPaint.Rounded(context, Hips[i] - 2.25, 2, 4.5, LegLength, 2,
                    i % 2 == 0 ? SnowballPaint.Solid(0.42, 0.27, 0.16) : SnowballPaint.Solid(0.55, 0.36, 0.21));
                SnowballPaint.Rounded(context, Hips[i] - 2.25, 2, 4.5, 4, 1.5, SnowballPaint.Solid(0.16, 0.12, 0.1));
            }
            DrawDeer(context, at == DeerAt[^1]);
            context.Pop();
        }
    });

    /// <param name="center">x of the team's footprint centre in points.</param>
    /// <param name="bottom">The floor line, in points.</param>
    /// <param name="way">+1 to pull to the right, -1 to the left.</param>
    /// <param name="scale">Size relative to the natural 266 x 158.</param>
    /// <param name="clip">Where the team may appear, or null for everywhere.</param>
    /// <param name="alpha">0..1 fade, so it can drive in and out.</param>
    /// <param name="tilt">Lean in radians, for the drive in and off.</param>
    /// <param name="time">Seconds, for the run.</param>
    /// <param name="sinceDrop">Seconds since a snowball left the hand, negative when idle.</param>
    /// <param name="untilDrop">Seconds until one to put in the hand, negative when none.</param>
    public bool Show(double center, double bottom, double way, double scale, Frame? clip,
        double alpha, double tilt, double time, double sinceDrop, double untilDrop)
    {
        var width = Length * scale;
        var height = 158 * scale;
        if (!Place(new Frame(center - width / 2, bottom - Room * scale, width, height), clip)) return false;

        _stage.Root.Opacity = alpha;
        _team.Place(SnowballPaint.Pose(133, 43, way * scale, scale, tilt, width / 2, height / 2));
        for (var i = 0; i < _legs.Count; i++)
        {
            var phase = time * 13 + (i % 4) * 1.4 + i / 4 * 0.9;
            _legs[i].Place(SnowballPaint.Pose(2.25, LegLength, 1, 1, Sin(phase) * 0.6, Hips[i % 4], 22));
        }
        for (var i = 0; i < _deer.Count; i++)
        {
            var bob = Abs(Sin(time * 6.5 + i * 0.9)) * 3;
            _deer[i].Place(SnowballPaint.Pose(0, 0, 1, 1, 0, DeerAt[i], 2 + bob));
        }
        _arm.Place(SnowballPaint.Pose(7, 0, 1, 1, ArmAngle(sinceDrop, untilDrop), Shoulder(), ShoulderY));
        return true;
    }

    private static double Shoulder() => ShoulderX;

    /// <summary>The arm's angle: it swings up while a snowball loads, down through
    /// the drop, then on to where it rests.</summary>
    private static double ArmAngle(double sinceDrop, double untilDrop)
    {
        static double Ease(double from, double to, double progress)
        {
            var t = Min(Max(progress, 0), 1);
            return from + (to - from) * t * t * (3 - 2 * t);
        }

        if (sinceDrop >= 0 && sinceDrop < 0.12) return Ease(0.50, -1.10, (sinceDrop + 0.12) / 0.24);
        if (untilDrop >= 0 && untilDrop < 0.12) return Ease(0.50, -1.10, (0.12 - untilDrop) / 0.24);
        if (untilDrop >= 0 && untilDrop < 0.45) return Ease(-1.72, 0.50, (0.45 - untilDrop) / 0.33);
        return Ease(-1.10, -1.72, (sinceDrop - 0.12) / 0.5);
    }

    public static readonly SnowballVector Sack = new(-20, 30);

    /// <summary>How far the frame reaches past the floor line, in unscaled points.</summary>
    private const double Room = 36;

    /// <summary>The shoulder, where the arm pivots.</summary>
    private const double ShoulderX = 50, ShoulderY = 45;

    /// <summary>How far the leg reaches below the belly.</summary>
    internal const double LegLength = 20;

    internal static readonly double[] DeerAt = { 96, 152, 208 };
    internal static readonly double[] Hips = { 13, 19, 33, 39 };

    internal static void DrawSleigh(DrawingContext context, bool santa = true)
    {
        var suit = SnowballPaint.Solid(0.80, 0.13, 0.16);
        var hem = SnowballPaint.Solid(0.58, 0.07, 0.11);
        var trim = SnowballPaint.Solid(0.95, 0.74, 0.25);
        var fur = SnowballPaint.Solid(0.98, 0.98, 1);

        var reins = SnowballPaint.Shape(path =>
        {
            SnowballPaint.Begin(path, 80, 42, false);
            SnowballPaint.Line(path, 134, 32);
            SnowballPaint.Line(path, 190, 32);
            SnowballPaint.Line(path, 246, 32);
        });
        context.DrawGeometry(null, SnowballPaint.Stroke(SnowballPaint.Solid(0.72, 0.52, 0.2), 1.2), reins);

        // The sack, behind him.
        SnowballPaint.Oval(context, 24, 50, 15, 17, SnowballPaint.Solid(0.93, 0.95, 1));
        SnowballPaint.Oval(context, 18, 58, 6, 6, fur);
        SnowballPaint.Oval(context, 29, 60, 6.5, 6.5, fur);
        SnowballPaint.Oval(context, 24, 66, 5.5, 5.5, fur);
        SnowballPaint.Oval(context, 24, 44, 15, 8, SnowballPaint.Solid(0.8, 0.85, 0.94));

        if (santa)
        {
        SnowballPaint.Oval(context, 52, 44, 14, 15, suit);
        // The belt across his middle.
        SnowballPaint.Box(context, 39, 40, 26, 3.5, SnowballPaint.Solid(0.15, 0.12, 0.13));

        // His face.
        SnowballPaint.Oval(context, 59, 62, 7, 7, SnowballPaint.Solid(0.98, 0.8, 0.68));
        // The fur trim round his face.
        SnowballPaint.Oval(context, 60, 55, 8, 7.5, fur);
        SnowballPaint.Oval(context, 63, 60, 2, 1.6, SnowballPaint.Solid(0.93, 0.6, 0.52));
        SnowballPaint.Oval(context, 61, 64, 1, 1.1, SnowballPaint.Solid(0.13, 0.13, 0.16));

        var hood = SnowballPaint.Shape(path =>
        {
            SnowballPaint.Begin(path, 67.5, 70, true);
            SnowballPaint.Cubic(path, 53, 83, 67.5, 78, 60, 85);
            SnowballPaint.Cubic(path, 41, 73, 47, 82, 43, 79);
            SnowballPaint.Cubic(path, 50.5, 70, 45, 77, 49, 77);
        });
        context.DrawGeometry(suit, null, hood);
        SnowballPaint.Oval(context, 41, 72.5, 3.4, 3.4, fur);
        SnowballPaint.Rounded(context, 49, 67, LegLength, 5, 2.5, fur);
        }

        // The sleigh's body, curled up at both ends.
        var body = SnowballPaint.Shape(path =>
        {
            SnowballPaint.Begin(path, 8, 40, true);
            SnowballPaint.Quad(path, 16, 12, 4, 18);
            SnowballPaint.Line(path, 66, 12);
            SnowballPaint.Quad(path, 86, 40, 84, 14);
            SnowballPaint.Quad(path, 72, 34, 78, 34);
            SnowballPaint.Line(path, 20, 34);
            SnowballPaint.Quad(path, 8, 40, 12, 34);
        });
        context.DrawGeometry(suit, null, body);
        // A darker band along its bottom.
        context.PushClip(body);
        SnowballPaint.Box(context, 0, 12, 90, 6, hem);
        context.Pop();
        context.DrawGeometry(null, SnowballPaint.Stroke(trim, 1.6), body);

        var runner = SnowballPaint.Shape(path =>
        {
            SnowballPaint.Begin(path, 2, 6, false);
            SnowballPaint.Line(path, 76, 6);
            SnowballPaint.Quad(path, 94, 18, 92, 6);
            SnowballPaint.Begin(path, 22, 6, false);
            SnowballPaint.Line(path, 22, 12);
            SnowballPaint.Begin(path, 60, 6, false);
            SnowballPaint.Line(path, 60, 12);
        });
        context.DrawGeometry(null, SnowballPaint.Stroke(trim, 2.6), runner);
    }

    private static void DrawArm(DrawingContext context)
    {
        var sleeve = SnowballPaint.Shape(path =>
        {
            SnowballPaint.Begin(path, 7, 4, false);
            SnowballPaint.Line(path, 7, 21);
        });
        context.DrawGeometry(null, SnowballPaint.Stroke(SnowballPaint.Solid(0.58, 0.07, 0.11), 8), sleeve);
        context.DrawGeometry(null, SnowballPaint.Stroke(SnowballPaint.Solid(0.88, 0.17, 0.2), 6.5), sleeve);
        SnowballPaint.Rounded(context, 1.5, 20.5, 11, 4.5, 2, SnowballPaint.Solid(0.98, 0.98, 1));
        SnowballPaint.Oval(context, 7, 28.5, 5, 5, SnowballPaint.Solid(0.13, 0.52, 0.3));
    }

    internal static void DrawDeer(DrawingContext context) => DrawDeer(context, false);

    /// <summary>A reindeer, nose at the right as it pulls; bare-headed, or a tassled
    /// hat on the one at the front of the line.</summary>
    internal static void DrawDeer(DrawingContext context, bool hat)
    {
        var coat = SnowballPaint.Solid(0.55, 0.36, 0.21);
        var belly = SnowballPaint.Solid(0.82, 0.66, 0.47);
        var dark = SnowballPaint.Solid(0.30, 0.19, 0.11);
        var fur = SnowballPaint.Solid(0.86, 0.75, 0.56);

        // The body, high enough for the legs to show below it.
        SnowballPaint.Oval(context, 26, 30, 19, 10, coat);
        SnowballPaint.Oval(context, 26, 25, 13, 4, belly);
        // A pale rump.
        SnowballPaint.Oval(context, 7, 36, 3.5, 3, SnowballPaint.Solid(0.96, 0.93, 0.88));

        // A long neck reaching up toward the head.
        var neck = SnowballPaint.Shape(path =>
        {
            SnowballPaint.Begin(path, 34, 38, true);
            SnowballPaint.Line(path, 44, 50);
            SnowballPaint.Line(path, 49, 45);
            SnowballPaint.Line(path, 44, 28);
        });
        context.DrawGeometry(coat, null, neck);
        SnowballPaint.Oval(context, 47, 49, 6.5, 5.5, coat);

        // The head, with its nose to the right.
        SnowballPaint.Oval(context, 53, 47, 4, 3.2, belly);
        SnowballPaint.Oval(context, 56, 48, 1.6, 1.4, dark);
        SnowballPaint.Oval(context, 48, 51, 1.2, 1.2, SnowballPaint.Solid(0.08, 0.07, 0.08));
        var ears = SnowballPaint.Shape(path =>
        {
            SnowballPaint.Begin(path, 42, 52, true);
            SnowballPaint.Line(path, 35, 55);
            SnowballPaint.Line(path, 43, 49);
        });
        context.DrawGeometry(dark, null, ears);

        // The antlers: a trunk with points off it.
        var antler = SnowballPaint.Shape(path =>
        {
            SnowballPaint.Begin(path, 45, 54, false);
            SnowballPaint.Line(path, 41, 64);
            SnowballPaint.Begin(path, 43, 59, false);
            SnowballPaint.Line(path, 37, 62);
            SnowballPaint.Begin(path, 42, 62, false);
            SnowballPaint.Line(path, 46, 65);
            SnowballPaint.Begin(path, 49, 54, false);
            SnowballPaint.Line(path, 52, 63);
            SnowballPaint.Begin(path, 50.5, 59, false);
            SnowballPaint.Line(path, 56, 61);
        });
        context.DrawGeometry(null, SnowballPaint.Stroke(fur, 1.8), antler);

        // The harness: a red strap with a gold stud.
        var rein = SnowballPaint.Shape(path =>
        {
            SnowballPaint.Begin(path, 37, 37, false);
            SnowballPaint.Line(path, 46, 31);
        });
        context.DrawGeometry(null, SnowballPaint.Stroke(SnowballPaint.Solid(0.8, 0.13, 0.16), 3), rein);
        SnowballPaint.Oval(context, 44, 31, 2.4, 2.4, SnowballPaint.Solid(0.95, 0.74, 0.25));

        if (!hat) return;
        {
            // The leader's tassled cap: a red point with a white ball at the end
            // and a white band.
            var red = SnowballPaint.Solid(0.80, 0.13, 0.16);
            var ballFur = SnowballPaint.Solid(0.98, 0.98, 1);
            var point = SnowballPaint.Shape(path =>
            {
                SnowballPaint.Begin(path, 41, 53, true);
                SnowballPaint.Line(path, 54, 53);
                SnowballPaint.Quad(path, 41, 64, 52, 62);
            });
            context.DrawGeometry(red, null, point);
            SnowballPaint.Oval(context, 40, 64, 3, 3, ballFur);
            SnowballPaint.Rounded(context, 39.5, 51.5, 16, 4, 2, ballFur);
        }
    }
}
