using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using static MeldaFen.SnowballPaint;

namespace MeldaFen;

/// <summary>
/// Two snowmen get bored of the snow.
/// 
/// One, or both,
/// make a snowball, bigger than a football, smaller than a beach ball,
/// and a little of one start rolling thoughtfully across the desktop.
/// 
/// It has no bad intentions. It does not even go anywhere near the ploughs.
/// It gets in the way anyway.
/// </summary>
internal sealed partial class SnowmanFight
{
    /// <summary>Covers everyone's window - a ball starts almost anywhere.</summary>
    private const float BurstArea = 380f;

    /// <summary>
    /// Distance from a standing man to the plough's front that starts a panic. It is also the
    /// margin that keeps a new bout from starting.
    /// </summary>
    private const double PloughSight = 420;
    /// <summary>
    /// Upper and lower limits of a man's height in px. Tallest is also read as a plain 44 in the
    /// story spacing, the Over throw and the bubble drawing.
    /// </summary>
    private const double Tallest = 44;
    private const double Shortest = 26;
    /// <summary>
    /// Share of the height from the screen's MinY to the dock bottom that a man may take.
    /// </summary>
    private const double DockShare = 0.62;
    /// <summary>
    /// Half-width of the ground when there is no wide dock: 720 px centred on the screen.
    /// </summary>
    private const double GroundReach = 360;
    private const double NarrowestDock = 280;
    private const double PanelMargin = 60;
    private const double PanelHeight = 180;
    private const double ManWidth = 70;

    private readonly SnowballFeed _feed;

    private readonly DailyVisits _visits = new("lastSnowmanFight", Visitor.Snowmen, 7_200, 14_400);

    private Bout? _bout;

    /// <summary>
    /// Whoever is down there has made a snowball to show someone. Take them at their word -
    /// one journey, not a shrug of the shoulders and another five hours.
    /// </summary>
    private bool _sent;

    /// <summary>
    /// The variant asked for with Send, kept until a bout actually starts.
    /// </summary>
    private Variant? _sentVariant;

    /// <summary>Never the same story twice over.</summary>
    private Variant? _lastVariant;

    /// <summary>Whose show it is now, across runs of it - so nobody gets every storm.</summary>
    private int _turn;

    /// <summary>How the last story ended - and who asked.</summary>
    private Ending? _lastEnding;

    private SnowmanFightPanel? _panel;

    /// <summary>
    /// Every easing helper clamps progress to 0..1, so out-of-range times hold at an end.
    /// </summary>
    private static double Clamped(double value) => Math.Min(Math.Max(value, 0), 1);

    /// <summary>
    /// Smoothstep, 3t² − 2t³. Example: 0.25 gives 0.15625 and 0.5 gives 0.5.
    /// </summary>
    private static double Ease(double value)
    {
        var t = Clamped(value);
        return t * t * (3 - 2 * t);
    }

    private static double Mix(double from, double to, double progress) => from + (to - from) * Clamped(progress);

    /// <summary>
    /// Zero at both ends, with a peak of 1 at 0.5.
    /// </summary>
    private static double Arc(double value) => Math.Sin(Math.PI * Clamped(value));

    /// <summary>
    /// Needs a non-empty array, since an empty one fails on index 0.
    /// </summary>
    private static T Pick<T>(T[] items) => items[Random.Shared.Next(items.Length)];

    public SnowmanFight(SnowballFeed feed) => _feed = feed;

    public void Start(double now) => _visits.Start(now);

    /// <summary>
    /// Also drops a pending Send.
    /// </summary>
    public void Stop()
    {
        _bout = null;
        _sent = false;
        _sentVariant = null;
        _visits.Stop();
        _panel?.Hide();
    }

    /// <summary>See the snowmen fight - right away. <paramref name="variant"/> picks the story (null at random).</summary>
    public void Send(Variant? variant = null)
    {
        // Only flags the request. The bout starts when Begin next finds a screen, and until then
        // the flag stays set.
        _sent = true;
        _sentVariant = variant;
    }

    /// <summary>Down there and not finished.</summary>
    public bool Busy => _bout is not null;

    /// <summary>Somewhere to stand, for whoever is up there at the time - a move under stands on the men.</summary>
    public IEnumerable<Santa.Obstacle> Standing
    {
        get
        {
            // The iterator runs lazily. Taking a local copy keeps one enumeration on a single bout
            // even if _bout is cleared meanwhile.
            var bout = _bout;
            if (bout is null) yield break;
            for (var i = 0; i < bout.Men.Length; i++)
            {
                var man = bout.Men[i];
                if (man.Gone) continue;
                // A man not yet on stage is nothing to stand on.
                if (man.Current?.Kind == MoveKind.Offstage) continue;
                // 35 is the rig's body centre; the obstacle runs from the floor to the man's
                // scaled height.
                var half = 35 * bout.Size(i);
                yield return new Santa.Obstacle(bout.Screen, man.X - half, man.X + half, bout.Floor, bout.Floor + Rig.Tall * bout.Size(i));
            }
        }
    }

    public void Step(double now, double dt, IReadOnlyList<Snowplough.Screen> screens, Snowplough.PloughRun? plough)
    {
        _visits.Tick(now);
        if (_bout is null) Begin(now, screens, plough);
        var bout = _bout;
        if (bout is null) return;

        var screen = bout.Screen;
        var shown = screens.FirstOrDefault(s => s.Frame == screen);

        // A plough coming near a man still standing sends them both running.
        if (plough is { } p && p.Screen == screen
            && bout.Men.Any(m => !m.Gone && m.HatFrom is null && Math.Abs((m.X - p.Front) * p.Way) < PloughSight))
        {
            bout.Panic(p.Front, p.Way);
        }

        // Advance before Play, so effects from this frame are shown or published in the same
        // frame.
        bout.Advance(dt);
        Play(bout);

        // Over, or its screen has gone - clear up and wait for the next visit.
        if (bout.Finished || shown is null)
        {
            _bout = null;
            // Only a scheduled visit restarts the wait; a requested bout does not push the next
            // visit back.
            if (!bout.Sent) _visits.WaitAgain(now);
            Panel.Hide();
            return;
        }
        // The bout keeps running while its screen is not shown; only the drawing is hidden.
        Panel.Show(bout, shown.Shown, dt);
    }

    /// <summary>
    /// Somewhere to see this with nothing about to do - an empty screen that is awake.
    /// Never one somebody is sitting at.
    /// </summary>
    private void Begin(double now, IReadOnlyList<Snowplough.Screen> screens, Snowplough.PloughRun? plough)
    {
        // A request skips the visit schedule.
        if (!_sent && !_visits.Due(now)) return;

        // "See the snowmen fight" - now, and exactly the story that was asked for (or a
        // random one when nobody picked).
        var sent = _sent;
        var sentVariant = _sentVariant;
        var loop = ScreenTour.On ? ScreenTour.Rows(screens).SelectMany(row => row).ToList() : null;
        // With the tour on, screens are taken row by row and picked by _turn, whether shown or
        // not. Otherwise the first shown screen with a wide dock is used, else any shown one.
        var screen = loop is not null
            ? (loop.Count == 0 ? null : loop[_turn % loop.Count])
            : screens.FirstOrDefault(s => s.Shown && HasWideDock(s)) ?? screens.FirstOrDefault(s => s.Shown);
        // Returning before _sent is cleared keeps a request pending, so it is retried on the next
        // Step.
        if (screen is null) return;

        // A screen with a dock has somewhere to stand and a floor to stand on - one
        // without waits rather than improvising in mid-air. The puppet can be floating
        // over any desktop, so the big screens get their turn.
        var dock = HasWideDock(screen) ? screen.Dock : null;

        var middle = screen.Frame.MinX + screen.Frame.Width / 2;
        var minX = dock?.MinX ?? middle - GroundReach;
        var maxX = dock?.MaxX ?? middle + GroundReach;

        // Never while that screen is being ploughed - hitting a plough usually finishes
        // the fighting, and the other screens take a while to clear that man too.
        if (plough is { } pl && pl.Screen == screen.Frame && pl.Front > minX - PloughSight && pl.Front < maxX + PloughSight) return;

        // Ploughing, or waiting out of the tour, never used up anyone's guest turn.
        _sent = false;
        _sentVariant = null;
        // Moves the tour on, so consecutive bouts go to the next screen in the loop.
        _turn++;
        // Only scheduled visits are noted.
        if (!sent) _visits.NoteCame();

        // Just under the dock's bottom, or the screen's own MinY without a dock.
        var floor = dock?.Bottom - 1 ?? screen.Frame.MinY;
        // Example: a dock bottom 60 px above the screen's MinY gives 60 × 0.62 = 37.2, inside 26
        // to 44, so scale 37.2 / 58 ≈ 0.64.
        var tallest = dock is { } d ? Math.Min(Math.Max((d.Bottom - screen.Frame.MinY) * DockShare, Shortest), Tallest) : Tallest;

        // Never the same story twice in a row.
        var variant = sentVariant ?? Pick(Enum.GetValues<Variant>().Where(v => v != _lastVariant).ToArray());
        _lastVariant = variant;

        var story = new Story(variant, minX, maxX, tallest / Rig.Tall, _lastEnding);
        // Both and Backstab leave Picked null, so the ending to avoid carries over.
        _lastEnding = story.Picked ?? _lastEnding;
        _bout = new Bout(screen.Frame, floor, story.Scale, sent, story);
        // The 120 is twice PanelMargin, giving a margin of 60 on both sides of the stage.
        Panel.Place(new Frame(minX - PanelMargin, floor, maxX - minX + 120, PanelHeight));
        // Clears powder left over from the previous bout.
        Panel.Reset();
        Panel.OrderFront();
    }

    /// <summary>Show what just happened, somewhere the man cannot reach.</summary>
    private void Play(Bout bout)
    {
        // Effects are in stage x; the panel draws from its own left edge.
        var left = Panel.Placed.MinX;
        foreach (var effect in bout.Effects)
        {
            switch (effect)
            {
                case Effect.Puff dust: Panel.Puff(dust.X - left, dust.Y, dust.Count, dust.Speed); break;
                case Effect.Sweat drop: Panel.Sweat(drop.X - left, drop.Y, drop.Way); break;

                // The ball is a real snowball now - it can lie in the way, and the man
                // can hit it back.
                case Effect.Burst burst: _feed.Publish(new SnowBurst(new((float)(burst.X - bout.Screen.MinX), (float)(bout.Floor + burst.Y - bout.Screen.MinY)), BurstArea, System.Numerics.Vector2.Zero), bout.Screen); break;
            }
        }
        // Each effect is handled once.
        bout.Effects.Clear();
    }

    /// <summary>One to see - it is not a screen someone is sitting at.</summary>
    internal static bool HasWideDock(Snowplough.Screen s) => s.Dock is { } d && d.MaxX - d.MinX >= NarrowestDock;

    /// <summary>How a man winds up. He pulls back, throws through, and feels it for a little while after.</summary>
    private sealed record ThrowStyle(double PullBack, double Through, double WindLean, double FollowLean, double Speed, double HandHeight, double Arc)
    {
        /// <summary>
        /// PullBack and Through are front-arm angles. Speed multiplies ThrowSpeed, HandHeight is
        /// the launch height before scaling, and Arc adds peak height per px of distance.
        /// </summary>
        public static readonly ThrowStyle Overhand = new(PullBack: 0.8, Through: -1.2, WindLean: -0.22, FollowLean: 0.28, Speed: 1, HandHeight: 42, Arc: 0.22);
        public static readonly ThrowStyle Sidearm = new(PullBack: 1.7, Through: -1.75, WindLean: -0.14, FollowLean: 0.32, Speed: 1.25, HandHeight: 30, Arc: 0.08);
        public static readonly ThrowStyle Lob = new(PullBack: 2.7, Through: -0.7, WindLean: 0.12, FollowLean: 0.05, Speed: 0.72, HandHeight: 24, Arc: 0.5);
        public static readonly ThrowStyle Hopping = new(PullBack: 0.9, Through: -1.2, WindLean: -0.2, FollowLean: 0.28, Speed: 1, HandHeight: 54, Arc: 0.22);
        public static readonly ThrowStyle Spin = new(PullBack: 0.8, Through: -1.3, WindLean: -0.22, FollowLean: 0.28, Speed: 1.1, HandHeight: 42, Arc: 0.16);
        /// <summary>
        /// Apply tells styles apart with record equality, so no two may share every value. Overhand
        /// and Hopping differ only in HandHeight.
        /// </summary>
        public static readonly ThrowStyle[] All = [Overhand, Sidearm, Lob, Hopping, Spin];
    }

    /// <summary>One thing a man does, with how much of it - a person reads his own script with feeling.</summary>
    private sealed class Move
    {
        /// <summary>
        /// Fields used depend on Kind: Time for timed moves, and To for Walk, Stumble and the wall
        /// spot in Build.
        /// </summary>
        public MoveKind Kind { get; }
        public double Time { get; init; }
        public double To { get; init; }
        public Gait Gait { get; init; }
        public Face? Look { get; init; }
        public Emote? Sign { get; init; }
        public bool Tremble { get; init; }
        public bool Away { get; init; }
        public Aim Aim { get; init; }
        public Reaction Reaction { get; init; }

        private Move(MoveKind kind) => Kind = kind;
        public static Move Offstage(double time) => new(MoveKind.Offstage) { Time = time };
        public static Move Walk(double to, Gait gait, Face? look = null, Emote? sign = null) => new(MoveKind.Walk) { To = to, Gait = gait, Look = look, Sign = sign };
        public static Move Wait(double time, Face? look = null, Emote? sign = null, bool tremble = false) => new(MoveKind.Wait) { Time = time, Look = look, Sign = sign, Tremble = tremble };
        public static Move Jump(Face? look = null, Emote? sign = null) => new(MoveKind.Jump) { Look = look, Sign = sign };
        public static Move Turn(bool away) => new(MoveKind.Turn) { Away = away };
        public static Move WindUp(Face look) => new(MoveKind.WindUp) { Look = look };
        public static Move Release(Aim aim) => new(MoveKind.Release) { Aim = aim };
        public static Move Brace(Reaction reaction) => new(MoveKind.Brace) { Reaction = reaction };
        /// <summary>
        /// Shared instances hold no progress; clock and index live on the Fighter.
        /// </summary>
        public static readonly Move Rise = new(MoveKind.Rise);
        public static readonly Move Scoop = new(MoveKind.Scoop);
        public static readonly Move DropBall = new(MoveKind.DropBall);
        public static readonly Move Shove = new(MoveKind.Shove);
        public static Move Stumble(double to) => new(MoveKind.Stumble) { To = to };
        public static Move Lie(double time) => new(MoveKind.Lie) { Time = time };
        public static readonly Move GetUp = new(MoveKind.GetUp);
        public static readonly Move Crumble = new(MoveKind.Crumble);
        public static Move Stagger(double time) => new(MoveKind.Stagger) { Time = time };
        public static Move Cheer(double time) => new(MoveKind.Cheer) { Time = time };
        public static Move Dance(double time) => new(MoveKind.Dance) { Time = time };
        public static Move Taunt(double time) => new(MoveKind.Taunt) { Time = time };
        public static Move Mourn(double time) => new(MoveKind.Mourn) { Time = time };
        public static Move Pant(double time) => new(MoveKind.Pant) { Time = time };
        public static readonly Move FlagOut = new(MoveKind.FlagOut);
        public static Move Wave(double time) => new(MoveKind.Wave) { Time = time };
        public static readonly Move FlagAway = new(MoveKind.FlagAway);
        public static Move Handshake(double time) => new(MoveKind.Handshake) { Time = time };
        public static Move Build(double at, double time) => new(MoveKind.Build) { To = at, Time = time };
        public static Move Hide(double time) => new(MoveKind.Hide) { Time = time };
        public static Move Peek(double time) => new(MoveKind.Peek) { Time = time };
        public static readonly Move GrabHat = new(MoveKind.GrabHat);
        public static readonly Move Dive = new(MoveKind.Dive);
    }

    /// <summary>Something that just happened and has to be shown - powder, sweat, or a ball left behind.</summary>
    private abstract record Effect
    {
        public sealed record Puff(double X, double Y, int Count, double Speed) : Effect;
        public sealed record Sweat(double X, double Y, double Way) : Effect;
        public sealed record Burst(double X, double Y) : Effect;
    }

    private sealed class Fighter(double x, double way)
    {
        /// <summary>
        /// Multiplies the bout's scale for this man.
        /// </summary>
        public readonly double Size = SnowballRandom.In(0.9, 1.08);

        /// <summary>Their own beat - they are not the same man twice.</summary>
        public readonly double Pace = SnowballRandom.In(0.9, 1.12);

        public double X = x;
        public Move[] Moves = [];
        public ThrowStyle Style = ThrowStyle.Overhand;

        /// <summary>Cut those short and that man's snappier - a style, not a hope.</summary>
        public double ScoopTime = 0.42;
        public double WindTime = 0.34;

        /// <summary>How much each throw means to them - some flinch, some do not.</summary>
        public double Flair = 1;

        /// <summary>
        /// Index into Moves, seconds into the current move, and whether its Begin has run.
        /// </summary>
        public int Index;
        public double Clock;
        public bool Began;
        public double Walked;
        public bool Turned, Flag, Holding, Gone, Targeted;

        /// <summary>Where a stumble started from.</summary>
        public double From;

        /// <summary>Which way they last looked - so a hat left behind keeps looking the way its wearer went.</summary>
        public double LastWay = way;

        /// <summary>When they crumbled and lost the hat - null while it is up there on their head.</summary>
        public double? HatFrom;

        /// <summary>When they sank into a mound - null while still whole.</summary>
        public double? PileAt;

        /// <summary>Which mound is theirs - null once wind and wheels have scattered it.</summary>
        public int? WornBy;

        /// <summary>Their hot face - and when the next drop leaves it.</summary>
        public double SweatAt;

        /// <summary>
        /// Null once the list is used up; both null ends the act.
        /// </summary>
        public Move? Current => Index < Moves.Length ? Moves[Index] : null;

        /// <summary>
        /// Resets progress only; position, flags and hat state carry over.
        /// </summary>
        public void Load(Move[] list)
        {
            Moves = list;
            Index = 0;
            Clock = 0;
            Began = false;
        }
    }

    /// <summary>How a man stands this frame - everything the rig needs to draw him.</summary>
    private struct FighterPose
    {
        /// <summary>
        /// Front and Back are arm angles in radians, Lift is height above the floor, and Way is ±1
        /// for mirroring.
        /// </summary>
        public double X;
        public double Way;
        public double Lift;
        public double Lean;
        public double Squash;
        /// <summary>
        /// Null lets Rig widen as he squashes: 1 + (1 − Squash) / 2, so 0.8 gives 1.1.
        /// </summary>
        public double? Wide;
        public double Front;
        public double Back;
        public Face Look;
        public Emote? Sign;
        public double Bubble;
        public bool Holding;
        public bool Flag;
        public bool Hat;
        public bool Visible;

        /// <summary>
        /// A default struct would have Squash 0 and be invisible; this sets drawable defaults.
        /// </summary>
        public FighterPose(double x, double way)
        {
            X = x;
            Way = way;
            Squash = 1;
            Front = -2.15;
            Back = 2.15;
            Look = Face.Normal;
            Hat = true;
            Visible = true;
        }
    }

    private enum Aim
    {
        Head,
        Over,
        Under,
        Short,
        Wall,
        Low,
        Wide,
        Shy,
    }

    /// <summary>
    /// Art.Emotes is built in value order and indexed by (int), so values must stay contiguous from
    /// 0.
    /// </summary>
    private enum Emote
    {
        Alert,
        Question,
        Heart,
    }

    /// <summary>
    /// Art.Faces is built in value order and indexed by (int), so values must stay contiguous from
    /// 0.
    /// </summary>
    private enum Face
    {
        Normal,
        Blink,
        Happy,
        Shock,
        Dizzy,
        Angry,
        Sly,
        Sad,
    }

    private enum Gait
    {
        Waddle,
        Trot,
        Run,
        Tiptoe,
        Backward,
    }

    private enum MoveKind
    {
        Offstage,
        Rise,
        Walk,
        Wait,
        Jump,
        Turn,
        Scoop,
        WindUp,
        Release,
        Brace,
        DropBall,
        Shove,
        Stumble,
        Lie,
        GetUp,
        Crumble,
        Stagger,
        Cheer,
        Dance,
        Taunt,
        Mourn,
        Pant,
        FlagOut,
        Wave,
        FlagAway,
        Handshake,
        Build,
        Hide,
        Peek,
        GrabHat,
        Dive,
    }

    private enum Reaction
    {
        Duck,
        Hop,
        Take,
        Cheer,
        Crouch,
        Lean,
        Spin,
        Watch,
        Flinch,
    }

    /// <summary>Which of you it is - and how many there are to go round.</summary>
    public enum Variant
    {
        /// <summary>Nothing happens but nothing gets done - someone lands both, or nobody does.</summary>
        Quick,

        /// <summary>The story that has always been told - words between throws, a time, then down.</summary>
        Long,

        /// <summary>Somebody lands one, and then the other. Nothing is allowed to stay down.</summary>
        Both,

        /// <summary>Somebody gets both themselves - and then the other has their hat off.</summary>
        Backstab,
    }

    /// <summary>How the winner leaves once the other has crumbled.</summary>
    private enum Ending
    {
        /// <summary>
        /// Flee is the default branch in Finish.
        /// </summary>
        Flee,
        Dance,
        StealHat,
        Mourn,
    }

    private SnowmanFightPanel Panel => _panel ??= new();

    /// <summary>Somewhere to be seen - never in front of the space it was asked away from.</summary>
    private sealed partial class SnowmanFightPanel : SnowballWindow
    {
        protected override bool OnDesk => true;

        private readonly SnowballStage _stage;
        private readonly SnowballLayer _wall;
        private readonly SnowballLayer _tossedFlag;
        private readonly List<Rig> _rigs = [];
        private readonly List<Speck> _specks = [];

        public SnowmanFightPanel() : this(new()) { }
        private SnowmanFightPanel(SnowballStage stage) : base(stage, 100, 100)
        {
            _stage = stage;
            // Added back to front: mounds under the men, then the wall, hats, flag, thrown balls
            // and powder on top.
            for (var i = 0; i < 2; i++) _mounds.Add(AddHidden(Art.Mound));
            for (var i = 0; i < 2; i++)
            {
                var rig = new Rig(i);
                stage.Root.Children.Add(rig.Root);
                _rigs.Add(rig);
            }
            _wall = AddHidden(Art.Wall);
            for (var i = 0; i < 2; i++) _flyingHats.Add(AddHidden(Art.Hats[i]));
            _tossedFlag = AddHidden(Art.Flag);
            // Four ball layers. Flights past the fourth are simulated but not drawn.
            for (var i = 0; i < 4; i++) _thrown.Add(AddHidden(Art.SmallBall));

            // Enough powder for a fall - and a burst - while the previous one is still settling.
            for (var i = 0; i < MostPuffs; i++)
            {
                var speck = new Speck();
                stage.Root.Children.Add(speck.Layer);
                _specks.Add(speck);
            }
        }

        /// <summary>
        /// Thrown, knocked-off, and piled snow - all off-screen while unused, so only what
        /// is actually happening gets drawn.
        /// </summary>
        private readonly List<SnowballLayer> _thrown = [];
        private readonly List<SnowballLayer> _flyingHats = [];
        private readonly List<SnowballLayer> _mounds = [];

        private SnowballLayer AddHidden(Drawing picture)
        {
            var layer = new SnowballLayer { Opacity = 0 };
            Art.Paint(layer, picture);
            _stage.Root.Children.Add(layer);
            return layer;
        }

        public void Reset()
        {
            foreach (var speck in _specks)
            {
                speck.Life = 0;
                speck.Layer.Opacity = 0;
            }
        }

        public void Puff(double x, double y, int count, double speed)
        {
            for (var i = 0; i < count; i++)
            {
                // Angles between 0.15 and π − 0.15 make the first push always upward, to either
                // side.
                var turn = SnowballRandom.In(0.15, Math.PI - 0.15);
                var go = SnowballRandom.In(0.3, 1) * speed;
                AddSpeck(x, y, Math.Cos(turn) * go, Math.Sin(turn) * go, SnowballRandom.In(2, 4.5), SnowballRandom.In(0.3, 0.65), Art.White);
            }
        }

        public void Sweat(double x, double y, double way) => AddSpeck(x, y, way * SnowballRandom.In(30, 80), SnowballRandom.In(50, 110), SnowballRandom.In(2, 3), 0.35, Art.Drop);

        private void AddSpeck(double x, double y, double dx, double dy, double size, double life, Brush color)
        {
            // A ring of 56 specks; when more are needed the oldest is reused mid-flight.
            var speck = _specks[_nextSpeck];
            _nextSpeck = (_nextSpeck + 1) % _specks.Count;
            speck.X = x;
            speck.Y = y;
            speck.Dx = dx;
            speck.Dy = dy;
            speck.Life = life;
            speck.Total = life;
            // Redrawn on each use, because size and colour vary.
            using var context = speck.Layer.RenderOpen();
            Oval(context, 0, 0, size / 2, size / 2, color);
        }

        private int _nextSpeck;

        public void Show(Bout bout, bool shown, double dt)
        {
            _stage.Root.Opacity = shown ? 1 : 0;
            var left = Placed.MinX;
            // Computed once so the rigs and the hats follow the same pose, since Facing updates
            // LastWay.
            var poses = new[] { bout.PoseOf(0), bout.PoseOf(1) };
            for (var i = 0; i < 2; i++) _rigs[i].Apply(poses[i], bout.Size(i), left);

            // Every throw in the air - two rows have no reason to be empty at once, and
            // there is no sensible way of knowing how many there will be in advance.
            for (var i = 0; i < _thrown.Count; i++)
            {
                var layer = _thrown[i];
                if (i >= bout.Flights.Count)
                {
                    layer.Opacity = 0;
                    continue;
                }
                var flight = bout.Flights[i];
                var at = flight.At(flight.Progress);
                layer.Opacity = 1;
                // 5,5 is the small ball's centre, from its radius of 4 plus the 1 px edge.
                layer.Place(Pose(5, 5, bout.Scale * flight.Size, bout.Scale * flight.Size, 0, at.X - left, at.Y));
            }
            _wall.Opacity = bout.WallHeight > 0 ? 1 : 0;
            // Scale never reaches zero; opacity hides the wall instead.
            _wall.Place(Pose(14, 0, bout.Scale, bout.Scale * Math.Max(bout.WallHeight, 0.01), 0, bout.WallX - left, 0));
            ShowFlag(bout, left);

            // Each with its own clock - their hats do not all land together.
            for (var i = 0; i < 2; i++) ShowAftermath(i, bout, poses, left);

            MoveSpecks(dt);
        }

        private void ShowFlag(Bout bout, double left)
        {
            // Hidden when nothing is tossed or the toss is over.
            if (bout.Tossed is not (var x, var height, var way, var from) || bout.Age - from >= Bout.FlagTime)
            {
                _tossedFlag.Opacity = 0;
                return;
            }

            var at = (bout.Age - from) / Bout.FlagTime;
            // Fades as 1 − at², slowly at first.
            _tossedFlag.Opacity = 1 - at * at;

            // Up and over, landing on its side well short of the screen's middle - easy to trip over a flag.
            _tossedFlag.Place(Pose(10, 12, bout.Scale, bout.Scale, at * 7 * way, x - left + way * 55 * at, height * (1 - at) + Arc(at) * 55));
        }

        /// <summary>What is left of a man who crumbled - his mound, and his hat: knocked off, lying there, or on the other's head.</summary>
        private void ShowAftermath(int i, Bout bout, FighterPose[] poses, double left)
        {
            var me = bout.Men[i];
            var pose = poses[i];
            var s = bout.Size(i);
            var mound = bout.MoundSize(i);
            _mounds[i].Opacity = mound > 0 ? 1 : 0;
            // 31 is the middle of the 61 px wide mound drawing; the floor of 0.01 keeps the scale
            // non-zero.
            _mounds[i].Place(Pose(31, 0, pose.Way * s * Math.Max(mound, 0.01), s * Math.Max(mound, 0.01), 0, pose.X - left, 0));

            var hat = _flyingHats[i];
            if (me.HatFrom is not { } from)
            {
                hat.Opacity = 0;
                return;
            }
            // A taken hat sits on the wearer at head height and shows only while he does.
            if (me.WornBy is { } w)
            {
                var wearer = poses[w];
                var ws = bout.Size(w);
                hat.Opacity = wearer.Visible ? 1 : 0;
                hat.Place(Pose(12, 8, wearer.Way * ws, ws, -0.1 * wearer.Way, wearer.X - left, wearer.Lift + 57 * ws * wearer.Squash));
                return;
            }

            // Off the back of his head, over, and down on its side.
            var at = Clamped((bout.Age - from) / Bout.HatTime);
            hat.Opacity = 1 - bout.Fading;
            hat.Place(Pose(12, 8, pose.Way * s, s, pose.Way * (Ease(at) * 1.7 - 0.1), pose.X - left - pose.Way * 34 * s * at, Mix(50.5, 8, Ease(at)) * s + Arc(at) * 26 * s));
        }

        private void MoveSpecks(double dt)
        {
            foreach (var speck in _specks)
            {
                if (speck.Life <= 0) { speck.Layer.Opacity = 0; continue; }
                speck.Life -= dt;
                // Gravity pulls at 420 px/s², and y stops at 1 so specks settle on the floor.
                speck.Dy -= 420 * dt;
                speck.X += speck.Dx * dt;
                speck.Y = Math.Max(speck.Y + speck.Dy * dt, 1);
                var fade = Math.Max(speck.Life / speck.Total, 0);
                speck.Layer.Opacity = fade;
                // Shrinks from full size to half as it fades.
                speck.Layer.Place(Pose(0, 0, 0.5 + fade / 2, 0.5 + fade / 2, 0, speck.X, speck.Y));
            }
        }

        private const int MostPuffs = 56;

        private sealed class Speck
        {
            public double X, Y, Dx, Dy;
            public double Life, Total = 1;
            public readonly SnowballLayer Layer = new() { Opacity = 0 };
        }
    }

    /// <summary>A puppet button - no panel of its own, just the figure, for the main window's menu.</summary>
    public sealed class Puppet
    {
        /// <summary>
        /// The figure is painted to this stage and not the panel's own, so it can be
        /// parked inside another panel's scene - the main window's menu - without
        /// drawing on top of it.
        /// </summary>
        private readonly SnowballStage _stage = new() { IsHitTestVisible = false };

        private readonly Rig _rig = new(1);

        /// <summary>His panel every other frame is scaled the same way - 58 becomes 44.</summary>
        private readonly double _scale = Tallest / Rig.Tall;

        private Canvas? _canvas;
        public Puppet() => _stage.Root.Children.Add(_rig.Root);

        public void Attach(Canvas canvas)
        {
            _canvas = canvas;

            // Placed flat over the Canvas - scaled and put where he wants to stand, not
            // drawn through a TransformGroup here.
            canvas.Children.Add(_stage);
        }

        /// <summary>
        /// Put the puppet where he is supposed to be, showing what he is doing about it.
        /// </summary>
        public void Show(double x, double way, double? walked, bool waving, double hop, double time)
        {
            var pose = new FighterPose(x, way) { Squash = 1 + Math.Sin(time * 3) * 0.015 };
            // Eyes close for 0.11 s of every 2.7 s.
            if (time % 2.7 < 0.11) pose.Look = Face.Blink;

            if (walked is { } step)
            {
                // Same step length as the waddle in Bout.Walk.
                var at = step / (8 * _scale);
                pose.Lift = Math.Abs(Math.Sin(at)) * 3.5 * _scale;
                pose.Lean = Math.Sin(at) * 0.14;
                pose.Front = Bout.FrontRest + Math.Sin(at) * 0.35;
                pose.Back = Bout.BackRest + Math.Sin(at) * 0.35;
            }
            else if (waving)
            {
                pose.Look = Face.Happy;
                pose.Front = -0.7 + Math.Sin(time * 14) * 0.4;
            }
            pose.Lift += hop;
            if (_canvas is { } canvas) _stage.Flip(canvas.ActualHeight, 0, 0);
            _rig.Apply(pose, _scale, 0);
        }
    }
}
