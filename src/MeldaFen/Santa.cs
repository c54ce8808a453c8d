using static MeldaFen.Snowplough;
using static MeldaFen.Analytics;
using static MeldaFen.SnowballRandom;

namespace MeldaFen;

/// <summary>Now and then Santa rides across the screens, hops over what is in his way, and drops Koi a gift.</summary>
internal sealed class Santa
{
    const double Speed = 130;
    const double DockScale = 0.8;
    const double HopReach = 120;

    /// <summary>Head room above whatever is hopped.</summary>
    const double HopClearance = 8;

    /// <summary>How fast, per second, the sleigh's lift eases toward the height it needs.</summary>
    const double HopPace = 8;

    /// <summary>Chance that Santa rides on the dock when he turns up on his own.</summary>
    const double DockChance = 0.5;

    /// <summary>Something in Santa's way, such as a snowplough, that he hops over.</summary>
    public readonly record struct Obstacle(Frame Screen, double MinX, double MaxX, double Bottom, double Top)
    {
        public static Obstacle Of(Snowplough.PloughRun plough)
        {
            // The plough's far end lies 112 times its scale behind its front. Min and Max order
            // the two ends whatever its Way.
            double opposite = plough.Front - plough.Way * 112 * plough.Scale;
            return new Obstacle(plough.Screen, Math.Min(plough.Front, opposite), Math.Max(plough.Front, opposite),
                plough.Bottom, plough.Bottom + 66 * plough.Scale);
        }
    }

    /// <summary>Santa's run along the rows of screens, one row after the other.</summary>
    sealed class SleighRun(
        List<SantaRoute> routes, double scale, double way, bool sent, bool gives, double center, int dropRow, double dropAt)
    {
        public readonly List<SantaRoute> Routes = routes;
        public int Row;
        public readonly double Scale = scale;
        public double Way = way;
        public readonly bool Sent = sent;
        public readonly bool Gives = gives;
        public double Center = center;
        public readonly int DropRow = dropRow;
        public readonly double DropAt = dropAt;
        public bool Dropped;
        /// <summary>
        /// Starting at -10 makes the time since the drop read at least 10 for any non-negative now
        /// before a gift falls.
        /// </summary>
        public double DroppedAt = -10;
        public double Lift;
        public SantaRoute Route => Routes[Row];
        public double End => Way > 0 ? Route.MaxX + 10 : Route.MinX - 10;
    }

    readonly DailyVisits _visits = new("lastSantaVisit", Visitor.Santa, 3600, 3 * 3600);
    SleighRun? _run;
    bool? _sent;

    /// <summary>Santa's panel on the first screen of a row; each further screen of the row gets one of its own.</summary>
    SantaPanel? _panel;
    SantaPanel Panel => _panel ??= new SantaPanel();

    SantaPanel PanelAt(int index)
    {
        if (index == 0) return Panel;
        while (_morePanels.Count < index) _morePanels.Add(new SantaPanel());
        return _morePanels[index - 1];
    }

    void HidePanels()
    {
        _panel?.Hide();
        foreach (SantaPanel panel in _morePanels) panel.Hide();
    }

    readonly List<SantaPanel> _morePanels = [];

    /// <summary>Starts counting toward Santa's visits.</summary>
    public void Start(double now) => _visits.Start(now);

    public void Stop()
    {
        _run = null;
        _sent = null;
        _visits.Stop();
        HidePanels();
    }

    /// <summary>Sends Santa over on his next step, on the dock or not.</summary>
    public void Send(bool onDock) => _sent = onDock;

    /// <summary>Advances Santa one frame. Returns where his gift lands on the frame it drops, else null.
    /// <paramref name="home"/> lists the screens Santa may start from; gifts drop only while
    /// <paramref name="dropping"/>.</summary>
    public SnowballVector? Step(double now, double dt, IReadOnlyList<Screen> home, IReadOnlyList<Screen> screens,
        IEnumerable<Obstacle> around, bool dropping)
    {
        _visits.Tick(now);
        if (_run == null) Begin(now, home, screens);
        if (_run == null) return null;
        _run.Center += _run.Way * Speed * dt;
        // Passing End in the direction of travel makes this product positive whichever way he
        // rides. He then turns onto the next row and reverses, so the rows are ridden back and
        // forth.
        if ((_run.Center - _run.End) * _run.Way > 0 && _run.Row + 1 < _run.Routes.Count)
        {
            _run.Row++;
            _run.Way = -_run.Way;
            _run.Center = _run.Way > 0 ? _run.Route.MinX : _run.Route.MaxX;
            _run.Lift = 0;
            HidePanels();
            if (_run.Route.Legs.Count == 1) Panel.OrderFront();
        }
        IReadOnlyList<SantaRoute.Leg> legs = _run.Route.Legs;
        var shows = legs.Select(leg => screens.FirstOrDefault(screen => screen.Frame == leg.Screen)?.Shown).ToList();
        // The run ends past the last row's end, or once a leg's screen is missing from screens.
        if ((_run.Center - _run.End) * _run.Way > 0 || shows.Contains(null))
        {
            bool sent = _run.Sent;
            _run = null;
            // Only runs that came on their own restart the wait; sent runs leave the schedule
            // alone.
            if (!sent) _visits.WaitAgain(now);
            HidePanels();
            return null;
        }

        double path = _run.Route.Bottom(_run.Center);
        double lift = 0;
        foreach (Obstacle thing in around) lift = Math.Max(lift, Hop(_run, path, thing));
        // Eases a fraction 1 - e^(-8·dt) of the gap each frame, so the pace holds at any frame
        // rate. At 60 fps that is about 12% of the remaining gap.
        double rise = (lift - _run.Lift) * (1 - Math.Exp(-dt * HopPace));
        _run.Lift += rise;
        double at = path + _run.Lift;

        // Runs sent with onDock true carry no gift, since Gives is sent != true.
        dropping &= _run.Gives;
        SnowballVector? drop = null;

        // The gift drops only on the home row, while its home screen is shown.
        if (_run.Row == _run.DropRow && shows[_run.Route.Home] == true && dropping && !_run.Dropped
            && (_run.Center - _run.DropAt) * _run.Way >= 0)
        {
            _run.Dropped = true;
            _run.DroppedAt = now;
            // The sack offset is mirrored by Way, then mapped into the home leg's own coordinates.
            drop = legs[_run.Route.Home].Local(
                new SnowballVector(_run.Center + _run.Way * SantaPanel.Sack.X * _run.Scale,
                    at + SantaPanel.Sack.Y * _run.Scale));
        }
        double tilt = Math.Min(Math.Max(
            Math.Atan(_run.Route.Slope(_run.Center) + rise / dt / (Speed * _run.Way)), -0.55), 0.55);
        // Seconds until the drop spot is reached, or -1 when no gift is due.
        double gave = dropping && !_run.Dropped ? (_run.DropAt - _run.Center) * _run.Way / Speed : -1;
        for (int i = 0; i < legs.Count; i++)
        {
            SantaRoute.Leg leg = legs[i];
            SantaPanel panel = PanelAt(i);
            SnowballVector amid = leg.Local(new SnowballVector(_run.Center, at));
            Frame? parting = legs.Count > 1 ? leg.Screen : null;
            if (panel.Show(amid.X, amid.Y, _run.Way, _run.Scale * leg.Grow, parting, shows[i] == true ? 1 : 0, tilt, now,
                    now - _run.DroppedAt, gave) && parting.HasValue && !panel.IsVisible)
                panel.OrderFront();
        }
        return drop;
    }

    /// <summary>How high the sleigh has to climb to pass <paramref name="thing"/>, as a screen height; zero
    /// when it already clears it or is out of reach.</summary>
    static double Hop(SleighRun run, double path, Obstacle thing)
    {
        SantaRoute.Leg? leg = run.Route.Legs.FirstOrDefault(leg => leg.Screen == thing.Screen);
        if (leg == null) return 0;
        SnowballVector low = leg.Along(new SnowballVector(thing.MinX, thing.Bottom));
        SnowballVector high = leg.Along(new SnowballVector(thing.MaxX, thing.Top));
        // No hop when the path is at or above the obstacle's top, or the sleigh's top is at or
        // below its bottom.
        if (path >= high.Y || path + SantaPanel.Tall * run.Scale <= low.Y) return 0;
        double reach = SantaPanel.Length * run.Scale / 2;
        // The larger of the two gaps between the sleigh's span and the obstacle. It is negative
        // while they overlap, so the hop is kept.
        if (Math.Max(low.X - (run.Center + reach), run.Center - reach - high.X) >= HopReach) return 0;
        return high.Y + HopClearance - path;
    }

    /// <summary>Starts a run when Santa is sent or due: picks the dock or not, a direction, the rows of
    /// screens and the spot where the gift drops.</summary>
    void Begin(double now, IReadOnlyList<Screen> homes, IReadOnlyList<Screen> screens)
    {
        if (_sent == null && !_visits.Due(now)) return;
        bool? sent = _sent;
        _sent = null;
        Screen? home = homes.FirstOrDefault(s => s.Shown) ?? homes.FirstOrDefault(s => s.Shown);
        if (home == null) return;
        if (sent == null) _visits.NoteCame();
        bool onDock = sent ?? In(0, 1) < DockChance;
        int way = Coin() ? 1 : -1;
        var screenRows = ScreenTour.On ? ScreenTour.Rows(screens) : [];
        int homeRow = screenRows.FindIndex(row => row.Any(one => one.Frame == home.Frame));
        // With the tour off, or the home screen in no row, Santa rides just the home screen.
        var screensRows = homeRow < 0 ? new List<List<Screen>> { new() { home } } : screenRows;
        // He shrinks to DockScale only when some screen on the rows is shown.
        double scale = onDock && screensRows.Any(row => row.Any(screen => screen.Shown)) ? DockScale : 1;
        List<SantaRoute> routes = screensRows.Select(chain =>
            new SantaRoute(chain, home, onDock, SantaPanel.Length * scale / 2, SantaPanel.Tall * scale)).ToList();
        // A homeRow of -1 falls back to the single row 0.
        SantaRoute start = routes[Math.Max(homeRow, 0)];
        (double lay, double limit) = start.Legs[start.Home].Strip;
        _run = new SleighRun(routes, scale, way, sent != null,
            sent != true, way > 0 ? routes[0].MinX : routes[0].MaxX, Math.Max(homeRow, 0),
            lay + (limit - lay) * In(0.35, 0.65));
        Capture("santa came", new() { ["sent"] = sent != null, ["on_dock"] = onDock,
            ["screens"] = screensRows.Sum(row => row.Count), ["rows"] = screensRows.Count, ["screens_on"] = screens.Count });
        if (routes[0].Legs.Count == 1) Panel.OrderFront();
    }
}
