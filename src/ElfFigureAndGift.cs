/*
 * Draws and drives two desk-level windows: a walking elf that can show an alarm or anger mark, and
 * a gift that falls, bounces, can be dragged, and opens on a plain click. The elf's owner calls
 * Show each frame with the feet point, pose flags and an opacity, and the window moves only when
 * its frame changes. A Gift owns a GiftPanel, which turns mouse buttons into Press, Drag, Lift and
 * Cancel on its GiftView. The view tells a click from a drag and calls back into Gift, which
 * updates its position. Gift.Step runs gravity, the periodic wobble and the halo pulse each frame,
 * and Due with NoteLeft let callers limit gifts to one per local date.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using static MeldaFen.Snowplough;

namespace MeldaFen;

// --- elf figure ------------------------------------------------------------

/// <summary>The elf in its own window; feet at the window bottom.</summary>
internal sealed class ElfFigure : SnowballWindow
{
    /// <summary>
    /// Window size in stage units. Foot is the gap from the window bottom to the elf's feet, and
    /// Scale shrinks the rig on top of the caller's grow factor.
    /// </summary>
    private const double Wide = 72;
    private const double Tall = 100;
    private const double Foot = 8;
    private const double Scale = 0.8;
    /// <summary>
    /// Divides the stride phase into the run-cycle angle that feeds the bounce sine and the rig.
    /// </summary>
    private const double RunStep = 6.5;
    private static readonly SolidColorBrush Red = SnowballPaint.Solid(0.96, 0.27, 0.22, 1);
    private static readonly SolidColorBrush White = SnowballPaint.Solid(1, 1, 1, 1);
    private readonly SnowballStage _stage;
    private readonly ElfRig _rig = new();
    /// <summary>
    /// Both marks are drawn once in the constructor and are then only moved and faded.
    /// </summary>
    private readonly SnowballLayer _bang = new();
    private readonly SnowballLayer _anger = new();

    public enum Mark
    {
        Alarm,
        Angry,
    }

    public ElfFigure()
        : this(new SnowballStage()) { }

    private ElfFigure(SnowballStage stage)
        : base(stage, Wide, Tall)
    {
        _stage = stage;
        stage.Root.Children.Add(_rig.Layer);
        using (DrawingContext context = _bang.RenderOpen())
        {
            DrawBang(context);
        }

        using (DrawingContext context = _anger.RenderOpen())
        {
            DrawAnger(context);
        }

        stage.Root.Children.Add(_bang);
        stage.Root.Children.Add(_anger);
        // The root starts fully transparent until a Show call with shown set.
        Clear();
    }

    protected override bool OnDesk => true;

    /// <summary>Hide the rig.</summary>
    public void Clear() => _stage.Root.Opacity = 0;

    /// <summary>Place the rig, feet at (<paramref name="x"/>, <paramref name="y"/>); <paramref name="stride"/> is the phase.</summary>
    public void Show(
        double x,
        double y,
        double way,
        double grow,
        bool shown,
        bool walking,
        bool fast,
        bool pushing,
        bool carrying,
        bool waving,
        bool hopping,
        double? reach,
        Mark? mark,
        double stride,
        double time,
        double alpha
    )
    {
        // A grow at or below 0.01 counts as invisible, so a shrinking elf vanishes instead of
        // being drawn at a near-zero size.
        if (!shown || grow <= 0.01)
        {
            Clear();
            return;
        }

        double grew = Scale * grow;
        // Only a fast walk runs. A stride of 13 gives a run angle of 2, so at grow 1 the bounce is
        // |sin 2| × 3 × 0.8, about 2.2 units.
        double? run = fast && walking ? stride / RunStep : null;
        double bounce = run is double step ? Math.Abs(Math.Sin(step)) * 3 * grew : 0;
        // The window is centred on x and its bottom sits Foot below y, so a rig placed Foot up
        // puts its feet on (x, y).
        Frame frame = new(x - Wide / 2, y - Foot, Wide, Tall);
        // Placing only on change keeps a standing elf from moving its window every frame.
        if (Placed != frame)
        {
            Place(frame);
        }

        // The last argument leans the rig: most when pushing, slightly when running, upright
        // otherwise. The bounce lifts the rig inside the fixed window.
        _rig.Place(Wide / 2, Foot + bounce, way, grew, pushing ? -0.14 : run is null ? 0 : -0.12);
        _rig.Show(time, walking, carrying, waving, false, hopping, reach, run);
        // Both opacities are set on every call, so switching or clearing the mark also hides the
        // other one.
        _bang.Opacity = mark == Mark.Alarm ? 1 : 0;
        _anger.Opacity = mark == Mark.Angry ? 1 : 0;
        if (mark is Mark kind)
        {
            // The anger mark pulses between 0.88 and 1.12 of its size, while the alarm mark stays
            // at 1. The pose pivots on each mark's own middle (7 for the bang, 9 for the anger
            // sign). It places the mark 6 × way units toward the facing side and 46 × grew above
            // the foot line.
            double growth = kind == Mark.Angry ? 1 + Math.Sin(time * 14) * 0.12 : 1;
            (kind == Mark.Alarm ? _bang : _anger).Place(
                SnowballPaint.Pose(
                    kind == Mark.Alarm ? 7 : 9,
                    0,
                    growth,
                    growth,
                    0,
                    Wide / 2 + way * 6,
                    Foot + 46 * grew
                )
            );
        }

        // Opacity is applied last to the whole root, so the rig and the mark fade together.
        _stage.Root.Opacity = alpha;
    }

    /// <summary>
    /// An exclamation mark. The white stroke and a larger white dot go first, then the red bar and
    /// dot over them, which leaves a 1.5 white rim around the dot.
    /// </summary>
    private static void DrawBang(DrawingContext context)
    {
        context.DrawRoundedRectangle(
            null,
            SnowballPaint.Stroke(White, 3, true),
            new Rect(4, 9.5, 6, 15),
            3,
            3
        );
        SnowballPaint.Oval(context, 7, 4.5, 4.5, 4.5, White);
        SnowballPaint.Rounded(context, 4, 9.5, 6, 15, 3, Red);
        SnowballPaint.Oval(context, 7, 4.5, 3, 3, Red);
    }

    private static void DrawAnger(DrawingContext context)
    {
        // Four short curves, one per quadrant around (9, 9), each bending from near one axis to
        // near the other. The signs s and v pick the quadrant.
        StreamGeometry stroke = SnowballPaint.Shape(path =>
        {
            foreach ((double s, double v) in new[]
            {
                (-1.0, 1.0),
                (1.0, 1.0),
                (-1.0, -1.0),
                (1.0, -1.0),
            })
            {
                SnowballPaint.Begin(path, 9 + s * 2, 9 + v * 7, false);
                SnowballPaint.Quad(path, 9 + s * 7, 9 + v * 2, 9 + s * 2.5, 9 + v * 2.5);
            }
        });
        // The wide white stroke goes first, so the narrower red one over it shows a white edge of
        // 1.1 on each side.
        context.DrawGeometry(null, SnowballPaint.Stroke(White, 4.6, true), stroke);
        context.DrawGeometry(null, SnowballPaint.Stroke(Red, 2.4, true), stroke);
    }
}

// --- gift ------------------------------------------------------------------

/// <summary>A gift in its own window, lying on the screen floor until opened; one a day.</summary>
internal sealed class Gift
{
    /// <summary>
    /// Preference key holding the local date on which a gift was last left.
    /// </summary>
    private const string LastKey = "lastGift";
    /// <summary>
    /// Gravity in units per second squared. Bounce keeps 30% of the landing speed, and the wobble
    /// repeats every ShakeEvery seconds.
    /// </summary>
    private const double Gravity = 1400;
    private const double Bounce = 0.3;
    private const double ShakeEvery = 4;
    private double _x;
    private double _bottom;
    /// <summary>
    /// Vertical speed, negative while falling.
    /// </summary>
    private double _fall;
    // Offset from the pointer taken on press, applied each move.
    private SnowballVector? _held;
    private readonly GiftPanel _panel = new();

    /// <summary>
    /// The invariant culture keeps the stored string the same in any locale, so Due always compares
    /// like with like.
    /// </summary>
    private static string Today => DateTime.Now.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>True when no gift was left today.</summary>
    public static bool Due => Prefs.String(LastKey) != Today;

    /// <summary>Remember that today's gift was left.</summary>
    public static void NoteLeft() => Prefs.Set(LastKey, Today);

    /// <summary>Called with the point the gift was opened at.</summary>
    public Action<SnowballVector>? Opened { get; set; }

    /// <summary>Standing at <paramref name="point"/>, bottom-middle.</summary>
    public Gift(SnowballVector point, GiftLook look = GiftLook.Gift)
    {
        _x = point.X;
        _bottom = point.Y;
        _panel.View.Dress(look);
        _panel.View.Clicked = Open;
        // The grab offset keeps the gift's bottom-middle at the distance from the pointer it had
        // on press, so the gift does not jump onto the pointer.
        _panel.View.Pressed = pointer => _held = new SnowballVector(_x, _bottom) - pointer;
        _panel.View.Moved = pointer =>
        {
            if (_held is not SnowballVector grab)
            {
                return;
            }

            _x = pointer.X + grab.X;
            _bottom = pointer.Y + grab.Y;
        };
        _panel.View.Released = () =>
        {
            _held = null;
            // Resetting the speed makes a dropped gift fall from rest.
            _fall = 0;
        };
        // This first Show places the window before any Step, and alpha 0 keeps it invisible until
        // then.
        _panel.Show(_x, _bottom, 0, 0, 0);
        _panel.OrderFront();
    }

    /// <summary>Fall to the floor or the dock, bounce when let go of, and wobble now and then.</summary>
    public void Step(double now, double dt, IReadOnlyList<Snowplough.Screen> screens)
    {
        // The screen spanning the gift's x is used, or else the first screen. With no screens at
        // all, the gift stays hidden where it is.
        Snowplough.Screen? screen = screens.FirstOrDefault(s => s.Frame.MinX <= _x && _x <= s.Frame.MaxX) ?? screens.FirstOrDefault();
        if (screen is null)
        {
            _panel.Show(_x, _bottom, 0, 0, 0);
            return;
        }

        // A resting gift outside its screen's x span, which can happen only after the first-screen
        // fallback, moves to that screen's centre. A held gift stays wherever the pointer puts it.
        if (_held is null && !(screen.Frame.MinX <= _x && _x <= screen.Frame.MaxX))
        {
            _x = screen.Frame.MinX + screen.Frame.Width / 2;
        }

        // The floor sits 2 units above the screen's MinY, or at the dock top minus 2 when x lies
        // over the dock.
        double floor = screen.Frame.MinY + 2;
        if (screen.Dock is (double left, double right, double top) && left <= _x && _x <= right)
        {
            floor = top - 2;
        }

        // Speed updates first and position then uses the new speed. A held gift skips this.
        if (_held is null)
        {
            _fall -= Gravity * dt;
            _bottom += _fall * dt;
            if (_bottom <= floor)
            {
                _bottom = floor;
                // A landing faster than 120 downward rebounds at 30%. Hitting at -400 sends the
                // gift up at 120, while hitting at -100 stops it dead, which ends the bouncing.
                _fall = _fall < -120 ? -_fall * Bounce : 0;
            }
        }

        double phase = now % ShakeEvery;
        // For the first 0.6 s of every 4 s the box wobbles by up to 0.12, with an amplitude that
        // fades linearly. At phase 0.3, for example, the factor is 0.5.
        double shake = phase < 0.6 && _held is null ? Math.Sin(phase * 30) * 0.12 * (1 - phase / 0.6) : 0;
        // The halo glow swings between 0.2 and 0.9 opacity. A screen that is not shown gives alpha
        // 0, which hides the gift and stops it taking the mouse.
        _panel.Show(_x, _bottom, shake, 0.55 + 0.35 * Math.Sin(now * 2.5), screen.Shown ? 1 : 0);
    }

    public void Close() => _panel.Close();

    /// <summary>Close the gift and report where it was opened.</summary>
    private void Open()
    {
        // The reported point is Middle above the bottom, not at the gift's base.
        Close();
        Opened?.Invoke(new SnowballVector(_x, _bottom + GiftPanel.Middle));
    }
}

/// <summary>A hit frame over the gift: the window is its size; the bottom middle stands on the stage floor.</summary>
internal sealed class GiftPanel : SnowballWindow
{
    /// <summary>
    /// Side is the square window size. Middle is the height Gift adds to its bottom when it reports
    /// the opened point.
    /// </summary>
    public const double Side = 68;
    public const double Middle = 24;

    /// <summary>On the desk's level, so it reads as lying on the stage floor.</summary>
    protected override bool OnDesk => true;

    public GiftView View { get; }

    public GiftPanel()
        : this(new GiftView()) { }

    private GiftPanel(GiftView view)
        : base(view, Side, Side)
    {
        View = view;
        Cursor = Cursors.Hand;
        // Capturing the mouse keeps move and up events arriving when the pointer leaves the small
        // window during a drag.
        MouseLeftButtonDown += (_, _) =>
        {
            CaptureMouse();
            View.Press();
        };
        MouseMove += (_, _) => View.Drag();
        // Lift runs before the capture is released. Releasing raises LostMouseCapture, whose
        // Cancel then finds no press left and returns, so a click is never followed by a Released.
        MouseLeftButtonUp += (_, _) =>
        {
            View.Lift();
            if (IsMouseCaptured)
            {
                ReleaseMouseCapture();
            }
        };
        // Any other loss of capture ends an unfinished press as a drop.
        LostMouseCapture += (_, _) => View.Cancel();
    }

    public void Show(double x, double bottom, double shake, double glow, double alpha)
    {
        // The frame is centred on x with its bottom at bottom, matching the bottom-middle position
        // that Gift keeps.
        Frame frame = new(x - Side / 2, bottom, Side, Side);
        if (Placed != frame)
        {
            Place(frame);
        }

        View.Root.Opacity = alpha;
        // A fully transparent panel stops taking the mouse, so a hidden gift cannot be grabbed.
        IgnoresMouse = alpha == 0;
        View.Show(shake, glow);
    }
}

/// <summary>A red box tied with a golden ribbon; a soft gold halo under it.</summary>
internal sealed class GiftView : SnowballStage
{
    /// <summary>
    /// The halo lies under the box because it is added to the root first.
    /// </summary>
    private readonly SnowballLayer _halo = new();
    private readonly SnowballLayer _box = new();

    public GiftView()
    {
        using (DrawingContext context = _halo.RenderOpen())
        {
            DrawHalo(context);
        }

        Root.Children.Add(_halo);
        using (DrawingContext context = _box.RenderOpen())
        {
            DrawBox(context);
        }

        Root.Children.Add(_box);
    }

    /// <summary>Swap what rests in the halo: the gift box, a letter, or an item box.</summary>
    public void Dress(GiftLook look)
    {
        // GiftLook.Gift needs nothing, because the constructor already drew the red box and gold
        // halo. Letter keeps the gold halo, and Item replaces both layers.
        switch (look)
        {
            case GiftLook.Letter:
                using (DrawingContext context = _box.RenderOpen())
                {
                    DrawLetter(context);
                }

                break;
            case GiftLook.Item:
                using (DrawingContext context = _box.RenderOpen())
                {
                    DrawItemBox(context);
                }

                using (DrawingContext context = _halo.RenderOpen())
                {
                    DrawItemHalo(context);
                }

                break;
        }
    }

    /// <summary>One press on the gift: drag to move it, a plain press opens it.</summary>
    private const double DragStart = 4;
    /// <summary>
    /// The pointer position at press. Null means no press is active, which makes Drag, Lift and
    /// Cancel do nothing.
    /// </summary>
    private SnowballVector? _pressedAt;
    /// <summary>
    /// Once set, this stays set for the rest of the press, even if the pointer comes back within
    /// DragStart.
    /// </summary>
    private bool _dragging;

    public Action? Clicked { get; set; }

    public Action<SnowballVector>? Pressed { get; set; }

    public Action<SnowballVector>? Moved { get; set; }

    public Action? Released { get; set; }

    public void Press()
    {
        // Positions come from the global pointer rather than the mouse event. With no pointer, the
        // press is ignored entirely.
        if (SnowballScreens.Pointer() is not SnowballVector at)
        {
            return;
        }

        _pressedAt = at;
        _dragging = false;
        Pressed?.Invoke(at);
    }

    public void Drag()
    {
        if (_pressedAt is not SnowballVector pressed || SnowballScreens.Pointer() is not SnowballVector pointer)
        {
            return;
        }

        // Moving more than 4 units from the press point turns the press into a drag.
        if (SnowballVector.Distance(pressed, pointer) > DragStart)
        {
            _dragging = true;
        }

        if (_dragging)
        {
            Moved?.Invoke(pointer);
        }
    }

    public void Lift()
    {
        if (_pressedAt is null)
        {
            return;
        }

        _pressedAt = null;
        // A drag ends with Released. A press that never moved past 4 units is a click, which Gift
        // treats as opening.
        if (_dragging)
        {
            Released?.Invoke();
        }
        else
        {
            Clicked?.Invoke();
        }
    }

    public void Cancel()
    {
        if (_pressedAt is null)
        {
            return;
        }

        _pressedAt = null;
        // A cancel always reports Released, even for a press that never dragged, so it can never
        // open the gift.
        Released?.Invoke();
    }

    /// <summary>Shake the box about its nest and glow its halo; one origin-anchored matrix per frame, nothing built.</summary>
    public void Show(double shake, double glow)
    {
        // The box rotates by shake radians about the point (34, 0), the horizontal middle of the
        // 68-wide panel.
        _box.Place(SnowballPaint.Pose(34, 0, 1, 1, shake, 34, 0));
        _halo.Opacity = glow;
    }

    private static void DrawItemHalo(DrawingContext context)
    {
        Color violet = SnowballPaint.Rgb(0.75, 0.55, 1, 0);
        Point center = new(34, 26);
        // The ring is clear inside 12/68 of the 34 radius (6 units), jumps to 0.8 alpha there,
        // then fades out to the rim.
        RadialGradientBrush halo = new(
            SnowballPaint.Stops((violet, 0), (violet, 12.0 / 68), (SnowballPaint.Rgb(0.75, 0.55, 1, 0.8), 12.0 / 68), (violet, 1))
        )
        {
            MappingMode = BrushMappingMode.Absolute,
            GradientOrigin = center,
            Center = center,
            RadiusX = 34,
            RadiusY = 34,
        };
        // Centred at 26 with radius 34, the ellipse would reach 8 units past the panel edge, so
        // the clip trims it to the 68 × 68 square.
        context.PushClip(new RectangleGeometry(new Rect(0, 0, 68, 68)));
        context.DrawEllipse(halo, null, center, 34, 34);
        context.Pop();
    }

    /// <summary>
    /// The same lid and body outline as the red box, in violet, with four sparkles, and a gold star
    /// in place of the ribbon tails.
    /// </summary>
    private static void DrawItemBox(DrawingContext context)
    {
        SolidColorBrush violet = SnowballPaint.Solid(0.45, 0.24, 0.78, 1);
        SolidColorBrush deep = SnowballPaint.Solid(0.32, 0.14, 0.6, 1);
        SolidColorBrush gold = SnowballPaint.Solid(0.99, 0.8, 0.3, 1);
        SolidColorBrush shade = SnowballPaint.Solid(0.84, 0.6, 0.15, 1);

        SnowballPaint.Rounded(context, 15, 2, 38, 30, 3, violet);
        SnowballPaint.Rounded(context, 15, 2, 38, 7, 3, deep);

        SolidColorBrush sparkle = SnowballPaint.Solid(1, 0.88, 0.5, 0.9);
        foreach ((double x, double y) in new[] { (20.0, 22.0), (46.0, 14.0), (22.0, 11.0), (47.0, 25.0) })
        {
            Star(context, x, y, 2.4, sparkle);
        }

        SnowballPaint.Rounded(context, 12, 30, 44, 11, 3, violet);
        SnowballPaint.Rounded(context, 12, 30, 44, 3, 1.5, deep);

        SnowballPaint.Rounded(context, 29, 2, 10, 39, 1, gold);
        SnowballPaint.Box(context, 29, 30, 10, 2, shade);

        // A small translucent white star, offset from the big star's centre, acts as a highlight.
        Star(context, 34, 51, 11, gold);
        Star(context, 32, 53, 3.5, SnowballPaint.Solid(1, 1, 1, 0.5));
    }

    /// <summary>A five-pointed star of about <paramref name="radius"/> wide.</summary>
    private static void Star(DrawingContext context, double x, double y, double radius, Brush fill)
    {
        StreamGeometry shape = SnowballPaint.Shape(path =>
        {
            for (int i = 0; i < 10; i++)
            {
                // Ten corners 36 degrees apart, starting at π/2. Even corners sit at radius and
                // odd ones at 0.45 × radius, so radius 11 puts the inner corners at 4.95.
                double angle = double.Pi / 2 + i * double.Pi / 5;
                double distance = i % 2 == 0 ? radius : radius * 0.45;
                double pointX = x + Math.Cos(angle) * distance;
                double pointY = y + Math.Sin(angle) * distance;
                if (i == 0)
                {
                    SnowballPaint.Begin(path, pointX, pointY, true);
                }
                else
                {
                    SnowballPaint.Line(path, pointX, pointY);
                }
            }
        });
        context.DrawGeometry(fill, null, shape);
    }

    private static void DrawLetter(DrawingContext context)
    {
        SolidColorBrush paper = SnowballPaint.Solid(0.99, 0.99, 1, 1);
        Pen outline = SnowballPaint.Stroke(SnowballPaint.Solid(0.74, 0.78, 0.86, 1), 1.2, false);
        // Everything drawn until the Pop is tilted by -0.08 radians about (34, 4).
        context.PushTransform(new MatrixTransform(SnowballPaint.Pose(34, 4, 1, 1, -0.08, 34, 4)));
        context.DrawRoundedRectangle(paper, outline, new Rect(8, 4, 52, 36), 3, 3);
        // Three open strokes: a V from the two corners at height 39 meeting at (34, 22), and two
        // short lines from the corners at height 5 toward it.
        StreamGeometry flap = SnowballPaint.Shape(path =>
        {
            SnowballPaint.Begin(path, 9, 39, false);
            SnowballPaint.Line(path, 34, 22);
            SnowballPaint.Line(path, 59, 39);
            SnowballPaint.Begin(path, 9, 5, false);
            SnowballPaint.Line(path, 28, 20);
            SnowballPaint.Begin(path, 59, 5, false);
            SnowballPaint.Line(path, 40, 20);
        });
        context.DrawGeometry(null, outline, flap);
        // A red seal where the V meets, with a small translucent highlight on it.
        SnowballPaint.Oval(context, 34, 22, 5, 5, SnowballPaint.Solid(0.84, 0.13, 0.17, 1));
        SnowballPaint.Oval(context, 33, 22.5, 2, 1.5, SnowballPaint.Solid(1, 1, 1, 0.35));
        SnowballPaint.Rounded(context, 48, 28, 8, 9, 1, SnowballPaint.Solid(0.300, 0.600, 0.95, 1));
        context.Pop();
    }

    private static void DrawHalo(DrawingContext context)
    {
        Color gold = SnowballPaint.Rgb(1, 0.86, 0.45, 0);
        Point center = new(34, 26);
        // The same ring as the item halo but in gold, peaking at 0.75 alpha.
        RadialGradientBrush halo = new(SnowballPaint.Stops((gold, 0), (gold, 12.0 / 68), (SnowballPaint.Rgb(1, 0.86, 0.45, 0.75), 12.0 / 68), (gold, 1)))
        {
            MappingMode = BrushMappingMode.Absolute,
            GradientOrigin = center,
            Center = center,
            RadiusX = 34,
            RadiusY = 34,
        };
        context.PushClip(new RectangleGeometry(new Rect(0, 0, 68, 68)));
        context.DrawEllipse(halo, null, center, 34, 34);
        context.Pop();
    }

    /// <summary>
    /// Supplies the default red, dark red, gold and gold-shade brushes.
    /// </summary>
    private static void DrawBox(DrawingContext context) =>
        DrawBox(context, SnowballPaint.Solid(0.84, 0.13, 0.17, 1), SnowballPaint.Solid(0.64, 0.08, 0.13, 1), SnowballPaint.Solid(0.980, 0.790, 0.280, 1), SnowballPaint.Solid(0.820, 0.600, 0.160, 1));

    /// <summary>The red gift box: a lid, a body, two looped ribbon tails tied at the knot.</summary>
    internal static void DrawBox(DrawingContext context, Brush red, Brush deep, Brush gold, Brush shade)
    {
        // The lid, and the body below it.
        SnowballPaint.Rounded(context, 15, 2, 38, 30, 3, red);
        SnowballPaint.Rounded(context, 15, 2, 38, 7, 3, deep);
        SnowballPaint.Rounded(context, 12, 30, 44, 11, 3, red);
        SnowballPaint.Rounded(context, 12, 30, 44, 3, 1.5, deep);
        // Vertical ribbon, and its shade where the lid meets the body.
        SnowballPaint.Rounded(context, 29, 2, 10, 39, 1, gold);
        SnowballPaint.Box(context, 29, 30, 10, 2, shade);
        // The two ribbon tails, looping outward below.
        StreamGeometry tails = SnowballPaint.Shape(path =>
        {
            // Each pass draws one closed loop from the knot at (34, 42) out to one side and back,
            // with sign mirroring it.
            foreach (double sign in new[] { -1.0, 1.0 })
            {
                SnowballPaint.Begin(path, 34, 42, true);
                SnowballPaint.Cubic(path, 34 + sign * 14, 53, 34 + sign * 5, 56, 34 + sign * 12, 58);
                SnowballPaint.Cubic(path, 34, 42, 34 + sign * 16, 48, 34 + sign * 8, 43);
            }
        });
        context.DrawGeometry(gold, null, tails);
        // The knot dot covers the point where the two loops meet.
        SnowballPaint.Oval(context, 34, 43.5, 3.5, 3.5, shade);
    }
}
