/*
 * Simulates sakura petals or leaves in a y-up space, with no device: y = 0 is the bottom, petals
 * fall toward negative y, and new ones appear above Height. The constructor seeds the screen; Step
 * advances the clock, the wind and every petal, then tops up the falling ones. Update mirrors
 * window surfaces into ledges keyed by id, and it throws off, loosens or drops resting petals when
 * a surface moves fast, narrows or vanishes. WriteSprites copies each petal into the renderer's
 * sprite span at the same index. The list of petals, the ledges and the clock are shared by all of
 * these steps.
 */
using System.Numerics;

namespace MeldaFen;

/// <summary>
/// Everything the sakura effect needs apart from the device: where the petals are and how they move.
/// No Direct3D, no display.
/// </summary>
public sealed class SakuraField
{
    public float Width { get; }
    public float Height { get; }

    /// <summary>The fraction of the normal count this machine draws.</summary>
    public float PetalShare { get; set; } = 1;

    /// <summary>
    /// Chooses between the petal and leaf tuning used in AddPetal, AddLeaf and the Counting
    /// properties.
    /// </summary>
    public enum Kind { Petals, Leaves }

    public SakuraField(float width, float height, Kind kind, bool reduceMotion)
    {
        Width = width;
        Height = height;
        _kind = kind;
        // With reduceMotion set, every spin, tumble, sway and fall rate and the wind are halved.
        _slow = reduceMotion ? 0.5f : 1;

        // Seeds Target petals at heights from 0 to 1.1 × height, so the screen starts full. For
        // petals at 1920 × 1080 this is 90 × 2,073,600 / 1,000,000 = 186.6, truncated to 186.
        int target = Target;
        for (int i = 0; i < target; i++) AddPetal(EffectMath.Rand(0f, height * 1.1f));
    }

    /// <summary>
    /// Counts resting and falling petals alike; WriteSprites writes exactly this many entries.
    /// </summary>
    public int SpriteCount => _petals.Count;

    // ---- Time ---------------------------------------------------------------------------------

    public void Step(float dt, Vector2? cursor)
    {
        // A zero or negative dt changes nothing, not even the stored cursor.
        if (dt <= 0) return;
        _clock += dt;

        // The pointer velocity needs a cursor from both this call and the previous one; otherwise
        // it is null. A move of 6 px in 1/60 s gives 360 px/s.
        var pointerVelocity = cursor is { } point && _cursor is { } was ? (point - was) / dt : (Vector2?)null;
        _blow.Step(dt, _clock);
        float wind = Wind + _blow.Speed;

        // Counts the resting petals met so far in this backward walk, that is, those at indices
        // above i. A falling petal may settle only while that count is below MostResting.
        int liesTaken = 0;
        // Walks backwards so that taking out entry i only disturbs positions already handled.
        for (int i = _petals.Count - 1; i >= 0; i--)
        {
            var petal = _petals[i];
            if (petal.Rest is not null)
            {
                liesTaken++;
                if (!Lie(i, cursor, pointerVelocity)) EffectMath.Take(_petals, i);
            }
            else if (!Fly(i, dt, wind, cursor, pointerVelocity, roomToRest: liesTaken < MostResting))
            {
                EffectMath.Take(_petals, i);
            }
        }
        // Stored after the loop, so the next Step measures the pointer's movement over exactly one
        // call.
        _cursor = cursor;

        // Only falling petals count toward Target, and at most 4 are added per Step. With Target
        // 186 and 180 falling, 4 new petals appear 10–80 above the top edge.
        int missing = Math.Min(Math.Max(Target - Falling, 0), 4);
        for (int i = 0; i < missing; i++) AddPetal(Height + EffectMath.Rand(10, 80));
    }

    /// <summary>
    /// The interval is the time since the last Update. Ledges whose id is missing from surfaces are
    /// dropped at the end.
    /// </summary>
    public void Update(IReadOnlyList<SnowSurface> surfaces, float interval, bool toOtherSpace)
    {
        var present = new HashSet<long>();
        foreach (var surface in surfaces)
        {
            present.Add(surface.Id);
            // A surface seen for the first time uses its own frame as before, so its velocity is
            // zero.
            var before = _ledges.TryGetValue(surface.Id, out var known) ? known.Frame : surface.Frame;
            _ledges[surface.Id] = new Ledge
            {
                Frame = surface.Frame,
                CornerRadius = (float)surface.CornerRadius,
                Blockers = surface.Blockers,
            };

            // The velocity comes from the left edge (MinX) and the top edge (MaxY). The interval
            // is floored at 1/120 s, so a 30 px move in 0.001 s counts as 3600 px/s rather than
            // 30,000.
            var velocity = new Vector2((float)(surface.Frame.MinX - before.MinX),
                                       (float)(surface.Frame.MaxY - before.MaxY))
                           / MathF.Max(interval, 1f / 120f);
            float speed = velocity.Length();

            // A surface flung aside at speed, same size, throws off what rests on it.
            if (EffectMath.SameSize(before, surface.Frame) && speed > FlingSpeed && speed < JumpSpeed)
            {
                // Release calls this lambda once per petal, so each petal gets its own 30–60% of
                // the surface velocity plus a random push of 60–180 upward.
                Release(surface.Id, () => velocity * EffectMath.Rand(0.3f, 0.6f)
                                          + new Vector2(EffectMath.Rand(-40, 40),
                                                        EffectMath.Rand(60, 180)));
                continue;
            }

            // Resizing only trims the tail; everything else stays where the eye left it.
            if ((float)surface.Frame.Width < (float)before.Width)
            {
                for (int i = 0; i < _petals.Count; i++)
                {
                    if (_petals[i].Rest is not { } rest || rest.On != surface.Id) continue;
                    if (rest.Along > (float)surface.Frame.Width)
                        Loosen(i, new Vector2(EffectMath.Rand(10f, 30f), 0));
                }
            }
        }

        // Iterates a copy of the keys because the loop removes entries from _ledges.
        foreach (long id in new List<long>(_ledges.Keys))
        {
            if (present.Contains(id)) continue;
            _ledges.Remove(id);
            // A surface gone to another space takes its petals with it; otherwise they drop loose
            // with a small random velocity.
            if (toOtherSpace)
                _petals.RemoveAll(petal => petal.Rest?.On == id);
            else
                Release(id, () => new Vector2(EffectMath.Rand(-20, 20), EffectMath.Rand(-30, 10)));
        }
    }

    // ---- Once per display frame ---------------------------------------------------------------

    public void WriteSprites(Span<SakuraSprite> buffer)
    {
        // Sprite i is petal i, so the span must hold at least SpriteCount entries; a shorter span
        // throws on indexing.
        for (int i = 0; i < _petals.Count; i++)
        {
            var petal = _petals[i];
            if (petal.Rest is not { } rest)
            {
                // While in flight, Flip is cos(Tumble), which swings between -1 and 1 as the petal
                // turns over.
                buffer[i] = new SakuraSprite
                {
                    Position = petal.Position, Size = petal.Size, Angle = petal.Angle,
                    Flip = MathF.Cos(petal.Tumble), Alpha = petal.Alpha, Soft = petal.Soft,
                    Tint = petal.Tint, Shape = petal.Shape,
                };
                continue;
            }

            // The alpha factor stays 1 until the last FadeTime seconds of the rest and then falls
            // linearly. With 0.75 s left, the factor is 0.5.
            float left = (float)Math.Min(Math.Max((rest.Until - _clock) / FadeTime, 0), 1);
            // A resting petal whose position lies inside one of its ledge's blockers is drawn
            // fully transparent. A petal on the ground or on an unknown ledge is never hidden this
            // way.
            bool parked = _ledges.TryGetValue(rest.On, out var ledge) && EffectMath.Blocked(ledge.Blockers, petal.Position.X, petal.Position.Y);
            buffer[i] = new SakuraSprite
            {
                Position = petal.Position, Size = petal.Size, Angle = petal.Angle,
                Flip = rest.Flip, Alpha = parked ? 0 : petal.Alpha * left, Soft = petal.Soft,
                Tint = petal.Tint, Shape = petal.Shape,
            };
        }
    }

    // ---- Flight -------------------------------------------------------------------------------

    private void AddPetal(float y)
    {
        // A 3% chance makes a near petal: large, fast, soft, half transparent and never landing.
        // Raising Unit() to the power 1.3 skews depth toward 0. At depth 0.5 a petal is 6–7 in
        // size and falls at 45–55 before _slow.
        bool near = EffectMath.Unit() < 0.03f;
        float depth = near ? 1f : MathF.Pow(EffectMath.Unit(), 1.3f);
        if (_kind == Kind.Leaves) { AddLeaf(y, near, depth); return; }
        _petals.Add(new Petal
        {
            Position = new Vector2(EffectMath.Rand(-EdgeMargin, Width + EdgeMargin), y),
            Velocity = new Vector2(0, -40),
            Size = near ? EffectMath.Rand(12, 15) : 4 + depth * 4 + EffectMath.Rand(0, 1),
            Angle = EffectMath.Rand(0, MathF.PI * 2),
            Spin = EffectMath.Rand(-1.6f, 1.6f) * _slow,
            Tumble = EffectMath.Rand(0, MathF.PI * 2),
            TumbleRate = EffectMath.Rand(1.2f, 3.4f) * (EffectMath.Coin() ? 1 : -1) * _slow,
            Sway = (EffectMath.Rand(14, 30) + depth * 16) * _slow,
            SwayPhase = EffectMath.Rand(0, MathF.PI * 2),
            SwayRate = EffectMath.Rand(0.7f, 1.6f) * _slow,
            Fall = (near ? EffectMath.Rand(90, 120) : 26 + depth * 38 + EffectMath.Rand(0, 10)) * _slow,
            Drift = near ? 1.3f : 0.4f + 0.6f * depth,
            Alpha = near ? 0.6f : 0.75f + depth * 0.25f,
            Soft = near ? 0.35f : 0,
            Tint = EffectMath.Rand(0, 1),
            Shape = 0f,
            Lands = !near,
            Rest = null,
        });
    }

    /// <summary>Leaves fall faster, spin more slowly and read bigger.</summary>
    private void AddLeaf(float y, bool near, float depth)
    {
        // Shape 1 or 2 is chosen 65 to 35 here; petals always use Shape 0.
        _petals.Add(new Petal
        {
            Position = new Vector2(EffectMath.Rand(-EdgeMargin, Width + EdgeMargin), y),
            Velocity = new Vector2(0, -50),
            Size = near ? EffectMath.Rand(22, 28) : 8.5f + depth * 6 + EffectMath.Rand(0, 2),
            Angle = EffectMath.Rand(0, MathF.PI * 2),
            Spin = EffectMath.Rand(-1.2f, 1.2f) * _slow,
            Tumble = EffectMath.Rand(0, MathF.PI * 2),
            TumbleRate = EffectMath.Rand(0.8f, 2.2f) * (EffectMath.Coin() ? 1 : -1) * _slow,
            Sway = (EffectMath.Rand(22, 40) + depth * 20) * _slow,
            SwayPhase = EffectMath.Rand(0, MathF.PI * 2),
            SwayRate = EffectMath.Rand(0.5f, 1.1f) * _slow,
            Fall = (near ? EffectMath.Rand(110, 140) : 38 + depth * 46 + EffectMath.Rand(0, 12)) * _slow,
            Drift = near ? 1.3f : 0.4f + 0.6f * depth,
            Alpha = near ? 0.7f : 0.88f + depth * 0.12f,
            Soft = near ? 0.3f : 0,
            Tint = EffectMath.Rand(0, 1),
            Shape = EffectMath.Unit() < 0.65f ? 1f : 2f,
            Lands = !near,
            Rest = null,
        });
    }

    /// <summary>
    /// Carries one in the air forward by one frame. Returns <c>false</c> when it has passed out of
    /// the space behind the windows.
    /// </summary>
    private bool Fly(int i, float dt, float wind, Vector2? pointer, Vector2? pointerVelocity, bool roomToRest)
    {
        var petal = _petals[i];
        petal.Tumble += petal.TumbleRate * dt;
        petal.SwayPhase += petal.SwayRate * dt;
        petal.Angle += petal.Spin * dt;

        // When |cos(Tumble)|, the size drawn as Flip, is 1, the target fall is 0.6 × Fall; when it
        // is 0, the target is 1.3 × Fall.
        float edge = MathF.Abs(MathF.Cos(petal.Tumble));
        // A sideways wobble at twice the tumble frequency, of up to 0.35 × Sway.
        float eddy = MathF.Sin(petal.Tumble * 2) * petal.Sway * 0.35f;
        var target = new Vector2(wind * petal.Drift + petal.Sway * MathF.Cos(petal.SwayPhase) + eddy,
                                 -petal.Fall * (0.6f + 0.7f * (1 - edge)));
        // Velocity eases toward the target at 2.2 per second. At dt = 1/60 it closes about 3.7% of
        // the gap, and from dt ≈ 0.455 it snaps there.
        petal.Velocity += (target - petal.Velocity) * MathF.Min(1, dt * 2.2f);

        // The pointer stirs a petal only when moving faster than 20 px/s within WakeRadius. The
        // push falls off linearly; at 45 px the factor is 0.5, so the velocity gains went × 1.25 ×
        // dt.
        if (pointer is { } point && pointerVelocity is { } went && went.Length() > 20)
        {
            float distance = (petal.Position - point).Length();
            if (distance < WakeRadius)
            {
                petal.Velocity += went * (1 - distance / WakeRadius) * 2.5f * dt;
                petal.Spin += (1 - distance / WakeRadius) * EffectMath.Rand(-4.0f, 4.0f) * dt;
            }
        }

        var previous = petal.Position;
        petal.Position += petal.Velocity * dt;

        // Off one side it comes back round the other.
        float across = Width + EdgeMargin * 2;
        if (petal.Position.X < -EdgeMargin) petal.Position.X += across;
        if (petal.Position.X > Width + EdgeMargin) petal.Position.X -= across;

        // Only petals that land and are moving down test the segment from the previous position to
        // the new one.
        if (petal.Lands && petal.Velocity.Y < 0 && Landing(previous, petal.Position) is { } spot)
        {
            // Settling needs room both under the global MostResting cap and on this foothold.
            // Without room, a petal that hit a ledge keeps falling past it.
            if (roomToRest && RoomOn(spot.On))
            {
                // Each petal keeps whichever side it came down on; the tilt away from level is decided
                // once, here, rather than every frame by whichever edge faces the camera.
                float lie = EffectMath.Rand(0.28f, 0.5f) * (EffectMath.Coin() ? 1 : -1);
                // The same lift, Size × 0.72 × |Flip| × 0.8, is used in Lie, so the resting height
                // does not jump on the next step.
                petal.Position = new Vector2(spot.Point.X,
                                             spot.Point.Y + petal.Size * 0.72f * MathF.Abs(lie) * 0.8f);
                float heaped = (EffectMath.Coin() ? 1 : -1) * (MathF.PI / 2);
                petal.Angle = heaped + EffectMath.Rand(-0.2f, 0.2f);
                // For the ground there is no ledge, so Along is simply x.
                float along = spot.Point.X - (float)(_ledges.TryGetValue(spot.On, out var ledge) ? ledge.Frame.MinX : 0);
                // Until includes FadeTime, so the petal rests for RestTime fully visible and then
                // fades over the final FadeTime.
                petal.Rest = new Rest { On = spot.On, Along = along, Flip = lie, Until = _clock + RestTime() + FadeTime };
                _petals[i] = petal;
                return true;
            }
            // A petal that reaches the ground with no room left is removed.
            if (spot.On == Bottom) return false;
        }

        _petals[i] = petal;
        // A petal is kept until it drops to y = -30 or lower.
        return petal.Position.Y > -30;
    }

    private bool Lie(int i, Vector2? pointer, Vector2? pointerVelocity)
    {
        if (_petals[i].Rest is not { } rest) return true;
        // When its time runs out, the petal is removed.
        if (_clock >= rest.Until) return false;

        if (rest.On != Bottom)
        {
            // With its ledge unknown, the petal stays where it was.
            if (!_ledges.TryGetValue(rest.On, out var ledge)) return true;
            var petal = _petals[i];
            // Re-anchoring to the ledge on every step makes resting petals ride along as the
            // window moves.
            petal.Position = new Vector2((float)ledge.Frame.MinX + rest.Along,
                                         (float)ledge.Frame.MaxY + petal.Size * 0.72f * MathF.Abs(rest.Flip) * 0.8f);
            _petals[i] = petal;
        }

        // Lifting needs pointer speed above 120 and a distance under LiftRadius. The new velocity
        // is 25–50% of the pointer's plus 80–200 upward.
        if (pointer is { } point && pointerVelocity is { } went && went.Length() > LiftSpeed
            && (_petals[i].Position - point).Length() < LiftRadius)
        {
            Loosen(i, went * EffectMath.Rand(0.25f, 0.5f) + new Vector2(0, EffectMath.Rand(80, 200)));
        }
        return true;
    }

    /// <summary>
    /// Lands is left unchanged, so a loosened petal can settle again later.
    /// </summary>
    private void Loosen(int i, Vector2 velocity)
    {
        var petal = _petals[i];
        petal.Rest = null;
        petal.Velocity = velocity;
        petal.Spin = EffectMath.Rand(-5, 5) * _slow;
        petal.Tumble = EffectMath.Rand(0, MathF.PI * 2);
        _petals[i] = petal;
    }

    private void Release(long id, Func<Vector2> velocity)
    {
        for (int i = 0; i < _petals.Count; i++)
            if (_petals[i].Rest?.On == id) Loosen(i, velocity());
    }

    // ---- Counting -----------------------------------------------------------------------------

    // A foothold holds one for each stretch of its width; the rest fall rather than piling up.
    private float RestingRoom => _kind == Kind.Leaves ? 32 : 45;
    /// <summary>
    /// Ground capacity is Width / GroundRoom. For leaves at 1920 px this is 213.3, far more than on
    /// ledges.
    /// </summary>
    private float GroundRoom => _kind == Kind.Leaves ? 9 : 45;
    private float LiftRadius => _kind == Kind.Leaves ? 34 : 24;

    /// <summary>
    /// The rest time is drawn in seconds, before the FadeTime that is added.
    /// </summary>
    private double RestTime() => _kind == Kind.Leaves ? EffectMath.RandD(14, 30) : EffectMath.RandD(6, 16);
    private int MostResting => _kind == Kind.Leaves ? 260 : 160;

    /// <summary>
    /// Capacity is width divided by room. A 900 px ledge holds 20 petals. An unknown ledge has
    /// capacity 0, so it has no room. Each call counts across every petal.
    /// </summary>
    private bool RoomOn(long id)
    {
        float wide = id == Bottom ? Width / GroundRoom : (float)(_ledges.TryGetValue(id, out var ledge) ? ledge.Frame.Width : 0) / RestingRoom;
        int held = 0;
        foreach (var petal in _petals)
            if (petal.Rest?.On == id) held++;
        return held < wide;
    }

    /// <summary>
    /// Truncated to an int. PetalShare changed after construction affects only the top-up in Step.
    /// </summary>
    private int Target => (int)(PerMegapoint * PetalShare * Width * Height / 1_000_000);

    private float PerMegapoint => _kind == Kind.Leaves ? 55 : 90;

    private int Falling
    {
        get
        {
            int count = 0;
            foreach (var petal in _petals) if (petal.Rest is null) count++;
            return count;
        }
    }

    /// <summary>The gentle draught, in pixels per second.</summary>
    private float Wind
    {
        // The wind is a base of 18 plus two slow sines, ±14 and ±8, plus a gust. The sixth power
        // keeps the gust near 0 except close to the sine's peak, where it reaches 70. The total
        // therefore ranges from -4 to 110 before _slow.
        get
        {
            double time = _clock;
            double gust = Math.Pow(Math.Max(0, Math.Sin(time * 0.09 + 0.7)), 6) * 70;
            return (float)(18 + 14 * Math.Sin(time * 0.06) + 8 * Math.Sin(time * 0.21 + 1.9) + gust) * _slow;
        }
    }

    // ---- Where a petal rests ------------------------------------------------------------------

    public const long Bottom = long.MaxValue;

    /// <summary>
    /// On holds a surface id or Bottom.
    /// </summary>
    private readonly record struct Spot(Vector2 Point, long On);

    /// <summary>
    /// Of the ledges whose top lies between from.Y and to.Y, this keeps the highest one. When none
    /// qualifies, it falls back to the ground at y = 2.
    /// </summary>
    private Spot? Landing(Vector2 from, Vector2 to)
    {
        Spot? best = null;
        foreach (var (id, ledge) in _ledges)
        {
            float top = (float)ledge.Frame.MaxY;
            if (from.Y < top || to.Y > top) continue;
            if (best is { } known && top <= known.Point.Y) continue;
            // The fraction of the step at which the top is crossed. From 105 to 95 over a top at
            // 100 gives 0.5. The 0.001 floor keeps the divisor positive.
            float when = (from.Y - top) / MathF.Max(from.Y - to.Y, 0.001f);
            float across = from.X + (to.X - from.X) * when;
            // Half the corner radius at each end is excluded; a radius of 12 leaves 6 px free at
            // either side.
            float shoulder = ledge.CornerRadius * 0.5f;
            if (across <= (float)ledge.Frame.MinX + shoulder || across >= (float)ledge.Frame.MaxX - shoulder) continue;
            if (EffectMath.Blocked(ledge.Blockers, across, top)) continue;
            best = new Spot(new Vector2(across, top), id);
        }
        if (best is not null) return best;
        return to.Y <= Ground ? new Spot(new Vector2(to.X, Ground), Bottom) : null;
    }

    // ---- Tuning constants ---------------------------------------------------------------------

    private const double FadeTime = 1.5;    // seconds a resting petal takes to fade
    private const float EdgeMargin = 40;    // past the left and right edges before reappearing
    private const float Ground = 2;         // the floor, in logical points from the bottom
    private const float FlingSpeed = 450;   // below this a surface that moves is just moving
    private const float JumpSpeed = 6000;   // above this it is a relaunch, not a move
    private const float WakeRadius = 90;    // how close a pointer must pass to stir a falling petal
    private const float LiftSpeed = 120;    // how fast it must pass to lift a resting one

    private readonly float _slow;
    private readonly Kind _kind;
    private Vector2? _cursor;
    /// <summary>
    /// The random starting clock sets the phase of the Wind sines, so separate fields start with
    /// different wind.
    /// </summary>
    private double _clock = EffectMath.RandD(0, 1000);

    // ---- State --------------------------------------------------------------------------------

    private struct Petal
    {
        public Vector2 Position, Velocity;
        public float Size, Angle, Spin, Tumble, TumbleRate;
        public float Sway, SwayPhase, SwayRate, Fall, Drift;
        public float Alpha, Soft, Tint, Shape;
        public bool Lands;
        /// <summary>
        /// Null while the petal is in the air.
        /// </summary>
        public Rest? Rest;
    }

    private struct Rest
    {
        public long On;
        /// <summary>
        /// The offset from the ledge's MinX; on the ground it is the x position.
        /// </summary>
        public float Along;
        /// <summary>
        /// A signed tilt of 0.28–0.5, reused as the drawn Flip while the petal rests.
        /// </summary>
        public float Flip;
        /// <summary>
        /// The clock time at which Lie removes the petal.
        /// </summary>
        public double Until;
    }

    private struct Ledge
    {
        public Frame Frame;
        public float CornerRadius;
        public IReadOnlyList<Vector4>? Blockers;
    }

    /// <summary>
    /// The list order is the sprite order in WriteSprites.
    /// </summary>
    private readonly List<Petal> _petals = [];
    private readonly Dictionary<long, Ledge> _ledges = [];
    private Blow _blow = new(1);
}
