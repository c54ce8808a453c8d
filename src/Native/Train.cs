/*
 * Animates a train that rolls rightward along the bottom of a screen, one Run at a time, and
 * reports what happens at each stop through its Action properties. Step is the per-frame driver.
 * It starts a pending delivery or visit, advances speed and front in Move, and lets Act or Station
 * script the elf from the time spent in the current phase. It then hands the pose to the panels.
 * Summon, Depart, Fetch and Dismiss act on a called train, and the last three work only while it
 * is Waiting. Start must run before any delivery or summons can begin, and Stop clears every run,
 * tour and panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace MeldaFen;

/// <summary>
/// A little steam train running along the bottom of the screens. Now and then
/// it only visits, touring every screen in a row; otherwise it brings a
/// delivery — a tree, a snowman, a note — stops, and an elf hops off to set the
/// cargo down before the train pulls out again.
/// </summary>
internal sealed partial class Train
{
    /// <summary>
    /// Speeds in distance per unit of now: full running speed, the braking rate that plans the
    /// stop, and the pull-away acceleration (from rest, Cruise is reached after 150 / 55, about
    /// 2.7).
    /// </summary>
    private const double Cruise = 150;
    private const double Brake = 70;
    private const double Pull = 55;
    /// <summary>
    /// Share of screen width kept free to the right of the stop point; Make never keeps less than
    /// 24.
    /// </summary>
    private const double RightMargin = 0.04;
    /// <summary>
    /// Times from the start of a delivery stop that script the elf in Act: hop off at 0.5, walk
    /// from 1 to 2.3, set down at 2.3, walk back from 2.9, hop on from 4.1, leave at 4.7. Move also
    /// uses HopOffAt as the distance at which the train snaps onto its stop.
    /// </summary>
    private const double HopOffAt = 0.5;
    private const double WalkOutAt = 1;
    private const double PlaceAt = 2.3;
    private const double WalkBackAt = 2.9;
    private const double HopOnAt = 4.1;
    private const double GoAt = 4.7;
    /// <summary>
    /// Time after stopping at which a note still aboard is dropped.
    /// </summary>
    private const double TossAt = 0.25;
    /// <summary>
    /// Boarding: the elf walks back to the car until 0.9, hops on until 1.5, then the train leaves.
    /// </summary>
    private const double BoardAt = 0.9;
    private const double BoardedAt = 1.5;
    /// <summary>
    /// The pose shows steam for this long after stopping and after starting to leave.
    /// </summary>
    private const double VentFor = 1.4;
    /// <summary>
    /// Height of cargo lying on the ground while the elf fetches it.
    /// </summary>
    private const double GroundLift = 4;
    /// <summary>
    /// Elf walking speed, which Station uses to turn walk distances into durations.
    /// </summary>
    private const double WalkSpeed = 130;
    private const double GrabFor = 0.4;
    private const double HopFor = 0.55;
    private const double SetFor = 0.5;

    /// <summary>
    /// Random delay ranges: before the first delivery after Start, and between one delivery
    /// finishing and the next being allowed to start.
    /// </summary>
    private static readonly (double min, double max) FirstWait = (20, 40), Wait = (60, 120);

    /// <summary>
    /// Earliest time a delivery may start; double.MaxValue means Start has not run, which also
    /// makes Summon answer NoSnow.
    /// </summary>
    private double _nextAt = double.MaxValue;
    /// <summary>
    /// The screens from the last Step, kept so Summon can pick the first shown one between steps.
    /// </summary>
    private IReadOnlyList<Snowplough.Screen> _screens = [];
    private Run? _run;
    private TrainPanel? _panel;
    private ElfPanel? _elf;
    /// <summary>
    /// Set by Visit and consumed by Begin, which then starts a visit even when _visits is not due.
    /// </summary>
    private bool _visitSent;
    /// <summary>
    /// The schedule of visits nobody asked for: asked through Due, and told through Start, Tick,
    /// NoteCame, WaitAgain and Stop.
    /// </summary>
    private readonly DailyVisits _visits =
        new("lastTrainVisit", Visitor.Train, 60 * 60, 3 * 60 * 60);
    /// <summary>
    /// The screens still to roll along on a tour, nearest first. Consumed as the
    /// ride goes, and cleared with the run.
    /// </summary>
    private List<Frame> _queue = [];
    /// <summary>
    /// True while the carriage is rolling along more than one window.
    /// </summary>
    private bool _touring;
    /// <summary>
    /// The window the carriage has just rolled off. It lives on with its own
    /// panel until its tail has left, then goes.
    /// </summary>
    private Run? _leaving;
    /// <summary>
    /// Panels for the _leaving run; at each handover they swap with _panel and _elf, so two panel
    /// pairs are reused across a whole tour.
    /// </summary>
    private TrainPanel? _trail;
    private ElfPanel? _trailElf;
    /// <summary>
    /// Created on first use; Hide reads the raw fields so it never creates panels just to hide
    /// them.
    /// </summary>
    private TrainPanel Panel => _panel ??= new TrainPanel();
    private ElfPanel Elf => _elf ??= new ElfPanel();

    /// <summary>A tree the elf has set down.</summary>
    public Action<SentTree, Placement>? PlaceTree { get; set; }

    /// <summary>A snowman the elf has set down.</summary>
    public Action<SentSnowman, Placement>? PlaceSnowman { get; set; }

    /// <summary>
    /// A note the train has tossed off, with who sent it and where it dropped.
    /// </summary>
    public Action<string, string, SnowballVector>? DropNote { get; set; }

    /// <summary>
    /// A delivery is done.
    /// </summary>
    public Action<Delivery>? Delivered { get; set; }

    /// <summary>
    /// Fires once, when the called elf has reached his standing spot, with that point on the floor
    /// and the screen.
    /// </summary>
    public Action<SnowballVector, Frame>? Ready { get; set; }

    /// <summary>
    /// Fires when fetched cargo has been set on the car, with its point on the deck; the train then
    /// leaves.
    /// </summary>
    public Action<SnowballVector, Frame>? Landed { get; set; }

    /// <summary>
    /// Fires when a called train is gone without a delivery: it finished, its screen vanished, or
    /// Stop ran.
    /// </summary>
    public Action? Left { get; set; }

    /// <summary>
    /// Fires once, at the moment the elf grabs the cargo he was sent to fetch.
    /// </summary>
    public Action? Took { get; set; }

    /// <summary>Where the cargo being carried is, if any.</summary>
    public SnowballVector? CarryPoint { get; private set; }

    /// <summary>The tree or snowman still on board, if any.</summary>
    public Cargo? CargoAboard =>
        _run is { Delivery: { } delivery, Placed: false }
        && (delivery.Cargo.Tree is not null || delivery.Cargo.Snowman is not null)
            ? delivery.Cargo
            : null;

    /// <summary>
    /// Allows deliveries after a random 20 to 40 and starts the visit schedule.
    /// </summary>
    public void Start(double now)
    {
        _nextAt = now + SnowballRandom.In(FirstWait.min, FirstWait.max);
        _visits.Start(now);
    }

    public void Stop()
    {
        // Read before _run is cleared: only a called train, with no delivery and not a visit, owes
        // the Left notice.
        var call = _run is { Delivery: null, Visit: false };
        _run = null;
        _visitSent = false;
        _visits.Stop();
        CarryPoint = null;
        _nextAt = double.MaxValue;
        _screens = [];
        _queue = [];
        _touring = false;
        _leaving = null;
        _trail?.Hide();
        _trailElf?.Hide();
        Hide();
        if (call)
        {
            Left?.Invoke();
        }
    }

    public bool AtStation => _run?.Phase == Phase.Waiting;

    public bool Out => _run is not null;

    /// <summary>
    /// Only marks the wish; Begin starts the visit on a later Step, once no run is out and no
    /// delivery is lined up.
    /// </summary>
    public void Visit()
    {
        _visitSent = true;
    }

    /// <summary>
    /// Calls the train to the first shown screen as a stopping run with empty cargo. NoSnow comes
    /// first, when Start has not run or no screen is shown; Busy means a run is already out.
    /// </summary>
    public Summons Summon(double now)
    {
        if (_nextAt == double.MaxValue
            || _screens.FirstOrDefault(screen => screen.Shown) is not { } screen)
        {
            return Summons.NoSnow;
        }
        if (_run is not null)
        {
            return Summons.Busy;
        }
        _run = Make(screen.Frame, null, new Cargo(null, null, null), now);
        Show();
        Analytics.Capture("train called", null);
        return Summons.Coming;
    }

    /// <summary>
    /// Loads the cargo and sends a waiting train off through Boarding. LoadedAt is set only for a
    /// tree or snowman, and Station turns it into the pose's DropSince.
    /// </summary>
    public void Depart(Cargo cargo, double now)
    {
        if (_run is not { Phase: Phase.Waiting } run)
        {
            return;
        }
        run.Cargo = cargo;
        run.LoadedAt = cargo.Tree is null && cargo.Snowman is null ? null : now;
        run.Phase = Phase.Boarding;
        run.PhaseAt = now;
    }

    /// <summary>
    /// Sends the waiting elf to pick up cargo at x on the floor. Station times the walk from that
    /// distance, and Took is reset so the grab is reported once.
    /// </summary>
    public void Fetch(Cargo cargo, double x, double now)
    {
        if (_run is not { Phase: Phase.Waiting } run)
        {
            return;
        }
        run.Cargo = cargo;
        run.FetchX = x;
        run.Took = false;
        run.Phase = Phase.Fetching;
        run.PhaseAt = now;
    }

    /// <summary>
    /// The elf boards and the train leaves with nothing aboard; outside Waiting the call is
    /// ignored.
    /// </summary>
    public void Dismiss(double now)
    {
        if (_run is not { Phase: Phase.Waiting } train)
        {
            return;
        }
        train.Phase = Phase.Boarding;
        train.PhaseAt = now;
    }

    /// <summary>
    /// Advance the run, starting one when it is time. A tour rolls on from one
    /// screen to the next as the front reaches the edge.
    /// </summary>
    public void Step(
        double now,
        double dt,
        IReadOnlyList<Snowplough.Screen> screens,
        IReadOnlyList<Snowplough.Screen> every,
        Delivery? next)
    {
        _screens = screens;
        _visits.Tick(now);
        // The trail of the previous window advances first, whether or not a current run exists.
        StepLeaving(now, dt, every);
        if (_run is null)
        {
            // May start a delivery or a visit, and leaves _run null when neither is due.
            Begin(now, screens, every, next);
        }
        var run = _run;
        if (run is null)
        {
            return;
        }
        // A touring run may be on a screen that is missing from screens, so it is looked up among
        // every screen.
        var flat = _touring ? every : screens;
        if (flat.FirstOrDefault(each => each.Frame == run.Screen) is not { } screen)
        {
            // The run's screen is gone, so the run is dropped without Finish. That means no
            // Delivered, no new delivery wait and no WaitAgain; only a called train reports Left.
            var call = run.Delivery is null && !run.Visit;
            _run = null;
            _queue.Clear();
            _touring = false;
            CarryPoint = null;
            Hide();
            if (call)
            {
                Left?.Invoke();
            }
            return;
        }
        Move(run, now, dt);
        // The tour goes on to the next screen once the front reaches this one's
        // edge; this window's panel becomes the trail until the tail has left.
        if (_touring
            && _queue.Count != 0
            && ScreenTour.Continues(run.Screen, _queue[0], run.Way)
            && run.Front >= run.Screen.MaxX - 6)
        {
            // The next frame leaves the queue whether or not it is shown; an unshown one is
            // skipped and the run rolls on to its own end.
            var frame = _queue[0];
            _queue.RemoveAt(0);
            if (every.FirstOrDefault(each => each.Frame == frame && each.Shown) is { } ahead)
            {
                // The current run keeps moving as _leaving, drawn by what was the main panel pair,
                // while the old trail pair, or a new one, becomes the main pair for the crossing.
                _leaving = run;
                (_panel, _trail) = ((_trail ?? new TrainPanel()), Panel);
                (_elf, _trailElf) = ((_trailElf ?? new ElfPanel()), Elf);
                Panel.Reset();
                var crossing = Make(ahead.Frame, null, new Cargo(null, null, null), now, true);
                // The front is carried over to the matching position on the next screen, and
                // Travelled continues without a jump.
                crossing.Front = ScreenTour.Across(run.Front, run.Screen, ahead.Frame);
                crossing.Travelled = run.Travelled;
                run = crossing;
                _run = run;
                screen = ahead;
            }
        }
        var phase = now - run.PhaseAt;
        // The train counts as moving when Speed > 1. The note shows while it is still aboard, and
        // steam shows for the first VentFor of Stopped or Leaving. The fourth value is 1 on a
        // shown screen and 0 otherwise.
        var pose = new TrainPanel.Moment(
            run.Center,
            run.Floor,
            run.Way,
            screen.Shown ? 1 : 0,
            run.Travelled,
            run.Speed > 1,
            now,
            !run.Tossed && run.Cargo.Note is not null,
            run.Phase is (Phase.Stopped or Phase.Leaving) && phase < VentFor)
        {
            // Clipped to its own screen while touring, so the trail and the
            // crossing train never draw over each other.
            Clip = _touring ? run.Screen : null,
        };
        // A delivery stop runs the drop-off script in Act; a called stop and the three phases
        // after it run Station. Coming, Leaving and Passing keep the pose's default elf.
        switch (run.Phase)
        {
            case Phase.Stopped when run.Delivery is not null:
                Act(run, ref pose, now);
                break;
            case Phase.Stopped or Phase.Waiting or Phase.Fetching or Phase.Boarding:
                Station(run, ref pose, now);
                break;
        }
        if (run.Delivery is { } delivery && !run.Tossed && run.Cargo.Note is { } note)
        {
            // A passing run drops the note once its front reaches StopAt, and a stopped run drops
            // it TossAt after stopping. Example: Front 900, StopAt 880, Way 1 gives 20 ≥ 0, so the
            // note drops.
            var wiped = run.Phase == Phase.Passing
                ? (run.Front - run.StopAt) * run.Way >= 0
                : run.Phase == Phase.Stopped
                    && now - run.PhaseAt >= TossAt;
            if (wiped)
            {
                run.Tossed = true;
                pose = pose with { HoldsNote = false };
                // Thrown from the roof, RoofElf ahead of the centre and RoofHeight above the
                // floor.
                var dropX = run.Center + run.Way * TrainPanel.RoofElf;
                DropNote?.Invoke(note, delivery.From, new SnowballVector(dropX, run.Floor + TrainPanel.RoofHeight));
            }
        }
        // The tour ends where the front has rolled off the last of the screens
        // it came to see — onto the next one if there is one.
        if ((run.Front - run.End) * run.Way > 0
            && _touring
            && NextPass(every, now) is { } pass)
        {
            _run = pass;
            Panel.Reset();
            return;
        }
        // Otherwise, once the tail is 20 past the far edge, the run finishes.
        if ((run.Front - run.End) * run.Way > 0)
        {
            Finish(run, now);
            return;
        }
        // Cargo is tracked for a delivery until it is placed, and for a called train once the elf
        // has grabbed it.
        if (run.Delivery is not null
            ? !run.Placed && (run.Cargo.Tree is not null || run.Cargo.Snowman is not null)
            : run.Took)
        {
            // Fetching before the elf carries it: the cargo lies on the ground where it was sent.
            if (run.Phase == Phase.Fetching && !run.Landed && pose.Elf is { Carrying: false })
            {
                CarryPoint = new SnowballVector(run.FetchX, run.Floor + GroundLift);
            }
            else if (pose.Elf is { Carrying: true } carrying)
            {
                // While being set down, x slides from the elf's hand to 56 past the tail and the
                // height above him shrinks to nothing. Example: elf at -18 with Setting 0.5 gives
                // x = -18 + 74 × 0.5 = 19.
                var x = carrying.X + (56 - carrying.X) * carrying.Setting;
                // While fetching, the cargo rises from GroundLift to GroundLift + 42 as Lift
                // grows; otherwise it rides 46 above the elf.
                var above = run.Phase == Phase.Fetching ? GroundLift + 42 * carrying.Lift : 46;
                CarryPoint = new SnowballVector(run.Tail + x, run.Floor + carrying.Y + above * (1 - carrying.Setting));
            }
            else
            {
                // Riding on the car, 56 past the tail and 24 up: the drop animation raises it by a
                // share scaled by DropHeight / 110, and it bobs by 0.6 while moving.
                var lifted = (pose.DropSince is { } since ? TrainPanel.DropLift(since) : 0) * pose.DropHeight / 110;
                CarryPoint = new SnowballVector(
                    run.Tail + 56,
                    run.Floor + 24 + lifted + (run.Speed > 1 ? Math.Sin(now * 14) * 0.6 : 0));
            }
        }
        else
        {
            CarryPoint = null;
        }
        // Each panel is brought to the front when its Show returns true and it is not yet visible.
        if (Panel.Show(pose) && !Panel.IsVisible)
        {
            Panel.OrderFront();
        }
        if (Elf.Show(pose, run.Tail) && !Elf.IsVisible)
        {
            Elf.OrderFront();
        }
    }

    /// <summary>
    /// The next screen of the tour that is still shown, as a new run passing
    /// through it; null when there is none left.
    /// </summary>
    private Run? NextPass(IReadOnlyList<Snowplough.Screen> every, double now)
    {
        // Unshown screens are dropped from the queue on the way. The pass returned is a
        // non-stopping visit starting at that screen's left edge.
        while (_queue.Count != 0)
        {
            var next = _queue[0];
            _queue.RemoveAt(0);
            if (every.Any(each => each.Frame == next && each.Shown))
            {
                return Make(next, null, new Cargo(null, null, null), now, true);
            }
        }
        return null;
    }

    /// <summary>
    /// The tail of a ride between windows: the window the carriage has rolled
    /// off keeps its train on the wire with its own panel until it has gone.
    /// </summary>
    private void StepLeaving(double now, double dt, IReadOnlyList<Snowplough.Screen> every)
    {
        if (_leaving is not { } leaving || _trail is null)
        {
            return;
        }
        // Touring runs are visits, so the trail stays in Passing at Cruise.
        Move(leaving, now, dt);
        // The trail goes once its tail is 20 past the edge or its screen is no longer listed.
        if ((leaving.Front - leaving.End) * leaving.Way > 0
            || every.FirstOrDefault(each => each.Frame == leaving.Screen) is not { } screen)
        {
            _leaving = null;
            _trail.Hide();
            _trailElf?.Hide();
            return;
        }
        // The trail is always drawn as moving, with no note and no steam, clipped to its own
        // screen.
        var pose = new TrainPanel.Moment(
            leaving.Center,
            leaving.Floor,
            leaving.Way,
            screen.Shown ? 1 : 0,
            leaving.Travelled,
            true,
            now,
            false,
            false)
        {
            Clip = leaving.Screen,
        };
        _trail.Show(pose);
        _trailElf?.Show(pose, leaving.Tail);
    }

    /// <summary>
    /// The engine is drawn where <see cref="Run.Center"/> is, so the front of
    /// the carriage is half a train's length ahead of it.
    /// </summary>
    private static void Move(Run run, double now, double dt)
    {
        switch (run.Phase)
        {
            case Phase.Coming:
                // Coming speed follows the stopping curve v = sqrt(2 × Brake × distance), capped
                // at Cruise, so the train slows at a steady Brake. Example: 100 from the stop
                // gives sqrt(14000) ≈ 118; beyond about 161 it runs at 150.
                var distance = (run.StopAt - run.Front) * run.Way;
                run.Speed = Math.Min(Cruise, Math.Sqrt(Math.Max(0, 2 * Brake * distance)));
                // Within 0.5 of the stop, or nearly at rest, the train snaps onto StopAt and
                // Stopped begins.
                if (distance <= HopOffAt || run.Speed < 2)
                {
                    run.Front = run.StopAt;
                    run.Speed = 0;
                    run.Phase = Phase.Stopped;
                    run.PhaseAt = now;
                }
                break;
            case Phase.Stopped or Phase.Waiting or Phase.Fetching or Phase.Boarding:
                run.Speed = 0;
                break;
            case Phase.Leaving:
                // Pulls away from rest, gaining Pull per unit of time until Cruise.
                run.Speed = Math.Min(Cruise, run.Speed + Pull * dt);
                break;
            case Phase.Passing:
                run.Speed = Cruise;
                break;
        }
        // Travelled grows by the distance covered, whatever the direction.
        var advance = run.Speed * dt;
        run.Front += run.Way * advance;
        run.Travelled += advance;
    }

    /// <summary>
    /// Smoothstep from 'from' to 'to' as t runs from begin to end, held at the ends outside that
    /// span. Example: a quarter of the way gives 0.0625 × 2.5 = 0.156 of the change, and halfway
    /// gives exactly half.
    /// </summary>
    public static double Ease(double from, double to, double t, double begin, double end)
    {
        var x = Math.Min(Math.Max((t - begin) / (end - begin), 0), 1);
        return from + (to - from) * x * x * (3 - 2 * x);
    }

    /// <summary>
    /// A sine arch added to a height: 0 at begin and end, 26 at the midpoint, and 0 outside the
    /// span because of the clamp.
    /// </summary>
    public static double Hop(double t, double begin, double end)
    {
        var x = Math.Min(Math.Max((t - begin) / (end - begin), 0), 1);
        return Math.Sin(x * Math.PI) * 26;
    }

    /// <summary>
    /// Half-open span, so at end the pose is no longer marked as hopping.
    /// </summary>
    private static bool Hopping(double t, double begin, double end)
    {
        return t >= begin && t < end;
    }

    /// <summary>
    /// The elf's walk at a delivery: he hops off the roof, walks out, sets the
    /// cargo down, walks back and hops on again; then the train leaves.
    /// </summary>
    private void Act(Run run, ref TrainPanel.Moment pose, double now)
    {
        // X is relative to the train's tail, since Elf.Show is given run.Tail; the elf starts on
        // the roof at 108, 24 high.
        var elapsed = now - run.PhaseAt;
        var elf = new TrainPanel.ElfPose(108, 24, false, true, true, false);
        if (elapsed < HopOffAt)
        {
        }
        else if (elapsed < WalkOutAt)
        {
            // Hop off: X and Y ease down to the ground beside the car, with a 26 arch on top.
            elf = elf with
            {
                X = Ease(108, -18, elapsed, HopOffAt, WalkOutAt),
                Y = Ease(24, 0, elapsed, HopOffAt, WalkOutAt) + Hop(elapsed, HopOffAt, WalkOutAt),
                Hopping = true,
            };
        }
        else if (elapsed < PlaceAt)
        {
            elf = elf with
            {
                X = Ease(-18, -96, elapsed, WalkOutAt, PlaceAt),
                Y = 0,
                Walking = true,
            };
        }
        else if (elapsed < WalkBackAt)
        {
            // At -96 the elf stands on SpotX. The grab hop lasts GrabFor, and the cargo is placed
            // on the first step of this span.
            elf = elf with
            {
                X = -96,
                Y = Hop(elapsed, PlaceAt, PlaceAt + GrabFor),
                Hopping = Hopping(elapsed, PlaceAt, PlaceAt + GrabFor),
                Carrying = false,
            };
            // Placed makes the placement happen once, and it also ends CarryPoint and CargoAboard
            // for this cargo.
            if (!run.Placed)
            {
                run.Placed = true;
                var spot = new Placement(run.Screen, run.SpotX);
                var tree = run.Cargo.Tree;
                if (tree is not null)
                {
                    PlaceTree?.Invoke(tree, spot);
                }
                var snowman = run.Cargo.Snowman;
                if (snowman is not null)
                {
                    // With a tree also aboard, the snowman goes 70 further back against the
                    // direction of travel, so the two do not share a spot.
                    PlaceSnowman?.Invoke(snowman, new Placement(run.Screen, run.SpotX - run.Way * (run.Cargo.Tree is not null ? 70 : 0)));
                }
            }
        }
        else if (elapsed < HopOnAt)
        {
            elf = elf with { X = Ease(-96, -18, elapsed, WalkBackAt, HopOnAt), Y = 0, Walking = true, Carrying = false, FacingOut = false };
        }
        else if (elapsed < GoAt)
        {
            elf = elf with
            {
                X = Ease(-18, 108, elapsed, HopOnAt, GoAt),
                Y = Ease(0, 24, elapsed, HopOnAt, GoAt) + Hop(elapsed, HopOnAt, GoAt),
                Hopping = true,
                Carrying = false,
                FacingOut = false,
            };
        }
        else
        {
            // After GoAt the elf is aboard and the train starts pulling away.
            elf = elf with { Carrying = false, FacingOut = false };
            run.Phase = Phase.Leaving;
            run.PhaseAt = now;
        }
        pose = pose with { Elf = elf };
    }

    /// <summary>
    /// The elf's part at a stop he was called for: he hops off and waits beside
    /// the train for the answer; then he fetches what is sent from where it
    /// stands, hops aboard with it and sets it down, or walks back and boards;
    /// then the train leaves.
    /// </summary>
    private void Station(Run run, ref TrainPanel.Moment pose, double now)
    {
        var elapsed = now - run.PhaseAt;
        // The elf starts at his riding spot on the deck; X values are again relative to the tail.
        var elf = new TrainPanel.ElfPose(TrainPanel.CarrierRest, TrainPanel.Deck, false, false, true, false);
        switch (run.Phase)
        {
            case Phase.Stopped:
                // Hop off until off, then walk out to -Stand; the walk lasts the distance from -18
                // to -Stand divided by 130.
                var off = HopOffAt + HopFor;
                var stood = off + (TrainPanel.Stand - 18) / WalkSpeed;
                if (elapsed < HopOffAt)
                {
                }
                else if (elapsed < off)
                {
                    elf = elf with
                    {
                        X = Ease(TrainPanel.CarrierRest, -18, elapsed, HopOffAt, off),
                        Y = Ease(TrainPanel.Deck, 0, elapsed, HopOffAt, off) + Hop(elapsed, HopOffAt, off),
                        Hopping = true,
                    };
                }
                else if (elapsed < stood)
                {
                    elf = elf with { X = Ease(-18, -TrainPanel.Stand, elapsed, off, stood), Y = 0, Walking = true };
                }
                else
                {
                    elf = elf with { X = -TrainPanel.Stand, Y = 0 };
                    run.Phase = Phase.Waiting;
                    run.PhaseAt = now;
                }
                break;
            case Phase.Waiting:
                elf = elf with { X = -TrainPanel.Stand, Y = 0 };
                // Announced keeps Ready to one call, though Waiting lasts many steps.
                if (!run.Announced)
                {
                    run.Announced = true;
                    Ready?.Invoke(new SnowballVector(run.StandX, run.Floor), run.Screen);
                }
                break;
            case Phase.Fetching:
                // The cargo's x relative to the tail. The schedule is built from distances: walk
                // there, grab for 0.4, walk back to -18, hop on for 0.55, set down for 0.5.
                // Example: at = -200 gives a walk back of 182 / 130 = 1.4.
                var at = (run.FetchX - run.Tail) * run.Way;
                var reached = Math.Abs(at + TrainPanel.Stand) / WalkSpeed;
                var grabbed = reached + GrabFor;
                var back = grabbed + Math.Abs(at + 18) / WalkSpeed;
                var up = back + HopFor;
                var set = up + SetFor;
                if (elapsed < reached)
                {
                    // FacingOut depends on whether the cargo lies beyond the stand spot or between
                    // it and the car.
                    elf = elf with { X = Ease(-TrainPanel.Stand, at, elapsed, 0, reached), Y = 0, Walking = true, FacingOut = at < -TrainPanel.Stand };
                }
                else if (elapsed < grabbed)
                {
                    elf = elf with
                    {
                        X = at,
                        Y = Hop(elapsed, reached, grabbed),
                        Hopping = Hopping(elapsed, reached, grabbed),
                        FacingOut = at < -TrainPanel.Stand,
                    };
                    // Took is raised once, with CarryPoint still on the ground at the moment of
                    // the grab.
                    if (!run.Took)
                    {
                        run.Took = true;
                        CarryPoint = new SnowballVector(run.FetchX, run.Floor + GroundLift);
                        Took?.Invoke();
                    }
                }
                else if (elapsed < back)
                {
                    // Walking back he carries the cargo, lifting it over the first GrabFor after
                    // the grab.
                    elf = elf with
                    {
                        X = Ease(at, -18, elapsed, grabbed, back),
                        Y = 0,
                        Walking = true,
                        Carrying = true,
                        FacingOut = at > -18,
                        Lift = Ease(0, 1, elapsed, grabbed, grabbed + GrabFor),
                    };
                }
                else if (elapsed < up)
                {
                    elf = HopOn(elf, elapsed, back, up) with { Carrying = true };
                }
                else if (elapsed < set)
                {
                    elf = elf with { Carrying = true, Setting = Ease(0, 1, elapsed, up, set) };
                }
                else
                {
                    run.Landed = true;
                    // Reports where the cargo now sits on the deck, CargoAt past the tail, and the
                    // train leaves.
                    Landed?.Invoke(new SnowballVector(run.Tail + TrainPanel.CargoAt, run.Floor + TrainPanel.Deck), run.Screen);
                    run.Phase = Phase.Leaving;
                    run.PhaseAt = now;
                }
                break;
            case Phase.Boarding:
                // Walks from the stand spot to the car by BoardAt, hops on until BoardedAt, then
                // the train leaves.
                if (elapsed < BoardAt)
                {
                    elf = elf with { X = Ease(-TrainPanel.Stand, -18, elapsed, 0, BoardAt), Y = 0, Walking = true, FacingOut = false };
                }
                else if (elapsed < BoardedAt)
                {
                    elf = HopOn(elf, elapsed, BoardAt, BoardedAt);
                }
                else
                {
                    run.Phase = Phase.Leaving;
                    run.PhaseAt = now;
                }
                break;
        }
        // DropSince counts from Depart's LoadedAt, and stays null when nothing was loaded.
        pose = pose with
        {
            Elf = elf,
            DropSince = run.LoadedAt is { } loaded ? now - loaded : null,
        };
    }

    /// <summary>Up from beside the car onto it, to where he rides.</summary>
    private static TrainPanel.ElfPose HopOn(TrainPanel.ElfPose elf, double t, double begin, double end) => elf with
    {
        X = Ease(-18, TrainPanel.CarrierRest, t, begin, end),
        Y = Ease(0, TrainPanel.Deck, t, begin, end) + Hop(t, begin, end),
        Hopping = true,
        FacingOut = false,
    };

    /// <summary>
    /// Builds a run entering 6 left of the screen. It stops for a called train or a tree or
    /// snowman; a note-only delivery and every visit pass straight through at Cruise.
    /// </summary>
    private static Run Make(
        Frame screen,
        Delivery? delivery,
        Cargo cargo,
        double now,
        bool visit = false)
    {
        var stops = !visit && (delivery is null || cargo.Tree is not null || cargo.Snowman is not null);
        // Stops short of the right edge by 4% of the width, at least 24. Example: width 1920 keeps
        // 76.8 free; width 500 keeps 24.
        var stopAt = screen.MaxX - Math.Max(screen.Width * RightMargin, 24);
        return new Run(screen, delivery, cargo, stopAt, screen.MinX - 6, stops ? Phase.Coming : Phase.Passing, now)
        {
            Visit = visit,
        };
    }

    private void Begin(double now, IReadOnlyList<Snowplough.Screen> screens, IReadOnlyList<Snowplough.Screen> every, Delivery? next)
    {
        // A lined-up delivery takes the turn even before its time, so no visit starts while one
        // waits.
        if (next is not null)
        {
            BeginDelivery(now, screens, next);
            return;
        }
        // A visit starts when one was sent or the schedule is due, and some screen is shown.
        if ((!_visitSent && !_visits.Due(now))
            || screens.FirstOrDefault(screen => screen.Shown) is not { } first)
        {
            return;
        }
        var wantedBefore = _visitSent;
        _visitSent = false;
        // Only visits the schedule brought are noted as having come.
        if (!wantedBefore)
        {
            _visits.NoteCame();
        }
        // The carriage tours every screen of the rows rather than stopping on
        // the first and leaving the rest for their own visits.
        var touring = ScreenTour.On
            ? ScreenTour.Rows(every)
                .SelectMany(row => row)
                .Select(screen => screen.Frame)
                .ToList()
            : [];
        // A tour needs more than one screen; otherwise the visit runs on the first shown screen
        // alone.
        _touring = touring.Count > 1;
        // The queue holds the rest of the tour, in row order, after the first screen.
        _queue = _touring ? [.. touring.Skip(1)] : [];
        _run = Make(_touring ? touring[0] : first.Frame, null, new Cargo(null, null, null), now, true);
        Show();
        if (wantedBefore)
        {
            Analytics.Capture("train visit", new Dictionary<string, object>
            {
                ["how"] = "sent",
                ["screens"] = _touring ? touring.Count : 1,
            });
        }
    }

    private void BeginDelivery(double now, IReadOnlyList<Snowplough.Screen> screens, Delivery next)
    {
        // Waits for _nextAt, which spaces deliveries by the random waits, and for a shown screen.
        if (next is not { } lined
            || now < _nextAt
            || screens.FirstOrDefault(screen => screen.Shown) is not { } first)
        {
            return;
        }
        _run = Make(first.Frame, lined, lined.Cargo, now);
        Show();
        var cargo = lined.Cargo;
        Analytics.Capture("train arrived", new Dictionary<string, object>
        {
            ["tree"] = cargo.Tree is null ? "no" : "yes",
            ["snowman"] = cargo.Snowman is null ? "no" : "yes",
            ["note"] = cargo.Note is null ? "no" : "yes",
        });
    }

    private void Finish(Run run, double now)
    {
        _run = null;
        _queue.Clear();
        _touring = false;
        CarryPoint = null;
        Hide();
        // A delivery sets the wait before the next one and reports Delivered; a visit tells the
        // schedule to wait again; a called train reports Left.
        var delivery = run.Delivery;
        if (delivery is not null)
        {
            _nextAt = now + SnowballRandom.In(Wait.min, Wait.max);
            Delivered?.Invoke(delivery);
            return;
        }
        if (run.Visit)
        {
            _visits.WaitAgain(now);
            return;
        }
        Left?.Invoke();
    }

    /// <summary>
    /// Resets the main panel and brings both main panels forward as a run begins.
    /// </summary>
    private void Show()
    {
        Panel.Reset();
        Panel.OrderFront();
        Elf.OrderFront();
    }

    private void Hide()
    {
        _panel?.Hide();
        _elf?.Hide();
    }

    /// <summary>Where a piece of cargo was set down.</summary>
    public readonly record struct Placement(Frame Screen, double X);

    /// <summary>
    /// State of one pass over one screen, changed in place by Move, Act, Station and Step.
    /// </summary>
    private sealed class Run
    {
        public readonly Frame Screen;
        public readonly double Floor;
        public readonly double Way;
        public readonly Delivery? Delivery;
        public Cargo Cargo;
        public readonly double StopAt;
        public double Front;
        public double Speed;
        public Phase Phase;
        public double PhaseAt;
        public double Travelled;
        public bool Tossed;
        public bool Placed;
        public bool Announced;
        public double? LoadedAt;
        public bool Landed;
        public double FetchX;
        public bool Took;
        public bool Visit;

        public Run(Frame screen, Delivery? delivery, Cargo cargo, double stopAt, double front, Phase phase, double phaseAt)
        {
            Screen = screen;
            // Floor is the screen's MinY, and heights are added to it.
            Floor = screen.MinY;
            // Way is always 1 here, so every run travels toward larger x.
            Way = 1;
            Delivery = delivery;
            Cargo = cargo;
            StopAt = stopAt;
            Front = front;
            // Starts at Cruise; Move replaces it on each step according to the phase.
            Speed = Cruise;
            Phase = phase;
            PhaseAt = phaseAt;
        }

        public double Center => Front - Way * TrainPanel.Length / 2;

        /// <summary>
        /// A full train length behind the front; elf and cargo offsets are measured from here.
        /// </summary>
        public double Tail => Front - Way * TrainPanel.Length;

        /// <summary>
        /// The run ends with the front a train length plus 20 past the far edge, so the tail has
        /// cleared it by 20.
        /// </summary>
        public double End => Way > 0
            ? Screen.MaxX + TrainPanel.Length + 20
            : Screen.MinX - TrainPanel.Length - 20;

        /// <summary>
        /// Where delivered cargo goes: 96 behind the tail, where Act's elf stands at X -96.
        /// </summary>
        public double SpotX => Tail - Way * 96;

        /// <summary>
        /// The point Ready reports for the called elf's wait.
        /// </summary>
        public double StandX => Tail - Way * 44;
    }

    /// <summary>
    /// Coming, then Stopped. After that comes either Act's drop-off, or Station's Waiting followed
    /// by Fetching or Boarding, and then Leaving. Passing never stops, and Leaving ends only when
    /// the run passes End.
    /// </summary>
    private enum Phase
    {
        Coming,
        Stopped,
        Waiting,
        Fetching,
        Boarding,
        Leaving,
        Passing,
    }
}

/// <summary>
/// A settable static action; Train itself neither sets nor calls it, and Visit is what marks a
/// visit as sent.
/// </summary>
internal static class TrainVisit
{
    public static Action? Send
        { get; set; }
}
