/*
 * Simulates fireflies that meander around fixed home spots and blink on their own timers. They
 * gather in orbits around a cursor held still and scatter from a fast one. Share and the field
 * size set the population through Fit, Step advances every fly by one time slice, and Write copies
 * the current state into a sprite buffer for drawing. Time only passes in Step, since the clock
 * behind both blinking and cursor stillness advances there alone.
 */
using System.Numerics;

namespace MeldaFen;

/// <summary>Drifting night lights. No gravity: slow meanders, gentle turns, and a pause to glow.</summary>
public sealed class FireflyField
{
    private const float PerMegapoint = 42; // at share 1
    private const double GatherAfter = 1.2;
    private const float ScatterSpeed = 450f;
    private const float GatherReach = 420f;
    private const float ScatterReach = 160f;
    /// <summary>
    /// Set to 0.5 under reduced motion and 1 otherwise; it scales drift rates, speeds, orbiting and
    /// scatter kicks.
    /// </summary>
    private readonly float _slow;

    private double _clock;
    private Vector2? _cursor;
    /// <summary>
    /// Clock time when the cursor was last absent or moving faster than 15 points per second.
    /// </summary>
    private double _stillSince;

    private struct Fly
    {
        public Vector2 Position;
        public Vector2 Velocity;
        public Vector2 Home;
        public Vector2 Phase;
        public Vector2 Rate;
        public float Speed;
        public double BlinkAt;
        public double Period;
        public float Lit;
        public float Hue;
        public float Size;
        public float Orbit;
        public float OrbitRadius;
    }

    /// <summary>Scales the count with the display's area; at least eight always remain.</summary>
    public float Share { get => _share; set { _share = value; Fit(); } }

    private readonly List<Fly> _flies = [];
    private float _share = 1;

    public float Width { get; }
    public float Height { get; }

    public FireflyField(float width, float height, bool reduceMotion)
    {
        Width = width;
        Height = height;
        _slow = reduceMotion ? 0.5f : 1;
        Fit();
    }

    public int Count => _flies.Count;

    /// <summary>
    /// Example: 1920×1080 at share 1 gives 42 × 2.07 ≈ 87 flies. At share 0.05 the computed 4 flies
    /// are raised to 8.
    /// </summary>
    private int Target => Math.Max(8, (int)(PerMegapoint * _share * Width * Height / 1_000_000f));

    private void Fit()
    {
        var want = Target;
        // Shrinking drops flies from the end and growing appends new ones, so the flies that
        // remain keep their state.
        if (_flies.Count > want) _flies.RemoveRange(want, _flies.Count - want);
        while (_flies.Count < want) _flies.Add(NewFly());
    }

    private Fly NewFly()
    {
        // Raising a uniform value to the power 1.8 bunches homes toward small y; y spans 20 to
        // 0.85 × Height + 20.
        var home = new Vector2(
            EffectMath.Rand(0, Width),
            Height * MathF.Pow(EffectMath.Rand(0, 1), 1.8f) * 0.85f + 20); // grassland weighted low
        // Each fly starts within 60 horizontally and 40 vertically of its home, at rest, with its
        // first blink up to five seconds ahead.
        return new Fly
        {
            Position = home + new Vector2(EffectMath.Rand(-60, 60), EffectMath.Rand(-40, 40)),
            Velocity = Vector2.Zero,
            Home = home,
            Phase = new Vector2(EffectMath.Rand(0, MathF.Tau), EffectMath.Rand(0, MathF.Tau)),
            Rate = new Vector2(EffectMath.Rand(0.25f, 0.7f), EffectMath.Rand(0.2f, 0.6f)) * _slow,
            Speed = EffectMath.Rand(12, 26) * _slow,
            BlinkAt = _clock + EffectMath.RandD(0, 5),
            Period = EffectMath.RandD(2.5, 5),
            Lit = 0,
            Hue = EffectMath.Rand(0, 1),
            Size = EffectMath.Rand(1.0f, 1.6f),
            Orbit = EffectMath.Rand(0, MathF.Tau),
            OrbitRadius = EffectMath.Rand(28, 80),
        };
    }

    public void Step(float dt, Vector2? cursor)
    {
        // Zero, negative or NaN steps are ignored, so the clock never runs backward.
        if (!(dt > 0)) return;
        _clock += dt;

        // Cursor speed is in points per second. It counts as zero on the first step after the
        // cursor appears.
        var speed = cursor == null || _cursor == null ? 0 : (cursor.Value - _cursor.Value).Length() / dt;
        if (cursor == null || speed > 15) _stillSince = _clock;
        _cursor = cursor;
        // Gathering starts once the cursor has moved no faster than 15 points per second for more
        // than 1.2 seconds.
        var gathering = cursor != null && _clock - _stillSince > GatherAfter;

        for (var i = 0; i < _flies.Count; i++)
        {
            var fly = _flies[i];

            fly.Phase += fly.Rate * dt;
            var wander = new Vector2(
                MathF.Sin(fly.Phase.X) + 0.5f * MathF.Sin(fly.Phase.X * 2.3f + 1.1f),
                MathF.Cos(fly.Phase.Y) + 0.5f * MathF.Sin(fly.Phase.Y * 1.7f + 2)) * fly.Speed;
            wander += (fly.Home - fly.Position) * 0.02f; // a soft leash to home, mostly ignored under a stir

            if (cursor != null)
            {
                var away = fly.Position - cursor.Value;
                var distance = away.Length();
                if (gathering && distance < GatherReach)
                {
                    // Gather in a slow orbit and hover, spaced, each turning its own way.
                    fly.Orbit += dt * 0.5f * _slow * (fly.Hue > 0.5f ? 1 : -1);
                    var spot = cursor.Value + new Vector2(MathF.Cos(fly.Orbit), MathF.Sin(fly.Orbit)) * fly.OrbitRadius;
                    // The fly mostly steers toward its orbit spot and keeps a little of its own
                    // wander.
                    wander = (spot - fly.Position) * 0.9f + wander * 0.3f;
                }
                else if (speed > ScatterSpeed && distance < ScatterReach && distance > 0.1f)
                {
                    // The kick fades linearly with distance: at 80 of the 160 reach it adds 120 ×
                    // _slow. The 0.1 floor avoids dividing by a near-zero length.
                    fly.Velocity += away / distance * (1 - distance / ScatterReach) * 240 * _slow;
                }
            }

            // Velocity eases toward the desired drift; at 60 steps a second, about 2.7% of the gap
            // closes each step.
            fly.Velocity += (wander - fly.Velocity) * MathF.Min(1f, dt * 1.6f);
            fly.Position += fly.Velocity * dt;
            // Flies may drift up to 20 beyond each edge before being held there.
            fly.Position.X = Math.Clamp(fly.Position.X, -20, Width + 20);
            fly.Position.Y = Math.Clamp(fly.Position.Y, -20, Height + 20);

            fly.Lit = Blink(fly);
            // Once a full period has passed, the next blink is scheduled one jittered period
            // later, between 0.8 and 1.25 times the period.
            if (_clock >= fly.BlinkAt + fly.Period)
                fly.BlinkAt += fly.Period * EffectMath.RandD(0.8, 1.25);

            // Fly is a struct, so the modified copy has to be written back into the list.
            _flies[i] = fly;
        }
    }

    /// <summary>A gentle swell: quick to light, easing off longer.</summary>
    private float Blink(Fly fly)
    {
        var since = (float)(_clock - fly.BlinkAt);
        // Outside the 2.2-second pulse, and for NaN, the fly rests at a glow of 0.12.
        if (!(since >= 0) || !(since < 2.2f)) return 0.12f;
        var x = since / 2.2f;
        // Brightness climbs to 1 at 30% of the pulse, 0.66 seconds in, then falls back to 0.12
        // over the remaining time.
        return 0.12f + 0.88f * (x < 0.3f ? MathF.Pow(x / 0.3f, 1.5f) : MathF.Pow(1 - (x - 0.3f) / 0.7f, 1.6f));
    }

    /// <summary>
    /// The buffer must hold at least Count entries, and entry i receives fly i.
    /// </summary>
    public void Write(Span<FireflySprite> buffer)
    {
        for (var i = 0; i < _flies.Count; i++)
        {
            var fly = _flies[i];
            buffer[i] = new FireflySprite
            {
                Position = fly.Position,
                Glow = fly.Lit,
                Hue = fly.Hue,
                Size = fly.Size,
            };
        }
    }
}
