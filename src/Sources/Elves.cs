/*
 * Runs an occasional elf visit on one screen as a per-frame state machine, with the yeti endings
 * as branches. Start and Come arm a countdown or a request. Each Step then either tries to Begin a
 * Scene or advances the current one through Act, Flee and Fly, eases everyone onto the floor and
 * Draws through reused figure and panel objects. Every piece of the visit's state lives in the
 * Scene, and each Phase reads its elapsed time from PhaseAt, which Go resets. When a kept snowman
 * is done it leaves through Built. Once every elf, the yeti and any thrown shot are gone, Finish
 * clears the panels and schedules the next visit.
 */
using System.Linq;
using System.Numerics;

namespace MeldaFen;

/// <summary>
/// Two or three elves appear on a screen, roll three snowballs, stack them
/// into a snowman, dress it and cheer for it.
///
/// Some of the time a yeti comes over and smashes it. Then the elves chase
/// it off the screen, or it gets away and they shake their fists after it,
/// or they throw a snowball at it. Some of the time there is only a chase,
/// with no snowman at all.
///
/// When no yeti comes, the finished snowman is handed over to stay.
/// </summary>
internal sealed class Elves
{
    /// <summary>
    /// The five outcomes a visit can have; Begin picks one per visit, and Come can force one.
    /// </summary>
    public enum Ending { Kept, ChasedOff, GetsAway, Snowball, Chase }

    /// <summary>
    /// The steps of a visit in story order; Act switches on the current one, and Go is the only
    /// place a visit moves between them.
    /// </summary>
    private enum Phase
    {
        Arriving, Rolling, Picking, Tossing, Dressing, Gathering, Cheering,
        Waving, Smashed, Charging, Chasing, Shaking, Throwing, Celebrating,
        Leaving,
    }

    /// <summary>
    /// Speeds are distances per unit of the dt passed to Step; Walk clamps each frame's move to
    /// speed times dt.
    /// </summary>
    private const double WalkSpeed = 95;
    private const double PushSpeed = 70;
    private const double ChargeSpeed = 230;
    private const double RunSpeed = 290;
    private const double YetiDash = 430;
    private const double YetiFlee = 480;
    private const double YetiHitFlee = 620;
    private const double RollFrom = 150;

    /// <summary>
    /// How far from where a snowball is being built to start pushing it.
    /// </summary>
    private const double RollIn = 120;

    /// <summary>How far behind the ball an elf stands while pushing it.</summary>
    private const double Behind = 7;

    /// <summary>The size a snowball is made at before it starts rolling.</summary>
    private const double Smallest = 6;

    /// <summary>How far an elf reaches up to its snowball, body to hands.</summary>
    private const double Hands = 34;

    /// <summary>
    /// How tightly the three parts are stacked. A little less than their
    /// full widths, so they look like they are being packed together.
    /// </summary>
    private const double Stacked = 0.82;

    /// <summary>
    /// Height above the screen bottom that the snowman stands at when it is not on the dock.
    /// </summary>
    private const double Lift = 4;

    /// <summary>
    /// Durations below are compared against time elapsed since PhaseAt, in the same units as now.
    /// </summary>
    private const double Feet = 3;
    private const double PopGap = 0.3;
    private const double PopTime = 0.25;
    private const double PickTime = 0.45;
    private const double TossTime = 0.6;
    private const double TossArc = 42;
    private const double DressTime = 0.8;
    private const double CheerTime = 1.5;
    private const double WaveTime = 1.3;
    private const double SmashTime = 0.9;
    private const double SurpriseTime = 0.4;
    private const double GiveUpAfter = 1;
    private const double ThrowAfter = 0.55;
    private const double WindUp = 0.3;
    private const double ShakeTime = 1.4;
    private const double CelebrateTime = 1.3;
    private const double LeaveGap = 0.25;
    private const double LeaveTime = 0.4;
    /// <summary>
    /// Downward acceleration of a thrown snowball; Throwing aims with it and Fly applies it.
    /// </summary>
    private const double Gravity = 1500;
    private const double ShotRadius = 6;
    private const double ShotTime = 0.75;
    private const float PuffSnow = 160;
    /// <summary>
    /// Begin rolls one number per visit: below 0.2 is a chase, from 0.2 to 0.55 is one of the three
    /// yeti endings, and anything above keeps the snowman.
    /// </summary>
    private const double YetiChance = 0.35;
    private const double ChaseChance = 0.2;
    private const double ChaseFlee = 320;
    /// <summary>
    /// Distance past a screen edge at which the yeti starts and where runners are taken to be off
    /// the screen.
    /// </summary>
    private const double Outside = 60;
    /// <summary>
    /// Once the approaching yeti is within this distance of the snowman, the cheering elves switch
    /// to alarm.
    /// </summary>
    private const double Sight = 260;
    /// <summary>
    /// Space kept on each side of a random spot, so it is only random when the usable width exceeds
    /// twice this.
    /// </summary>
    private const double Room = 230;

    /// <summary>How long before the elves first come, and between visits.</summary>
    private static readonly (double low, double high) FirstWait = (1200, 3600);
    private static readonly (double low, double high) Wait = (3600, 14400);

    public static Action<Ending?>? Send { get; set; }

    private readonly SnowballFeed _feed;
    private readonly List<ElfFigure> _figures = [];
    private Scene? _scene;
    private bool _sent;
    private Ending? _sentEnding;
    /// <summary>
    /// Countdown to the next scheduled visit; MaxValue means nothing is scheduled until Start runs.
    /// </summary>
    private double _left = double.MaxValue;
    /// <summary>
    /// Created on first use and then reused for every visit.
    /// </summary>
    private YetiPanel? _yetiPanel;

    private YetiPanel YetiPanel => _yetiPanel ??= new YetiPanel();

    /// <summary>
    /// True from the frame a visit begins until Finish or Stop clears it.
    /// </summary>
    public bool Busy => _scene is not null;

    /// <summary>Hands a finished snowman over to <see cref="Snowman"/>.</summary>
    public Action<SentSnowman, double, Frame, bool>? Built { get; set; }

    /// <summary>
    /// Bursts of snow from pops, landings and smashes are published to this feed.
    /// </summary>
    public Elves(SnowballFeed feed) => _feed = feed;

    /// <summary>
    /// Only arms the countdown; the first visit comes on a later Step once it runs out and a screen
    /// is free.
    /// </summary>
    public void Start() => _left = SnowballRandom.In(FirstWait.low, FirstWait.high);

    /// <summary>
    /// Ends any visit at once, drops a pending request and disarms the countdown, so nothing comes
    /// until Start or Come.
    /// </summary>
    public void Stop()
    {
        if (_scene is { } scene) Clear(scene);
        _scene = null;
        _sent = false;
        _sentEnding = null;
        _left = double.MaxValue;
    }

    /// <summary>
    /// Takes effect on the next Step with no countdown, though it still waits for a free, shown
    /// screen. A null ending is rolled as for a scheduled visit, but a sent visit ignores whether
    /// elves are turned on.
    /// </summary>
    public void Come(Ending? ending)
    {
        _sent = true;
        _sentEnding = ending;
    }

    public static string Title(Ending ending) => ending switch
    {
        Ending.Kept => "Snowman stays",
        Ending.ChasedOff => "Yeti chased off",
        Ending.GetsAway => "Yeti gets away",
        Ending.Snowball => "Snowball at the Yeti",
        _ => "Just a chase",
    };

    /// <summary>
    /// Fixed lower-camel values for the analytics ending property, separate from the display
    /// titles.
    /// </summary>
    private static string Raw(Ending ending) => ending switch
    {
        Ending.Kept => "kept",
        Ending.ChasedOff => "chasedOff",
        Ending.GetsAway => "getsAway",
        Ending.Snowball => "snowball",
        _ => "chase",
    };

    /// <summary>
    /// Whether a snowball at this point hits the yeti. A hit sends the
    /// elves celebrating.
    /// </summary>
    public bool Struck(SnowballVector point, double radius, double now)
    {
        // A hit counts only while a yeti is still on screen, at least 0.5 since its last hit, and
        // within 26 plus the ball's radius of a point 24 above its feet. For a ball of radius 6
        // that means closer than 32.
        if (_scene is not { } scene || scene.Yeti is not { Gone: false } yeti ||
            (now - yeti.HitAt) <= 0.5 ||
            SnowballVector.Distance(point, new SnowballVector(yeti.X, yeti.Bottom + 24)) >= 26 + radius)
            return false;

        // Recording the hit time also speeds the yeti's flight in Flee and turns its stance
        // surprised in Draw.
        yeti.HitAt = now;
        switch (scene.Phase)
        {
            // Hit while still approaching: the snowman is not smashed yet, so it is handed over as
            // kept before celebrating.
            case Phase.Cheering:
                HandOff(scene);
                Go(scene, Phase.Celebrating, now);
                break;
            // Once the snowman is down, any of these phases switches to celebrating. Celebrating
            // and Leaving keep going, though the hit is still reported.
            case Phase.Smashed: case Phase.Charging: case Phase.Chasing: case Phase.Shaking: case Phase.Throwing:
                Go(scene, Phase.Celebrating, now);
                break;
        }
        return true;
    }

    /// <summary>
    /// The snowman while the elves are building it. <see cref="Snowman"/>
    /// calls this so its own snowballs do not land on it.
    /// </summary>
    public IEnumerable<Santa.Obstacle> Standing
    {
        // Nothing is reported before the first snowball is made or after the snowman has been
        // handed off or smashed.
        get
        {
            if (_scene is not { Built: false } scene || !scene.Balls.Any(ball => ball.Shown)) yield break;

            // Height of the highest shown ball's top, its center plus its current size.
            var top = scene.Balls.Where(ball => ball.Shown).Max(ball => ball.Center.Y + ball.Size);
            // A box 40 wider than the base ball on each side, from the screen bottom up to that
            // top.
            yield return new Santa.Obstacle(scene.Screen, scene.Spot - scene.Bottom - 40, scene.Spot + scene.Bottom + 40, scene.Screen.MinY, top);
        }
    }

    public void Step(double now, double dt, IReadOnlyList<Snowplough.Screen> screens, bool free)
    {
        // With no visit running, Begin may create one this same frame, and it is acted on straight
        // away.
        if (_scene is null) Begin(now, dt, screens, free);
        if (_scene is not { } scene) return;

        var screen = screens.FirstOrDefault(each => each.Frame == scene.Screen);
        // The visit's screen has gone away, so the visit ends without drawing.
        if (screen is null) { Finish(scene); return; }

        foreach (var elf in scene.Elves)
        {
            // Pose flags are reset every frame so each phase in Act only sets those it wants;
            // anything it does not set is off.
            elf.Walking = elf.Fast = elf.Pushing = elf.Carrying = elf.Waving = elf.Hopping = false;
            elf.Reach = null;
            elf.Mark = null;
            elf.Y = 0;
        }

        Act(scene, now, dt);
        Flee(scene, now, dt);
        Fly(scene, now, dt);

        // Frame-rate independent smoothing: at dt of 1/60 this is about 0.21, so Base covers about
        // a fifth of the gap to the floor each frame, which eases a walk on or off the dock.
        var joining = 1 - Math.Exp(-dt * 14);
        foreach (var elf in scene.Elves) elf.Base += (Floor(elf.X, screen) - elf.Base) * joining;
        if (scene.Yeti is { } onFoot) onFoot.Bottom += (Floor(onFoot.X, screen) - onFoot.Bottom) * joining;

        // The visit is over only once every elf, the yeti and a thrown shot have all left.
        if (scene.Elves.All(elf => elf.Gone) && (scene.Yeti?.Gone ?? true) && scene.Shot is null)
        {
            Finish(scene);
            return;
        }

        Draw(scene, screen, now);
    }

    /// <summary>
    /// The next appearance, counted down from when one last finished. One
    /// arriving waits while the screen is not free.
    /// </summary>
    private void Begin(double now, double dt, IReadOnlyList<Snowplough.Screen> screens, bool free)
    {
        // While a request is pending the countdown does not run; Begin is not called during a
        // visit either, so the countdown also pauses then.
        if (!_sent) _left -= dt;
        if (!_sent && _left > 0) return;

        // They do not come on their own when they have been turned off.
        if (!_sent && !VisitorInfo.Comes(Visitor.Elves)) { _left = SnowballRandom.In(Wait.low, Wait.high); return; }

        var onScreen = screens.Where(each => each.Shown).ToList();
        // Without a free, shown screen it returns with the countdown still at or below zero, so it
        // tries again next frame.
        if (!free || onScreen.Count == 0) return;

        var screen = onScreen[Random.Shared.Next(onScreen.Count)];
        var frame = screen.Frame;
        var sent = _sent;
        var roll = Random.Shared.NextDouble();
        var yetiEndings = new[] { Ending.ChasedOff, Ending.GetsAway, Ending.Snowball };
        // A forced ending wins. With yeti visits turned off the snowman is always kept, whatever
        // the roll.
        var ending = _sentEnding ?? (VisitorInfo.Comes(Visitor.Yeti) ? roll switch
        {
            < ChaseChance => Ending.Chase,
            < ChaseChance + YetiChance => yetiEndings[Random.Shared.Next(yetiEndings.Length)],
            _ => Ending.Kept,
        } : Ending.Kept);
        // The request is used up here, once the visit is sure to start.
        _sent = false;
        _sentEnding = null;

        if (ending == Ending.Chase) { BeginChase(screen, sent, now); return; }

        // A little in from either end of the screen, so there is room to
        // run out to wherever the yeti comes at them from.
        var left = frame.MinX + 20;
        var right = frame.MaxX - 20;
        // For a frame from 0 to 1920 the ends are 20 and 1900, so the spot is random between 250
        // and 1670. A frame no wider than 500 puts it in the middle.
        var spot = right - left > 2 * Room ? SnowballRandom.In(left + Room, right - Room) : (left + right) / 2;
        var toRight = SnowballRandom.Coin() ? 1 : -1;

        // Sizes are ratios of the biggest.
        var biggest = SnowballRandom.In(26, Hands);
        // For a base of 30 the middle is about 20 to 23 and the head about 14 to 17.
        var picks = new[] { biggest, biggest * SnowballRandom.In(0.68, 0.76), biggest * SnowballRandom.In(0.48, 0.56) };

        // On the dock when the spot is over it, otherwise just above the
        // bottom of the screen.
        var level = Floor(spot, screen);
        // Floor returns one below the dock top only where the spot is over the dock, so this
        // equality tells the two floors apart.
        var onDock = screen.Dock is { } dock && level == dock.Item3 - 1;
        var floor = onDock ? level : frame.MinY + Lift;

        var tops = new List<SnowballVector>();
        for (var each = 0; each < picks.Length; each++)
            tops.Add(each == 0
                ? new SnowballVector(spot, floor + picks[each])
                : new SnowballVector(spot, tops[each - 1].Y + (picks[each - 1] + picks[each]) * Stacked));

        var arms = new[] { -toRight, toRight, -toRight }; // left, right, left again
        var seed = (ulong)Random.Shared.NextInt64(1, uint.MaxValue);
        var balls = new List<Ball>();
        for (var each = 0; each < picks.Length; each++)
        {
            // The base is rolled 150 in to the spot itself. The other two are rolled 120 in toward
            // resting places beside the snowman, on alternate sides, from which they are lifted
            // and tossed on.
            var rest = each == 0 ? spot : spot + arms[each] * (biggest + picks[each] + 16);
            var from = each == 0 ? spot + arms[each] * RollFrom : rest + arms[each] * RollIn;
            // A different fixed seed per ball, which HandOff later passes on so the kept snowman
            // keeps each ball's seeded look.
            var ballSeed = seed + (ulong)each * 0x9e3779b1UL;
            balls.Add(new Ball(new SnowballPanel(ballSeed), ballSeed, picks[each], tops[each], from, rest));
        }

        // Each stands a little behind where its snowball is made.
        var count = Random.Shared.Next(2, 4);
        var figures = new List<Elf>();
        for (var each = 0; each < count; each++)
        {
            var toLeft = -arms[each];
            // Roll direction is the opposite of the arm side, so each elf starts 13 behind its
            // ball's starting point on the side it will push from.
            var at = balls[each].From - toLeft * (Smallest + Behind);
            figures.Add(new Elf(at, toLeft, Floor(at, screen)));
        }

        var hat = new SnowmanHat?[] { null, SnowmanHat.TopHat, SnowmanHat.Bobble }[Random.Shared.Next(3)];
        var face = SnowballRandom.Coin() ? SnowmanFace.Classic : SnowmanFace.Happy;
        var arm = SnowballRandom.Coin() ? SnowmanArms.Sticks : SnowmanArms.Mittens;
        var outfit = new SnowmanOutfit?[] { SnowmanOutfit.Scarf, SnowmanOutfit.BowTie, null }[Random.Shared.Next(3)];
        var look = new SnowmanLook(hat, face, arm, outfit);

        Raise(count);
        foreach (var ball in balls)
        {
            // Each panel is placed at its starting point with the hidden flag set, as Draw does
            // for a ball not yet shown.
            ball.Panel.Show(new SnowballVector(ball.From, floor), Smallest, 0, SnowballView.Decor.Plain, SnowmanLook.Classic, true, false);
            ball.Panel.OrderFront();
        }

        Analytics.Capture("elves came", new Dictionary<string, object>
        {
            ["how"] = sent ? "sent" : "scheduled",
            ["ending"] = Raw(ending),
            ["elves"] = count,
        });
        // The floor under the spot is stored as Floor and the one the balls sit on as Ground, and
        // the base radius is stored as Bottom.
        _scene = new Scene(frame, sent, ending, spot, toRight, biggest, look, figures, balls, now, level, floor, onDock);
    }

    /// <summary>
    /// The chase on its own: no snowman, the yeti runs in from the far end
    /// and they chase it off.
    /// </summary>
    private void BeginChase(Snowplough.Screen screen, bool sent, double now)
    {
        var frame = screen.Frame;
        var toRight = SnowballRandom.Coin() ? 1 : -1;
        // One side is picked, and both the yeti and the elves start beyond that edge of the
        // screen.
        var home = (toRight > 0 ? frame.MaxX : frame.MinX) + toRight * Outside;

        var count = Random.Shared.Next(2, 4);
        var figures = new List<Elf>();
        for (var each = 0; each < count; each++)
        {
            // Elves start further out than the yeti, 110 and then 30 more per elf, so they come in
            // behind it.
            var at = home + toRight * (110 + each * 30);
            // Already full size and shown, so there is no pop-in.
            figures.Add(new Elf(at, -toRight, Floor(at, screen)) { Grow = 1, Shown = true });
        }

        Raise(count);
        YetiPanel.OrderFront();

        Analytics.Capture("elves came", new Dictionary<string, object>
        {
            ["how"] = sent ? "sent" : "scheduled",
            ["ending"] = Raw(Ending.Chase),
            ["elves"] = count,
        });
        var floor = Floor(frame.MinX + frame.Width / 2, screen);
        // With no snowman, the Scene gets a middle spot, a zero base, no balls and the middle
        // floor for both floors. It starts straight in Chasing, where Flee sends the yeti across
        // to the far edge.
        _scene = new Scene(frame, sent, Ending.Chase, frame.MinX + frame.Width / 2, toRight, 0, SnowmanLook.Classic, figures, [], now, floor, floor, false)
        {
            Phase = Phase.Chasing,
            Yeti = new Beast(home, Floor(home, screen), -toRight),
        };
    }

    /// <summary>
    /// Figures are pooled across visits; only the first count are cleared and brought forward, and
    /// Draw only shows those.
    /// </summary>
    private void Raise(int count)
    {
        while (_figures.Count < count) _figures.Add(new ElfFigure());
        for (var each = 0; each < count; each++)
        {
            _figures[each].Clear();
            _figures[each].OrderFront();
        }
    }

    private void Finish(Scene scene)
    {
        Clear(scene);
        _scene = null;
        // Only a scheduled visit restarts the countdown; after a sent one it carries on from its
        // previous value.
        if (!scene.Sent) _left = SnowballRandom.In(Wait.low, Wait.high);
    }

    private void Clear(Scene scene)
    {
        // Once Built is set the ball panels have already been closed by HandOff or Smash, so they
        // are not closed twice.
        if (!scene.Built) foreach (var ball in scene.Balls) ball.Panel.Close();
        scene.Shot?.Panel.Close();
        foreach (var figure in _figures) figure.Hide();
        _yetiPanel?.Hide();
    }

    // --- the story ------------------------------------------------------

    private static void Go(Scene scene, Phase phase, double now)
    {
        // Started is a one-shot flag each phase uses for its first-frame setup, and resetting
        // PhaseAt restarts that phase's duration.
        scene.Phase = phase;
        scene.PhaseAt = now;
        scene.Started = false;
    }

    private void Act(Scene scene, double now, double dt)
    {
        // Every timed case below reads this elapsed time since the phase began.
        var duration = now - scene.PhaseAt;
        var floor = scene.Ground;
        var spot = scene.Spot;
        // Home is plus or minus one: the side the elves gather on, and the direction the snowman
        // burst is pushed.
        var toward = scene.Home;
        var elves = scene.Elves;

        switch (scene.Phase)
        {
            case Phase.Arriving:
                for (var each = 0; each < elves.Count; each++)
                {
                    // Each elf starts 0.3 after the previous one and takes 0.25 to grow; the puff
                    // comes the first frame its progress reaches zero.
                    var arriving = (duration - each * PopGap) / PopTime;
                    if (arriving < 0) continue;
                    if (!elves[each].Shown) { elves[each].Shown = true; Puff(new SnowballVector(elves[each].X, floor + 10), scene.Screen, area: PuffSnow); }
                    elves[each].Grow = Ease(arriving);
                    // One hop of height 14 while it grows.
                    if (arriving < 1) { elves[each].Y = Math.Sin(arriving * Math.PI) * 14; elves[each].Hopping = true; }
                }
                // Three elves finish popping at 0.85 and start rolling at 1.25.
                if (duration >= (elves.Count - 1) * PopGap + PopTime + LeaveTime) Go(scene, Phase.Rolling, now);
                break;

            case Phase.Rolling:
                {
                    var which = scene.CurrentBall;
                    // The ball index picks the elf, wrapping when there are fewer elves than
                    // balls.
                    var elf = elves[which % elves.Count];
                    var ball = scene.Balls[which];
                    var way = ball.To > ball.From ? 1 : -1;

                    if (!scene.Started)
                    {
                        // Walks round behind where the snowball is made,
                        // then makes it.
                        if (Walk(elf, ball.From - way * (Smallest + Behind), WalkSpeed, dt))
                        {
                            elf.Way = way;
                            scene.Started = true;
                            ball.Shown = true;
                            ball.Size = Smallest;
                            ball.Center = new SnowballVector(ball.From, floor + Smallest);
                            Puff(ball.Center, scene.Screen, area: 60);
                        }
                    }
                    else
                    {
                        // The move is clamped to the push speed per frame, and the ball's size
                        // grows with the fraction of the distance covered. Halfway along a 150
                        // roll to a radius of 30 gives 6 plus 24 times 0.5, which is 18.
                        var move = Math.Max(-PushSpeed * dt, Math.Min(PushSpeed * dt, ball.To - ball.Center.X));
                        var progress = Math.Min(Math.Abs(ball.Center.X + move - ball.From) /
                                       Math.Max(Math.Abs(ball.To - ball.From), 1), 1);
                        ball.Size = Smallest + (ball.Radius - Smallest) * progress;
                        ball.Center = new SnowballVector(ball.Center.X + move, floor + ball.Size);
                        // Turning by distance over radius makes it roll without slipping.
                        ball.Angle -= move / ball.Size; // it is rolling
                        // The elf stays its ball's current size plus 7 behind, so it backs off as
                        // the ball grows.
                        elf.X = ball.Center.X - way * (ball.Size + Behind);
                        elf.Way = way;
                        elf.Walking = move != 0;
                        elf.Pushing = true;

                        if (Math.Abs(ball.To - ball.Center.X) < 0.5)
                        {
                            // Snaps exactly onto the target to remove any leftover below 0.5.
                            ball.Center = new SnowballVector(ball.To, floor + ball.Radius);
                            ball.Size = ball.Radius;
                            // The base is never lifted; it stays where it was rolled, and the
                            // second ball is rolled next.
                            if (scene.CurrentBall == 0) { scene.CurrentBall = 1; scene.Started = false; }
                            else Go(scene, Phase.Picking, now);
                        }
                    }
                    Watch(scene, elf);
                    break;
                }

            case Phase.Picking:
                {
                    var elf = elves[scene.CurrentBall % elves.Count];
                    var ball = scene.Balls[scene.CurrentBall];
                    var way = ball.To > ball.From ? 1 : -1;
                    var eased = Ease(duration / PickTime);
                    // The ball is eased from the ground up to the elf's hand height beside it over
                    // 0.45. The arms reach only for the first 30 percent, after which it is
                    // carried.
                    var at = new SnowballVector(elf.X + way * 2, scene.Floor + Feet + Hands + ball.Radius);
                    var from = new SnowballVector(ball.To, floor + ball.Radius);
                    ball.Center = from + (at - from) * eased;
                    elf.Way = way;
                    elf.Carrying = eased > 0.3;
                    elf.Reach = eased > 0.3 ? null : 1.3;
                    if (duration >= PickTime)
                    {
                        // The toss starts from wherever the lift ended, with whatever spin the
                        // ball had from rolling.
                        ball.TossedFrom = ball.Center;
                        ball.TossedAngle = ball.Angle;
                        Go(scene, Phase.Tossing, now);
                    }
                    Watch(scene, elf);
                    break;
                }

            case Phase.Tossing:
                {
                    var which = scene.CurrentBall;
                    var elf = elves[which % elves.Count];
                    var ball = scene.Balls[which];
                    var progress = Math.Min(duration / TossTime, 1);
                    // A straight line to the stack position plus a bump of 4 times 42 times p
                    // times (1 minus p), peaking at 42 at halfway.
                    ball.Center = ball.TossedFrom + (ball.Rest - ball.TossedFrom) * progress +
                                  new SnowballVector(0, TossArc * 4 * progress * (1 - progress));
                    // The spin unwinds to zero so the ball lands upright.
                    ball.Angle = ball.TossedAngle * (1 - progress);
                    elf.Y = 14 * Math.Sin(Math.PI * Math.Min(progress * 1.5, 1));
                    elf.Hopping = progress < 0.66;
                    elf.Reach = progress < 0.5 ? 2.3 : 1.2; // on tiptoe while it is in the air

                    if (progress >= 1)
                    {
                        ball.Center = ball.Rest;
                        ball.Angle = 0;
                        Puff(new SnowballVector(spot, ball.Rest.Y - ball.Radius), scene.Screen, area: 90);
                        // After the middle ball the head is rolled, lifted and tossed the same
                        // way; after the head comes dressing.
                        if (which == 1) { scene.CurrentBall = 2; Go(scene, Phase.Rolling, now); }
                        else Go(scene, Phase.Dressing, now);
                    }
                    Watch(scene, elf);
                    break;
                }

            case Phase.Dressing:
                if (!scene.Started)
                {
                    scene.Started = true;
                    // The two top balls are dressed once, on the first frame of the phase.
                    scene.Balls[2].Decor = SnowballView.Decor.Head;
                    scene.Balls[1].Decor = SnowballView.Decor.Body;
                    Puff(scene.Balls[2].Center, scene.Screen, area: 220);
                }
                Watch(scene, null);
                if (duration < PickTime)
                    foreach (var elf in elves) { elf.Y = 10 * Math.Sin(Math.PI * duration / PickTime); elf.Hopping = true; elf.Carrying = true; }
                if (duration >= DressTime) Go(scene, Phase.Gathering, now);
                break;

            case Phase.Gathering:
                {
                    var done = true;
                    for (var each = 0; each < elves.Count; each++)
                    {
                        // Slots spread out from the snowman on the Home side, starting 28 beyond
                        // the base ball and 24 apart.
                        var slot = spot + toward * (scene.Bottom + 28 + each * 24);
                        if (Walk(elves[each], slot, WalkSpeed * 1.3, dt)) elves[each].Way = -toward; else done = false;
                    }
                    // Moves on after 5 even if someone has not reached their slot.
                    if (done || duration > 5) Go(scene, Phase.Cheering, now);
                    break;
                }

            case Phase.Cheering:
                // A chase arrives as the cheering starts, so it runs in
                // while the elves are doing it.
                if (scene.Ending != Ending.Kept && scene.Yeti is null)
                {
                    // The yeti starts 60 beyond the edge opposite the gathered elves and walks in
                    // toward the snowman.
                    var far = toward > 0 ? scene.Screen.MinX : scene.Screen.MaxX;
                    scene.Yeti = new Beast(far - toward * Outside, scene.Screen.MinY + 1, toward);
                    YetiPanel.OrderFront();
                }
                for (var each = 0; each < elves.Count; each++)
                {
                    var elf = elves[each];
                    elf.Way = -toward;
                    // Once the yeti is close they stop hopping and stare in alarm.
                    if (scene.Spotted) elf.Mark = ElfFigure.Mark.Alarm;
                    else
                    {
                        elf.Carrying = true;
                        elf.Hopping = true;
                        elf.Y = Math.Abs(Math.Sin((duration + each * 0.23) * 7)) * 8;
                    }
                }
                // Only a kept snowman is handed over here; with a yeti ending it stays cheering
                // until the yeti reaches it.
                if (scene.Ending == Ending.Kept && duration >= CheerTime) { HandOff(scene); Go(scene, Phase.Waving, now); }
                if (scene.Yeti is { } onFoot)
                {
                    Walk(onFoot, spot, YetiDash, dt);
                    if (Math.Abs(onFoot.X - spot) < Sight) scene.Spotted = true;
                    // The smash comes when the yeti is within the base radius plus 12 of the spot.
                    if (Math.Abs(onFoot.X - spot) <= scene.Bottom + 12)
                    {
                        Smash(scene);
                        Go(scene, Phase.Smashed, now);
                    }
                }
                break;

            case Phase.Waving:
                // They wave at it and go.
                foreach (var elf in elves) { elf.Way = -toward; elf.Waving = true; }
                if (duration >= WaveTime) Go(scene, Phase.Leaving, now);
                break;

            case Phase.Smashed:
                foreach (var elf in elves)
                {
                    elf.Way = -toward;
                    elf.Mark = duration < 0.45 ? ElfFigure.Mark.Alarm : ElfFigure.Mark.Angry;
                    // One startled hop over the first 0.35, alarm until 0.45, then angry.
                    if (duration < 0.35) { elf.Y = 12 * Math.Sin(Math.PI * duration / 0.35); elf.Hopping = true; }
                }
                if (scene.Yeti is { } pausing) pausing.Moving = false;
                if (duration >= SmashTime) Go(scene, Phase.Charging, now);
                break;

            case Phase.Charging:
                if (scene.Yeti is { } charged)
                {
                    // The yeti faces the charging elves for 0.4 and does not move, since Flee only
                    // runs it from Chasing onward.
                    charged.Way = toward; // turned round on it
                    charged.Moving = false;
                    for (var each = 0; each < elves.Count; each++)
                    {
                        // Elves close in on the Home side of the yeti, 24 and then 18 apart.
                        Walk(elves[each], charged.X + toward * (24 + each * 18), ChargeSpeed, dt);
                        elves[each].Fast = true;
                        elves[each].Mark = ElfFigure.Mark.Angry;
                    }
                    if (duration >= SurpriseTime)
                    {
                        // Turned away again as Chasing starts and Flee begins carrying it off.
                        charged.Way = -toward;
                        Go(scene, Phase.Chasing, now);
                    }
                }
                break;

            case Phase.Chasing:
                if (scene.Yeti is { } yeti)
                {
                    // The yeti always flees toward the edge opposite Home.
                    var off = toward > 0 ? scene.Screen.MinX : scene.Screen.MaxX;
                    var runOff = scene.Ending == Ending.ChasedOff || scene.Ending == Ending.Chase;
                    for (var each = 0; each < elves.Count; each++)
                    {
                        var elf = elves[each];
                        if (elf.Gone) continue;

                        // Where it is chased off they run off the screen
                        // after it; otherwise they keep just behind it.
                        var goal = runOff ? off - toward * (Outside + each * 20) : yeti.X + toward * (30 + each * 20);
                        Walk(elf, goal, RunSpeed, dt);
                        elf.Fast = true;
                        elf.Mark = ElfFigure.Mark.Angry;
                        // An elf counts as gone once it is more than 30 past that edge, and is
                        // skipped after that.
                        if (runOff && (elf.X - off) * -toward > 30) elf.Gone = true;
                    }
                    // Here the elves give up after 1 and shake their fists while it runs on.
                    if (scene.Ending == Ending.GetsAway && duration >= GiveUpAfter) Go(scene, Phase.Shaking, now);

                    if (scene.Ending == Ending.Snowball && duration >= ThrowAfter)
                    {
                        // Only thrown when where the yeti will be is still
                        // on the screen.
                        var away = yeti.X - toward * YetiFlee * 1.05;
                        Go(scene, away > scene.Screen.MinX + 20 && away < scene.Screen.MaxX - 20 ? Phase.Throwing : Phase.Shaking, now);
                    }
                }
                break;

            case Phase.Shaking:
                // Shaking their fists after it.
                for (var each = 0; each < elves.Count; each++)
                {
                    var elf = elves[each];
                    elf.Way = -toward;
                    elf.Waving = true;
                    elf.Mark = ElfFigure.Mark.Angry;
                    elf.Y = Math.Abs(Math.Sin((duration + each * 0.3) * 9)) * 4; // upset, jiggling as they shake it
                }
                if (duration >= ShakeTime) Go(scene, Phase.Leaving, now);
                break;

            case Phase.Throwing:
                // Without a yeti there is nothing to aim at, so it goes straight to celebrating.
                if (scene.Yeti is not { } thrown) { Go(scene, Phase.Celebrating, now); break; }
                // The elf nearest the yeti throws.
                var thrower = elves.OrderBy(elf => Math.Abs(elf.X - thrown.X)).First();
                foreach (var elf in elves) elf.Way = -toward;
                if (duration < WindUp) { thrower.Carrying = true; break; } // winding up

                if (!scene.Started)
                {
                    scene.Started = true;
                    var hand = new SnowballVector(thrower.X - toward * 6, thrower.Base + Feet + Hands);
                    // Aims where the yeti will be after the 0.75 flight at its usual flee pace, at
                    // the height Struck and Fly test against.
                    var aimed = new SnowballVector(thrown.X - toward * YetiFlee * ShotTime, thrown.Bottom + 24);
                    // Gravity drops the ball by g times T squared over 2 in time T, so adding g
                    // times T over 2 to the upward speed cancels that drop and lands it on the
                    // aim. At 1500 and 0.75 that adds 562.5.
                    var velocity = (aimed - hand) / ShotTime + new SnowballVector(0, Gravity * ShotTime / 2); // up as it leaves the hand
                    // A plain six-radius ball panel with its own random seed; Fly moves it and
                    // closes it when the shot ends.
                    var ball = new SnowballPanel((ulong)Random.Shared.NextInt64(1, uint.MaxValue));
                    ball.Show(hand, ShotRadius, 0, SnowballView.Decor.Plain, SnowmanLook.Classic, true, false);
                    ball.OrderFront();
                    scene.Shot = new Shot(ball, hand, velocity);
                }
                else if (duration < ThrowAfter) thrower.Reach = 1.3;
                break;

            case Phase.Celebrating:
                for (var each = 0; each < elves.Count; each++)
                {
                    var elf = elves[each];
                    elf.Way = -toward; elf.Carrying = true; elf.Hopping = true; elf.Y = Math.Abs(Math.Sin((duration + each * 0.23) * 7)) * 8;
                }
                if (duration >= CelebrateTime) Go(scene, Phase.Leaving, now);
                break;

            case Phase.Leaving:
                for (var each = 0; each < elves.Count; each++)
                {
                    var elf = elves[each];
                    if (elf.Gone) continue;
                    // Each elf starts 0.25 after the previous one and takes 0.4 in all, counted as
                    // a fraction from 0 to 1.
                    var leaving = (duration - each * LeaveGap) / LeaveTime;
                    if (leaving < 0) continue;

                    elf.Y = 16 * Math.Sin(Math.PI * Math.Min(leaving, 1));
                    elf.Hopping = true;
                    // The Popped set makes the leaving puff fire once per elf, at 0.6 of the way
                    // through.
                    if (leaving >= TossTime && scene.Popped.Add(each))
                        Puff(new SnowballVector(elf.X, elf.Base + 20), scene.Screen, area: PuffSnow);
                    // The elf then shrinks to nothing between 0.6 and 0.85 of its leave, the
                    // arrival in reverse.
                    elf.Grow = 1 - Ease((leaving - TossTime) / PopTime); // pop, as it was made
                    if (leaving >= 1) elf.Gone = true;
                }
                break;
        }
    }

    /// <summary>
    /// Those not busy turn to face the spot where the snowman goes up.
    /// </summary>
    private static void Watch(Scene scene, Elf? busy)
    {
        // Elves within 4 of the spot keep their facing, so they do not flip back and forth.
        foreach (var elf in scene.Elves)
            if (elf != busy && Math.Abs(elf.X - scene.Spot) > 4) elf.Way = scene.Spot > elf.X ? 1 : -1;
    }

    private void Flee(Scene scene, double now, double dt)
    {
        // Runs after Act each frame, so the yeti keeps fleeing through the later phases, whichever
        // ending was picked.
        if (scene.Yeti is not { Gone: false } yeti) return;

        // Only once it is running away.
        if (scene.Phase is not (Phase.Chasing or Phase.Shaking or Phase.Throwing or Phase.Celebrating or Phase.Leaving)) return;

        var off = scene.Home > 0 ? scene.Screen.MinX : scene.Screen.MaxX;
        // For 1.5 after a hit the yeti runs at 620; on a plain chase it runs at 320, and otherwise
        // at 480.
        var pace = now - yeti.HitAt < 1.5 ? YetiHitFlee : scene.Ending == Ending.Chase ? ChaseFlee : YetiFlee;
        // The target is 60 past the edge opposite Home, the same edge the Chasing elves head for.
        if (Walk(yeti, off - scene.Home * Outside, pace, dt))
        {
            // Off the edge of the screen now.
            yeti.Gone = true;
            _yetiPanel?.Hide();
        }
    }

    private void Fly(Scene scene, double now, double dt)
    {
        if (scene.Shot is not { } shot) return;

        // Velocity is updated before position each frame, and the spin follows horizontal travel
        // over the ball's radius.
        shot.Velocity = new SnowballVector(shot.Velocity.X, shot.Velocity.Y - Gravity * dt);
        shot.Center += shot.Velocity * dt;
        shot.Spin -= shot.Velocity.X * dt / ShotRadius;

        var frame = scene.Screen;
        var point = shot.Center;
        // A hit is tested at 28 from the same point 24 above the yeti's feet.
        var hit = scene.Yeti is { Gone: false } yeti && SnowballVector.Distance(point, new SnowballVector(yeti.X, yeti.Bottom + 24)) < 28;
        // The shot keeps flying until it hits, drops to the floor at the spot, or strays more than
        // 30 past either side.
        if (!hit && point.Y - ShotRadius > scene.Floor + Feet + 1 && point.X >= frame.MinX - 30 && point.X <= frame.MaxX + 30) return;

        Puff(point, frame, area: PuffSnow, momentum: shot.Velocity * 0.3);
        shot.Panel.Close();
        scene.Shot = null;
        if (hit) { scene.Yeti!.HitAt = now; Analytics.Capture("elves hit the yeti", null); }
        // Only a shot that ends while still in Throwing decides the next phase: celebrating on a
        // hit, shaking on a miss.
        if (scene.Phase == Phase.Throwing) Go(scene, hit ? Phase.Celebrating : Phase.Shaking, now);
    }

    private void Smash(Scene scene)
    {
        // The snowballs burst into snow and are gone.
        foreach (var ball in scene.Balls)
        {
            if (!ball.Shown) continue;
            // Each ball bursts into snow with an area of about pi times its radius squared over
            // 1.5. The burst is thrown toward the Home side at 250 and upward at 120.
            Puff(ball.Center, scene.Screen, area: (float)(Math.PI * ball.Radius * ball.Radius / 1.5), momentum: new SnowballVector(scene.Home * 250, RollIn));
            ball.Panel.Close();
            ball.Shown = false;
        }
        // Built is set so Clear, Draw and Standing leave the closed panels alone.
        scene.Built = true;
    }

    /// <summary>The snowman is finished - hand it over to the ordinary one.</summary>
    private void HandOff(Scene scene)
    {
        // The handed-over snowman takes each ball's radius, seed and final angle plus the outfit,
        // in base-to-head order.
        var made = new SentSnowman(scene.Balls.Select(ball => ball.Radius).ToArray(), scene.Balls.Select(ball => ball.Seed).ToArray(), scene.Balls.Select(ball => ball.Angle).ToArray(), scene.Look);
        // The receiver also gets the spot, the screen and whether the snowman stands on the dock.
        Built?.Invoke(made, scene.Spot, scene.Screen, scene.OnDock);
        foreach (var ball in scene.Balls) ball.Panel.Close();
        scene.Built = true;
    }

    // --- movement -------------------------------------------------------

    private static bool Walk(Elf elf, double x, double speed, double dt)
    {
        var to = x - elf.X;
        if (Math.Abs(to) > 0.5) elf.Way = to > 0 ? 1 : -1;
        // Moves at most speed times dt toward the target. The facing only changes when the target
        // is more than 0.5 away, so an elf that has arrived keeps its heading.
        var step = Math.Max(-speed * dt, Math.Min(speed * dt, to));
        elf.X += step;
        // Stride adds up the distance covered, which Draw passes on for the walk cycle.
        elf.Stride += Math.Abs(step);
        elf.Walking = step != 0;
        // Reports arrival within 0.5, so callers can poll it every frame.
        return Math.Abs(x - elf.X) < 0.5;
    }

    /// <summary>
    /// Same as the elf's Walk but with a 1 tolerance, and it sets Moving instead of Walking.
    /// </summary>
    private static bool Walk(Beast yeti, double x, double speed, double dt)
    {
        var to = x - yeti.X;
        if (Math.Abs(to) > 1) yeti.Way = to > 0 ? 1 : -1;
        var step = Math.Max(-speed * dt, Math.Min(speed * dt, to));
        yeti.X += step;
        yeti.Stride += Math.Abs(step);
        yeti.Moving = step != 0;
        return Math.Abs(x - yeti.X) < 1;
    }

    private static double Floor(double x, Snowplough.Screen screen)
    {
        // Over the dock, with 10 of slack at each end, the floor is one below the dock's top;
        // everywhere else it is the screen bottom.
        if (screen.Dock is { } dock && x >= dock.Item1 - 10 && x <= dock.Item2 + 10) return dock.Item3 - 1;
        return screen.Frame.MinY;
    }

    private void Puff(SnowballVector point, Frame screen, float area = PuffSnow, SnowballVector momentum = default)
    {
        // Burst positions are made relative to the screen's bottom-left before publishing, and the
        // screen is sent along.
        _feed.Publish(new SnowBurst(new Vector2((float)(point.X - screen.MinX), (float)(point.Y - screen.MinY)), area, new Vector2((float)momentum.X, (float)momentum.Y)), screen);
    }

    // --- drawing --------------------------------------------------------

    private void Draw(Scene scene, Snowplough.Screen screen, double now)
    {
        // A screen that is not shown still gets everything updated, just drawn at zero opacity.
        var opacity = screen.Shown ? 1.0 : 0;

        for (var each = 0; each < scene.Elves.Count && each < _figures.Count; each++)
        {
            var elf = scene.Elves[each];
            // Each figure is drawn at its elf's Base plus the feet height plus any hop. The time
            // is offset by 0.4 per elf so their animations are out of step.
            _figures[each].Show(elf.X, elf.Base + Feet + elf.Y, elf.Way, elf.Grow, elf.Shown && !elf.Gone, elf.Walking, elf.Fast, elf.Pushing, elf.Carrying, elf.Waving, elf.Hopping, elf.Reach, elf.Mark, elf.Stride, now + each * 0.4, opacity);
        }

        if (!scene.Built)
            foreach (var ball in scene.Balls)
                ball.Panel.Show(ball.Center, ball.Size, ball.Angle, ball.Decor, scene.Look, !ball.Shown || !screen.Shown, false);

        if (scene.Shot is { } shot) shot.Panel.Show(shot.Center, ShotRadius, shot.Spin, SnowballView.Decor.Plain, SnowmanLook.Classic, !screen.Shown, false);

        if (scene.Yeti is { } yeti && !yeti.Gone)
        {
            var timing = now - scene.PhaseAt;
            // The yeti cheers over the smash, looks surprised while the elves charge, and runs
            // while approaching. In the other phases it looks surprised for 0.35 after a hit and
            // runs otherwise.
            var stance = scene.Phase switch
            {
                Phase.Smashed => (YetiPanel.Stance.Cheer, 0d),
                Phase.Charging => (YetiPanel.Stance.Surprised, timing),
                Phase.Cheering => (YetiPanel.Stance.Run, 0d),
                _ => now - yeti.HitAt < 0.35 ? (YetiPanel.Stance.Surprised, now - yeti.HitAt) : (YetiPanel.Stance.Run, 0d),
            };
            YetiPanel.Show(yeti.X, yeti.Bottom, yeti.Way, stance, yeti.Stride, yeti.Moving, scene.Phase != Phase.Cheering, false, now, opacity);
        }
    }

    private static double Ease(double progress)
    {
        // Smoothstep on a clamped input: 0.25 gives 0.156, 0.5 gives 0.5, and anything past 1
        // stays at 1.
        var clamped = Math.Min(Math.Max(progress, 0), 1);
        return clamped * clamped * (3 - 2 * clamped);
    }

    // --- state ----------------------------------------------------------

    private sealed class Elf
    {
        /// <summary>
        /// Way is the facing, plus or minus one. Base is the floor height eased under the elf, Y
        /// its hop above that, and Grow its scale from 0 to 1.
        /// </summary>
        public double X;
        public double Way;
        public double Base;
        public double Y;
        public double Stride;
        public double Grow;
        public bool Shown;
        public bool Gone;
        /// <summary>
        /// These pose flags, Reach and Mark are reset at the start of each Step and set only for
        /// the current frame.
        /// </summary>
        public bool Walking, Fast, Pushing, Carrying, Waving, Hopping;
        public double? Reach;
        public ElfFigure.Mark? Mark;

        public Elf(double x, double way, double floor) { X = x; Way = way; Base = floor; }
    }

    private sealed class Ball
    {
        public readonly SnowballPanel Panel;
        public readonly ulong Seed;
        public readonly double Radius;
        /// <summary>
        /// Rest is where the ball sits in the stack, while From and To are the horizontal ends of
        /// its roll along the ground.
        /// </summary>
        public readonly SnowballVector Rest;
        public readonly double From, To;
        /// <summary>
        /// The current drawn radius, which grows from 6 to Radius while rolling.
        /// </summary>
        public double Size = Smallest;
        /// <summary>
        /// TossedFrom and TossedAngle hold where the lift ended, and Tossing reads them for its
        /// whole flight.
        /// </summary>
        public SnowballVector Center, TossedFrom;
        public double Angle, TossedAngle;
        public SnowballView.Decor Decor;
        public bool Shown;

        public Ball(SnowballPanel panel, ulong seed, double radius, SnowballVector rest, double from, double to)
        { Panel = panel; Seed = seed; Radius = radius; Rest = rest; From = from; To = to; }
    }

    private sealed class Beast
    {
        public double X, Bottom, Way, Stride;
        public bool Moving, Gone;
        /// <summary>When it was last hit by a snowball.</summary>
        public double HitAt;

        /// <summary>
        /// HitAt starts at minus 10 so a new yeti is neither slowed by the 0.5 hit gap nor treated
        /// as freshly hit.
        /// </summary>
        public Beast(double x, double bottom, double way) { X = x; Bottom = bottom; Way = way; HitAt = -10; }
    }

    private sealed class Shot
    {
        public readonly SnowballPanel Panel;
        public SnowballVector Center, Velocity;
        public double Spin;

        public Shot(SnowballPanel panel, SnowballVector center, SnowballVector velocity) { Panel = panel; Center = center; Velocity = velocity; }
    }

    private sealed class Scene
    {
        public readonly Frame Screen;
        public readonly bool Sent;
        public readonly Ending Ending;
        /// <summary>
        /// Spot is the snowman's horizontal position and Bottom its base radius; both are unused as
        /// a snowman in a chase.
        /// </summary>
        public readonly double Spot;
        public readonly double Home;
        public readonly double Bottom;
        public readonly SnowmanLook Look;
        public readonly List<Elf> Elves;
        public readonly List<Ball> Balls;
        /// <summary>
        /// Floor is the floor height under the spot; Ground is the height the snowballs are built
        /// on.
        /// </summary>
        public readonly double Floor;
        public readonly double Ground;
        public readonly bool OnDock;
        public Phase Phase;
        public double PhaseAt;
        /// <summary>
        /// Index of the ball being rolled, lifted or tossed, from 0 to 2.
        /// </summary>
        public int CurrentBall;
        public bool Started;
        public bool Spotted;
        public bool Built;
        public Beast? Yeti;
        public Shot? Shot;
        /// <summary>
        /// Indexes of elves that have already puffed while leaving.
        /// </summary>
        public readonly HashSet<int> Popped = [];

        public Scene(Frame screen, bool sent, Ending ending, double spot, double home, double bottom, SnowmanLook look, List<Elf> elves, List<Ball> balls, double phaseAt, double floor, double ground, bool onDock)
        {
            Screen = screen; Sent = sent; Ending = ending; Spot = spot; Home = home; Bottom = bottom; Look = look;
            Elves = elves; Balls = balls; Floor = floor; Ground = ground; OnDock = onDock; PhaseAt = phaseAt;
        }
    }
}
