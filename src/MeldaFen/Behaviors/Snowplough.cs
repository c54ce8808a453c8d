using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldaFen;

/// <summary>
/// An occasional visitor that rides along the bottom of a screen's snow (its taskbar, or its dock
/// when it has one), pushing the snow with its blade. It can also be sent on request, and with
/// <see cref="ScreenTour"/> on it can pass over several screens one after another, the run leaving
/// the previous screen finishing on a trail panel.
/// </summary>
internal sealed class Snowplough(SnowballFeed feed, AppSettings settings)
{
    public sealed record Screen(Frame Frame, bool Shown, (double MinX, double MaxX, double Bottom)? Dock);

    public const double Speed = 120;
    private const double DockScale = 0.55;
    private static readonly (double Min, double Max) FirstWait = (300, 600);
    private static readonly (double Min, double Max) Wait = (600, 1200);
    private const float Leave = 2.5f;
    private const float DeepEnough = 20f;
    private const float DeepOnTaskbar = 4f;

    private readonly SnowballFeed _feed = feed;
    private readonly AppSettings _settings = settings;

    public PloughRun? Run { get; private set; }
    /// <summary>
    /// MaxValue means no visit is due until Start sets the time.
    /// </summary>
    private double _nextAt = double.MaxValue;
    private bool? _sent;
    private SnowploughPanel? _panel;
    private List<(Frame Frame, double Way)> _queue = [];
    private bool _touring;
    private PloughRun? _leaving;
    private SnowploughPanel? _trail;

    private SnowploughPanel Panel => _panel ??= new SnowploughPanel();

    public void Start(double now)
    {
        _nextAt = now + SnowballRandom.In(FirstWait.Min, FirstWait.Max);
    }

    /// <summary>Kill any run, pending send and trail.</summary>
    public void Stop()
    {
        // Each blade is published as null so its screen stops being pushed.
        if (Run is { } shown)
        {
            _feed.Publish(null, shown.Screen);
        }

        if (_leaving is { } going)
        {
            _feed.Publish(null, going.Screen);
        }

        Run = null;
        _leaving = null;
        _queue = [];
        _touring = false;
        _trail?.Hide();
        _sent = null;
        _nextAt = double.MaxValue;
        _panel?.Hide();
    }

    /// <summary>
    /// Send it round on the next step. <paramref name="onDock"/> makes it ride the first screen with a
    /// dock; otherwise it rides the first shown screen.
    /// </summary>
    public void Send(bool onDock)
    {
        _sent = onDock;
    }

    public void Step(double now, double dt, IReadOnlyList<Screen> screens)
    {
        StepLeaving(now, dt, screens);
        if (Run is null)
        {
            Begin(now, screens);
        }

        if (Run is not { } run)
        {
            return;
        }

        // Way is ±1, so the front moves 120 pt a second; at dt 0.016 that is 1.92 pt.
        var advance = run.Way * Speed * dt;
        run.Front += advance;

        var onScreen = screens.FirstOrDefault(s => s.Frame == run.Screen);
        if (onScreen is null) { _queue.Clear(); }    // its screen's gone: leave any queued passes

        // Past the screen's edge, on to the next queued screen when it continues this way and that
        // screen has no dock; the old run finishes on the trail panel while the new one rides in.
        var next = _queue.Count > 0 ? screens.FirstOrDefault(s => s.Frame == _queue[0].Frame) : null;
        // A pass continues onto the next screen once the front is no more than 4 pt short of this
        // screen's edge, or past it. This only happens when the next queued pass keeps the same
        // way, neither run is on a dock, and ScreenTour says the screens adjoin.
        if (_queue.Count > 0 && _queue[0].Way == run.Way && !run.OnDock
            && next?.Dock is null
            && ScreenTour.Continues(run.Screen, _queue[0].Frame, run.Way)
            && (run.Front - (run.Way > 0 ? run.Screen.MaxX : run.Screen.MinX)) * run.Way >= -DeepOnTaskbar)
        {
            _queue.RemoveAt(0);
            if (next?.Shown == true)
            {
                // Only one run can be on the trail, so a run still leaving from an earlier
                // crossing has its blade cleared before it is replaced.
                if (_leaving is { } shown)
                {
                    _feed.Publish(null, shown.Screen);
                }

                _leaving = run;
                var current = Panel;
                // The panels swap. The new run takes the trail panel, or a new one, and the old
                // panel becomes the trail, so the leaving run keeps drawing there until it reaches
                // its end.
                _panel = _trail ?? new SnowploughPanel();
                _trail = current;
                var far = Ground(next, run.Sent, run.Way);
                // The front is carried over by ScreenTour.Across rather than set by Entry, so the
                // plough keeps going instead of starting again from the side.
                far.Front = ScreenTour.Across(run.Front, run.Screen, next.Frame);
                run = far;
                onScreen = next;
                Order(Panel);
            }
        }

        // Out the far end: on to the next queued pass, or home.
        if ((run.Front - run.End) * run.Way > 0 && onScreen is not null)
        {
            if (NextPass(run, screens) is { } far)
            {
                _feed.Publish(null, run.Screen);
                run = far;
                onScreen = screens.FirstOrDefault(s => s.Frame == far.Screen);
            }
        }

        // Only a visit that wasn't sent schedules the next one. A sent run leaves the visit timer
        // where it was.
        if ((run.Front - run.End) * run.Way > 0 || onScreen is null)
        {
            Run = null;
            _queue.Clear();
            _touring = false;
            if (!run.Sent)
            {
                _nextAt = now + SnowballRandom.In(Wait.Min, Wait.Max);
            }

            Panel.Hide();
            _feed.Publish(null, run.Screen);
            return;
        }

        Run = run;
        // A run on a screen that isn't shown still advances, but at alpha 0.
        var alpha = onScreen.Shown ? 1.0 : 0.0;
        if (run.OnDock)
        {
            // On a dock it fades in once the panel is past the dock's edge, and out toward the far end
            var width = (run.Front - run.Start) * run.Way;
            var offset = SnowploughPanel.Length * run.Scale;
            // On a dock, Entry puts the front at Start plus the panel's width plus 4 pt, so the
            // fade starts at 0 and reaches full after 30 pt. Toward the end it drops to 0 at End,
            // which is 4 pt past the far side.
            var fade = Math.Min(width - offset - 4, (run.End - run.Front) * run.Way);
            alpha *= Math.Min(1, Math.Max(0, fade / 30));
        }

        // The screen is named beside it only while touring
        Frame? notice = _touring ? run.Screen : null;
        if (Panel.Show(run.Front, run.Way, run.Bottom, run.Scale, notice, alpha, advance, now) && !Panel.IsVisible)
        {
            Order(Panel);
        }

        _feed.Publish(Blade(run), run.Screen);
    }

    private static SnowBlade Blade(PloughRun run) => new()
    {
        Front = (float)(run.Front - run.Screen.MinX),
        Way = (float)run.Way,
        Speed = (float)Speed,
        Leave = Leave,
        OnDock = run.OnDock,
    };

    /// <summary>The next queued pass whose screen is still shown, placed at its way in.</summary>
    private PloughRun? NextPass(PloughRun run, IReadOnlyList<Screen> screens)
    {
        while (_queue.Count > 0)
        {
            var (frame, way) = _queue[0];
            _queue.RemoveAt(0);
            // Queued screens that are gone or not shown are skipped and removed.
            if (screens.FirstOrDefault(s => s.Frame == frame && s.Shown) is not { } screen)
            {
                continue;
            }

            var far = Ground(screen, run.Sent, way);
            far.Front = Entry(far);
            return far;
        }

        return null;
    }

    /// <summary>Moves the run leaving the previous screen on the trail panel until it's past its end
    /// or its screen is gone.</summary>
    private void StepLeaving(double now, double dt, IReadOnlyList<Screen> screens)
    {
        if (_leaving is not { } run || _trail is null)
        {
            return;
        }

        var advance = run.Way * Speed * dt;
        run.Front += advance;
        var onScreen = screens.FirstOrDefault(s => s.Frame == run.Screen);
        if ((run.Front - run.End) * run.Way > 0 || onScreen is null)
        {
            _leaving = null;
            _trail.Hide();
            _feed.Publish(null, run.Screen);
            return;
        }

        _leaving = run;
        _trail.Show(run.Front, run.Way, run.Bottom, run.Scale, run.Screen, onScreen.Shown ? 1 : 0, advance, now);
        _feed.Publish(new SnowBlade
        {
            Front = (float)(run.Front - run.Screen.MinX),
            Way = (float)run.Way,
            Speed = (float)Speed,
            Leave = Leave,
            OnDock = run.OnDock,
        }, run.Screen);
    }

    /// <summary>Possibly some kind of run starts: a sent one, or a visit once it's due.</summary>
    private void Begin(double now, IReadOnlyList<Screen> screens)
    {
        var way = SnowballRandom.Coin() ? 1.0 : -1.0;
        var tours = true;  // a run sent onto a dock never tours

        if (_sent is { } onDock)
        {
            // The request is cleared before the screen lookup, so a send with no matching screen
            // is dropped rather than retried.
            _sent = null;
            tours = !onDock;
            if (onDock && screens.FirstOrDefault(s => s.Dock is not null) is { Dock: { } dock } docked)
            {
                // A sent dock run is drawn at 0.55 scale, while Ground always uses scale 1.
                Run = new PloughRun(docked.Frame, dock.MinX, dock.MaxX, dock.Bottom - 1, true, DockScale, true, 0, way);
            }
            else if (!onDock && screens.FirstOrDefault(s => s.Shown) is { } screen)
            {
                Run = Ground(screen, true, way);
            }
        }
        else if (now >= _nextAt && VisitorInfo.Comes(Visitor.Plough)
            && screens.FirstOrDefault(s => s.Shown && _feed.Depth(s.Frame) >= (s.Dock is null ? DeepEnough : DeepOnTaskbar)) is { } screen)
        {
            Run = Ground(screen, false, way);
        }

        if (Run is not { } fresh)
        {
            return;
        }

        var passes = ScreenTour.On && tours ? ScreenTour.Passes(screens, fresh.Way) : null;

        // A single pass doesn't count as touring, so no screen name is shown.
        _touring = passes?.Count > 1;
        if (_touring)
        {
            fresh = Ground(passes![0].Screen, fresh.Sent, passes[0].Way);
            _queue = passes.Skip(1).Select(pass => (pass.Screen.Frame, pass.Way)).ToList();
        }

        // Rides in off its own screen's side
        fresh.Front = Entry(fresh);
        Run = fresh;
        Analytics.Capture("snowplough came", new Dictionary<string, object>
        {
            ["sent"] = fresh.Sent,
            ["on_dock"] = fresh.OnDock,
            ["screens"] = tours && ScreenTour.On ? Math.Max(ScreenTour.Rows(screens).Sum(row => row.Count), 1) : 1,
        });

        Order(Panel);
    }

    /// <summary>Where a run's front starts: its way in, or on a dock that far in again by the panel's
    /// width and a 4 pt gap at its scale.</summary>
    private static double Entry(PloughRun run)
    {
        return run.OnDock ? run.Start + run.Way * (SnowploughPanel.Length * run.Scale + 4) : run.Start;
    }

    /// <summary>Where a plow panel sits: on the desktop when the desk things are behind, under the dock
    /// when <emphasis>Behind windows</emphasis> is on, else in front.</summary>
    private void Order(SnowploughPanel panel)
    {
        if (DeskThings.Behind)
        {
            panel.OrderOnDesk();
        }
        else if (_settings.BehindWindows)
        {
            panel.OrderUnderDock();
        }
        else
        {
            panel.OrderFront();
        }
    }

    /// <summary>Sit a run on a screen's ground: its own taskbar, or its dock piece when it has one.</summary>
    private static PloughRun Ground(Screen screen, bool sent, double way)
    {
        return screen.Dock is { } dock
            ? new PloughRun(screen.Frame, dock.MinX, dock.MaxX, dock.Bottom - 1, true, 1, sent, 0, way)
            : new PloughRun(screen.Frame, screen.Frame.MinX, screen.Frame.MaxX, screen.Frame.MinY - 1, false, 1, sent, 0, way);
    }

    /// <summary>One run of the plough along a screen's ground.</summary>
    public record struct PloughRun(Frame Screen, double MinX, double MaxX, double Bottom, bool OnDock, double Scale, bool Sent, double Front, double Way)
    {
        /// <summary>Where its way in comes from, <c>4 pt</c> off its side.</summary>
        public readonly double Start => Way > 0 ? MinX - 4 : MaxX + 4;

        /// <summary>Where it rides off at the other end: past the far side by <c>4 pt</c> on a dock, else by the panel's width at its scale as well.</summary>
        public readonly double End => Way > 0 ? MaxX + (OnDock ? 4 : SnowploughPanel.Length * Scale + 4) : MinX - (OnDock ? 4 : SnowploughPanel.Length * Scale + 4);
    }
}
