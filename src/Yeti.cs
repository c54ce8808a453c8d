using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace MeldaFen;

/// <summary>
/// The yeti. Now and then he walks in from past one edge of the screen the snowman is on, peeks, and
/// then either runs at a snowman standing free on the floor or walks in a little way, scoops snow and
/// throws two balls at it. A snowman that asked for the axe gets three chops instead. Each ball bursts
/// into snow where it lands. Something striking him knocks him down for a while, and a run ends with
/// him walking off the screen again.
/// </summary>
internal sealed class Yeti
{
    // Pace (px/s).
    private const double DashSpeed = 430, WalkSpeed = 300;

    // Distances: how far in from the edge he peeks; how far he walks in to throw; how far outside the
    // edge he starts and ends.
    private const double PeekIn = 46, WalkIn = 100;
    private const double Outside = 60;

    // Timings (seconds).
    private const double PeekTime = 0.7, ScoopTime = 0.6, AimTime = 0.32, ReloadTime = 0.85, ReactTime = 0.8;

    // How many shots, and how long he chases a riding snowman before he throws instead.
    private const int Shots = 2;
    private const double ChaseTime = 1.1;

    // The axe gag: chops, the wind-up to each and the rest between them.
    private const int Chops = 3;
    private const double WindUpTime = 0.5, RestTime = 0.7;

    // How far he keeps from a snowman held in someone's hand.
    private const double StandOff = 240;

    // The balls: fall, size and how much snow one leaves.
    private const double Gravity = 1500;
    private const double BallRadius = 8;
    private const float SplatSnow = 160f;

    // The first ball clears the snowman's top by this much, and climbs at least this high.
    private const double Clearance = 22;
    private const double LowestArc = 240;

    // His middle above his bottom edge, also the reach of the dock on either side.
    private const double Middle = 24;

    // The body's radius, for what strikes him, and how long he stays down.
    private const double Body = 26;
    private const double DownTime = 2.4;

    /// <summary>The first visit, in seconds after start.</summary>
    private static readonly (double Min, double Max) FirstWait = (900, 2400);

    /// <summary>Until the next visit, once he has been.</summary>
    private static readonly (double Min, double Max) Wait = (3600, 10800);

    /// <summary>Where he is and what he is doing.</summary>
    private enum Phase { Entering, Dashing, Leaving, Walking, Peeking, Scooping, Aiming, Waiting, Reacting, WindingUp, Resting, Down }

    /// <summary>What the snowman is doing, sent each frame.</summary>
    internal sealed record Target(
        IReadOnlyList<(SnowballVector Center, double Radius)> Parts,
        bool OnFloor, bool Held)
    {
        public bool Chop { get; init; }
        public bool Riding { get; init; }
        public double X => Parts[0].Center.X;
    }

    private readonly SnowballFeed _feed;
    private Run? _run;
    private bool _sent;
    private YetiPanel? _panel;

    public Yeti(SnowballFeed feed) => _feed = feed;

    public void Start() => _left = SnowballRandom.In(FirstWait.Min, FirstWait.Max);

    public void Stop()
    {
        _run = null;
        _sent = false;
        // With no pending wait, no visit starts until Start or Send.
        _left = double.MaxValue;
        foreach (var shot in _flying) shot.Panel.Close();
        _flying.Clear();
        _panel?.Hide();
    }

    /// <summary>Until the next visit, or none is pending.</summary>
    private double _left = double.MaxValue;
    private readonly List<Shot> _flying = [];

    /// <summary>Where he is, while a run is on.</summary>
    public double? X => _run?.X;

    public void Send() => _sent = true;

    /// <summary>
    /// Whether something at <paramref name="point"/> with <paramref name="radius"/> struck him. If so he goes
    /// down for a while, and the balls still in flight are dropped.
    /// </summary>
    public bool Struck(SnowballVector point, double radius, double now)
    {
        // He can be struck only once per run. It counts when the circle around his middle, (X,
        // Bottom + 24), overlaps the striking circle.
        if (_run is not { HurtAt: null } run || SnowballVector.Distance(point, new SnowballVector(run.X, run.Bottom + Middle)) >= Body + radius) return false;
        run.HurtAt = now;
        run.Chasing = false;
        run.Moving = false;
        // Down ends the run once DownTime has passed. He does not walk off first.
        run.Go(Phase.Down, now + DownTime);
        foreach (var shot in _flying) shot.Panel.Close();
        _flying.Clear();
        return true;
    }

    public bool Step(double now, double dt, IReadOnlyList<Snowplough.Screen> screens, Target? snowman)
    {
        // Balls are flown even with no run on, so those still in the air after he leaves still
        // land.
        if (_run == null) Begin(dt, screens, snowman);
        var struck = Fly(dt, screens, snowman);
        if (_run is not { } run) return struck;
        // The screen is looked up afresh each step; once it is gone, the run ends.
        var frame = run.Screen;
        if (screens.FirstOrDefault(s => s.Frame == frame) is not { } screen) { End(run); return struck; }

        if (struck) run.Go(Phase.Reacting, now + ReactTime, cheer: true);
        // Only Walk sets Moving, so he counts as still unless he walked this step.
        run.Moving = false;

        // The snowman's pace, smoothed, so a ball can lead one that is riding.
        if (snowman is not null)
        {
            // Each step moves the estimate 30% toward the latest measured speed. The first step
            // only records X, and dt = 0 is skipped to avoid dividing by zero.
            if (run.TargetX is { } lastX && dt > 0) run.TargetSpeed += ((snowman.X - lastX) / dt - run.TargetSpeed) * 0.3;
            run.TargetX = snowman.X;
        }
        // Axe stays set for the rest of the run once any step asks for a chop.
        if (snowman?.Chop == true) run.Axe = true;

        // A snowman gone, or off his screen, cuts the run short.
        if ((snowman is null || !frame.Inset(-40, -40).Contains(snowman.X, snowman.Parts[0].Center.Y))
            && run.Phase is not (Phase.Leaving or Phase.Reacting or Phase.Down)) run.Go(Phase.Reacting, now + ReactTime);

        switch (run.Phase)
        {
            case Phase.Entering:
                if (Walk(run, run.Edge + run.Way * PeekIn, DashSpeed, dt))
                {
                    run.Go(Phase.Peeking, now + PeekTime);
                    run.Began = now;
                }
                break;
            case Phase.Peeking:
                if (now < run.Until || snowman is null) break;
                if (snowman is { OnFloor: true, Held: false }) { run.Go(Phase.Dashing); run.Began = now; }
                else { run.Spot = run.X + run.Way * WalkIn; run.Go(Phase.Walking); }
                break;
            case Phase.Walking:
                if (Walk(run, run.Spot, WalkSpeed, dt)) StartScoop(run, now);
                break;
            case Phase.Dashing:
                if (snowman is null) break;
                if (snowman.Chop)
                {
                    // Once beside it he winds up for the first of his chops.
                    if (Math.Abs(snowman.X - run.X) <= snowman.Parts[0].Radius + 12)
                    {
                        run.Way = snowman.X > run.X ? 1 : -1;
                        run.Go(Phase.WindingUp, now + WindUpTime);
                    }
                    else Walk(run, snowman.X, DashSpeed, dt);
                }
                else if (snowman is not { OnFloor: true, Held: false }) StartScoop(run, now);
                else if (snowman.Riding)
                {
                    // A riding snowman is chased for a while, then thrown at.
                    run.Chasing = true;
                    // Began was set when peeking ended, so the chase lasts at most ChaseTime from
                    // then.
                    if (now - run.Began > ChaseTime || Math.Abs(snowman.X - run.X) <= snowman.Parts[0].Radius + 12) StartScoop(run, now);
                    else Walk(run, snowman.X, DashSpeed, dt);
                }
                else if (Math.Abs(snowman.X - run.X) <= snowman.Parts[0].Radius + 12)
                {
                    // ...and got there.
                    struck = true;
                    // Stole also makes him leave at dash speed.
                    run.Stole = true;
                    run.Go(Phase.Reacting, now + ReactTime, cheer: true);
                }
                else Walk(run, snowman.X, DashSpeed, dt);
                break;
            case Phase.Scooping:
                Track(run, snowman, screen, dt);
                if (now >= run.Until) run.Go(Phase.Aiming, now + AimTime);
                break;
            case Phase.Aiming:
                Track(run, snowman, screen, dt);
                if (now < run.Until || snowman is null) break;
                ThrowBall(run, snowman, now);
                run.Go(Phase.Waiting, now + ReloadTime);
                break;
            case Phase.Waiting:
                Track(run, snowman, screen, dt);
                // After the last shot he waits until every ball in flight has landed or been
                // dropped.
                if (run.Thrown < Shots)
                {
                    if (now >= run.Until) StartScoop(run, now);
                }
                else if (_flying.Count == 0) run.Go(Phase.Reacting, now + ReactTime);
                break;
            case Phase.WindingUp:
                if (now < run.Until) break;
                struck = true;
                run.Chops++;
                run.ThrewAt = now;
                // The third chop ends in Reacting. Earlier chops rest before the next wind-up.
                if (run.Chops >= Chops) run.Go(Phase.Reacting, now + ReactTime, cheer: true);
                else run.Go(Phase.Resting, now + RestTime);
                break;
            case Phase.Resting:
                if (now >= run.Until) run.Go(Phase.WindingUp, now + WindUpTime);
                break;
            case Phase.Reacting:
                if (now >= run.Until) run.Go(Phase.Leaving);
                break;
            case Phase.Down:
                if (now >= run.Until) { End(run); return struck; }
                break;
            case Phase.Leaving:
                // He leaves by the nearer edge; home from a chase, by the edge he came in at.
                var nearLeft = run.X - screen.Frame.MinX < screen.Frame.MaxX - run.X;
                var exit = nearLeft ? screen.Frame.MinX - Outside : screen.Frame.MaxX + Outside;
                // Edge is always MinX or MaxX, so this picks the outside on the same side he
                // entered.
                var away = run.Chasing ? run.Edge + (run.Edge == screen.Frame.MinX ? -Outside : Outside) : exit;
                if (Walk(run, away, run.Stole ? DashSpeed : WalkSpeed, dt)) { End(run); return struck; }
                break;
        }

        // Eases his bottom toward the floor at a rate of 14 per second, independent of frame rate.
        // At dt = 1/60 this closes about 21% of the gap.
        run.Bottom += (Floor(run.X, screen) - run.Bottom) * (1 - Math.Exp(-dt * 14));
        Panel.Show(run.X, run.Bottom, run.Way, PoseOf(run, now), run.Stride, run.Moving, run.Stole, run.Axe, now, screen.Shown ? 1 : 0);
        return struck;
    }

    private YetiPanel Panel => _panel ??= new();
    public bool Hunting => _run != null;

    private void Begin(double dt, IReadOnlyList<Snowplough.Screen> screens, Target? snowman)
    {
        if (snowman is null) return;
        _left -= dt;
        // Send skips both the timer and the visitor check. The timer only runs down while there is
        // a snowman.
        if (!_sent && (_left > 0 || !VisitorInfo.Comes(Visitor.Yeti))) return;

        // Only onto a shown screen that holds the snowman.
        var snowmanX = snowman.X;
        var snowmanY = snowman.Parts[0].Center.Y;
        var screen = screens.FirstOrDefault(s => s.Shown && s.Frame.Contains(snowmanX, snowmanY));
        if (screen is null) return;
        // _sent is cleared only once a screen is found, so a sent visit waits until the snowman is
        // on a shown screen.
        var sent = _sent; _sent = false;

        // A free snowman is approached from its own half of the screen, any other from the far half.
        var rightHalf = snowmanX > screen.Frame.X + screen.Frame.Width / 2;
        var fromLeft = snowman.Riding || (snowman.OnFloor && !snowman.Held ? rightHalf : !rightHalf);
        double way = fromLeft ? 1 : -1;
        var edge = fromLeft ? screen.Frame.MinX : screen.Frame.MaxX;
        // He starts Outside beyond the edge, on the far side from the way he walks.
        var from = edge - way * Outside;
        _run = new(screen.Frame, edge, sent, from, Floor(from, screen), way);
        Panel.OrderFront();
    }

    /// <summary>The panel's bottom edge: on the dock where he is over it, else on the screen's bottom.</summary>
    private static double Floor(double x, Snowplough.Screen screen) => screen.Dock is (var left, var right, var top) && x >= left - Middle && x <= right + Middle
        ? top - 1
        : screen.Frame.MinY + 1;

    private void End(Run run)
    {
        _run = null;
        // A visit that came from Send leaves the pending wait as it was.
        if (!run.Sent) _left = SnowballRandom.In(Wait.Min, Wait.Max);
        Panel.Hide();
    }

    private void ThrowBall(Run run, Target snowman, double now)
    {
        var hand = YetiPanel.Hand(run.X, run.Bottom, run.Way);
        SnowballVector velocity;
        var lead = snowman.Riding ? run.TargetSpeed : 0.0;
        run.Thrown++;
        if (run.Thrown < Shots)
        {
            // First: lobbed high over the snowman's top, to where it will be when the ball comes down.
            var top = snowman.Parts[^1];
            var high = Math.Max(top.Center.Y + top.Radius + BallRadius + Clearance, hand.Y + LowestArc);
            // The launch speed takes the ball exactly up to `high`, and `time` is the climb to
            // that apex, not the whole flight. The X speed is set so the ball is over the
            // snowman's top at its apex. For example, a 240 px climb gives up = √(2·1500·240) ≈
            // 848.5 px/s and time ≈ 0.57 s.
            var up = Math.Sqrt(2 * Gravity * (high - hand.Y));
            var time = up / Gravity;
            velocity = new((top.Center.X + lead * time - hand.X) / time, up);
        }
        else
        {
            // Second: straight at its middle; a riding snowman gets the ball just behind where it will be.
            var aim = snowman.Parts[snowman.Parts.Count / 2];
            var where = aim.Center;
            // Flight time is the distance over 820, clamped to 0.7–1.2 s. For example, 410 px
            // gives 0.5 s, which becomes 0.7 s. A riding snowman always gets 1 s.
            var time = snowman.Riding ? 1 : Math.Min(Math.Max(SnowballVector.Distance(where, hand) / 820, 0.7), 1.2);
            if (snowman.Riding)
                where.X += lead * time - (where.X > hand.X ? 1 : -1) * (aim.Radius + BallRadius + 6);
            // Adding g·t/2 to the straight-line speed cancels gravity's drop, so the ball reaches
            // `where` after exactly `time` seconds.
            velocity = (where - hand) / time + new SnowballVector(0, Gravity * time / 2);
        }
        run.ThrewAt = now;
        var panel = new SnowballPanel(((ulong)run.Thrown) * 0x9E3779B1UL + 0xB);
        panel.OrderFront();
        _flying.Add(new(panel, run.Screen, hand, velocity, snowman.Riding));
    }

    /// <summary>
    /// Moves each ball; one that hits the snowman or the floor bursts into snow, one that leaves its
    /// screen is dropped. Reports whether a ball hit the snowman.
    /// </summary>
    private bool Fly(double dt, IReadOnlyList<Snowplough.Screen> screens, Target? snowman)
    {
        var struck = false;
        var kept = new List<Shot>();
        foreach (var shot in _flying)
        {
            // Velocity is updated before position.
            shot.Velocity = new(shot.Velocity.X, shot.Velocity.Y - Gravity * dt);
            shot.Center += shot.Velocity * dt;
            // Spin is the rolled distance over the radius. It is negative when moving right.
            shot.Spin -= shot.Velocity.X * dt / BallRadius;
            var center = shot.Center;
            // Balls never hit a riding snowman; they fly on and burst on the floor. At most one
            // hit is counted per step.
            var hit = !struck && snowman is { Riding: false } && snowman.Parts.Any(part => SnowballVector.Distance(part.Center, center) < part.Radius + 5.6);
            var frame = shot.Screen;
            // The negated comparisons also drop a ball whose X is NaN. A ball is dropped 30 px
            // past either side of its screen, or once that screen is gone.
            if (screens.FirstOrDefault(s => s.Frame == frame) is not { } screen || !(center.X > frame.MinX - 30) || !(center.X < frame.MaxX + 30))
            { shot.Panel.Close(); continue; }
            // Low balls ignore the dock and land on the screen's bottom.
            var ground = shot.Low ? frame.MinY + 1 : Floor(center.X, screen);
            // The burst is placed relative to the frame's origin and carries the ball's velocity.
            if (hit || center.Y - BallRadius <= ground) { struck |= hit; _feed.Publish(new SnowBurst(new Vector2((float)(center.X - frame.MinX), (float)(center.Y - frame.MinY)), SplatSnow, new Vector2((float)shot.Velocity.X, (float)shot.Velocity.Y)), frame); shot.Panel.Close(); }
            else { shot.Panel.Show(center, BallRadius, shot.Spin, SnowballView.Decor.Plain, SnowmanLook.Classic, !screen.Shown, false); kept.Add(shot); }
        }
        _flying.Clear(); _flying.AddRange(kept);
        return struck;
    }

    /// <summary>The pose for his phase, and how far into it he is.</summary>
    private static (YetiPanel.Stance Stance, double At) PoseOf(Run run, double now)
    {
        // Being down overrides every other pose.
        if (run.HurtAt is { } hurt) return (YetiPanel.Stance.Down, now - hurt);
        // For 0.3 s after a throw or a chop the Threw pose wins. ThrewAt starts at -10 so a new
        // run does not open in it.
        if (now - run.ThrewAt < 0.3) return (YetiPanel.Stance.Threw, now - run.ThrewAt);
        return run.Phase switch
        {
            Phase.Peeking => (YetiPanel.Stance.Surprised, now - run.Began),
            Phase.Entering or Phase.Dashing or Phase.Leaving or Phase.Walking => (YetiPanel.Stance.Run, 0),
            Phase.Scooping => (YetiPanel.Stance.Scoop, 1 - (run.Until - now) / ScoopTime),
            Phase.Aiming => (YetiPanel.Stance.Aim, 1 - (run.Until - now) / AimTime),
            Phase.Waiting => (YetiPanel.Stance.Stand, 0),
            Phase.WindingUp => (YetiPanel.Stance.Aim, 1 - (run.Until - now) / WindUpTime),
            Phase.Resting => (YetiPanel.Stance.Sad, 0),
            _ => (run.Cheer ? YetiPanel.Stance.Cheer : YetiPanel.Stance.Shrug, 0),
        };
    }

    private static void StartScoop(Run run, double now)
    {
        run.Go(Phase.Scooping, now + ScoopTime);
        run.Began = now;
    }

    /// <summary>Paces to <paramref name="x"/> at the given speed; true once there.</summary>
    private static bool Walk(Run run, double x, double speed, double dt)
    {
        var step = x - run.X;
        // Way only turns when more than 1 px off, so he does not flicker at the target.
        if (Math.Abs(step) > 1)
            run.Way = step > 0 ? 1 : -1;
        // The move is capped at speed·dt either way. He counts as arrived within 1 px.
        var move = Math.Max(-speed * dt, Math.Min(speed * dt, step));
        run.X += move;
        run.Stride += Math.Abs(move);
        run.Moving = move != 0;
        return Math.Abs(x - run.X) < 1;
    }

    /// <summary>
    /// Faces the snowman; while it is held he keeps his distance from it, staying on the screen.
    /// </summary>
    private static void Track(Run run, Target? snowman, Snowplough.Screen screen, double dt)
    {
        if (snowman is null) return;
        // A 20 px dead band stops him turning back and forth under the snowman.
        if (Math.Abs(snowman.X - run.X) > 20)
            run.Way = snowman.X > run.X ? 1 : -1;
        if (!snowman.Held) return;
        var way = run.Way;
        // He keeps StandOff behind where he faces, but stays at least PeekIn inside both edges.
        var spot = Math.Min(Math.Max(snowman.X - way * StandOff, screen.Frame.MinX + PeekIn), screen.Frame.MaxX - PeekIn);
        if (Math.Abs(spot - run.X) > 4)
            Walk(run, spot, WalkSpeed, dt);
        // Walk may turn him toward the spot, so the facing is restored and he backs off while
        // still looking at the snowman.
        run.Way = way;
    }

    /// <summary>One visit: the screen it is on, where he is and what has happened so far.</summary>
    private sealed class Run(Frame screen, double edge, bool sent, double x, double bottom, double way)
    {
        public readonly Frame Screen = screen;
        public readonly double Edge = edge;
        public readonly bool Sent = sent;
        public double X = x;
        public double Bottom = bottom;
        public double Way = way;
        public Phase Phase;
        public double Until;
        public double Spot;
        public bool Cheer;
        public double Began;
        public int Thrown;
        public double ThrewAt = -10;
        public double Stride;
        public bool Moving;
        public bool Stole;
        public int Chops;
        public bool Axe;
        public bool Chasing;
        public double? TargetX;
        public double TargetSpeed;
        public double? HurtAt;
        public void Go(Phase phase, double until = 0, bool cheer = false)
        {
            Phase = phase;
            Until = until;
            Cheer = cheer;
        }
    }

    /// <summary>A ball in flight.</summary>
    private sealed class Shot(SnowballPanel panel, Frame screen, SnowballVector center, SnowballVector velocity, bool low = false)
    {
        public readonly SnowballPanel Panel = panel;
        public readonly Frame Screen = screen;
        public SnowballVector Center = center;
        public SnowballVector Velocity = velocity;
        public double Spin;
        public readonly bool Low = low;
    }
}
