namespace MeldaFen;

/// Schedules a visitor that should come at least once a day. Between visits it waits a random
/// time between the lower and the higher wait; unless one already came today, the day's first
/// visit is brought forward to a random time between twenty-five and forty-five minutes.
internal sealed class DailyVisits
{
    /// When set, every wait is a sixth as long.
    public static volatile bool Often;

    private readonly string _key;
    private readonly Visitor _visitor;
    private readonly (double Low, double High) _wait;
    private double _checkAt;
    private DateTime? _queuedDay;

    public DailyVisits(string key, Visitor visitor, double low = 120 * 60, double high = 240 * 60)
    {
        _key = key;
        _visitor = visitor;
        _wait = (low, high);
    }

    /// When it should next do something.
    public double NextAt { get; private set; } = double.MaxValue;

    /// How much shorter the waits are while Often is set.
    private const double OftenShare = 6;

    // The first visit of the day comes sooner than the rest, so the day doesn't end without one.
    private static readonly (double Low, double High) FirstWait = (25 * 60, 45 * 60);

    private bool CameToday => Prefs.Get<DateTime?>(_key) is { } came && came.ToLocalTime().Date == DateTime.Today;

    public void Start(double now)
    {
        WaitAgain(now);
        // Clearing it lets a restart bring the day's first visit forward again.
        _queuedDay = null;
        _checkAt = now;
    }

    public void Stop() => NextAt = double.MaxValue;

    public void WaitAgain(double now)
        => NextAt = now + SnowballRandom.In(_wait.Low, _wait.High) / (Often ? OftenShare : 1);

    public bool Due(double now) => _visitor.Comes() && now >= NextAt;

    public void Tick(double now)
    {
        // Runs at most once a minute, and does nothing while stopped.
        if (now < _checkAt || NextAt == double.MaxValue) return;
        _checkAt = now + 60;

        // Cuts a wait begun before Often was set to at most the high wait over six.
        if (Often) NextAt = Math.Min(NextAt, now + _wait.High / OftenShare);

        var today = DateTime.Today;
        // Brings the first visit forward once per local day, and not at all once a visit came
        // today.
        if (_queuedDay == today || CameToday) return;
        _queuedDay = today;
        NextAt = Math.Min(NextAt, now + SnowballRandom.In(FirstWait.Low, FirstWait.High));
    }

    public void NoteCame() => Prefs.Set(_key, DateTime.UtcNow);
}
