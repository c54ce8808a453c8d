using System.Numerics;
using static MeldaFen.EffectMath;

namespace MeldaFen;

// Rain: drops fall on a slant that follows the wind, splash on the ledges of windows, on the pointer and
// on the ground, and leave ripples where they land. Ledges collect water that drips off their corners,
// pours off when the window goes away and is flung off when the window is moved quickly. Lightning
// strikes now and then, and a rainbow can be shown over the field.
public sealed class RainField
{
    // Every rate here is in screen points a second.
    const float DropsPerMegapoint = 300;

    const float Gravity = 2200;
    const float FastestDrip = 1300;

    // How many seconds of motion a streak shows.
    const float Exposure = 0.022f;
    const float DropletExposure = 0.016f;

    const int MaxDroplets = 2500, MaxRipples = 600;

    // How far past either side of the field drops may drift before wrapping to the other side.
    const float EdgeMargin = 60;

    // The most water a ledge holds, and the range its next drip is due at.
    const float FullLedge = 40;
    const float SmallestDrip = 3, LargestDrip = 9;

    // The pointer pushes drops within this radius along with its motion.
    const float WakeRadius = 80, WakeShare = 0.5f;

    // Height of the ground the rain lands on.
    const float Ground = 3;

    public float Width { get; }

    public float Height { get; }
    readonly List<Drop> _drops = [];
    readonly List<Droplet> _droplets = [];
    readonly List<Ripple> _ripples = [];
    readonly Dictionary<long, Ledge> _ledges = [];
    readonly List<Strike> _strikes = [];
    readonly float _slow;      // half speed when motion is reduced
    readonly bool _reduceMotion;
    /// <summary>
    /// The clock starts at a random point, so separate fields do not share the same wind.
    /// </summary>
    double _clock = RandD(0, 1000), _nextStrike;
    Vector2? _cursor;
    Blow _blow = new(3);

    /// <summary>
    /// Must equal the number of strokes WriteStrokes writes: one per drop, one per droplet and two
    /// per bolt segment. A buffer sized from it is then exactly filled.
    /// </summary>
    public int StrokeCount
    {
        get
        {
            var n = _drops.Count + _droplets.Count;
            foreach (var strike in _strikes) n += 2 * strike.Segments.Count;
            return n;
        }
    }

    // Scales how many drops the field holds.
    public float DropShare { get; set; } = 1;

    /// <summary>
    /// Brightness is at most 1 and strength at most 0.11, so the flash never exceeds 0.11. Flash ×
    /// 6 therefore dims the bow by at most 0.66.
    /// </summary>
    public float Flash
    {
        get
        {
            if (_strikes.Count == 0) return 0;
            var strongest = 0f;
            foreach (var s in _strikes) if (s.Brightness * s.Strength > strongest) strongest = s.Brightness * s.Strength;
            return strongest;
        }
    }

    public int RippleCount => _ripples.Count;

    /// <summary>
    /// Static, so one switch governs every field. Its volatile field makes a setting from another
    /// thread visible to the next step.
    /// </summary>
    public static bool Lightning
    {
        get => _lightning;
        set => _lightning = value;
    }

    public static bool Rainbow
    {
        get => _rainbow;
        set => _rainbow = value;
    }

    static volatile bool _rainbow;

    // Fades in over eight seconds and out over three.
    float _rainbowShown;

    // Where across the width the bow stands.
    readonly float _rainbowCenter = Rand(0.35f, 0.65f);

    public RainBow? Bow
    {
        get
        {
            if (_rainbowShown <= 0) return null;
            var radius = MathF.Max(Width, Height) * 0.78f;

            // The centre sits below the field so that the arc's feet stand near the bottom edge.
            var center = new Vector2(Width * _rainbowCenter, Height * 0.92f - radius);
            // The arc's ends are where the circle meets the bottom edge, y = 0. For a 1920 by 1080
            // field the radius is 1497.6, the centre sits at y = -504 and the wing is about 0.34
            // radians.
            var wing = MathF.Asin(Math.Clamp(-center.Y / radius, -1, 1));

            // Smoothstep of the fade.
            var show = _rainbowShown * _rainbowShown * (3 - 2 * _rainbowShown);

            // A slow shimmer, washed out while lightning flashes.
            var alpha = 0.16f * show * (float)(0.85 + 0.15 * Math.Sin(_clock * 0.09))
                      * Math.Max(0, 1 - Flash * 6);
            // A nearly invisible bow returns null, so nothing is drawn.
            return alpha > 0.002f
                ? new RainBow { Center = center, Radius = radius, Width = radius * 0.055f, From = wing, To = MathF.PI - wing, Alpha = alpha }
                : null;
        }
    }

    float Wind => WindSpeed(_clock) * _slow + _blow.Speed;

    static volatile bool _lightning = true;

    /// <summary>
    /// The result ranges from -152 to +12 and averages -70, so the rain mostly slants towards
    /// smaller x.
    /// </summary>
    static float WindSpeed(double t) =>
        (float)(-70 + 45 * Math.Sin(t * 0.05) + 25 * Math.Sin(t * 0.17 + 1.3) +
                12 * Math.Sin(t * 0.9 + 0.4) * Math.Max(0, Math.Sin(t * 0.11 + 2.2)));

    public RainField(float width, float height, bool reduceMotion)
    {
        Width = width;
        Height = height;
        _slow = reduceMotion ? 0.5f : 1;
        _reduceMotion = reduceMotion;
        _nextStrike = _clock + RandD(4, 10);
        // Spreading drops up to 1.2 heights fills the field from the start, rather than having the
        // rain fall in.
        for (var n = DropTarget; n-- > 0;) AddDrop(Rand(0, height * 1.2f));
    }

    /// <summary>
    /// At full share a 1920 by 1080 field holds 300 × 2.0736 = 622 drops.
    /// </summary>
    int DropTarget => (int)(DropsPerMegapoint * DropShare * Width * Height / 1e6f);

    // Where drops land on the pointer, relative to the cursor position.
    static readonly Vector2 PointerOffset = new(5, -8);

    public void Step(float dt, Vector2? cursor)
    {
        // A zero step is skipped, which also keeps Stir from dividing by zero.
        if (dt <= 0) return;
        _clock += dt;
        _blow.Step(dt, _clock);
        var pointer = cursor is { } c ? c + PointerOffset : (Vector2?)null;
        Stir(cursor, dt);
        AdvanceDrops(dt, pointer);
        AdvanceDroplets(dt);
        AdvanceRipples(dt);
        AdvanceStrikes(dt);
        _rainbowShown = Rainbow ? MathF.Min(1, _rainbowShown + dt / 8)
                                : MathF.Max(0, _rainbowShown - dt / 3);

        // Top the field up towards its target a few drops a step, entering above the top edge.
        var arrive = Math.Min(Math.Max(DropTarget - _drops.Count, 0), 30);
        // At most 30 drops arrive a step, so a raised DropShare ramps in rather than appearing at
        // once.
        for (var n = 0; n < arrive; n++) AddDrop(Height + Rand(0, Height * 0.2f));
    }

    // A ledge moved faster than FlingSpeed throws its water off; one faster than JumpSpeed jumped
    // rather than moved and keeps it.
    const float FlingSpeed = 450, JumpSpeed = 6000;

    // The pointer as a disc drops land on.
    const float PointerRadius = 9f;

    public void Update(IReadOnlyList<SnowSurface> surfaces, float interval, bool toOtherSpace)
    {
        var alive = new HashSet<long>();
        foreach (var surface in surfaces)
        {
            alive.Add(surface.Id);
            if (!_ledges.TryGetValue(surface.Id, out var ledge))
                ledge = new Ledge { Frame = surface.Frame, CornerRadius = (float)surface.CornerRadius, Blockers = [], DripAt = Rand(SmallestDrip, LargestDrip) };

            // How far this surface's bottom edge moved since the last update gives its velocity.
            var old = ledge.Frame;
            ledge.Frame = surface.Frame;
            ledge.CornerRadius = (float)surface.CornerRadius;
            ledge.Blockers = surface.Blockers;

            var moved = new Vector2((float)(MidX(surface.Frame) - MidX(old)), (float)(surface.Frame.MaxY - old.MaxY));
            // The interval is held to at least 1/120 s, so a zero or tiny interval cannot give a
            // huge or infinite speed.
            var flung = moved.Length() / MathF.Max(interval, 1 / 120f);
            // SameSize keeps a resize, which shifts the edge without moving the window, from
            // flinging water. A new ledge starts with its own frame, so its first update moves
            // nothing.
            if (SameSize(old, surface.Frame) && flung is > FlingSpeed and < JumpSpeed && ledge.Water > 0.5f)
            {
                // The faster the move, the more of the water goes, but never less than 0.3 of it.
                var share = MathF.Min(1, (flung - FlingSpeed) / 1500 + 0.3f);
                // At 1200 points a second the share is 0.5 + 0.3 = 0.8, and from 1500 points a
                // second on all the water goes.
                Fling(share * ledge.Water, ledge, moved / MathF.Max(interval, 1 / 120f));
                ledge.Water *= 1 - share;
            }

            // Ledge is a struct, so the changed copy only counts once it is stored back.
            _ledges[surface.Id] = ledge;
        }

        // A ledge that is gone pours off what it held, unless its window moved to another space.
        foreach (var id in new List<long>(_ledges.Keys))
            if (!alive.Contains(id))
            {
                // The keys are copied first because the dictionary is changed during the walk.
                // Pour runs after the removal, so poured drops cannot land on the ledge that is
                // gone.
                var ledge = _ledges[id];
                _ledges.Remove(id);
                if (!toOtherSpace) Pour(ledge);
            }
    }

    /// <summary>
    /// The buffer must hold at least StrokeCount entries. Drops are written first, then droplets,
    /// then the halo and core pair for each bolt segment.
    /// </summary>
    public void WriteStrokes(Span<RainStroke> buffer)
    {
        var n = 0;
        foreach (var drop in _drops)
        {
            var speed = drop.Velocity.Length();
            var length = MathF.Max(speed * Exposure, drop.Width * 1.5f);
            // A still drop is drawn pointing straight down, with its tail above it. The 1.5-width
            // minimum keeps slow drops visible.
            var direction = speed > 0 ? Vector2.Normalize(drop.Velocity) : new Vector2(0, -1);
            buffer[n++] = new RainStroke { Head = drop.Position, Tail = drop.Position - direction * length, Width = drop.Width, Alpha = drop.Alpha };
        }

        foreach (var droplet in _droplets)
        {
            var trail = droplet.Velocity * DropletExposure;
            // A short trail is swapped for a tiny one, so the stroke never has zero length.
            var tail = trail.Length() > droplet.Width ? droplet.Position - trail : droplet.Position - new Vector2(0, 0.01f);
            var fade = 1 - MathF.Min(droplet.Age / 0.9f, 1);
            buffer[n++] = new RainStroke { Head = droplet.Position, Tail = tail, Width = droplet.Width, Alpha = droplet.Alpha * fade, Glow = droplet.Glow };
        }

        // Each bolt segment is a wide faint halo under a bright core.
        foreach (var strike in _strikes)
        {
            var brightness = strike.Brightness;
            foreach (var segment in strike.Segments)
            {
                buffer[n] = new RainStroke { Head = segment.To, Tail = segment.From, Width = segment.Width * 7, Alpha = 0.2f * brightness * segment.Alpha, Glow = 2 };
                buffer[n + 1] = new RainStroke { Head = segment.To, Tail = segment.From, Width = segment.Width, Alpha = brightness * segment.Alpha, Glow = 1 };
                n += 2;
            }
        }
    }

    /// <summary>
    /// The buffer must hold at least RippleCount entries. AdvanceRipples removes a ripple once it
    /// reaches its life, so t stays under 1.
    /// </summary>
    public void WriteRipples(Span<RainRipple> buffer)
    {
        for (var i = 0; i < _ripples.Count; i++)
        {
            var ripple = _ripples[i];
            // At t = 0.25 the radius is 0.625 of the reach and the alpha 0.5625 of its start.
            var t = ripple.Age / ripple.Life;
            buffer[i] = new RainRipple
            {
                Center = ripple.Center,
                Radius = ripple.Reach * (0.25f + 0.75f * MathF.Sqrt(t)),
                Alpha = ripple.Alpha * (1 - t) * (1 - t),
            };
        }
    }

    // Most drops are near and weighted towards the light end; a few are big, fast and far too close to land.
    void AddDrop(float y)
    {
        var close = Unit() < 0.03f;
        var weight = close ? 1 : MathF.Pow(Unit(), 1.4f);
        var speed = (close ? Rand(1500, 1800) : 650 + weight * 650 + Rand(0, 120)) * _slow;
        var drift = close ? 1.2f : 0.4f + 0.6f * weight;
        _drops.Add(new Drop
        {
            Position = new Vector2(Rand(-EdgeMargin, Width + EdgeMargin), y),
            Velocity = new Vector2(Wind * drift, -speed),
            Width = close ? Rand(2.2f, 3) : 0.7f + weight * 0.9f,
            Alpha = close ? 0.16f : 0.16f + weight * 0.36f,
            Drift = drift,
            Lands = !close,
            Dripping = false,
        });
    }

    void AdvanceDrops(float dt, Vector2? pointer)
    {
        var wind = Wind;
        // The walk runs backwards, so removals and drops appended during it do not touch the
        // entries still to be visited.
        for (var i = _drops.Count - 1; i >= 0; i--)
        {
            var drop = _drops[i];
            if (drop.Dripping)
            {
                // Drips fall under gravity up to a capped speed and follow only 0.3 of the wind.
                // Rain drops keep their fall speed and only ease sideways towards the wind. Min(1,
                // dt·k) keeps a long step from overshooting.
                drop.Velocity.Y = MathF.Max(drop.Velocity.Y - Gravity * dt, -FastestDrip * _slow);
                drop.Velocity.X += (wind * drop.Drift * 0.3f - drop.Velocity.X) * MathF.Min(1, dt * 2);
            }
            else
            {
                drop.Velocity.X += (wind * drop.Drift - drop.Velocity.X) * MathF.Min(1, dt * 1.5f);
            }

            var from = drop.Position;
            drop.Position += drop.Velocity * dt;
            // The wrap spans the width plus both margins, so a drop leaving one side reappears
            // just past the other.
            if (drop.Position.X < -EdgeMargin) drop.Position.X += Width + 2 * EdgeMargin;
            if (drop.Position.X > Width + EdgeMargin) drop.Position.X -= Width + 2 * EdgeMargin;

            if (drop.Lands && Landing(from, drop.Position, pointer) is { } hit)
            {
                Splash(drop, hit.Point, hit.Pointer, hit.Ledge);
                RemoveDrop(i);
                continue;
            }

            // y grows upward. Close drops never land, so they end only here, 40 points below the
            // field.
            if (drop.Position.Y < -40) RemoveDrop(i);
            else _drops[i] = drop;
        }
    }

    // A rain drop that is gone is replaced above the top edge; a drip is not.
    void RemoveDrop(int i)
    {
        // This keeps the rain at its target without going over it.
        if (!Take(_drops, i).Dripping && _drops.Count < DropTarget)
            AddDrop(Height + Rand(0, EdgeMargin));
    }

    // Where a drop moving from one point to the next lands: on the pointer, else on the highest ledge it
    // crossed, else on the ground.
    Hit? Landing(Vector2 from, Vector2 to, Vector2? pointer)
    {
        // This box test runs first. Inside it |dx| is under the radius, so the square root below
        // is of a positive number and gives the height of the disc's top above its centre.
        if (pointer is { } p && MathF.Abs(to.X - p.X) < PointerRadius && from.Y >= p.Y && to.Y <= p.Y + PointerRadius)
        {
            var dx = to.X - p.X;
            var top = p.Y + MathF.Sqrt(PointerRadius * PointerRadius - dx * dx);
            if (from.Y >= top && to.Y <= top) return new Hit(new Vector2(to.X, top), true, null);
        }

        Hit? best = null;
        foreach (var (id, ledge) in _ledges)
        {
            var y = (float)ledge.Frame.MaxY;
            // A ledge counts only if the drop crossed its line downward during this step. Of
            // several such ledges, the highest wins.
            if (from.Y >= y && to.Y <= y)
            {
                if (best is { } b && !(y > b.Point.Y)) continue;
                // The divisor is kept above zero for a drop with no vertical motion resting
                // exactly on a ledge line. t is how far along the step the crossing happened.
                var t = (from.Y - y) / MathF.Max(from.Y - to.Y, 0.001f);
                var x = from.X + (to.X - from.X) * t;
                // The inset keeps landings off the rounded corners, and blocked spans of the edge
                // take no water.
                var inset = ledge.CornerRadius * 0.4f;
                if (x > (float)ledge.Frame.MinX + inset && x < (float)ledge.Frame.MaxX - inset && !Blocked(ledge.Blockers, x, y))
                    best = new Hit(new Vector2(x, y), false, id);
            }
        }

        if (best is not null) return best;
        return to.Y <= Ground ? new Hit(new Vector2(to.X, Ground), false, null) : null;
    }

    void Splash(Drop drop, Vector2 point, bool onPointer, long? id)
    {
        // A drop at FastestDrip with width 1 has force 0.85 and throws 2 or 3 droplets on a ledge
        // or the ground.
        var force = MathF.Min(drop.Velocity.Length() / FastestDrip, 1.3f) * (0.4f + drop.Width * 0.45f);
        var count = Math.Min((int)(Rand(0, 1) + force * (onPointer ? 3.5f : 2.5f)), MaxDroplets - _droplets.Count);
        for (var n = 0; n < count; n++)
        {
            // Droplets leave in an upward fan that stays clear of the horizontal.
            var angle = onPointer ? Rand(0.2f, MathF.PI - 0.2f) : Rand(0.35f, MathF.PI - 0.35f);
            var speed = Rand(70, 200) * force * _slow;
            // Droplets off the pointer may fall 30 points below the splash before they end; others
            // only 2.
            _droplets.Add(new Droplet
            {
                Position = point + new Vector2(0, 1),
                Velocity = new Vector2(MathF.Cos(angle) * speed + drop.Velocity.X * 0.15f, MathF.Sin(angle) * speed * 1.1f),
                Width = MathF.Max(0.8f, drop.Width * Rand(0.7f, 1.1f)),
                Alpha = MathF.Min(drop.Alpha * 1.4f, 0.7f),
                Floor = point.Y - (onPointer ? 30 : 2),
            });
        }

        // The pointer makes no ripples.
        if (!onPointer && _ripples.Count < MaxRipples && (drop.Width > 1 || Unit() < 0.4f))
            _ripples.Add(new Ripple { Center = point, Reach = 3 + drop.Width * 3.5f + Rand(0, 2), Alpha = drop.Alpha * 1.1f, Life = Rand(0.25f, 0.45f) });

        if (id is not { } key || !_ledges.TryGetValue(key, out var ledge)) return;

        // The ledge collects the water and drips half of it off the nearer corner once it has enough.
        ledge.Water += drop.Width * 0.35f;
        if (ledge.Water > ledge.DripAt)
        {
            Drip(ledge.Water * 0.5f, ledge, point.X < MidX(ledge.Frame) ? -1 : 1);
            ledge.Water *= 0.5f;
            ledge.DripAt = Rand(SmallestDrip, LargestDrip);
        }

        // The cap is applied after the drip check, so a ledge can only drip half of at most 40.
        ledge.Water = MathF.Min(ledge.Water, FullLedge);
        _ledges[key] = ledge;
    }

    void Drip(float amount, Ledge ledge, float outward)
    {
        // The drip starts just outside the ledge's side and below its line, so it cannot land back
        // on the ledge it left.
        var x = outward < 0 ? (float)ledge.Frame.MinX - 0.5f : (float)ledge.Frame.MaxX + 0.5f;
        _drops.Add(new Drop
        {
            Position = new Vector2(x, (float)ledge.Frame.MaxY - ledge.CornerRadius * 0.6f),
            Velocity = new Vector2(outward * Rand(4, 14), -Rand(0, 30)),
            Width = MathF.Min(1.3f + amount * 0.12f, 2.6f),
            Alpha = 0.5f,
            Drift = 0.6f,
            Lands = true,
            Dripping = true,
        });
    }

    void Pour(Ledge ledge)
    {
        // 40 units of water pour as the capped 14 drops, and 5 units as 2.
        for (int count = Math.Min((int)(ledge.Water / 2), 14), n = 0; n < count; n++)
            _drops.Add(new Drop
            {
                Position = new Vector2(Rand((float)ledge.Frame.MinX, (float)ledge.Frame.MaxX), (float)ledge.Frame.MaxY + Rand(-2, 2)),
                Velocity = new Vector2(Rand(-10, 10), -Rand(0, 60)),
                Width = Rand(1.3f, 2.2f),
                Alpha = 0.5f,
                Drift = 0.6f,
                Lands = true,
                Dripping = true,
            });
    }

    void Fling(float amount, Ledge ledge, Vector2 velocity)
    {
        // A fling makes at least one droplet while there is room, and at most 40.
        for (int count = Math.Min(Math.Min((int)(amount * 1.5f) + 1, MaxDroplets - _droplets.Count), 40), n = 0; n < count; n++)
            _droplets.Add(new Droplet
            {
                Position = new Vector2(Rand((float)ledge.Frame.MinX, (float)ledge.Frame.MaxX), (float)ledge.Frame.MaxY + 1),
                Velocity = velocity * Rand(0.3f, 0.7f) + new Vector2(Rand(-40, 40), Rand(40, 160)),
                Width = Rand(0.9f, 1.8f),
                Alpha = 0.55f,
                Floor = -10,
            });
    }

    void AdvanceDroplets(float dt)
    {
        for (var i = _droplets.Count - 1; i >= 0; i--)
        {
            var droplet = _droplets[i];
            droplet.Velocity.Y -= Gravity * dt;
            droplet.Position += droplet.Velocity * dt;
            droplet.Age += dt;
            _droplets[i] = droplet;
            // A droplet ends when it falls below its floor, after 0.9 s or below the field. The
            // 0.9 s matches the fade in WriteStrokes.
            if ((droplet.Velocity.Y < 0 && droplet.Position.Y < droplet.Floor) || droplet.Age > 0.9f || droplet.Position.Y < -10)
                Take(_droplets, i);
        }
    }

    void AdvanceRipples(float dt)
    {
        for (var i = _ripples.Count - 1; i >= 0; i--)
        {
            var ripple = _ripples[i];
            ripple.Age += dt;
            _ripples[i] = ripple;
            if (ripple.Age >= ripple.Life) Take(_ripples, i);
        }
    }

    void AdvanceStrikes(float dt)
    {
        foreach (var strike in _strikes) strike.Age += dt;
        _strikes.RemoveAll(s => s.Age > s.Life);
        if (!Lightning || !(_clock >= _nextStrike)) return;

        // The next strike is 8 to 26 s away, or only 0.8 to 1.8 s when a second one follows.
        _nextStrike = _clock + RandD(8, 26);
        Bolt();

        // Now and then a second strike follows shortly after.
        if (Unit() < 0.25f) _nextStrike = _clock + RandD(0.8, 1.8);
    }

    void Bolt()
    {
        // Reduced motion gets a single pulse and a weaker flash.
        var pulses = _reduceMotion ? new[] { 0f }
                   : Unit() < 0.6f ? new[] { 0f, Rand(0.08f, 0.14f), Rand(0.22f, 0.34f) }
                   : new[] { 0f, Rand(0.1f, 0.2f) };

        // A quarter of strikes are only a flash of the sky, with no bolt drawn.
        if (!(Unit() < 0.75f))
        {
            _strikes.Add(new Strike([], pulses, _reduceMotion ? 0.02f : 0.06f));
            return;
        }

        var top = new Vector2(Rand(Width * 0.1f, Width * 0.9f), Height + 10);
        var x = top.X + Rand(-220, 220);
        // A straight cast down from the top edge, with no pointer, finds the highest ledge under
        // x, else the ground.
        var end = Landing(new Vector2(x, Height), new Vector2(x, -1), null) is { } hit ? hit.Point : new Vector2(x, Ground);

        var segments = new List<Segment>();
        // Six levels give 65 points and 64 segments. The core thins from 2.4 towards 1.4 down the
        // bolt.
        var main = Jagged(top, end, 6, 0.2f);
        for (var i = 0; i + 1 < main.Count; i++)
            segments.Add(new Segment(main[i], main[i + 1], 2.4f - 1f * i / main.Count, 1));

        // Branches leave the upper part of the bolt at an angle and thin out as they go.
        var branches = Whole(2, 5);
        for (var n = 0; n < branches; n++)
        {
            // With 65 points, at is at most 45, so at + 1 is always a point.
            var at = Whole(1, main.Count * 7 / 10);
            var direction = Vector2.Normalize(main[at + 1] - main[at]);
            var turn = Rand(0.35f, 0.9f) * (Coin() ? 1 : -1);
            var bent = new Vector2(direction.X * MathF.Cos(turn) - direction.Y * MathF.Sin(turn),
                                   direction.X * MathF.Sin(turn) + direction.Y * MathF.Cos(turn));
            var branch = Jagged(main[at], main[at] + bent * Rand(70, 240), 4, 0.25f);
            for (var i = 0; i + 1 < branch.Count; i++)
                segments.Add(new Segment(branch[i], branch[i + 1], 1.2f - 0.6f * i / branch.Count, 0.55f - 0.4f * i / branch.Count));
        }

        _strikes.Add(new Strike(segments, pulses, _reduceMotion ? 0.03f : 0.11f));
        Sparks(end);
    }

    // Midpoint displacement: each level splits every span and pushes its middle sideways.
    static List<Vector2> Jagged(Vector2 start, Vector2 end, int levels, float roughness)
    {
        var points = new List<Vector2> { start, end };
        for (var level = 0; level < levels; level++)
        {
            var next = new List<Vector2>(points.Count * 2);
            for (var i = 0; i + 1 < points.Count; i++)
            {
                var a = points[i];
                var b = points[i + 1];
                var span = b - a;
                var normal = Vector2.Normalize(new Vector2(-span.Y, span.X));
                next.Add(a);
                // The offset scales with the span, so each level roughens at its own scale.
                next.Add((a + b) / 2 + normal * Rand(-1, 1) * span.Length() * roughness);
            }

            next.Add(end);
            points = next;
        }

        return points;
    }

    void Sparks(Vector2 point)
    {
        for (int count = Math.Min(18, MaxDroplets - _droplets.Count), n = 0; n < count; n++)
        {
            var angle = Rand(0.2f, MathF.PI - 0.2f);
            var speed = Rand(150, 480) * _slow;
            _droplets.Add(new Droplet
            {
                Position = point + new Vector2(0, 1),
                Velocity = new Vector2(MathF.Cos(angle), MathF.Sin(angle)) * speed,
                Width = Rand(1, 1.8f),
                Alpha = 0.9f,
                Floor = point.Y - 40,
                Glow = 1,
            });
        }

        if (_ripples.Count < MaxRipples)
            _ripples.Add(new Ripple { Center = point, Reach = 26, Alpha = 0.6f, Life = 0.6f });
    }

    // A moving pointer drags nearby drops along in its wake.
    void Stir(Vector2? cursor, float dt)
    {
        var last = _cursor;
        _cursor = cursor;
        if (cursor is not { } now || last is not { } before) return;

        var velocity = (now - before) / dt;
        // Cursor jitter under 20 points a second does not stir the rain.
        if (!(velocity.Length() > 20)) return;

        for (var i = 0; i < _drops.Count; i++)
        {
            var drop = _drops[i];
            var away = drop.Position - now;
            var distanceSquared = away.LengthSquared();
            if (distanceSquared < WakeRadius * WakeRadius)
            {
                // The push fades linearly to zero at WakeRadius. A drop 40 points from a cursor
                // moving 1000 points a second is moved at 250 points a second.
                drop.Position += velocity * (1 - MathF.Sqrt(distanceSquared) / WakeRadius) * WakeShare * dt;
                _drops[i] = drop;
            }
        }
    }

    // A piece of a lightning bolt, each with its own width and alpha.
    readonly record struct Segment(Vector2 From, Vector2 To, float Width, float Alpha);

    sealed class Strike
    {
        public readonly List<Segment> Segments;
        public readonly float[] Pulses;
        public readonly float Strength;
        public float Age;
        public Strike(List<Segment> segments, float[] pulses, float strength) => (Segments, Pulses, Strength) = (segments, pulses, strength);
        /// <summary>
        /// Pulses are built in rising order, so the last is the latest. 0.5 s after it, that pulse
        /// has decayed to exp(-5.5), about 0.004.
        /// </summary>
        public float Life => (Pulses.Length > 0 ? Pulses[^1] : 0) + 0.5f;

        // Each pulse flares and decays on its own; later pulses are a little weaker.
        public float Brightness
        {
            get
            {
                var b = 0f;
                for (var i = 0; i < Pulses.Length; i++)
                    if (Age >= Pulses[i]) b += MathF.Exp(-(Age - Pulses[i]) * 11) * (i == 0 ? 1f : 0.75f);
                return MathF.Min(1, b);
            }
        }
    }

    readonly record struct Hit(Vector2 Point, bool Pointer, long? Ledge);

    struct Drop
    {
        public Vector2 Position;
        public Vector2 Velocity;
        public float Width;
        public float Alpha;
        public float Drift;
        public bool Lands;
        public bool Dripping;
    }

    struct Droplet
    {
        public Vector2 Position;
        public Vector2 Velocity;
        public float Width;
        public float Alpha;
        public float Floor;
        public float Age;
        public float Glow;
    }

    struct Ledge
    {
        public Frame Frame;
        public float CornerRadius;
        public IReadOnlyList<Vector4> Blockers;
        public float Water;
        public float DripAt;
    }

    struct Ripple
    {
        public Vector2 Center;
        public float Reach;
        public float Alpha;
        public float Life;
        public float Age;
    }
}
