/*
 * Builds and animates a desktop panel that shows a cut-out train, in one of two fixed layouts,
 * with room for smoke above it and for a headlamp beam ahead of it. The private constructor paints
 * every static part once into separate layers on a shared stage. It adds them in a fixed order,
 * which is also their stacking order: smoke first, then the beam, wheels, rod, firebox glow,
 * flames, the train body, two light groups, the roof elf and his note. Each call to Show takes a
 * Moment, places the panel, poses those layers for that frame, advances the smoke by the time
 * since the previous frame and repaints only the smoke layer. Snapshot reuses the same path once,
 * with a throwaway window, to produce a cached bitmap of the train.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace MeldaFen;

/// <summary>The advent train, a <see cref="SnowballStage" /> with its own poses.  A cut-out card trundling along the
/// desktop: engine, cars, ropes of garland, a headlamp, the firebox and smoke.
/// Coordinates are in the design's own pixels.</summary>
internal sealed class TrainPanel : SnowballWindow
{
    #region Geometry

    /// <summary>Height of the train's roof above its own base line.</summary>
    public const double Roof = 110;

    /// <summary>Where a gift falls while being dropped, above the rails.</summary>
    public const double Deck = 24;

    public const double Spot = 96;

    public const double Stand = 44;

    public const double CarrierRest = 108;

    public const double CargoAt = 56;

    /// <summary>Room left of the train inside the panel.</summary>
    private const double Behind = 24;

    /// <summary>Room right of the train inside the panel, for the headlamp's beam.</summary>
    private const double Ahead = 160;

    private const double Sky = 130;

    /// <summary>
    /// Total length of a drop in DropLift: the fall ends at 0.55 and the bounce fills the rest, so
    /// from t = 0.8 onward the lift is 0.
    /// </summary>
    private const double DropFor = 0.8;

    #endregion

    #region The two trains anyone can end up with.  One layout apiece; every coordinate here follows from it.

    /// <summary>
    /// Chosen is a static readonly field fixed when the type initialises, so every instance and
    /// every frame sees the same layout.
    /// </summary>
    private static Layout Plan => Chosen == Look.Classic ? ClassicLayout : KoiLayout;

    /// <summary>Length of the train in the design's own pixels.</summary>
    public static double Length => Plan.Length;

    /// <summary>The roof elf's offset from the train's centre.</summary>
    public static double RoofElf => Plan.RoofElfX;

    #endregion

    /// <summary>Height the roof elf stands at.</summary>
    public static double RoofHeight => Plan.RoofHeight;

    /// <summary>The panel: room behind the train, the train, and room ahead for the headlamp's beam.</summary>
    private static double Wide => Behind + Length + Ahead;

    /// <summary>Room above the train for the smoke to rise.</summary>
    private static double Tall => 240;

    /// <summary>
    /// Kept so that Show can reach the stage's root and Snapshot can detach the stage from a window
    /// it is about to close.
    /// </summary>
    private readonly SnowballStage _stage;

    /// <summary>
    /// Chains to the private constructor so that one stage is both handed to the base window and
    /// stored in _stage.
    /// </summary>
    public TrainPanel() : this(new SnowballStage())
    {
    }

    #region The scene's fixed parts.  Everything with a moving part goes through a SnowballLayer.

    /// <summary>
    /// Repainted on every frame with the current puffs, unlike the other layers, which are painted
    /// once in the constructor and only moved afterwards.
    /// </summary>
    private readonly SnowballLayer _puffs = new();
    private readonly SnowballLayer _beam = new();
    /// <summary>
    /// Each wheel is painted in its own box from 0 to twice its radius, so Show needs the centre x
    /// and the radius to pose and turn it.
    /// </summary>
    private readonly List<(SnowballLayer, double, double)> _wheels = [];         // layer, centre x, radius
    private readonly SnowballLayer _rod = new();
    private readonly SnowballLayer _glow = new();
    /// <summary>
    /// The flame's width is kept so that Show can pivot each flame about the middle of its base.
    /// </summary>
    private readonly List<(SnowballLayer, double)> _flames = [];
    /// <summary>
    /// Two halves of the same string of lights, painted with alternate bulbs so that Show can blink
    /// them by swapping opacity.
    /// </summary>
    private readonly SnowballLayer[] _lights = [new(), new()];
    private readonly ElfRig _roofElf = new();
    private readonly SnowballLayer _note = new();
    private readonly Smoke _smoke = new();

    #endregion

    private TrainPanel(SnowballStage stage) : base(stage, Wide, Tall)
    {
        _stage = stage;
        var plan = Plan;
        var kids = stage.Root.Children;
        // The smoke layer goes in first, so every later layer paints over it and the puffs stay
        // behind the line work.
        kids.Add(_puffs);

        using (var context = _beam.RenderOpen()) DrawBeam(context);
        kids.Add(_beam);

        foreach (var (x, radius) in plan.SmallWheels) AddWheel(x, radius);
        foreach (var x in plan.Drivers) AddWheel(x, plan.DriverRadius);

        // one coupling rod, cranked between the driving wheels
        using (var context = _rod.RenderOpen())
        {
            // With drivers 36 apart in both layouts, this makes the rod 50 long, drawn centred on
            // the layer's origin from −25 to 25.
            var span = plan.Drivers[1] - plan.Drivers[0] + 14;
            context.DrawRoundedRectangle(SnowballPaint.Solid(0.82, 0.82, 0.86), SnowballPaint.Stroke(SnowballPaint.Solid(0.3, 0.3, 0.34), 0.8, round: false), new(-span / 2, -2, span, 4), 2, 2);
        }
        kids.Add(_rod);

        // the firebox glow beneath the boiler, and the bright flames
        if (plan.Firebox is { } firebox)
        {
            using (var context = _glow.RenderOpen()) DrawGlow(context);
            // The glow is painted as a 70 × 70 disc centred at (35, 35); using that point as the
            // pose's first pair puts the disc's centre on the firebox centre, e.g. (24 + 455, 35)
            // for the big train.
            _glow.Place(SnowballPaint.Pose(35, 35, 1, 1, 0, Behind + firebox.X + firebox.Width / 2, firebox.Y + firebox.Height / 2));
            kids.Add(_glow);
            // Three flames, each smaller than the last: widths 14, 11, 8 and heights 16, 12, 8.
            // The index i also selects DrawFlame's colour, so the count cannot go above three.
            for (var i = 0; i < 3; i++)
            {
                var layer = new SnowballLayer();
                var width = 14.0 - i * 3;
                var height = 16.0 - i * 4;
                using (var context = layer.RenderOpen()) DrawFlame(context, width, height, i);
                kids.Add(layer);
                _flames.Add((layer, width));
            }
        }

        var train = new SnowballLayer();
        using (var context = train.RenderOpen())
        {
            // Layout coordinates start at the train's tail, while the panel keeps Behind pixels of
            // room on the left, so the whole body is shifted by Behind. The lights and every pose
            // in Show use the same shift.
            context.PushTransform(new TranslateTransform(Behind, 0));
            if (Chosen == Look.Classic) DrawClassicTrain(context);
            else DrawKoiTrain(context);
            context.Pop();
        }
        kids.Add(train);

        // Part 0 gets the even-numbered bulbs and part 1 the odd ones; both are painted in full
        // here, and Show only switches their opacity.
        for (var part = 0; part < 2; part++)
        {
            using (var context = _lights[part].RenderOpen())
            {
                context.PushTransform(new TranslateTransform(Behind, 0));
                DrawLights(context, part);
                context.Pop();
            }
            kids.Add(_lights[part]);
        }

        kids.Add(_roofElf.Layer);

        using (var context = _note.RenderOpen()) DrawNote(context);
        kids.Add(_note);
    }

    /// <summary>
    /// Paints the wheel once and records it. The layer's position in the stacking order is decided
    /// by when the constructor calls this.
    /// </summary>
    private void AddWheel(double x, double radius)
    {
        var layer = new SnowballLayer();
        using (var context = layer.RenderOpen()) DrawWheel(context, radius);
        _stage.Root.Children.Add(layer);
        _wheels.Add((layer, x, radius));
    }

    #region The train's picture

    /// <summary>
    /// Time passed to the previous Show; null until the first frame after construction or Reset,
    /// which makes that frame's smoke step zero.
    /// </summary>
    private double? _shownAt;

    /// <summary>One frame of the train, drawn by a throwaway window onto a transparent bitmap at double scale and
    /// cropped to the train; made once and kept.</summary>
    private static ImageSource? _snapshot;

    /// <summary>
    /// Positional Moment values: centre at half the length, bottom 0, way 1, alpha 1, nothing
    /// travelled, standing still, time 0, holding the note, not venting. That places the panel at x
    /// = −Behind. Because this is the first frame, the smoke step is 0 and no puffs exist, so the
    /// picture has no smoke.
    /// </summary>
    public static ImageSource Snapshot()
    {
        if (_snapshot is not null) return _snapshot;
        var window = new TrainPanel();
        window.Show(new(Length / 2, 0, 1, 1, 0, false, 0, true, false) { CargoShown = false });
        // Take the stage off the throwaway window before closing it, then render the stage by itself.
        var stage = window._stage;
        // Detaching the stage first lets it outlive the window and be measured, arranged and
        // rendered on its own.
        window.Content = null;
        window.Close();
        stage.Measure(new(Wide, Tall));
        stage.Arrange(new(0, 0, Wide, Tall));
        // At 192 dpi each design pixel becomes two bitmap pixels. For the big train that is 764 ×
        // 240 design pixels, giving a 1528 × 480 bitmap.
        var bitmap = new RenderTargetBitmap((int)(Wide * 2), (int)(Tall * 2), 192, 192, PixelFormats.Pbgra32);
        bitmap.Render(stage);
        // Keeps the tail room, the train and 24 more pixels, dropping most of the beam's room. For
        // the big train the crop is (580 + 48) × 2 = 1256 pixels wide.
        var crop = new CroppedBitmap(bitmap, new(0, 0, (int)((Length + 48) * 2), (int)(Tall * 2)));
        // A frozen bitmap cannot change afterwards, which lets the one cached instance be shared
        // by every caller.
        crop.Freeze();
        return _snapshot = crop;
    }

    /// <summary>Drop the puffs and the frame clock: a new run does not inherit the last one's smoke.</summary>
    public void Reset()
    {
        // Only the live puffs are cleared; the per-kind emission counters inside Smoke are left as
        // they are.
        _smoke.Clear();
        _shownAt = null;
    }
    #endregion

    #region The drop

    /// <summary>Height of a dropped gift at time t: a fall from the roof, then a small bounce, then resting.</summary>
    public static double DropLift(double t) => t switch
    {
        < 0.55 => Roof * Math.Pow(1 - t / 0.55, 2),
        < DropFor => 9 * Math.Sin((t - 0.55) / 0.25 * Math.PI),
        _ => 0,
    };
    #endregion

    /// <summary>
    /// The base window reads this; here it is always true.
    /// </summary>
    protected override bool OnDesk => true;

    /// <summary>Place the train and pose its moving parts for one frame: wheels, rod, lights, beam, flames, the roof
    /// elf, his note and the smoke.  Returns false when the panel cannot be placed.</summary>
    public bool Show(Moment pose)
    {
        // The panel's left edge is chosen so the train's centre lands on pose.Center. For the big
        // train with Center = 1000, the left edge is 1000 − 290 − 24 = 686. If placement fails,
        // nothing is posed and the smoke does not advance.
        if (!Place(new(pose.Center - Length / 2 - Behind, pose.Bottom, Wide, Tall), pose.Clip)) return false;

        _stage.Root.Opacity = pose.Alpha;
        IgnoresMouse = true;

        var plan = Plan;
        // Each wheel turns by the distance travelled over its own radius, so small wheels spin
        // faster than drivers. A 14-radius driver has turned about 6.3 radians, one full turn,
        // after 88 pixels.
        foreach (var (layer, x, radius) in _wheels)
            layer.Place(SnowballPaint.Pose(radius, radius, 1, 1, -pose.Travelled / radius, Behind + x, radius));

        // The rod's centre runs round a circle of radius 7 about the point midway between the
        // drivers, at axle height. For the big train at crank angle 0 that is (24 + 504 + 7, 14) =
        // (535, 14).
        var cranked = -pose.Travelled / plan.DriverRadius;
        _rod.Place(SnowballPaint.Pose(0, 0, 1, 1, 0, Behind + (plan.Drivers[0] + plan.Drivers[1]) / 2 + Math.Cos(cranked) * 7, plan.DriverRadius + Math.Sin(cranked) * 7));

        // Switches between the groups 1.6 times a second, each staying lit for 0.625 s. At time
        // 0.7 the value is (int)1.12 = 1, so group 1 is lit.
        var on = (int)(pose.Time * 1.6) % 2;
        _lights[0].Opacity = on == 0 ? 1 : 0;
        _lights[1].Opacity = on == 1 ? 1 : 0;
        // Two sines flicker the beam around 0.3, between 0.17 and 0.43.
        _beam.Opacity = 0.3 + 0.08 * Math.Sin(pose.Time * 7.3) + 0.05 * Math.Sin(pose.Time * 19);

        // The pivot (0, 45) is the middle of the beam's narrow end in DrawBeam's shape, so the
        // cone starts at the lamp.
        _beam.Place(SnowballPaint.Pose(0, 45, 1, 1, 0, Behind + plan.Lamp.X, plan.Lamp.Y));
        // Only the big train has a firebox; for the classic layout the flame list is empty and the
        // glow layer was never painted.
        if (plan.Firebox is { } firebox)
        {
            for (var i = 0; i < _flames.Count; i++)
            {
                var (flame, width) = _flames[i];
                // Each flame has its own frequency, so the three never stretch in step. Stretch
                // stays between 0.75 and 1.05, and width swings between 0.7 and 1.1.
                var stretch = 0.75 + 0.3 * Math.Abs(Math.Sin(pose.Time * (13 + i * 4) + i));
                // Flames sit 5 pixels apart from 5 pixels inside the firebox's left edge, each
                // pivoting on its base centre.
                flame.Place(SnowballPaint.Pose(width / 2, 0, 0.9 + 0.2 * Math.Sin(pose.Time * 9 + i * 2), stretch, 0, Behind + firebox.X + 5 + i * 5 + width / 2, firebox.Y + 1));
                flame.Opacity = 0.8 + 0.2 * Math.Sin(pose.Time * 17 + i);
            }
            _glow.Opacity = 0.7 + 0.3 * Math.Abs(Math.Sin(pose.Time * 11));
        }

        // The roof elf stands on the roof and waves; bobbing while the train moves
        var hum = pose.Moving ? Math.Sin(pose.Time * 14) * 1.2 : 0;
        // Both layouts put him at the same panel x: 24 + 290 − 75 = 239 for the big train and 24 +
        // 218 − 3 = 239 for the classic.
        var at = Behind + Length / 2 + plan.RoofElfX;
        _roofElf.Place(at, plan.RoofHeight + hum, -1, 1, 0);
        var hold = pose.HoldsNote;
        // When he is not holding the note, he waves in alternate four-second windows: from 0 to 4
        // s, from 8 to 12 s, and so on.
        _roofElf.Show(pose.Time, walking: false, carrying: hold, waving: !hold && (int)(pose.Time / 4) % 2 == 0, holdingUp: false, hopping: false);
        // The note layer always exists and is hidden only by opacity, so its pose below is still
        // computed on every frame.
        _note.Opacity = pose.HoldsNote ? 1 : 0;
        var bob = Math.Sin(pose.Time * 2.5) * 0.08;
        // Tilt and x share one bob value, so the note rocks ±0.08 radians around 0.2 while sliding
        // ±0.8 pixels, and it follows the elf's hum in height.
        _note.Place(SnowballPaint.Pose(12, 0, 1, 1, 0.2 + bob, at - 13 + bob * 10, plan.RoofHeight + 46 + hum));

        // Smoke renders under the line work like on the card, so furnace and stacks stay unsmudged
        // Time since the last frame, capped so a stall does not burst the smoke.
        var elapsed = _shownAt is { } start ? Math.Clamp(pose.Time - start, 0, 0.05) : 0;
        _shownAt = pose.Time;
        var chimney = plan.Chimney;
        // Smoke and embers leave from the chimney and steam from the cylinders. Both points are
        // shifted by Behind like the rest of the train.
        _smoke.Step(elapsed, pose.Moving, pose.Venting, new(Behind + chimney.X, chimney.Y), new(Behind + plan.Cylinders.X, plan.Cylinders.Y));
        // The finally block closes the context, committing what was drawn, even if drawing throws;
        // true is returned only after the puffs are drawn.
        var context = _puffs.RenderOpen();
        try { _smoke.Draw(context); return true; } finally { context.Close(); }
    }

    #region Shared bits

    /// <summary>
    /// Strokes an open polyline through the points with round caps. It needs at least one point,
    /// because points[0] is read unconditionally.
    /// </summary>
    private static void Line(DrawingContext context, Brush brush, double width, params (double, double)[] points)
    {
        var geometry = SnowballPaint.Shape(path => { SnowballPaint.Begin(path, points[0].Item1, points[0].Item2, closed: false); for (var i = 1; i < points.Length; i++) SnowballPaint.Line(path, points[i].Item1, points[i].Item2); });
        context.DrawGeometry(null, SnowballPaint.Stroke(brush, width, round: true), geometry);
    }

    /// <summary>
    /// Fills the closed polygon through the points with no outline; like Line, it needs at least
    /// one point.
    /// </summary>
    private static void Fill(DrawingContext context, Brush brush, params (double, double)[] points)
    {
        var geometry = SnowballPaint.Shape(path => { SnowballPaint.Begin(path, points[0].Item1, points[0].Item2, closed: true); for (var i = 1; i < points.Length; i++) SnowballPaint.Line(path, points[i].Item1, points[i].Item2); });
        context.DrawGeometry(brush, null, geometry);
    }

    /// <summary>The classic train: a flat car, one coach and the engine, 436 long.</summary>
    private static readonly Layout ClassicLayout = new(
        Length: 436,
        SmallWheels: [(26, 8), (50, 8), (98, 8), (122, 8), (174, 8), (200, 8), (238, 8), (262, 8), (302, 8), (414, 7)],
        Drivers: [336, 372],
        DriverRadius: 14,
        Chimney: new(404, 104),
        Cylinders: new(408, 16),
        Firebox: null,
        Lamp: new(428, 49),
        RoofElfX: -3,
        RoofHeight: 84);

    /// <summary>The big train: a flat car, two coaches and the engine, 580 long.</summary>
    private static readonly Layout KoiLayout = new(
        Length: 580,
        SmallWheels: [(26, 8), (50, 8), (98, 8), (122, 8), (170, 8), (196, 8), (240, 8), (266, 8), (312, 8), (338, 8), (382, 8), (408, 8), (452, 8), (560, 7)],
        Drivers: [486, 522],
        DriverRadius: 14,
        Chimney: new(548, 106),
        Cylinders: new(552, 16),
        Firebox: new(444, 26, 22, 18),
        Lamp: new(574, 50),
        RoofElfX: -75,
        RoofHeight: 88);

    /// <summary>
    /// Selects which layout, body drawing and light runs the whole class uses.
    /// </summary>
    public enum Look { Koi, Classic }

    /// <summary>Chosen once, from the preferences; a lesson does not change trains halfway.</summary>
    public static readonly Look Chosen = Prefs.String("trainLook") == "classic" ? Look.Classic : Look.Koi;

    public static readonly SolidColorBrush Red = SnowballPaint.Solid(0.80, 0.13, 0.17);
    public static readonly SolidColorBrush DeepRed = SnowballPaint.Solid(0.56, 0.07, 0.11);
    public static readonly SolidColorBrush Green = SnowballPaint.Solid(0.13, 0.50, 0.30);
    public static readonly SolidColorBrush DeepGreen = SnowballPaint.Solid(0.08, 0.33, 0.20);
    public static readonly SolidColorBrush Gold = SnowballPaint.Solid(0.95, 0.75, 0.27);
    public static readonly SolidColorBrush Iron = SnowballPaint.Solid(0.20, 0.20, 0.24);
    public static readonly SolidColorBrush SnowWhite = SnowballPaint.Solid(0.98, 0.99, 1);
    public static readonly SolidColorBrush Glass = SnowballPaint.Solid(1, 0.90, 0.55);
    public static readonly SolidColorBrush Wood = SnowballPaint.Solid(0.55, 0.36, 0.20);
    public static readonly SolidColorBrush DeepWood = SnowballPaint.Solid(0.40, 0.25, 0.13);
    /// <summary>A lighted window and the headlamp's heart.</summary>
    public static readonly SolidColorBrush Warm = SnowballPaint.Solid(1, 0.93, 0.70);

    /// <summary>
    /// Cars run tail to front: flat car from 4 to 140, couplings 10 long at 140, 290 and 440,
    /// coaches from 150 to 290 and from 300 to 440, then the engine from 450 to 580.
    /// </summary>
    private static void DrawKoiTrain(DrawingContext context)
    {
        FlatCar(context);
        foreach (var x in new[] { 140.0, 290, 440 }) Coupling(context, x);
        Coach(context, 150, 140, Red, DeepRed, Green);
        Coach(context, 300, 140, Green, DeepGreen, Gold);
        Engine(context, 450, false);
    }

    /// <summary>
    /// The classic coach is drawn inline, 120 wide from 150 to 270, with three windows split by a
    /// bar. The engine starts at 280.
    /// </summary>
    private static void DrawClassicTrain(DrawingContext context)
    {
        FlatCar(context);
        foreach (var x in new[] { 140.0, 270 }) Coupling(context, x);
        SnowballPaint.Rounded(context, 150, 12, 120, 8, 2, Iron);
        SnowballPaint.Rounded(context, 152, 18, 116, 56, 5, Green);
        SnowballPaint.Box(context, 152, 18, 116, 10, DeepGreen);
        context.DrawRoundedRectangle(null, SnowballPaint.Stroke(Gold, 1.6, round: true), new(156, 22, 108, 48), 4, 4);
        foreach (var window in new[] { 166.0, 196, 226 })
        {
            SnowballPaint.Rounded(context, window, 38, 22, 22, 4, Glass);
            Line(context, DeepGreen, 1.5, (window + 11, 38), (window + 11, 60));
        }
        SnowballPaint.Rounded(context, 146, 72, 128, 10, 4, DeepRed);
        SnowLine(context, 148, 272, 82, 4);
        Garland(context, 156, 264, 32, Green);
        Engine(context, 280, true);
    }

    private static void FlatCar(DrawingContext context)
    {
        SnowballPaint.Rounded(context, 4, 18, 136, 8, 2, Wood);
        // Plank seams every 14 pixels from x = 10: 10, 24, … up to 122, nine seams in all.
        for (var x = 10.0; x < 136; x += 14) SnowballPaint.Box(context, x, 18, 1.2, 8, DeepWood);
        SnowballPaint.Rounded(context, 10, 12, 124, 7, 2, Red);
        Garland(context, 8, 136, 27, Green);
        SnowLine(context, 6, 138, 26, 3);
    }

    private static void Coupling(DrawingContext context, double x) => Line(context, Iron, 3, (x, 12), (x + 10, 12));

    /// <summary>
    /// Iron base, painted body with a dark top band, a gold line, a dark sill, snow, windows and a
    /// garland, in that order so each layer paints over the one before.
    /// </summary>
    private static void Coach(DrawingContext context, double x, double width, Brush paint, Brush dark, Brush rope)
    {
        SnowballPaint.Rounded(context, x, 12, width, 8, 2, Iron);
        SnowballPaint.Rounded(context, x + 2, 16, width - 4, 62, 6, paint);
        SnowballPaint.Box(context, x + 2, 16, width - 4, 8, dark);
        Line(context, Gold, 1.4, (x + 6, 72), (x + width - 6, 72));
        SnowballPaint.Rounded(context, x - 4, 76, width + 8, 10, 4, dark);
        SnowLine(context, x - 2, x + width + 2, 86, 4);
        // Windows are 26 apart while there is room before the last 10 pixels. For a 140-wide coach
        // at 150 they start at 160, 186, 212, 238 and 264, five in all.
        for (var window = x + 10; window < x + width - 10; window += 26)
        {
            SnowballPaint.Rounded(context, window, 38, 18, 24, 4, Glass);
            SnowballPaint.Rounded(context, window, 38, 18, 8, 2, SnowballPaint.Solid(1, 0.9, 0.4, 0.6));
            Line(context, dark, 1.5, (window + 9, 38), (window + 9, 62));
        }
        Garland(context, x + 6, x + width - 6, 33, rope);
    }

    private static void Engine(DrawingContext context, double x, bool classic)
    {
        // The engine always runs to the end of its layout, so its width and every front-end
        // position follow from the layout's Length.
        var end = classic ? ClassicLayout.Length : KoiLayout.Length;
        SnowballPaint.Rounded(context, x, 12, end - x, 8, 2, Iron);
        SnowballPaint.Rounded(context, x + 2, 18, 52, 68, 5, Red);
        if (!classic)
        {
            // Only the big train draws this dark panel with a red rule and a side post behind the
            // cab. The firebox rectangle in KoiLayout lies inside it.
            SnowballPaint.Box(context, x - 8, 20, 32, 28, SnowballPaint.Solid(0.12, 0.08, 0.08));
            SnowballPaint.Box(context, x - 8, 48, 32, 2, Red);
            SnowballPaint.Rounded(context, x - 10, 18, 4, 68, 1.5, DeepRed);
        }
        SnowballPaint.Box(context, x + 2, 18, 52, 9, DeepRed);
        SnowballPaint.Rounded(context, x + 10, 44, 36, 28, 4, Glass);
        Line(context, DeepRed, 2, (x + 28, 44), (x + 28, 72));
        SnowballPaint.Rounded(context, x - 4, 84, 64, 10, 4, DeepRed);
        SnowLine(context, x - 2, x + 58, 94, 4);
        context.DrawRoundedRectangle(null, SnowballPaint.Stroke(Gold, 1.6, round: true), new(x + 6, 22, 44, 60), 4, 4);
        var cylinderLeft = x + 52;
        // The cylinder spans from 52 past the cab to 8 short of the end: 580 − 502 − 8 = 70 for
        // the big train and 436 − 332 − 8 = 96 for the classic.
        var cylinderWidth = end - cylinderLeft - 8;
        SnowballPaint.Rounded(context, cylinderLeft, 24, cylinderWidth, 50, 14, DeepRed);
        SnowballPaint.Rounded(context, cylinderLeft, 34, cylinderWidth, 30, 12, Red);
        SnowballPaint.Box(context, cylinderLeft + 8, 60, cylinderWidth - 12, 6, SnowballPaint.Solid(1, 1, 1, 0.18));
        foreach (var stripe in new[] { cylinderLeft + 20, cylinderLeft + 46 })  SnowballPaint.Box(context, stripe, 24, 4, 50, Gold);
        // front is the centre of the lamp ovals, 8 short of the end. smokeX, 32 short of it, must
        // match the layout's Chimney.X.
        var front = end - 8;
        SnowballPaint.Oval(context, front, 49, 10, 25, DeepRed);
        SnowballPaint.Oval(context, front, 49, 7, 7, Gold);
        SnowballPaint.Oval(context, front, 49, 4, 4, Glass);
        var smokeX = end - 32;
        Fill(context, Iron, (smokeX - 6, 72), (smokeX + 6, 72), (smokeX + 10, 100), (smokeX - 10, 100));
        SnowballPaint.Rounded(context, smokeX - 13, 98, 26, 6, 2, Gold);
        SnowballPaint.Rounded(context, cylinderLeft + 24, 70, 18, 12, 6, Gold);
        SnowballPaint.Oval(context, cylinderLeft + 33, 82, 7, 5, Gold);
        // A green ring of radius 9 with four red dots at its top, bottom and sides, and a small
        // red oval 9 pixels off its centre.
        context.DrawEllipse(null, SnowballPaint.Stroke(Green, 5, round: true), new(front - 13, 47), 9, 9);
        foreach (var (x1, y1) in (ReadOnlySpan<(double, double)>)[(0, 9), (9, 0), (0, -9), (-9, 0)]) SnowballPaint.Oval(context, front - 13 + x1, 47 + y1, 1.8, 1.8, Red);
        SnowballPaint.Oval(context, front - 13, 38, 3.4, 2.2, Red);
        // An iron wedge at the front, from y 2 to 24, crossed by four grey strokes at rows 5, 10,
        // 15 and 20. Each stroke ends 2.8 pixels shorter than the one before, following the
        // wedge's slanted side.
        Fill(context, Iron, (front - 8, 2), (front + 8, 2), (front - 2, 24), (front - 8, 24));
        var pane = SnowballPaint.Shape(path =>
        {
            for (var i = 0; i < 4; i++)
            {
                var row = 5.0 + i * 5;
                SnowballPaint.Begin(path, front - 7, row, closed: false);
                SnowballPaint.Line(path, front + 7 - i * 2.8, row);
            }
        });
        context.DrawGeometry(null, SnowballPaint.Stroke(SnowballPaint.Solid(0.55, 0.55, 0.6), 1.2, round: true), pane);
        SnowLine(context, cylinderLeft + 4, front - 4, 73, 3);
        Line(context, Gold, 1.4, (cylinderLeft + 52, 74), (cylinderLeft + 52, 84));
        Fill(context, Gold, (cylinderLeft + 48, 74), (cylinderLeft + 56, 74), (cylinderLeft + 54, 82), (cylinderLeft + 50, 82));
    }

    /// <summary>Snow along a rail, bumps and all, the design's path.</summary>
    public static void SnowLine(DrawingContext context, double from, double to, double y, double thick)
    {
        // Quadratic bumps of up to 9 pixels, with the control point 2.2 off the line at each
        // midpoint. The last bump is shortened to end exactly at 'to': from 6 to 138 gives 14 full
        // bumps and one of 6. If from is not below to, only the start point exists.
        var geometry = SnowballPaint.Shape(path => { SnowballPaint.Begin(path, from, y, closed: false); for (var x = from; x < to;) { var step = Math.Min(to, x + 9); SnowballPaint.Quad(path, step, y, (x + step) / 2, y + 2.2); x = step; } });
        context.DrawGeometry(null, SnowballPaint.Stroke(SnowWhite, thick, round: true), geometry);
    }

    private static void Garland(DrawingContext context, double from, double to, double y, Brush rope)
    {
        // Swags are 24 pixels long with their control point 6 off the line, and the last swag is
        // shortened to reach 'to' exactly.
        var geometry = SnowballPaint.Shape(path => { SnowballPaint.Begin(path, from, y, closed: false); for (var x = from; x < to;) { var step = Math.Min(to, x + 24); SnowballPaint.Quad(path, step, y, (x + step) / 2, y - 6); x = step; } });
        context.DrawGeometry(null, SnowballPaint.Stroke(rope, 2.6, round: true), geometry);
        // Bulbs along the rope, red and gold by turns
        var lit = 0;
        // Bulbs hang midway along each full swag, starting 12 from the start. From 8 to 136 they
        // fall at 20, 44, 68, 92 and 116, coloured red, gold, red, gold, red.
        for (var x = from + 12; x < to; x += 24)
        {
            SnowballPaint.Oval(context, x, y - 4.2, 2.2, 2.2, lit % 2 == 0 ? Red : Gold);
            lit++;
        }
    }

    /// <summary>
    /// Bulbs are counted across every run, not restarted per run, so the even/odd split between
    /// groups 0 and 1 carries on from one run to the next.
    /// </summary>
    private static void DrawLights(DrawingContext context, int group)
    {
        if (Chosen == Look.Classic)
        {
            // With four colours and only even or odd indices per group, group 0 shows colours 0
            // and 2 and group 1 shows colours 1 and 3.
            Color[] colors = [SnowballPaint.Rgb(1.0, 0.25, 0.3), SnowballPaint.Rgb(1.0, 0.85, 0.2), SnowballPaint.Rgb(0.3, 0.75, 1.0), SnowballPaint.Rgb(0.4, 0.9, 0.45)];
            var index = 0;
            // Runs are 12 apart, starting 6 in: 156 to 264 gives ten bulbs and 286 to 334 gives
            // five.
            foreach (var (from, to, y) in (ReadOnlySpan<(double From, double To, double Y)>)[(150, 270, 85), (280, 338, 97)])
            {
                for (var x = from + 6; x < to; x += 12)
                {
                    if (index % 2 == group)
                    {
                        var color = colors[index % colors.Length];
                        SnowballPaint.Oval(context, x, y, 3.6, 3.6, Brand.Solid(color, 0.35));
                        SnowballPaint.Oval(context, x, y, 1.9, 2.3, Brand.Solid(color, 1));
                    }
                    index++;
                }
            }
            return;
        }
        var n = 0;
        var fairy = SnowballPaint.Solid(1, 0.9, 0.6, 0.35);
        // Runs are 10 apart starting 5 in, all in one warm colour: a faint halo under a small
        // core.
        foreach (var (from, to, y) in (ReadOnlySpan<(double, double, double)>)[
            (8, 136, 30), (148, 292, 89), (152, 288, 15), (298, 442, 89), (302, 438, 15),
            (448, 508, 97), (452, 500, 15), (506, 572, 77)])
        {
            for (var x = from + 5; x < to; x += 10)
            {
                if (n % 2 == group)
                {
                    SnowballPaint.Oval(context, x, y, 3.4, 3.4, fairy);
                    SnowballPaint.Oval(context, x, y, 1.7, 2, Warm);
                }
                n++;
            }
        }
    }

    /// <summary>
    /// Drawn in a box from 0 to 2 × radius with its centre at (radius, radius), the centre Show
    /// pivots on: an iron rim, a red disc inset by 2, six spokes 60° apart and a gold hub.
    /// </summary>
    private static void DrawWheel(DrawingContext context, double radius)
    {
        SnowballPaint.Oval(context, radius, radius, radius, radius, Iron);
        SnowballPaint.Oval(context, radius, radius, radius - 2, radius - 2, Red);
        var spokes = SnowballPaint.Shape(path =>
        {
            for (var i = 0; i < 6; i++)
            {
                var angle = i / 6.0 * Math.PI * 2;
                SnowballPaint.Begin(path, radius, radius, closed: false);
                SnowballPaint.Line(path, radius + Math.Cos(angle) * (radius - 2), radius + Math.Sin(angle) * (radius - 2));
            }
        });
        // Drivers of radius 14 get 2-pixel spokes; the small wheels, radius 8 or 7, get 1.4.
        context.DrawGeometry(null, SnowballPaint.Stroke(Gold, radius > 10 ? 2 : 1.4, round: true), spokes);
        SnowballPaint.Oval(context, radius, radius, radius * 0.25, radius * 0.25, Gold);
    }

    private static void DrawFlame(DrawingContext context, double width, double height, int hot)
    {
        Color[] colors = [SnowballPaint.Rgb(1, 0.45, 0.1, 0.95), SnowballPaint.Rgb(1, 0.72, 0.2, 0.95), SnowballPaint.Rgb(1, 0.95, 0.6, 0.95)];
        // A teardrop from (0, 0) to (width, 0), peaking at (width / 2, height), through two
        // quadratic curves, so Show can pivot it at (width / 2, 0), the middle of its base.
        var geometry = SnowballPaint.Shape(path => { SnowballPaint.Begin(path, 0, 0, closed: true); SnowballPaint.Quad(path, width / 2, height, width * 0.1, height * 0.7); SnowballPaint.Quad(path, width, 0, width * 0.9, height * 0.7); });
        // 'hot' is the flame's index from the constructor and must be 0, 1 or 2 to index the three
        // colours.
        context.DrawGeometry(Brand.Solid(colors[hot], 1), null, geometry);
    }

    private static void DrawGlow(DrawingContext context)
    {
        // With absolute mapping, the colour holds its full alpha out to 2 pixels from the centre
        // and then fades to transparent at 35.
        var brush = new RadialGradientBrush(SnowballPaint.Stops(
            (SnowballPaint.Rgb(1, 0.6, 0.2, 0.75), 0),
            (SnowballPaint.Rgb(1, 0.6, 0.2, 0.75), 2.0 / 35),
            (SnowballPaint.Rgb(1, 0.5, 0.15, 0), 1)))
        { MappingMode = BrushMappingMode.Absolute, GradientOrigin = new(35, 35), Center = new(35, 35), RadiusX = 35, RadiusY = 35 };
        context.DrawEllipse(brush, null, new(35, 35), 35, 35);
    }

    /// <summary>The design's headlight cone, its gradient fading toward the far end, in the lamp's own units.</summary>
    private static void DrawBeam(DrawingContext context)
    {
        // The narrow end is 10 tall at x 0, from y 40 to 50, and the wide end is 90 tall at x 150;
        // the gradient runs the same 150 pixels from alpha 0.55 to 0.
        var geometry = SnowballPaint.Shape(path => { SnowballPaint.Begin(path, 0, 40, closed: true); SnowballPaint.Line(path, 150, 0); SnowballPaint.Line(path, 150, 90); SnowballPaint.Line(path, 0, 50); });
        var brush = new LinearGradientBrush(SnowballPaint.Rgb(1, 0.95, 0.7, 0.55), SnowballPaint.Rgb(1, 0.95, 0.7, 0), new(0, 45), new(150, 45)) { MappingMode = BrushMappingMode.Absolute };
        context.DrawGeometry(brush, null, geometry);
    }

    private static void DrawNote(DrawingContext context)
    {
        var pen = SnowballPaint.Stroke(SnowballPaint.Solid(0.75, 0.78, 0.85), 1);
        // The half-pixel inset with a 1-pixel pen keeps the outline within the 24 × 17 box from
        // the origin.
        context.DrawRoundedRectangle(SnowWhite, pen, new(0.5, 0.5, 23, 16), 2, 2);
        var fold = SnowballPaint.Shape(path => { SnowballPaint.Begin(path, 1, 16, closed: false); SnowballPaint.Line(path, 12, 8); SnowballPaint.Line(path, 23, 16); });
        context.DrawGeometry(null, pen, fold);
        SnowballPaint.Oval(context, 12, 8.5, 2.6, 2.6, Red);
    }

    #endregion

    #region Poses and layouts

    public readonly record struct ElfPose(double X, double Y, bool Walking, bool Carrying, bool FacingOut, bool Hopping)
    {
        public bool Waving { get; init; }
        public double Lift { get; init; } = 1;
        public double Setting { get; init; }
    }

    /// <summary>
    /// The init properties' defaults run only through this constructor; default(Moment) leaves
    /// CargoShown false and DropHeight 0.
    /// </summary>
    public readonly record struct Moment(double Center, double Bottom, double Way, double Alpha, double Travelled, bool Moving, double Time, bool HoldsNote, bool Venting)
    {
        public bool CargoShown { get; init; } = true;
        public ElfPose? Elf { get; init; }
        public double? DropSince { get; init; }
        public double DropHeight { get; init; } = Roof;
        public Frame? Clip { get; init; }
    }

    /// <summary>
    /// One record per train: wheel positions and radii, driver axles, the emission points for smoke
    /// and steam, an optional firebox, the lamp and the roof elf's place.
    /// </summary>
    private sealed record Layout(double Length, (double, double)[] SmallWheels, double[] Drivers, double DriverRadius, Point Chimney, Point Cylinders, Rect? Firebox, Point Lamp, double RoofElfX, double RoofHeight);

    #endregion

    #region Smoke, embers and steam

    /// <summary>
    /// Particles for chimney smoke, embers and cylinder steam. Each Due field holds a fractional
    /// count of particles still owed: each step adds dt times a rate and emits one particle for
    /// each whole unit, carrying the remainder. At 30 per second with a 0.05 step, 1.5 is owed, one
    /// puff is emitted and 0.5 carries over.
    /// </summary>
    private sealed class Smoke
    {
        private double _smokeDue;
        private double _emberDue;
        private double _steamDue;

        public void Clear()
        {
            _puffs.Clear();
        }

        public void Step(double dt, bool moving, bool venting, Point chimney, Point cylinders)
        {
            foreach (var puff in _puffs)
            {
                // Velocity is updated before position, so the pull already affects this step's
                // move. Scale is kept from going negative.
                puff.Age += dt;
                puff.Velocity += puff.Pull * dt;
                puff.At += puff.Velocity * dt;
                puff.Scale = Math.Max(0, puff.Scale + puff.Grow * dt);
                puff.Angle += puff.Spin * dt;
                puff.Alpha += puff.Fade * dt;
            }
            // A puff goes at the end of its life or when it fades out, whichever comes first.
            // Smoke starting at alpha 0.85 and fading by 0.33 a second is gone by about 2.6 s,
            // even when its life of 2.8 ± 0.6 is longer.
            _puffs.RemoveAll(puff => puff.Age >= puff.Life || puff.Alpha <= 0);

            // Smoke streams back while moving and hangs over the stack at a standstill
            var drift = moving ? -34.0 : -6;
            // Four smoke puffs a second while moving and one at a standstill; embers below come
            // only while moving, and steam only while venting, at 30 a second.
            _smokeDue += dt * 4 * (moving ? 1 : 0.25);
            while (_smokeDue >= 1)
            {
                _smokeDue--;
                var at = chimney;
                // Each smoke puff and ember starts at a random x within 4 pixels either side of
                // the chimney.
                at.X = chimney.X + SnowballRandom.In(-4, 4);
                _puffs.Add(Emit(at, 34, 14, Math.PI / 2, 0.45, new(drift, 6), 2.8, 0.6, 0.35, 0.12, 0.32, 1.2, 0.85, -0.33, false));
            }

            _emberDue += dt * (moving ? 4 : 0);
            while (_emberDue >= 1)
            {
                _emberDue--;
                var at = chimney;
                at.X = chimney.X + SnowballRandom.In(-4, 4);
                _puffs.Add(Emit(at, 55, 25, Math.PI / 2, 0.4, new(-40, -30), 0.9, 0.3, 0.9, 0.4, 0, 0, 1, -1.1, true));
            }

            _steamDue += dt * (venting ? 30 : 0);
            while (_steamDue >= 1)
            {
                _steamDue--;
                // Steam leaves from the cylinders at a direction of 0.15 radians with a 0.35
                // spread, unlike smoke and embers, which leave at π / 2.
                _puffs.Add(Emit(cylinders, 60, 20, 0.15, 0.35, new(0, 40), 1.1, 0.3, 0.18, 0.08, 0.5, 2, 0.8, -0.85, false));
            }
        }

        /// <summary>
        /// Direction, speed, life and scale each get a random offset: half the range either side
        /// for direction and spin, the full range either side for speed, life and scale. Pull,
        /// grow, alpha and fade are used exactly as given.
        /// </summary>
        private static Puff Emit(Point at, double speed, double speedRange, double direction, double range, Vector pull, double life, double lifeRange, double scale, double scaleRange, double grow, double spinRange, double alpha, double fade, bool ember)
        {
            var angle = direction + SnowballRandom.In(-range / 2, range / 2);
            var pace = speed + SnowballRandom.In(-speedRange, speedRange);
            return new Puff
            {
                At = at,
                Velocity = new(Math.Cos(angle) * pace, Math.Sin(angle) * pace),
                Pull = pull,
                Life = life + SnowballRandom.In(-lifeRange, lifeRange),
                Scale = scale + SnowballRandom.In(-scaleRange, scaleRange),
                Grow = grow,
                Spin = SnowballRandom.In(-spinRange / 2, spinRange / 2),
                Alpha = alpha,
                Fade = fade,
                Ember = ember,
            };
        }

        public void Draw(DrawingContext context)
        {
            foreach (var puff in _puffs)
            {
                // Alpha can drift outside 0 to 1 between steps, so it is clamped before use. Every
                // Push below is paired with a Pop, so the stack is balanced.
                context.PushOpacity(Math.Clamp(puff.Alpha, 0, 1));
                if (puff.Ember)
                {
                    var radius = 2.2 * puff.Scale;
                    context.DrawEllipse(Spark, null, puff.At, radius, radius);
                }
                else
                {
                    // At scale 1 a puff is drawn 48 pixels across, centred on its position and
                    // turned about that centre by its angle.
                    var size = 48 * puff.Scale;
                    context.PushTransform(new MatrixTransform(SnowballPaint.Pose(0, 0, 1, 1, puff.Angle, puff.At.X, puff.At.Y)));
                    context.DrawImage(Cloud, new Rect(-size / 2, -size / 2, size, size));
                    context.Pop();
                }
                context.Pop();
            }
        }

        /// <summary>A soft 48-pixel cloud of five overlapping blobs, shared by every smoke and steam puff.</summary>
        private static ImageSource MakeCloud()
        {
            var group = new DrawingGroup();
            using (var context = group.Open())
            {
                // The transparent 48 × 48 rectangle fixes the drawing's bounds, so the image is
                // exactly 48 square with the blobs centred. That matches Draw's centring at minus
                // half the size.
                context.DrawRectangle(Brushes.Transparent, null, new Rect(0, 0, 48, 48));
                foreach (var (x, y, radius) in new (double, double, double)[] { (24, 24, 13), (15, 21, 9), (32, 20, 9.5), (20, 31, 8), (30, 30, 7) })
                {
                    var brush = new RadialGradientBrush(SnowballPaint.Stops(
                        (SnowballPaint.Rgb(0.98, 0.98, 1, 0.9), 0),
                        (SnowballPaint.Rgb(0.96, 0.97, 1, 0.35), 0.5),
                        (SnowballPaint.Rgb(0.94, 0.96, 1, 0), 1)))
                    { MappingMode = BrushMappingMode.Absolute, GradientOrigin = new(x, y), Center = new(x, y), RadiusX = radius, RadiusY = radius };
                    context.DrawEllipse(brush, null, new(x, y), radius, radius);
                }
            }
            // Frozen so that the one static image can be shared by every puff and every instance.
            group.Freeze();
            var image = new DrawingImage(group);
            image.Freeze();
            return image;
        }

        private readonly List<Puff> _puffs = [];

        private static readonly ImageSource Cloud = MakeCloud();
        private static readonly SolidColorBrush Spark = SnowballPaint.Solid(1, 0.62, 0.15);

        /// <summary>
        /// A class, not a struct, so Step's foreach can change each puff in place inside the list.
        /// </summary>
        private sealed class Puff
        {
            public Point At;
            public Vector Velocity;
            public Vector Pull;
            public double Age;
            public double Life;
            public double Scale;
            public double Grow;
            public double Angle;
            public double Spin;
            public double Alpha;
            public double Fade;
            public bool Ember;
        }
    }

    #endregion
}
