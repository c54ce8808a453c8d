using System.Numerics;

namespace MeldaFen;

/// <summary>What the snow and the balls share across threads: the screens for drawing, the gathered snow, the
/// plough depth per monitor, the queued bursts per monitor and the one blade at work.</summary>
public sealed class SnowballFeed : ISnowWatcher
{
    // Snowballs travelling SLOWER than this still gather, ones travelling faster pass.
    public const float Slowest = 350f;

    /// <summary>
    /// This one lock guards every field below, since the snow and the balls run on different
    /// threads.
    /// </summary>
    readonly object _gate = new();
    readonly List<Gathered> _gathered = new();
    IReadOnlyList<Target> _targets = [];
    IReadOnlyList<Shelf> _shelves = [];
    readonly Dictionary<SnowballVector, float> _depths = [];
    readonly Dictionary<SnowballVector, List<SnowBurst>> _bursts = [];

    public sealed record Screen(Frame Frame, bool Shown, bool Ground, IReadOnlyList<SnowSurface> Surfaces);

    /// <summary>How much of a ball's area is gathered when it comes to rest within a target's reach.</summary>
    const float Rolled = .75f;

    /// <summary>How much of a ball's area is gathered when it comes to rest on a shelf while open.</summary>
    const float Seeded = .4f;

    SnowballFeed.Screen[] _screens;

    /// <summary>
    /// Each monitor is keyed by its top-left corner, so two frames that share that corner share
    /// depth and bursts.
    /// </summary>
    static SnowballVector Origin(Frame screen) => new(screen.MinX, screen.MinY);

    public readonly record struct Gathered(int? Ball, float Area, SnowballVector Point);
    public readonly record struct Target(int Id, SnowballVector Center, double Reach);

    /// <summary>One span of a monitor's top edge where snow can come to rest, and the windows whose frames
    /// block it there.</summary>
    public readonly record struct Shelf(double MinX, double MaxX, double Top, IReadOnlyList<Frame> Blockers)
    {
        public bool Holds(SnowballVector point)
        {
            // The point must lie between 20 above and 30 below the top edge. With Top 100, Y from
            // 80 to 130 counts.
            if (point.X < MinX || point.X > MaxX || Top < point.Y - 30 || Top > point.Y + 20) return false;
            // Probing one pixel below the edge means a window covering the shelf there blocks it.
            foreach (var blocker in Blockers) if (blocker.Contains(point.X, Top + 1)) return false;
            return true;
        }
    }

    public float Depth(Frame screen) { lock (_gate) return _depths.TryGetValue(Origin(screen), out var depth) ? depth : 0f; }

    public void Snow(IReadOnlyList<SnowScreenState> screens)
    {
        var copies = new Screen[screens.Count];
        for (var i = 0; i < copies.Length; i++)
        {
            var screen = screens[i];
            // The surfaces are copied so later changes to the caller's list do not reach the
            // published screens.
            copies[i] = new(screen.Frame, screen.Shown, screen.Ground, [.. screen.Surfaces]);
        }
        lock (_gate) _screens = copies;
    }

    public float Gather(float area, Vector2 point, Vector2 velocity, Frame screen)
    {
        // The point and the screen origin are added to give desktop coordinates, the same space as
        // targets and shelves.
        var virtualPoint = new SnowballVector(screen.MinX + point.X, screen.MinY + point.Y);
        lock (_gate)
        {
            // At most 1000 gatherings wait between takes. Past that, balls gather nothing.
            if (_gathered.Count >= 1000) return 0;
            // The negated test also turns away a NaN speed.
            if (!(velocity.Length() < Slowest)) return 0;
            foreach (var target in _targets)
            {
                if (!(SnowballVector.Distance(target.Center, virtualPoint) < target.Reach)) continue;
                // The first target in reach wins. A ball of area 100 gathers 75.
                _gathered.Add(new(target.Id, area * Rolled, virtualPoint));
                return area * Rolled;
            }
            // Only while open does a ball resting on a shelf gather. Held is checked under the lock because the
            // shelves are published from another thread.
            if (_open && Held(virtualPoint)) { _gathered.Add(new(null, area * Seeded, virtualPoint)); return area * Seeded; }
            return 0;
        }
    }

    bool Held(SnowballVector point)
    {
        foreach (var shelf in _shelves) if (shelf.Holds(point)) return true;
        return false;
    }

    public void Publish(IReadOnlyList<Target> targets, bool open, IReadOnlyList<Shelf> shelves)
    {
        lock (_gate) { _targets = targets; _open = open; _shelves = shelves; }
    }

    bool _open;

    public SnowBlade? Plough(float depth, Frame screen)
    {
        var key = Origin(screen);
        // The depth is always recorded, but a blade comes back only to the screen that published
        // it.
        lock (_gate) { _depths[key] = depth; return _blade is (var owner, var metal) && owner == key ? metal : null; }
    }

    public IReadOnlyList<SnowBurst> Bursts(Frame screen)
    {
        // Removing the queue hands each burst over exactly once.
        lock (_gate) return _bursts.Remove(Origin(screen), out var queued) ? queued : [];
    }

    public void Publish(SnowBurst burst, Frame screen)
    {
        lock (_gate)
        {
            var key = Origin(screen);
            if (!_bursts.TryGetValue(key, out var queued)) _bursts[key] = queued = [];
            // At most 40 bursts queue per screen. Later ones are dropped until the queue is taken.
            if (queued.Count < 40) queued.Add(burst);
        }
    }

    (SnowballVector Owner, SnowBlade Metal)? _blade;

    public void Publish(SnowBlade? blade, Frame screen)
    {
        var owner = Origin(screen);
        // Null clears the blade whichever screen sends it, and a blade from another screen
        // replaces the current one.
        lock (_gate) _blade = blade is { } metal ? (owner, metal) : null;
    }

    public (IReadOnlyList<Screen> Screens, IReadOnlyList<Gathered> Gathered) Take()
    {
        lock (_gate)
        {
            // Screens is null when Snow has not run since the last take. Gathered is copied before
            // being cleared.
            var taken = (_screens, _gathered.ToArray());
            _screens = null;
            _gathered.Clear();
            return taken;
        }
    }
}
