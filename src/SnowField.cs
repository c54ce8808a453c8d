using System.Numerics;
using System.Runtime.InteropServices;

namespace MeldaFen;

/// <summary>
/// Snowfall and the snow left where it landed.
/// </summary>
/// <remarks>
/// <para>
/// A flake lands where it can still see open sky. The field works out the arc each
/// flake is flying along, and where that arc crosses a visible surface is where the
/// flake stops, so what is drawn always matches where it lands.
/// </para>
/// </remarks>
public sealed class SnowField {
    /// <summary>Flakes airborne at once, falling and landing, per megapixel.</summary>
    private const float FlakesPerMegapoint = 380f;

    /// <summary>Depth of snow the ground can hold.</summary>
    private const float GroundDepth = 40f;

    /// <summary>Depth of snow a ledge can hold.</summary>
    private const float LedgeDepth = 14f;
    private const float GroundThawFloor = 8f;
    private const float LedgeThawFloor = 4f;
    private const float MeltPace = 1.7f;
    private const float ThawRate = 0.034f;
    private const float ThawSettle = 17.647058f;

    /// <summary>Depth below which the ground still takes landing flakes while <see cref="KeepClear" /> is set.</summary>
    private const float ThinGround = 3f;
    private const float ClearSettle = 8f;

    /// <summary>Factor the depth of every drift and its thaw floor are scaled up by while <see cref="Deeper" /> is set.</summary>
    private const float DeeperBy = 2f;

    /// <summary>Scale from a landed flake's size squared to the snow it deposits.</summary>
    private const float Deposition = 1.1f;

    /// <summary>Downward acceleration of a grain, in pixels per second squared.</summary>
    private const float Gravity = 2500f;

    /// <summary>Air drag on grains, per second.</summary>
    private const float AirDrag = 0.8f;

    /// <summary>Air drag on puffs, per second.</summary>
    private const float PuffDrag = 3.2f;

    /// <summary>Heaviest number of snow grains in the air at once.</summary>
    const int MaxGrains = 3000;

    /// <summary>Heaviest number of wind puffs in the air at once.</summary>
    const int MaxPuffs = 1500;
    private const float Scatter = 0.25f;

    private const float CohesionLow = 0.4f;

    private const float CohesionHigh = 0.7f;

    /// <summary>Smallest mass of a broken-up chunk that throws a lump.</summary>
    private const float SmallestChunk = 14f;

    /// <summary>Area of snow each lump thrown holds at most.</summary>
    private const float LumpArea = 90f;
    private const float LargestLump = 11f;

    /// <summary>Share of a bursting lump's mass thrown up as grains rather than deposited where it hit.</summary>
    private const float CrumbShare = 0.18f;

    /// <summary>Seconds between checks for flakes that have reached a surface.</summary>
    const double FlakeCheck = 0.05;

    /// <summary>How far ahead, in seconds, a flake's path is extended to find the surface that stops it.</summary>
    const float LookAhead = 0.1f;

    /// <summary>Seconds of running before the clock is rebased.</summary>
    const double RebaseAfter = 600d;

    /// <summary>Heaviest number of replacement flakes started in one pass, so a long pause never fills the screen in a single frame.</summary>
    const int FlakesAddedAtOnce = 20;

    /// <summary>Margin past each side edge that flakes wrap through.</summary>
    const float EdgeMargin = 30f;

    /// <summary>Radius around the cursor within which it carves snow.</summary>
    private const float CursorRadius = 10f;

    /// <summary>Width of the strip a plough blade scrapes.</summary>
    private const float BladeWidth = 14f;

    /// <summary>How fast the cursor must move to count as a sweep, in pixels per second.</summary>
    private const float SweepSpeed = 20f;

    /// <summary>How long the wind takes to reach the snow, in seconds.</summary>
    private const double WindLag = 0.8;

    /// <summary>How near a sweeping cursor a flake is before it is pushed along.</summary>
    private const float WakeRadius = 80f;

    /// <summary>Share of a sweep's speed a flake in its wake takes on.</summary>
    private const float WakeShare = 0.8f;

    /// <summary>Sweep speed past which snow thrown up by the cursor goes no higher.</summary>
    private const float FastestSweep = 800f;

    /// <summary>Share of scraped snow piled back down rather than thrown.</summary>
    private const float Ploughed = 0.6f;

    /// <summary>Gap between the cursor's edge and the ridge it leaves beside it.</summary>
    const float RidgeGap = 4f;

    /// <summary>Distance from an edge within which a plough's pile is pushed over it.</summary>
    private const float PileReach = 54f;

    /// <summary>Highest a ploughed pile grows on the ground.</summary>
    const float PileHeight = 46f;

    /// <summary>Highest a ploughed pile grows on the dock.</summary>
    private const float DockPileHeight = 25f;
    private const float TipEdge = 6f;
    private const float Adhesion = 3500f;
    const float Grip = 3f;
    const float Slip = 2f;
    private const float BreakLift = 10f;
    private const float Shaking = 3f;

    /// <summary>Speed past which a surface's move counts as a jump elsewhere rather than a drag.</summary>
    const float JumpSpeed = 6000f;

    /// <summary>Seconds a drift's tracked position takes to catch up with its surface.</summary>
    private const float TrackTime = 0.12f;

    /// <summary>How long a drift must have been still before a move starts it off at that move's speed.</summary>
    private const double RestingTime = 0.3;

    /// <summary>Fewest and most adjacent columns broken off together.</summary>
    const int ChunkColumnsLow = 2;
    const int ChunkColumnsHigh = 6;
    const float SmallestLump = 6f;
    private const double SettleEvery = 0.05;

    private double _epoch;
    double _settledAt;
    Vector2? _cursor;
    private readonly bool _reduceMotion;
    float _groundDepth;

    /// <summary>Takes up snow the cursor scraped away at a point moving at a speed; returns how much of it was taken.</summary>
    public Func<float, Vector2, Vector2, float>? Gather;

    /// <summary>Asks for a blade pushing the ground's snow, given the ground's average depth.</summary>
    public Func<float, SnowBlade?>? Plough;

    /// <summary>New bursts to shatter into lumps and puffs.</summary>
    public Func<IReadOnlyList<SnowBurst>>? Bursts;

    /// <summary>While set, landed flakes only top up thin ground and the drifts thaw away.</summary>
    public bool KeepClear;

    /// <summary>Scales the depth every drift can hold by <see cref="DeeperBy" />.</summary>
    public bool Deeper {
        get => _deeper;
        set {
            if (value == _deeper) return;

            _deeper = value;
            Ground.SetDepth(GroundDepth * Deep);
            // Set-aside drifts are rescaled too, so a restored one matches the current depth.
            foreach (var drift in _ledgeList.Concat(_away.Values))
                drift.SetDepth(LedgeDepth * Deep);
        }
    }

    private float Deep => _deeper ? DeeperBy : 1f;

    private bool _deeper;
    private readonly Dictionary<long, SnowDrift> _ledges = [];
    private List<SnowDrift> _ledgeList = [];
    private List<SnowDrift> _drifts = [];
    private readonly Dictionary<long, (double Width, double Height)> _sizes = [];

    /// <summary>Where a surface's drift went when the window it was in was moved into another space, so it can be brought back if the window comes back.</summary>
    private readonly Dictionary<long, SnowDrift> _away = [];
    /// <summary>
    /// These three lists are parallel: index i of each describes the same flake, so every add and
    /// removal touches all three.
    /// </summary>
    private readonly List<SnowFlake> _flakes = [];
    private readonly List<bool> _settles = [];
    private readonly List<(SnowDrift Drift, float X)?> _landings = [];

    /// <summary>End of the last check for flakes that have reached a surface.</summary>
    double _checkedAt = -1;
    private readonly List<Grain> _grains = [];
    private readonly List<Puff> _puffs = [];
    private double _clock = SnowRandom.Double(0, 1000);
    private Blow _blow = new(1f);
    private readonly HashSet<long> _seen = [];
    private readonly List<long> _gone = [];

    public float FlakeShare = 1f;

    /// <summary>Smallest and largest amount a drift spills over an end before it falls.</summary>
    public static readonly (float Start, float End) SpillSizes = (2f, 20f);

    /// <summary>A grain or lump of snow in flight.</summary>
    struct Grain {
        public Vector2 Position;
        public Vector2 Velocity;
        public float Area;
        public float Size;
        public float Lump;
    }

    /// <summary>A puff of wind-blown snow: no mass of its own, and it fades to nothing at the end of its life.</summary>
    struct Puff {
        public Vector2 Position;
        public Vector2 Velocity;
        public float Size;
        public float Alpha;
        public float Life;
        public float Age;
    }

    /// <summary>Whether the ground is drawn and landed on.</summary>
    public bool GroundShown = true;

    /// <summary>Starts the field with its ground and a sky already full of flakes.</summary>
    public SnowField(float width, float height, bool reduceMotion) {
        (Width, Height, _reduceMotion) = (width, height, reduceMotion);
        Ground = new SnowDrift(Vector2.Zero, width, GroundDepth, opensAtEnds: false, 0f);
        _drifts.Add(Ground);

        // The clock starts at a random point, so each run's wind differs; Now counts from here.
        _epoch = _clock;
        // Starts FlakeTarget flakes between Height and 1.8 × Height. At 1920 × 1080 and FlakeShare
        // 1, that is 787.
        for (var i = FlakeTarget; i-- > 0;)
            AddFlake(height + SnowRandom.Float(0, height * 0.8f));
    }

    /// <summary>Width of the shown space.</summary>
    public float Width { get; }
    public float Height { get; }
    public SnowDrift Ground { get; }
    public IReadOnlyDictionary<long, SnowDrift> Ledges => _ledges;

    /// <summary>Every drift, the ground's first.</summary>
    public IReadOnlyList<SnowDrift> Drifts => _drifts;

    /// <summary>The drifts that are drawn.</summary>
    public IReadOnlyList<SnowDrift> ShownDrifts => GroundShown ? _drifts : _ledgeList;

    /// <summary>Snow in the air, falling and landing.</summary>
    public ReadOnlySpan<SnowFlake> Flakes => CollectionsMarshal.AsSpan(_flakes);

    /// <summary>Grains and puffs to draw.</summary>
    public int SpriteCount => _grains.Count + _puffs.Count;

    /// <summary>How long the show has been running, in seconds.</summary>
    public float Now => (float)(_clock - _epoch);

    /// <summary>How far the wind has carried things sideways, in pixels.</summary>
    public float Wind => WindDrift(_clock - WindLag) + _blow.Carried;

    /// <summary>Change of <see cref="Wind" />, in pixels per second.</summary>
    public float Breeze => BreezeSpeed(_clock - WindLag) + _blow.Speed;

    /// <summary>Width the flakes wrap around in, with a margin on each side.</summary>
    public float Span => Width + 2 * EdgeMargin;

    public float Margin => EdgeMargin;

    /// <summary>Flakes that should be airborne at once for the current size.</summary>
    private int FlakeTarget => (int)(FlakesPerMegapoint * FlakeShare * Width * Height / 1_000_000f);

    /// <param name="point">Where the pointer is, in px, or <see langword="null" /> if it is over nothing this renderer owns.</param>
    public void Step(float dt, Vector2? point) {
        _clock += dt;
        _blow.Step(dt, _clock);
        Sweep(point, dt);
        // The plough is asked every step, even with the ground hidden, and is given depth in
        // undeepened units. Its blade is used only while the ground is shown.
        if (Plough?.Invoke(_groundDepth / Deep) is { } blade && GroundShown)
            Push(blade);
        if (Bursts?.Invoke() is { Count: > 0 } bursts)
            foreach (var burst in bursts)
                Shatter(burst);

        // Carried drifts move and shake with their surfaces every step.
        foreach (var drift in _ledgeList)
            Carry(drift, dt);

        // Flakes are checked after the drifts are carried, so landings test this step's surfaces.
        CheckFlakes();
        AdvanceGrains(dt);
        AdvancePuffs(dt);

        // Settling runs at most every 0.05 s and gets at most 0.25 s, so a long pause does not
        // thaw or spill a drift all at once. The first step always settles, since _settledAt
        // starts at zero and the clock starts above it.
        var time = _clock - _settledAt;
        if (time < SettleEvery) return;
        _settledAt = _clock;
        Settle((float)Math.Min(time, 0.25));
    }

    /// <summary>Brings the surfaces the window manager is reporting in line with the drifts above them. A drift for a surface carries on from where it was; a surface that has gone down is set falling rather than vanishing.</summary>
    /// <param name="surfaces">The surfaces to stand snow on, in shown-space pixels.</param>
    /// <param name="interval">Seconds since the last sample, so a drift that is carried can move along at the speed the surface is moving at.</param>
    /// <param name="toOtherSpace">The window sits in another space, so a surface that drops out keeps its drift for the window's return rather than falling apart.</param>
    public void Update(IReadOnlyList<SnowSurface> surfaces, float interval, bool toOtherSpace) {
        _seen.Clear();
        foreach (var surface in surfaces) {
            _seen.Add(surface.Id);
            var frame = surface.Frame;
            var origin = new Vector2((float)frame.MinX, (float)frame.MaxY);
            SnowDrift drift;
            // A known surface keeps its drift. The set-aside one is taken back only when the id is
            // not also live.
            if (_ledges.TryGetValue(surface.Id, out drift!) || _away.Remove(surface.Id, out drift!)) {
                // Size change is judged against the last recorded frame. A restored drift has none
                // recorded, so it is never treated as resized.
                var resized = _sizes.TryGetValue(surface.Id, out var last)
                    && (last.Width != frame.Width || last.Height != frame.Height);
                Follow(drift, origin, (float)frame.Width, interval, resized);
            } else
                drift = new SnowDrift(origin, (float)frame.Width, LedgeDepth * Deep, true, (float)surface.CornerRadius);

            _ledges[surface.Id] = drift;
            _sizes[surface.Id] = (frame.Width, frame.Height);
            drift.SetCornerRadius((float)surface.CornerRadius);
            // Occluders keeps at most 16 blockers, while visibility is worked out from all of
            // them.
            drift.Occluders = surface.Blockers.Take(16).ToArray();
            drift.UpdateVisibility(Width, surface.Blockers);
        }

        // Surfaces no longer reported are set aside when the window went to another space; otherwise their snow falls.
        _gone.Clear();
        foreach (var id in _ledges.Keys)
            if (!_seen.Contains(id))
                _gone.Add(id);
        foreach (var id in _gone)
            if (_ledges.Remove(id, out var drift)) {
                _sizes.Remove(id);
                // Id 0 is never set aside; Settle and Push treat id 0 as the dock.
                if (toOtherSpace && id != 0)
                    _away[id] = drift;
                else
                    Drop(drift);
            }

        // Caps how many set-aside drifts are kept.
        if (_away.Count > 100)
            _away.Remove(_away.Keys.First());
        // Rebuilt every update so Ground stays first in _drifts.
        _ledgeList = [.. _ledges.Values];
        _drifts = [Ground, .. _ledgeList];
    }

    /// <summary>Copies the sprites to draw into <paramref name="buffer" />, large enough for <see cref="SpriteCount" />.</summary>
    public void WriteSprites(Span<SnowSprite> buffer) {
        // The buffer must hold SpriteCount: grains first, then puffs, which fade linearly to zero
        // over their life.
        var count = 0;
        foreach (var grain in _grains)
            buffer[count++] = new SnowSprite {
                Position = grain.Position,
                Velocity = grain.Velocity,
                Size = grain.Size,
                Alpha = 0.95f,
                Soft = grain.Lump > 0 ? Scatter : 0.5f,
                Lump = grain.Lump
            };

        foreach (var puff in _puffs)
            buffer[count++] = new SnowSprite {
                Position = puff.Position,
                Velocity = Vector2.Zero,
                Size = puff.Size,
                Alpha = puff.Alpha * (1f - puff.Age / puff.Life),
                Soft = 1f,
                Lump = 0f
            };
    }

    /// <summary>Adds a flake starting at <paramref name="top" />, which the caller takes from the spread it wants entries to begin in.</summary>
    private void AddFlake(float top) {
        // About 2% of flakes are gusts: large, faint, fast and never settling.
        var gust = SnowRandom.Unit() < 0.02f;
        // The power of 1.6 skews sizes toward small.
        var size01 = gust ? 1f : MathF.Pow(SnowRandom.Unit(), 1.6f);
        var still = _reduceMotion ? 0.6f : 1f;
        // With size01 at 0.5, a flake falls at 41 to 51 px/s, times 0.6 under reduced motion.
        var fall = gust
            ? SnowRandom.Float(75, 100)
            : 16f + size01 * 50f + SnowRandom.Float(0, 10);
        var sway = gust
            ? SnowRandom.Float(10, 20)
            : SnowRandom.Float(4, 9) + size01 * 10f;
        _flakes.Add(new SnowFlake {
            X = SnowRandom.Float(-EdgeMargin, Width + EdgeMargin), Top = top,
            Born = Now, Fall = fall * still,
            Drift = 0.35f + 0.65f * size01, WindAtBirth = Wind,
            Phase = SnowRandom.Float(0, MathF.Tau),
            SwayRate = SnowRandom.Float(0.5f, 1.4f), Sway = sway * (_reduceMotion ? 0.5f : 1f),
            Size = gust ? SnowRandom.Float(8f, 13f) : 1.4f + size01 * 4.4f + SnowRandom.Float(0, 1),
            Alpha = gust ? 0.28f : 0.4f + size01 * 0.5f,
            Soft = gust ? 0.95f : 0.75f - size01 * 0.45f, Gone = float.MaxValue
        });
        _settles.Add(!gust);
        _landings.Add(null);
    }

    /// <summary>How fast the drift is changing at time <paramref name="t" />.</summary>
    static float BreezeSpeed(double t) =>
        (float)(10 * Math.Sin(t * 0.07)
            + 6 * Math.Sin(t * 0.19 + 1.7)
            + 3 * Math.Sin(t * 0.43 + 4.1));

    /// <summary>How far the breeze has carried things by time <paramref name="t" />: the integral of <see cref="BreezeSpeed" />.</summary>
    static float WindDrift(double t) =>
        (float)(-10 / 0.07 * Math.Cos(t * 0.07)
            - 6 / 0.19 * Math.Cos(t * 0.19 + 1.7)
            - 3 / 0.43 * Math.Cos(t * 0.43 + 4.1));

    /// <summary>Where a flake is, for the given time and wind, wrapped into the strip it falls in.</summary>
    private Vector2 Position(in SnowFlake flake, float now, float wind) {
        var age = now - flake.Born;
        var nowPhase = flake.Phase + flake.SwayRate * age;
        // Position is a closed form in time rather than a per-step integration, so the landing
        // check can evaluate it ahead. Its rate of fall is Fall × (1 + 0.12 sin(1.3 × phase)),
        // wavering by 12% either way.
        var top = flake.Top - flake.Fall * (age + 0.12f / (1.3f * flake.SwayRate) * (MathF.Cos(1.3f * flake.Phase) - MathF.Cos(1.3f * nowPhase)));
        // The sway's rate is Sway × (cos(phase) + 0.3 cos(2.3 × phase)); subtracting the values at
        // birth makes the offset start at zero.
        var cradle = flake.Sway / flake.SwayRate
            * (MathF.Sin(nowPhase) - MathF.Sin(flake.Phase)
                + 0.3f / 2.3f * (MathF.Sin(2.3f * nowPhase) - MathF.Sin(2.3f * flake.Phase)));
        var unwrapped = flake.X + flake.Drift * (wind - flake.WindAtBirth) + cradle;
        // Wraps x into [-EdgeMargin, Width + EdgeMargin): with Width 1000 the span is 1060, and an
        // unwrapped 1040 becomes -20.
        return new Vector2(unwrapped - Span * MathF.Floor((unwrapped + EdgeMargin) / Span), top);
    }

    /// <summary>Settles the flakes that are due to land and replaces the ones that fall past the bottom.</summary>
    void CheckFlakes() {
        if (_clock - _checkedAt < FlakeCheck) return;
        _checkedAt = _clock;
        if (_clock - _epoch > RebaseAfter) Rebase();

        var now = Now;
        var ahead = now + LookAhead;
        var wind = Wind;
        // The blow's part is carried forward at its current speed over the look-ahead, matching
        // the time the look-ahead position uses.
        var windAt = WindDrift(_clock + LookAhead - WindLag) + _blow.Carried + _blow.Speed * LookAhead;
        // Walked from the end because Renew moves the last flake into slot i. That flake has
        // already been handled, and a replacement appended past i waits for the next check.
        for (var i = _flakes.Count; --i >= 0;) {
            var flake = _flakes[i];
            // A flake with a landing stays in the air until its Gone time, then is deposited where
            // it was aimed and replaced.
            if (_landings[i] is { } landing) {
                if (now < flake.Gone) continue;
                var (drift, x) = landing;
                var column = drift.ClampedIndex(x);
                // While KeepClear is set, only the ground takes the flake, and only where it is
                // thinner than ThinGround. Otherwise every landing deposits size² × 1.1 × the
                // column's Fill, for example 17.6 × Fill for a size of 4.
                if (!KeepClear || ReferenceEquals(drift, Ground) && drift.Height(column) < ThinGround)
                    drift.Deposit(flake.Size * flake.Size * Deposition * drift.Fill(column), x, true);
                Renew(i);
                continue;
            }

            var position = Position(flake, now, wind);
            // Flakes marked not to settle, the gusts, never land and are replaced only once they
            // pass below the bottom.
            if (!_settles[i]) {
                if (position.Y < -flake.Size * 2) Renew(i);
                continue;
            }

            // The path is tested from the current height to the look-ahead height at the
            // look-ahead x, so a flake crossing a thin ledge between checks is still caught.
            var after = Position(flake, ahead, windAt);
            if (Landing(after.X, position.Y, after.Y) is not { } target) {
                if (position.Y < -flake.Size * 2) Renew(i);
                continue;
            }

            // Lands partway through the look-ahead, where its path crosses the surface.
            var surface = target.Drift.Surface(target.Index);
            // The fraction is where the surface sits between now and the look-ahead. Falling from
            // y 100 to y 90 onto a surface at 96 gives 0.4, so the flake goes 0.04 s from now. A
            // flake not falling in y goes at once, and the guard avoids dividing by zero.
            var fraction = position.Y > after.Y
                ? MathF.Min(MathF.Max((position.Y - surface) / (position.Y - after.Y), 0), 1f)
                : 0f;
            CollectionsMarshal.AsSpan(_flakes)[i].Gone = now + LookAhead * fraction;
            _landings[i] = (target.Drift, after.X);
        }

        // Replacements are capped at 20 per check, and checks run at most every 0.05 s, so at most
        // about 400 flakes a second come from here.
        var needed = Math.Min(Math.Max(FlakeTarget - _flakes.Count, 0), FlakesAddedAtOnce);
        for (var added = 0; added < needed; added++)
            AddFlake(Height + SnowRandom.Float(0, Height * 0.3f));
    }

    /// <summary>Reuses a flake's slot for a new flake rather than changing the list's length while it is being walked.</summary>
    void Renew(int i) {
        // Swap-remove: the last entry takes slot i, so order is not kept.
        var last = _flakes.Count - 1;
        _flakes[i] = _flakes[last];
        _settles[i] = _settles[last];
        _landings[i] = _landings[last];
        _flakes.RemoveAt(last);
        _settles.RemoveAt(last);
        _landings.RemoveAt(last);
        // A replacement starts just above the top, between Height and Height + 40.
        if (_flakes.Count < FlakeTarget) AddFlake(Height + SnowRandom.Float(0, 40));
    }

    /// <summary>Moves every flake's local clock and the wind's back, where the clock has run long enough for its float precision to show.</summary>
    void Rebase() {
        var shift = (float)RebaseAfter;
        // The clock itself keeps counting and only the epoch moves, so Now stays near or below
        // RebaseAfter.
        _epoch += RebaseAfter;
        var blowShift = _blow.Rebase();
        var flakes = CollectionsMarshal.AsSpan(_flakes);
        // Born and Gone move back with the epoch, so every flake's age and pending landing time
        // stay the same. WindAtBirth moves by the blow's shift, so the wind carried since birth is
        // unchanged. Only landed flakes have a finite Gone.
        for (var i = 0; i < flakes.Length; i++) {
            flakes[i].Born -= shift;
            flakes[i].WindAtBirth -= blowShift;
            if (_landings[i] is not null) flakes[i].Gone -= shift;
        }
    }

    /// <summary>Moves the grains under gravity, drag and the blowing wind, and lands or drops them.</summary>
    void AdvanceGrains(float dt) {
        // Exponential drag, so the loss is the same whatever the step length.
        var remaining = MathF.Exp(-dt * AirDrag);
        for (var i = _grains.Count; --i >= 0;) {
            var grain = _grains[i];
            grain.Velocity.Y -= Gravity * dt;
            grain.Velocity *= remaining;
            // With drag, this pulls sideways speed toward 0.6 × the blow's speed.
            grain.Velocity.X += _blow.Speed * Ploughed * (1f - remaining);
            var previousY = grain.Position.Y;
            grain.Position += grain.Velocity * dt;
            // Grains leave once past the side margins or 20 pixels below zero; unlike flakes, they
            // do not wrap.
            var offscreen = grain.Position.X < -EdgeMargin || grain.Position.X > Width + EdgeMargin || grain.Position.Y < -20;
            var onGround = grain.Position.X >= Ground.Base.X && grain.Position.X <= Ground.Base.X + Ground.Width;

            // A grain still rising does not land.
            (SnowDrift Drift, int Index)? landing = !offscreen && !(grain.Velocity.Y > 0)
                ? Landing(grain.Position.X, previousY, grain.Position.Y, onGround)
                : null;
            if (landing is { } hit) {
                RemoveGrain(i);
                Land(grain, hit.Drift);
            } else if (offscreen)
                RemoveGrain(i);
            else
                _grains[i] = grain;
        }
    }

    void RemoveGrain(int i) {
        var last = _grains.Count - 1;
        _grains[i] = _grains[last];
        _grains.RemoveAt(last);
    }

    /// <summary>Moves the puffs with the breeze and drops those that have faded.</summary>
    void AdvancePuffs(float dt) {
        var remaining = MathF.Exp(-dt * PuffDrag);
        // The breeze is added to each move but never damped, so puffs keep drifting at 0.4 × the
        // breeze after their own push dies away.
        var drift = new Vector2(Breeze * CohesionLow, 0);
        for (var i = _puffs.Count; --i >= 0;) {
            var puff = _puffs[i];
            puff.Velocity *= remaining;
            puff.Position += (puff.Velocity + drift) * dt;
            puff.Age += dt;
            if (puff.Age >= puff.Life) {
                var last = _puffs.Count - 1;
                _puffs[i] = _puffs[last];
                _puffs.RemoveAt(last);
            } else
                _puffs[i] = puff;
        }
    }

    /// <summary>Adds a landed grain to the drift it hit; a lump bursts instead.</summary>
    void Land(Grain grain, SnowDrift drift) {
        if (grain.Lump > 0) {
            Burst(grain, drift);
            return;
        }

        // What a ledge cannot hold spills off it again.
        var overflow = drift.Deposit(grain.Area, grain.Position.X, true);
        // Snow a ledge cannot hold is thrown back off it; what the ground cannot hold is not
        // released again.
        if (overflow > 0.05f && !ReferenceEquals(drift, Ground))
            Release(overflow, grain.Position - new Vector2(0, 3), new Vector2(grain.Velocity.X * 0.5f, -20), Vector2.Zero);
    }

    /// <summary>Breaks a lump where it lands: most of it is deposited, a share crumbles up as grains and it throws off puffs by how hard it hit.</summary>
    void Burst(Grain lump, SnowDrift drift) {
        var speed = MathF.Max(0, -lump.Velocity.Y);
        // Speed / 900 clamped to 0.35..1.3: a lump landing at 450 px/s gives 0.5.
        var height = MathF.Min(MathF.Max(speed / 900f, 0.35f), 1.3f);
        var crumb = lump.Area * CrumbShare;
        // Three heaps around where it hit.
        foreach (var side in new[] { -0.3f, 0, 0.3f }) {
            // 82% goes down in three equal heaps at -0.3, 0 and 0.3 of the lump's size; the other
            // 18% crumbles up.
            var x = lump.Position.X + side * lump.Size;
            var overflow = drift.Deposit((lump.Area - crumb) / 3, x, true);
            if (overflow > 0.05f && !ReferenceEquals(drift, Ground))
                Release(overflow, new Vector2(x, lump.Position.Y - 3), new Vector2(lump.Velocity.X * 0.3f, -20), Vector2.Zero);
        }

        // Crumbs and puffs start at the drift's surface under the lump, or at the lump's own
        // height past the drift's columns.
        var surface = drift.Index(lump.Position.X) is { } column ? drift.Surface(column) : lump.Position.Y;
        Release(crumb, new Vector2(lump.Position.X, surface + 1),
            new Vector2(lump.Velocity.X * 0.3f, speed * SnowRandom.Float(0.08f, 0.16f)),
            new Vector2(lump.Size * CohesionLow, 1), Ploughed);

        // At least 2 puffs, more for bigger and harder hits, and never past MaxPuffs.
        var puffs = Math.Min(MaxPuffs - _puffs.Count, (int)(2 + lump.Size * Ploughed * height));

        if (puffs <= 0) return;

        for (var i = 0; i < puffs; i++) {
            // Every angle in this range has a positive sine, so puffs always start upward.
            var angle = SnowRandom.Float(0.15f, 2.9915926f);
            var force = SnowRandom.Float(25f, 110f) * height;
            _puffs.Add(new Puff {
                Position = new Vector2(lump.Position.X + SnowRandom.Float(-0.5f, 0.5f) * lump.Size, surface + SnowRandom.Float(0, lump.Size * CohesionLow)),
                Velocity = new Vector2(MathF.Cos(angle) * force * 1.4f + lump.Velocity.X * 0.2f, MathF.Sin(angle) * force * 0.6f),
                Size = SnowRandom.Float(0.3f, 0.6f) * lump.Size + 1, Alpha = SnowRandom.Float(0.1f, 0.22f), Life = SnowRandom.Float(0.45f, 0.9f)
            });
        }
    }

    /// <summary>Where something moving from <paramref name="above" /> to <paramref name="below" /> at this x lands: the highest visible ledge column it passes, else the ground, or <see langword="null" />.</summary>
    (SnowDrift Drift, int Index)? Landing(float x, float above, float below, bool onGround = true) {
        (SnowDrift Drift, int Index)? best = null;
        var level = float.MinValue;
        foreach (var drift in _ledgeList)
            if (drift.Index(x) is { } columns && drift.Visible[columns]) {
                var top = drift.Surface(columns);
                // A column catches the path when the path reaches down to its top and starts no
                // lower than its floor. Of several, the highest top wins.
                if (above >= drift.Floor(columns) && below <= top && top > level) {
                    best = (drift, columns);
                    level = top;
                }
            }

        if (best is not null) return best;
        if (!GroundShown || !onGround) return null;
        // x is clamped to the end columns, so anything over the ground's span lands on it.
        var floor = Ground.ClampedIndex(x);

        return below <= Ground.Surface(floor) ? (Ground, floor) : null;
    }

    /// <summary>Thaws, evens out and spills each drift, then measures how deep the snow the plough works on is.</summary>
    void Settle(float dt) {
        foreach (var drift in _drifts) {
            var ground = ReferenceEquals(drift, Ground);
            // With KeepClear, the ground thaws to ThinGround and ledges to nothing; otherwise
            // drifts thaw to their floors, scaled by Deep.
            var floor = KeepClear ? ground ? ThinGround : 0f : (ground ? GroundThawFloor : LedgeThawFloor) * Deep;
            drift.Thaw(dt, floor, ThawRate, KeepClear ? ClearSettle : ThawSettle * Deep);
            drift.Relax(SnowDrift.Repose);
            // Each end spills once its spill passes a threshold picked afresh from SpillSizes, so
            // ends drop irregular amounts.
            if (drift.Spill.Item1 > drift.SpillAt.Item1) {
                Fall(drift.Spill.Item1, new Vector2(drift.Base.X, drift.Surface(0)), -1, drift.Velocity);
                drift.Spill.Item1 = 0;
                drift.SpillAt.Item1 = SnowRandom.Float(SpillSizes.Item1, SpillSizes.Item2);
            }

            if (drift.Spill.Item2 > drift.SpillAt.Item2) {
                Fall(drift.Spill.Item2, new Vector2(drift.Base.X + drift.Width, drift.Surface(drift.Count - 1)), 1, drift.Velocity);
                drift.Spill.Item2 = 0;
                drift.SpillAt.Item2 = SnowRandom.Float(SpillSizes.Item1, SpillSizes.Item2);
            }

            drift.RefreshTop();
        }

        if (Plough is null) return;

        // Depth is measured on the dock, id 0, when there is one, else on the ground. Columns
        // under 0.5 are left out so bare stretches do not lower the average, which is zero when
        // all are bare.
        var onto = _ledges.GetValueOrDefault(0) ?? Ground;
        var sum = 0f;
        var count = 0;
        for (var i = 0; i < onto.Count; i++) {
            var height = onto.Height(i);
            if (height > 0.5f) {
                sum += height;
                count++;
            }
        }

        _groundDepth = count == 0 ? 0 : sum / count;
    }

    /// <summary>Moves a drift to where its surface now is, resizing it and noting how fast it moved.</summary>
    /// <param name="interval">Seconds since the previous sample.</param>
    void Follow(SnowDrift drift, Vector2 origin, float width, float interval, bool resized) {
        var previous = drift.Origin;
        if (SnowDrift.Columns(width) != drift.Count) {
            // Resized where it stands, the snow it loses falls off the right edge; one that also moved loses it off the left.
            var held = MathF.Abs(origin.X - previous.X) < 1f;
            var lost = drift.Resize(width, held);
            var anchor = held ? origin.X + width : origin.X;
            Fall(lost, new Vector2(anchor, origin.Y), held ? 1 : -1, Vector2.Zero);
        }

        var move = origin - previous;
        if (move == Vector2.Zero) return;

        // The floor of 1/120 s keeps a zero interval from dividing by zero.
        var time = MathF.Max(interval, 1 / 120f);

        // Known before the move is recorded, so a resting drift starts off at the speed of this move.
        var still = _clock - drift.MovedAt > RestingTime && interval > 0.05f;
        drift.MovedAt = _clock;
        drift.Origin = origin;

        // A size change snaps the track to the new place with no speed, so a resize never reads as
        // a jump.
        if (resized) {
            drift.Track = origin;
            drift.Velocity = Vector2.Zero;
            return;
        }

        var speed = move.Length() / time;

        // A move faster than any drag is a jump to a new place: the snow breaks up.
        if (speed > JumpSpeed) {
            BreakUp(drift, 1, Vector2.Zero);
            drift.Offset = Vector2.Zero;
            drift.OffsetVelocity = Vector2.Zero;
            drift.Velocity = Vector2.Zero;
            drift.Track = origin;
        } else if (still) {
            drift.Velocity = move / time;
            // Track is set one TrackTime behind at this speed, so the damped follow carries on at
            // it.
            drift.Track = origin - drift.Velocity * TrackTime;
        }
    }

    /// <summary>Carries a drift with its surface: the snow lifts off when the surface is pulled down harder than gravity, slides sideways under acceleration, and is shaken loose by a back-and-forth drag.</summary>
    void Carry(SnowDrift drift, float dt) {
        if (!(dt > 0)) return;

        var velocity = drift.Velocity;
        // Velocity before and after the damped tracking gives the surface's acceleration for this
        // step.
        SmoothDamp(ref drift.Track, ref drift.Velocity, drift.Origin, TrackTime, dt);
        var acceleration = (drift.Velocity - velocity) / dt;

        NoteSwing(drift, acceleration, dt);

        if (!(drift.Top > 0.05f)) {
            drift.Offset = Vector2.Zero;
            drift.OffsetVelocity = Vector2.Zero;
            return;
        }

        var lift = drift.Offset.Y;
        var rising = drift.OffsetVelocity.Y;
        var pull = -Gravity - acceleration.Y;
        // Snow lifts only once the surface accelerates downward by more than Gravity + Adhesion,
        // 6000 px/s². Once lifted, it moves under that pull until it is back at zero lift.
        if (lift > 0 || pull > Adhesion) {
            rising += pull * dt;
            lift += rising * dt;
            if (lift <= 0) {
                lift = 0;
                rising = 0;
            }
        }

        // The normal force is zero while lifted, so lifted snow has no grip.
        var rest = lift > 0 ? 0 : MathF.Max(0, Gravity + acceleration.Y);
        var want = -acceleration.X;
        var held = drift.OffsetVelocity.X;
        // Snow holds until the sideways pull exceeds Grip × rest, 7500 px/s² on a surface not
        // accelerating vertically. Once sliding, it keeps sliding until slowed to a stop.
        if (held != 0 || !(MathF.Abs(want) <= Grip * rest)) {
            var taking = held != 0 ? held > 0 ? 1 : -1 : want > 0 ? 1 : -1;
            var slip = held + (want - taking * Slip * rest) * dt;
            // Slip × rest opposes the slide; a slide whose sign would flip while resting stops at
            // zero instead.
            held = rest > 0 && slip * taking <= 0 ? 0 : slip;
        }

        // Each whole column slid past an end comes off it.
        var settled = drift.Offset.X + held * dt;
        var tip = drift.Velocity + new Vector2(held, rising);
        // Each whole column width of slide shifts a column off the leading end and releases it one
        // column width further out. The remainder stays as the offset.
        while (MathF.Abs(settled) >= SnowDrift.ColumnWidth) {
            var way = settled > 0 ? 1 : -1;
            settled -= way * SnowDrift.ColumnWidth;
            var (area, at) = drift.Shift(way);
            Release(area, at + new Vector2(way * SnowDrift.ColumnWidth, 0), tip, new Vector2(1, 2), Scatter);
        }

        drift.Offset = new Vector2(settled, lift);
        drift.OffsetVelocity = new Vector2(held, rising);

        // Lifted past BreakLift, the whole drift breaks up with the surface's velocity plus its
        // own slide and rise.
        if (lift > BreakLift) {
            BreakUp(drift, 1, tip);
            drift.Offset = Vector2.Zero;
            drift.OffsetVelocity = Vector2.Zero;
        } else if (drift.Agitation > Shaking)
            Shake(drift, tip, dt);
    }

    /// <summary>Builds a drift's agitation from the peaks of a drag that reverses direction.</summary>
    static void NoteSwing(SnowDrift drift, Vector2 acceleration, float dt) {
        // Agitation decays with a time constant of 0.3 s.
        drift.Agitation *= MathF.Exp(-dt / 0.3f);

        var force = acceleration.Length();
        if (force > 1f && Vector2.Dot(acceleration, drift.SwingDirection) < 0) {
            // Agitation takes the smaller of the last two swing peaks, so it needs two strong
            // swings in opposite directions. Reaching Shaking needs both above 3 × Gravity, 7500
            // px/s².
            drift.Agitation = MathF.Max(drift.Agitation, MathF.Min(drift.PreviousSwingPeak, drift.SwingPeak) / Gravity);
            drift.PreviousSwingPeak = drift.SwingPeak;
            drift.SwingPeak = force;
            drift.SwingDirection = acceleration / force;
        } else {
            drift.SwingPeak = MathF.Max(drift.SwingPeak, force);
            if (force > 1f && drift.SwingDirection == Vector2.Zero)
                drift.SwingDirection = acceleration / force;
        }
    }

    /// <summary>Throws off half of random columns of an agitated drift.</summary>
    void Shake(SnowDrift drift, Vector2 carried, float dt) {
        var rate = MathF.Min(0.8f, 0.06f * (drift.Agitation - Shaking));
        // The column count is rounded at random. With 100 columns, a rate of 0.06 and dt of 1/60,
        // this gives 0.2 plus a unit random, so one column about a fifth of the time.
        for (int shaken = (int)(drift.Count * rate * dt * 2 + SnowRandom.Unit()), i = 0; i < shaken; i++) {
            var column = SnowRandom.Below(drift.Count);
            var height = drift.Height(column);
            if (height > 0.2f) {
                drift.SetHeight(column, height * 0.5f);
                // Height × 2 is the area of a column's snow throughout this class.
                Release(height * 0.5f * 2, new Vector2(drift.CenterX(column), drift.Floor(column) + height * 0.5f),
                    carried + new Vector2(SnowRandom.Float(-80, 80), SnowRandom.Float(50, 200)), new Vector2(1, height * 0.5f), Scatter);
            }
        }
    }

    /// <summary>Moves <paramref name="current" /> toward <paramref name="target" /> like a critically damped spring.</summary>
    static void SmoothDamp(ref Vector2 current, ref Vector2 velocity, Vector2 target, float time, float dt) {
        var rate = 2 / time;
        var x = rate * dt;
        // This polynomial approximates e^-x, keeping the spring stable for large steps.
        var scale = 1 / (1 + x + 0.48f * x * x + 0.235f * x * x * x);
        var reverted = current - target;
        var next = (velocity + rate * reverted) * dt;
        velocity = (velocity - rate * next) * scale;
        current = target + (reverted + next) * scale;
    }

    /// <summary>Scatters what is left of a surface that is no longer there, by how fast it was last seen moving.</summary>
    private void Drop(SnowDrift drift) {
        if (drift.IsEmpty) return;

        BreakUp(drift, 1, drift.Velocity);
    }

    /// <summary>Breaks a share of a drift off in runs of columns, as grains and, for heavier runs, a lump.</summary>
    /// <param name="share">Fraction of each column's depth taken.</param>
    private void BreakUp(SnowDrift drift, float share, Vector2 velocity) {
        for (var i = 0; i < drift.Count;) {
            // Runs are 2 to 6 columns, the last cut short at the end.
            var end = Math.Min(i + SnowRandom.Inclusive(ChunkColumnsLow, ChunkColumnsHigh), drift.Count);
            var removed = 0f;
            var low = float.MaxValue;
            var high = float.MinValue;
            for (var column = i; column < end; column++)
                if (drift.Height(column) > 0.05f) {
                    var height = drift.Height(column);
                    removed += height * share * 2;
                    low = MathF.Min(low, drift.Floor(column) + height * (1 - share));
                    high = MathF.Max(high, drift.Floor(column) + height);
                }

            // Heavier runs hold part of their mass together as a lump.
            var lump = removed > SmallestChunk ? SnowRandom.Float(CohesionLow, CohesionHigh) : 0;
            for (var column = i; column < end; column++) {
                if (drift.Height(column) <= 0.05f) continue;

                var height = drift.Height(column);
                var cut = height * share;
                drift.SetHeight(column, height - cut);
                Release(cut * 2 * (1 - lump), new Vector2(drift.CenterX(column), drift.Floor(column) + height - cut), velocity, new Vector2(1, cut), Scatter);
            }

            if (lump > 0)
                ThrowLump(removed * lump, new Vector2((drift.CenterX(i) + drift.CenterX(end - 1)) / 2, (low + high) / 2), velocity);

            i = end;
        }
    }

    /// <summary>Throws snow off an edge in one to three lumps, outward and a little down.</summary>
    void Fall(float area, Vector2 position, float outward, Vector2 velocity) {
        foreach (var piece in Pieces(area, SnowRandom.Inclusive(1, 3))) {
            var throwing = new Vector2(outward * SnowRandom.Float(8, 45), SnowRandom.Float(-25, 0));
            ThrowLump(piece, position + new Vector2(outward * SnowRandom.Float(0, 3), SnowRandom.Float(-2, 2)), velocity + throwing);
        }
    }

    /// <summary>Splits <paramref name="area" /> into <paramref name="count" /> random shares.</summary>
    static float[] Pieces(float area, int count) {
        var pieces = new float[count];
        var sum = 0f;
        for (var i = 0; i < count; i++) {
            // Weights of 0.2 to 1, so no piece is over five times another; the pieces always sum
            // to area.
            pieces[i] = SnowRandom.Float(0.2f, 1);
            sum += pieces[i];
        }

        for (var i = 0; i < count; i++) pieces[i] = area * pieces[i] / sum;
        return pieces;
    }

    /// <summary>Tears a burst apart into lumps flung outward and a ring of puffs.</summary>
    void Shatter(SnowBurst burst) {
        var spread = MathF.Sqrt(burst.Area) * CohesionLow;

        // 5 to 30 lumps: an area of 900 gives 10.
        var count = Math.Min(Math.Max((int)(burst.Area / LumpArea), 5), 30);
        for (var i = 0; i < count; i++) {
            var angle = SnowRandom.Float(0, MathF.Tau);
            var direction = new Vector2(MathF.Cos(angle), MathF.Sin(angle));
            // An extra 160 upward on every lump makes a burst spray up before falling.
            ThrowLump(burst.Area / count, burst.Point + direction * SnowRandom.Float(0, spread), burst.Velocity * Scatter + direction * SnowRandom.Float(120, 420) + new Vector2(0, 160));
        }

        var placed = Math.Min(MaxPuffs - _puffs.Count, 24);
        for (var i = 0; i < placed; i++) {
            var angle = SnowRandom.Float(0, MathF.Tau);
            var direction = new Vector2(MathF.Cos(angle), MathF.Sin(angle));
            _puffs.Add(new Puff {
                Position = burst.Point + direction * SnowRandom.Float(0, spread),
                Velocity = direction * SnowRandom.Float(40, 200), Size = SnowRandom.Float(0.4f, 0.9f) * spread + 3,
                Alpha = SnowRandom.Float(0.12f, 0.28f), Life = SnowRandom.Float(0.45f, 0.9f)
            });
        }
    }

    /// <summary>Throws <paramref name="area" /> of snow as lumps of at most <see cref="LumpArea" />; too little for a lump is released as grains, and lumps past the grain cap go straight onto the ground.</summary>
    private void ThrowLump(float area, Vector2 position, Vector2 velocity) {
        if (area < SmallestLump) {
            Release(area, position, velocity, new Vector2(2, 2), Scatter);
            return;
        }

        // One more piece than whole LumpAreas: 200 becomes three lumps of about 66.7.
        var pieces = (int)(area / LumpArea) + 1;
        for (var i = 0; i < pieces; i++) {
            // Once the grain cap is reached, the piece is deposited on the ground at this x.
            if (_grains.Count >= MaxGrains) {
                Ground.Deposit(area / pieces, position.X, true);
                continue;
            }

            _grains.Add(new Grain {
                Position = position + new Vector2(SnowRandom.Float(-2, 2), SnowRandom.Float(-1, 1)),
                Velocity = velocity * (1 + SnowRandom.Float(-0.2f, 0.2f)) + new Vector2(SnowRandom.Float(-25, 25), SnowRandom.Float(-80, 0)),
                Area = area / pieces,
                Size = MathF.Min(LargestLump, MathF.Sqrt(area / pieces) * 1.05f), Lump = SnowRandom.Float(0.05f, 1)
            });
        }
    }

    /// <summary>Releases <paramref name="area" /> of snow as up to six grains; past the grain cap it goes straight onto the ground.</summary>
    private void Release(float area, Vector2 position, Vector2 velocity, Vector2 spread, float scatter = 0) {
        // The negated comparison also turns away NaN.
        if (!(area > 0.05f)) return;

        var capacity = MaxGrains - _grains.Count;
        if (capacity <= 0) {
            Ground.Deposit(area, position.X, true);
            return;
        }

        // One grain per 3 of area, from 1 to 6, and never more than there is room for. An area of
        // 10 gives 3.
        var pieces = Math.Min(capacity, Math.Max(1, Math.Min(6, (int)(area / 3))));
        foreach (var piece in Pieces(area, pieces))
            _grains.Add(new Grain {
                Position = position + new Vector2(SnowRandom.Float(-1, 1) * spread.X, SnowRandom.Float(0, 1) * spread.Y),
                Velocity = velocity * (1 + SnowRandom.Float(-scatter, scatter)) + new Vector2(SnowRandom.Float(-12, 12), SnowRandom.Float(-10, 8)),
                Area = piece, Size = MathF.Min(MathF.Max(MathF.Sqrt(piece) * 1.05f, 1.1f), 5),
                Lump = 0
            });
    }

    /// <summary>Pushes a plough blade through the ground's or the dock's snow: what it scrapes is piled ahead of it and partly thrown, piles past their cap puff away, and near an edge the snow is pushed off it.</summary>
    private void Push(SnowBlade blade) {
        var onto = blade.OnDock ? _ledges.GetValueOrDefault(0) : Ground;
        if (onto is null) return;

        var leave = blade.Front - blade.Way * BladeWidth;
        var low = MathF.Min(leave, blade.Front);
        var high = MathF.Max(leave, blade.Front);
        if (high <= onto.Base.X || low >= onto.Base.X + onto.Width) return;

        var edge = blade.Way > 0 ? onto.Base.X + onto.Width : onto.Base.X;
        // Distance from the blade's front to the edge it heads for, positive while short of it.
        var reach = (edge - blade.Front) * blade.Way;
        var gathered = 0f;
        var end = onto.ClampedIndex(high);
        for (var i = onto.ClampedIndex(low); i <= end; i++) gathered += Scrape(onto, i, blade);
        if (gathered > 0.3f) {
            var overflow = blade.Front + blade.Way * TipEdge;
            // Within TipEdge of the edge nothing is piled, and all of the 60% counts as overflow.
            var overflowed = reach > TipEdge
                ? onto.Deposit(gathered * Ploughed, overflow, true)
                : gathered * Ploughed;
            // Near the edge, what does not fit is put past it.
            var place = reach < PileReach ? blade.Way > 0 ? MathF.Max(overflow, edge + 2) : MathF.Min(overflow, edge - 2) : overflow;
            var level = onto.Surface(onto.ClampedIndex(blade.Front));

            Release(overflowed, new Vector2(place, level), new Vector2(blade.Way * blade.Speed, 0), new Vector2(4, 4), CohesionLow);

            // The rest of what it gathered is thrown up ahead of the blade.
            Release(gathered * CohesionLow, new Vector2(blade.Front, level + 2),
                new Vector2(blade.Way * (blade.Speed * 1.3f + 60), SnowRandom.Float(220, 420)),
                new Vector2(4, 6), 0.5f);
        }

        SpillOver(onto, blade);
        if (reach >= PileReach) return;

        var inward = blade.Way > 0 ? onto.Count - 1 : 0;
        // Near the edge, every column from TipEdge short of it to the end column is scraped and
        // thrown off.
        var blocked = onto.ClampedIndex(edge - blade.Way * TipEdge);

        // Close to the edge, what lies between it and the blade is pushed off.
        var falling = 0f;
        for (var i = Math.Min(blocked, inward); i <= Math.Max(blocked, inward); i++) falling += Scrape(onto, i, blade);
        if (falling > 0.3f)
            Fall(falling, new Vector2(edge, onto.Surface(inward)), blade.Way, new Vector2(blade.Way * blade.Speed * 0.5f, 0));
    }

    /// <summary>Scrapes column <paramref name="i" /> down to what the blade leaves, varied a little from column to column; returns the snow removed.</summary>
    private static float Scrape(SnowDrift drift, int i, SnowBlade blade) {
        // The depth left varies from 0.5 to 1.5 × blade.Leave by column index alone, so repeated
        // passes leave the same uneven profile.
        var leave = blade.Leave * (0.5f + MathF.Abs(MathF.Sin(i * CohesionHigh)));
        if (drift.Height(i) <= leave) return 0;

        var overflow = (drift.Height(i) - leave) * 2;
        drift.SetHeight(i, leave);
        return overflow;
    }

    /// <summary>Caps the pile ahead of the blade and turns what was above the cap into puffs.</summary>
    void SpillOver(SnowDrift drift, SnowBlade blade) {
        var cap = (blade.OnDock ? DockPileHeight : PileHeight) * Deep;
        var start = drift.ClampedIndex(blade.Front);
        var end = drift.ClampedIndex(blade.Front + blade.Way * PileReach);
        var overflow = 0f;
        var at = 0;
        for (var i = Math.Min(start, end); i <= Math.Max(start, end); i++) {
            if (!(drift.Height(i) > cap)) continue;
            overflow += (drift.Height(i) - cap) * 2;
            drift.SetHeight(i, cap);
            at = i;
        }

        if (!(overflow > 2)) return;
        float size = blade.OnDock ? 4 : 7;
        // One puff, plus one per 40 of overflow, all from the last column capped.
        var puffs = Math.Min(MaxPuffs - _puffs.Count, 1 + (int)(overflow / 40f));
        for (var i = 0; i < puffs; i++)
            _puffs.Add(new Puff {
                Position = new Vector2(drift.CenterX(at) + SnowRandom.Float(-6, 6), drift.Surface(at) + SnowRandom.Float(0, 4)),
                Velocity = new Vector2(blade.Way * SnowRandom.Float(10, 60), SnowRandom.Float(20, 70)),
                Size = size * SnowRandom.Float(0.7f, 1.3f), Alpha = SnowRandom.Float(0.1f, 0.2f),
                Life = SnowRandom.Float(0.4f, 0.8f)
            });
    }

    /// <summary>Lets a fast-moving cursor carve the drifts it passes and push the flakes near it.</summary>
    void Sweep(Vector2? point, float dt) {
        var previous = _cursor;
        _cursor = point;
        // A null point clears the cursor, so a sweep needs two samples in a row.
        if (point is not { } at || previous is not { } from || !(dt > 0)) return;

        var velocity = (at - from) / dt;
        if (!(velocity.Length() > SweepSpeed)) return;

        foreach (var drift in ShownDrifts)
            Carve(drift, at, velocity);
        Stir(at, velocity, dt);
    }

    /// <summary>Pushes the flakes near a sweeping cursor along with it; one that was about to land falls on instead.</summary>
    void Stir(Vector2 center, Vector2 velocity, float dt) {
        var now = Now;
        var wind = Wind;
        var flakes = CollectionsMarshal.AsSpan(_flakes);
        for (var i = 0; i < flakes.Length; i++) {
            var offset = Position(in flakes[i], now, wind) - center;
            var distanceSquared = offset.LengthSquared();
            if (distanceSquared >= WakeRadius * WakeRadius) continue;

            // The push falls off linearly to zero at WakeRadius; a flake at the cursor takes 80%
            // of its speed.
            var push = velocity * (1 - MathF.Sqrt(distanceSquared) / WakeRadius) * WakeShare * dt;
            flakes[i].X += push.X;
            flakes[i].Top += push.Y;
            // A pending landing is dropped because the flake left that path; a later check can
            // find a new one.
            if (_landings[i] is not null) {
                _landings[i] = null;
                flakes[i].Gone = float.MaxValue;
            }
        }
    }

    /// <summary>Cuts the cursor's disc out of a drift, piles part of what it cut beside it and throws the rest up.</summary>
    void Carve(SnowDrift drift, Vector2 center, Vector2 velocity) {
        if (!(center.X + CursorRadius > drift.Base.X) || !(center.X - CursorRadius < drift.Base.X + drift.Width)
            || !(center.Y - CursorRadius < drift.Base.Y + drift.Top) || !(center.Y + CursorRadius > drift.Base.Y - drift.BedDepth))
            return;

        var scraped = 0f;
        var last = drift.ClampedIndex(center.X + CursorRadius);
        for (var i = drift.ClampedIndex(center.X - CursorRadius); i <= last; i++) {
            if (!drift.Visible[i]) continue;

            var dx = drift.CenterX(i) - center.X;
            if (!(MathF.Abs(dx) < CursorRadius)) continue;

            // Half the height of the cursor's disc above this column's centre.
            var reach = MathF.Sqrt(CursorRadius * CursorRadius - dx * dx);
            if (center.Y + reach > drift.Floor(i) && drift.Surface(i) > center.Y - reach) {
                // Snow below the disc's lower edge stays.
                var keep = MathF.Max(0, center.Y - reach - drift.Floor(i));
                if (drift.Height(i) > keep) {
                    scraped += (drift.Height(i) - keep) * 2;
                    drift.SetHeight(i, keep);
                }
            }
        }

        if (!(scraped > 0.3f)) return;

        // Gather takes its share first, never more than was scraped.
        scraped -= MathF.Min(scraped, Gather?.Invoke(scraped, center, velocity) ?? 0f);
        // Mostly sideways motion (|vx| over half of |vy|) piles ahead of the cursor; otherwise
        // half goes to each side, beyond RidgeGap.
        var way = MathF.Abs(velocity.X) > MathF.Abs(velocity.Y) * 0.5f ? velocity.X > 0 ? 1 : -1 : 0;
        var piled = scraped * Ploughed;
        if (way == 0) {
            drift.Deposit(piled / 2, center.X - CursorRadius - RidgeGap, true);
            drift.Deposit(piled / 2, center.X + CursorRadius + RidgeGap, true);
        } else
            drift.Deposit(piled, center.X + way * BladeWidth, true);

        var speed = MathF.Min(velocity.Length(), FastestSweep);
        // Thrown up at 60 + 0.15 × speed, with speed capped at FastestSweep, so at most 180 px/s.
        Release(scraped - piled, center + new Vector2(0, 3), new Vector2(velocity.X * 0.35f, 60 + speed * 0.15f), new Vector2(6, 3), Ploughed);
    }
}
