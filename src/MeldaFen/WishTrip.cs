using System.Diagnostics;
using System.Windows.Threading;

namespace MeldaFen;

/// Carries a typed wish off the screen. Once a wish is handed over and no Santa panel is
/// showing (or a minute has passed), Santa flies in over the marker, takes the note, and flies
/// off the side he came in on. With reduced motion, everything fades in place instead.
internal sealed class WishTrip
{
    private const double Hover = 46d;
    private const double Enter = 1.2;
    private const double Arrive = 4.8;
    private const double Lift = 0.45;
    private const double Riding = 0.5;
    private const double Pull = 70d;
    private const double ClimbFor = 3.6;
    private const double Steepest = 0.75;
    private const double SparkFrom = 0.35;
    private const double SparkEvery = 0.06;
    private const double SparkLife = 0.9;
    private const double GentleEnd = 6d;
    private const double FirstWait = 0.9;
    private const double LongestWait = 60d;

    public static WishTrip Shared { get; } = new();

    /// Where Santa holds the cargo, relative to his feet.
    private static readonly SnowballVector Cargo = new(-108, 33);

    /// What one flight needs to know, worked out when it begins.
    private sealed record Plan(
        Frame Screen, double Floor, double X, double Way, double Scale,
        double Start, double Target, double Rise, double Climb, bool Gentle)
    {
        public double End { get; set; }
    }

    /// Hands over a wish. A later wish replaces the words of an earlier one that hasn't flown yet.
    public void Carry(string wish)
    {
        _words = wish.Trim();
        _waiting++;
        // One timer serves every wish. A later call only updates the words and the count.
        if (_timer is not null) return;
        _askedAt = Now;
        _checkAt = _askedAt + FirstWait;
        // The timer asks every 4 ms at render priority, but ticks are spaced at least 0.0125 s
        // apart, so about 80 a second.
        _timer = new(DispatcherPriority.Render) { Interval = TimeSpan.FromMilliseconds(4) };
        _timer.Tick += (_, _) =>
        {
            var now = Now;
            if (now - _tickedAt < 0.0125) return;
            _tickedAt = now;
            Tick(now);
        };
        _timer.Start();
    }

    private Plan? _plan;
    private string _words = "";
    private int _waiting;
    private int _carried;
    private double _askedAt, _startedAt, _checkAt, _tickedAt;
    public bool Flying { get; private set; }

    /// <summary>
    /// Seconds from the monotonic stopwatch, so changes to the wall clock don't disturb a flight.
    /// </summary>
    private static double Now => (double)Stopwatch.GetTimestamp() / Stopwatch.Frequency;

    private DispatcherTimer? _timer;
    private WishStage? _stage;
    private SantaPanel? _santa;

    private void Tick(double now)
    {
        if (_plan is null)
        {
            if (now < _checkAt) return;
            // The first check comes FirstWait (0.9 s) after the wish, then the panels are checked
            // again every half second.
            _checkAt = now + 0.5;
            // Waits while a Santa panel is showing, but never longer than the longest wait.
            var busy = System.Windows.Application.Current?.Windows.OfType<SantaPanel>().Any(panel => panel.IsVisible) ?? false;
            if (!busy || now - _askedAt > LongestWait) Begin(now);
            return;
        }

        var t = now - _startedAt;
        if (t < _plan.End)
        {
            Apply(t);
        }
        else
        {
            Analytics.Capture("wish trip", new() { ["step"] = "finished", ["wishes"] = _carried });
            Finish(now);
        }
    }

    private void Begin(double now)
    {
        // These are the wishes this flight carries. Any handed over during it build up in _waiting
        // for the next flight.
        _carried = _waiting;
        _waiting = 0;
        var (screen, taskbar) = SnowballScreens.Pointed();
        var gentle = SnowNative.ReducedMotion();
        _plan = MakePlan(screen, taskbar, gentle);
        // A flight ends once he is off the screen and the last sparkles have faded.
        _plan.End = gentle ? GentleEnd : OffScreen(_plan) + SparkLife;
        _stage = new(_words);
        _santa = new();
        Flying = true;
        _startedAt = now;
        Apply(0);
        _santa.OrderBelow(SnowballNative.TopMost);
        _stage.OrderBelow(SnowballNative.TopMost);
        Analytics.Capture("wish trip", new()
        {
            ["step"] = "shown", ["how"] = gentle ? "fade" : "fly",
            ["wishes"] = _carried,
            ["waited"] = (int)(now - _askedAt), ["santa_away"] = !VisitorInfo.Comes(Visitor.Santa),
            ["on_dock"] = taskbar is not null,
        });
    }

    private void Finish(double now)
    {
        _stage?.Close();
        _santa?.Close();
        _stage = null;
        _santa = null;
        _plan = null;
        Flying = false;
        // Wishes handed over while he was away get a flight of their own.
        if (_waiting == 0) { _timer?.Stop(); _timer = null; }
        else
        {
            _askedAt = now;
            _checkAt = now + FirstWait;
        }
    }

    private static Plan MakePlan(Frame frame, double? taskbar, bool gentle)
    {
        // Over a taskbar the marker stands on it and Santa is drawn smaller.
        var floor = taskbar is { } bar ? bar - 1 : frame.MinY + 2;
        var scale = taskbar is not null ? 0.8 : 1d;
        var way = SnowballRandom.Coin() ? 1.0 : -1.0;
        var x = frame.X + frame.Width / 2;
        // Feet are offset by the mirrored hand offset so the cargo ends up over the marker. With
        // way 1 and scale 1, the target is x + 108.
        var target = x - way * Cargo.X * scale;
        // He starts just past the edge of the screen, on the side he comes in from.
        var start = way > 0 ? frame.MinX - SantaPanel.Length * scale / 2 : frame.MaxX + SantaPanel.Length * scale / 2;
        var travel = Math.Abs(target - start) * 0.9;
        // The cosine descent is steepest at rise·π/(2·reach), so this height keeps it at
        // tan(0.55), capped at 40% of the screen height. A distance of 1000 gives a reach of 900
        // and a rise of about 351.
        var rise = Math.Min(frame.Height * 0.4,
            2d * travel * Math.Tan(0.55) / Math.PI);
        // Solves climb·ClimbFor²/2 = MaxY + 40 − hover, so 3.6 s after arrival his feet are 40
        // above the top.
        var climb = 2d * (frame.MaxY - (floor + Hover) + 40) / (ClimbFor * ClimbFor);
        return new(frame, floor, x, way, scale, start, target, rise, climb, gentle);
    }

    /// The first moment after his arrival at which he is off the screen.
    private static double OffScreen(Plan plan)
    {
        var t = Arrive;
        // The scan runs in 0.05 s steps. If he never leaves the screen, the result is the first
        // step at or past 12.8.
        for (; t < 12.8; t += 0.05)
        {
            var (x, y) = Flight(plan, t);
            var gone = y > plan.Screen.MaxY + 8
                || Math.Abs(x - (plan.Screen.X + plan.Screen.Width / 2)) > plan.Screen.Width / 2 + SantaPanel.Length * plan.Scale / 2;
            if (gone) return t;
        }

        return t;
    }

    /// Where his feet are at a moment: a swoop in over the marker until he arrives, then a
    /// climb away while speeding up in the direction he came from.
    private static (double X, double Y) Flight(Plan plan, double t)
    {
        var hover = plan.Floor + Hover;
        if (plan.Gentle) return (plan.Target, hover);
        var span = plan.Target - plan.Start;
        if (t < Arrive)
        {
            // Progress stays at 0 until Enter and at 1 from Arrive.
            var progress = Math.Min(Math.Max((t - Enter) / (Arrive - Enter), 0), 1);
            // The slope is 1.75 − 1.5p, so x never passes the target. At p = 1 it is 0.25, which
            // matches the speed used after arrival.
            var x = plan.Start + span * (progress + 0.75 * progress * (1 - progress));
            var reach = Math.Abs(span) * 0.9;
            var left = Math.Abs(plan.Target - x);
            // He holds the full rise over the first tenth of the distance, then descends along a
            // half cosine to the hover height.
            var height = left >= reach ? plan.Rise : plan.Rise * (1 - Math.Cos(Math.PI * left / reach)) / 2;
            return (x, hover + height);
        }

        var since = t - Arrive;
        var speed = 0.25 * Math.Abs(span) / (Arrive - Enter);
        // He carries on along Way at his arrival speed, gaining Pull sideways and Climb upward
        // with each second squared.
        return (plan.Target + plan.Way * (speed * since + Pull * since * since / 2), hover + plan.Climb * since * since / 2);
    }

    /// How far he leans, following the direction of his flight, within the steepest allowed.
    private static double Tilt(Plan plan, double t)
    {
        if (plan.Gentle) return 0;
        // The difference is taken across 1/60 s centred on t.
        var (x0, y0) = Flight(plan, t - 1d / 120);
        var (x1, y1) = Flight(plan, t + 1d / 120);
        // Multiplying by Way on both sides mirrors the angle for either direction, and the lean is
        // clamped to ±0.75 rad.
        return Math.Min(Math.Max(Math.Atan2(y1 - y0, (x1 - x0) * plan.Way) * plan.Way, -Steepest), Steepest);
    }

    /// Where the cargo in his hand is, turned with his lean, and how far it is turned.
    private static (SnowballVector Point, double Turn) CargoPoint(Plan plan, double t)
    {
        var (x, y) = Flight(plan, t);
        var turn = Tilt(plan, t);
        // The hand is rotated about the point 43·scale above his feet, the same pivot that is
        // added back below.
        var hand = new SnowballVector(plan.Way * Cargo.X * plan.Scale, (Cargo.Y - 43) * plan.Scale);
        var turned = new SnowballVector(hand.X * Math.Cos(turn) - hand.Y * Math.Sin(turn),
            hand.X * Math.Sin(turn) + hand.Y * Math.Cos(turn));
        return (new SnowballVector(x, y + 43 * plan.Scale) + turned, turn);
    }

    private static double Ease(double value)
    {
        var v = Math.Min(Math.Max(value, 0), 1);
        // This is a smoothstep: 0, 0.5 and 1 map to themselves, with a flat start and end.
        return v * v * (3 - 2 * v);
    }

    /// Grows past full size and settles back.
    private static double Pop(double value)
    {
        var v = Math.Min(Math.Max(value, 0), 1) - 1;
        // This gives 0 at input 0 and 1 at input 1, with a small overshoot between. Input 0.7
        // gives about 1.049.
        return 1 + v * v * (2.2 * v + 1.2);
    }

    private void Apply(double t)
    {
        if (_plan is not { } plan || _stage is not { } stage || _santa is not { } santa) return;

        var markerFoot = new SnowballVector(plan.X, plan.Floor);
        var (x, y) = Flight(plan, t);
        var banking = Tilt(plan, t);
        var (cargoAt, cargoTurn) = CargoPoint(plan, t);
        var riding = Riding * plan.Scale;
        (SnowballVector Anchor, SnowballVector Size, double Roll, double Opacity) placardIn =
            (markerFoot + new SnowballVector(0, 110), new SnowballVector(1, 1), 0, 0);
        (SnowballVector Anchor, double Scale, double Turn, double Opacity) ridingIn = (markerFoot, 1, 0, 0);
        var reveal = 1d;
        var sparks = new List<(SnowballVector Pos, double Op, double Size)>();
        if (plan.Gentle)
        {
            // Nothing moves: the note fades into the cargo on the marker, the cargo fades over
            // to his hand, and he fades in and out where he hovers.
            placardIn.Opacity = Ease(t / 0.4) * (1 - Ease((t - Enter) / 0.6));
            if (t < 3.75)
                ridingIn.Opacity = Ease((t - Enter) / 0.6) * (1 - Ease((t - 3.45) / 0.3));
            else
                ridingIn = (cargoAt, riding, 0, Ease((t - 3.75) / 0.3) * (1 - Ease((t - 5) / 0.8)));
            reveal = Ease((t - 2.2) / 0.6) * (1 - Ease((t - 5) / 0.8));
        }
        else
        {
            // The note folds up into the cargo on the marker, which pops in, and travels to his
            // hand once he has arrived.
            var up = Ease((t - 0.7) / 0.8);
            placardIn.Anchor = markerFoot + new SnowballVector(0, 110 - 92 * up);
            placardIn.Size = new SnowballVector(1 - 0.8 * up, 1 - 0.92 * Math.Min(up * 1.5, 1));
            placardIn.Roll = 0.06 * Math.Sin(up * Math.PI);
            placardIn.Opacity = Ease(t / 0.35) * (1 - Ease((up - 0.55) / Lift));
            var pop = (t - 1.25) / 0.5;
            // The scale goes from 0.3 at t = 1.25 to 1 at t = 1.75. Before that it is 0.3 but
            // invisible.
            ridingIn.Scale = 0.3 + 0.7 * Pop(pop);
            ridingIn.Opacity = Math.Min(Math.Max(pop * 3, 0), 1);
            if (t >= Arrive)
            {
                var pout = Ease((t - Arrive) / Lift);
                ridingIn.Anchor = markerFoot + (cargoAt - markerFoot) * pout;
                ridingIn.Scale = 1 + (riding - 1) * pout;
                ridingIn.Turn = cargoTurn * pout;
            }

            // He is hidden for the last SparkLife seconds, once he has left the screen.
            if (t > plan.End - SparkLife) reveal = 0;
            // Sparkles trail the cargo after he takes it, each placed where the cargo was when it
            // was born and jittered by its own index, so every frame draws the same ones.
            var index = 0;
            // Every frame rebuilds all sparks from time Arrive + SparkFrom, one every 0.06 s. None
            // are born in the final SparkLife seconds, so the last ones fade by End.
            for (var s = Arrive + SparkFrom; s <= t; s += SparkEvery, index++)
            {
                var age = t - s;
                if (age >= SparkLife || s >= plan.End - SparkLife) continue;
                // The jitter depends only on the index, so a spark keeps the same offset from
                // frame to frame.
                var spin = Math.Sin(index * 12.9898) * 43758.5453;
                var jitter = new SnowballVector((spin - Math.Floor(spin) - .5) * 16,
                    Math.Sin(spin) * .5 * 12);
                var anchor = CargoPoint(plan, s).Point;
                sparks.Add((anchor + jitter + new SnowballVector(0, -14 * age),
                    (1 - age / SparkLife) * (0.7 + 0.3 * Math.Sin(t * 9 + index)), .6 + .4 * Math.Abs(Math.Sin(index * 2.3))));
            }
        }

        santa.Show(x, y, plan.Way, plan.Scale, null, reveal, banking,
            plan.Gentle ? 0 : t, t < Arrive || plan.Gentle ? 100 : t - Arrive,
            t < Arrive && !plan.Gentle ? Arrive - t : -1);
        stage.Show(plan.Screen, placardIn, ridingIn, sparks);
    }
}
