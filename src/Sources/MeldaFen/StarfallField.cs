/*
 * Simulates a star field in which Y grows upward. Slow falling stars drift with the wind and the
 * pointer, rest on surface tops or the ground, then fade out. Fast meteor streaks also cross the
 * field, and any meteor that reaches a ledge top or the ground bursts into sparks. Step advances
 * the clock, the wind and the meteor timer, then moves meteors, stars and sparks, and both meteors
 * and stars find their landings through Hit. Update replaces the ledges from the current surfaces.
 * WriteTrails and WriteSprites fill buffers that must hold at least TrailCount and SpriteCount
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Numerics;

namespace MeldaFen;

// Field is the simulator: falling stars, the rare grazing meteor and the striking one that reaches the snow itself
// and bursts as it lands.
// Remove StarfallField.cs to remove Falling Stars from MeldaFen.
public sealed class StarfallField
{
    /// <summary>
    /// A class, so AdvanceMeteors changes a meteor in place; Star and Spark are structs, which are
    /// copied out, changed and stored back.
    /// </summary>
    private sealed class Meteor
    {
        public Vector2 Head;
        public Vector2 Velocity;
        public float Length, Width, Brightness, Life, Age;
        public bool Bright;
        /// <summary>
        /// SparkedAt is the age at which a bright meteor last shed trail sparks.
        /// </summary>
        public float Hue, SparkedAt;

        // Set once the head has landed and the stroke is being shortened from behind.
        public float? HitAt;
    }

    /// <summary>
    /// Sparks with Gravity over 100 get weaker drag in Step. Flash sparks grow and fade
    /// quadratically in WriteSprites.
    /// </summary>
    private struct Spark(
        Vector2 position,
        Vector2 velocity,
        float life,
        float size,
        float gravity = 60f,
        float hue = 0.5f,
        bool flash = false)
    {
        public Vector2 Position = position;
        public Vector2 Velocity = velocity;
        public float Life = life;
        public float Age = 0f;
        public float Size = size;
        public float Gravity = gravity;
        public float Hue = hue;
        public bool Flash = flash;
    }

    // One surface, with what stands on it cut away.
    private struct Ledge
    {
        public Frame Frame;
        public float CornerRadius;
        /// <summary>
        /// Whatever stands on the surface, passed to EffectMath.Blocked to rule out landing or
        /// showing a star there.
        /// </summary>
        public IReadOnlyList<Vector4>? Blockers;
    }

    /// <summary>
    /// Target star count per million square points. For example, 1920×1080 at Share 1 gives 28 ×
    /// 2.0736 = 58.06, truncated to 58.
    /// </summary>
    private const float StarsPerMegapoint = 28f;
    private const float WakeRadius = 90f;
    /// <summary>
    /// The chance a launch becomes a strike; WriteTrails also uses it as the length of the fade-out
    /// phase, and flash sprites use it as their angle.
    /// </summary>
    private const float StrikeShare = 0.4f;
    private const float Ground = 3f;
    /// <summary>
    /// Stands for the ground as a Rest.On; AdvanceStars never repositions a star resting there.
    /// </summary>
    public const long Bottom = long.MaxValue;

    // How long a resting star takes to fade out.
    private const double FadeTime = 1.0;

    public float Width { get; }
    public float Height { get; }
    /// <summary>
    /// Scales the star target and, floored at 0.5, the meteor rate.
    /// </summary>
    public float Share { get; set; } = 1f;

    private readonly List<Meteor> _meteors = [];
    private readonly List<Star> _stars = [];
    private readonly List<Spark> _sparks = [];
    private readonly Dictionary<long, Ledge> _ledges = [];
    /// <summary>
    /// Chosen once per field: -2.55 rad heads down and to the left, -0.6 rad down and to the right.
    /// </summary>
    private readonly float _radiant;
    /// <summary>
    /// Under reduced motion this halves speeds, spin and the meteor rate.
    /// </summary>
    private readonly float _slow;
    private Blow _blow = new(1f);
    private double _clock;
    private double _nextMeteor = EffectMath.RandD(0.5, 2);
    /// <summary>
    /// Pointer position from the previous step, kept to derive the pointer's velocity.
    /// </summary>
    private Vector2? _cursor;

    public StarfallField(float width, float height, bool reduceMotion)
    {
        Width = width;
        Height = height;
        _slow = reduceMotion ? 0.5f : 1f;
        _radiant = EffectMath.Coin() ? -2.55f : -0.6f;
        // Fills to Target across the whole height, so the field starts populated.
        for (var i = Target; i-- > 0;)
        {
            _stars.Add(NewStar(EffectMath.Rand(0f, height)));
        }
    }

    public int TrailCount => _meteors.Count;
    public int SpriteCount => _stars.Count + _sparks.Count;

    private int Target => (int)(StarsPerMegapoint * Share * Width * Height / 1_000_000f);

    public void Step(float dt, Vector2? cursor)
    {
        // Written as !(dt > 0) so that NaN is rejected along with zero and negative steps.
        if (!(dt > 0f))
        {
            return;
        }

        _clock += dt;
        _blow.Step(dt, _clock);
        // Null unless both this and the previous pointer are known, so a pointer that just
        // appeared gives no gust.
        Vector2? cursorVelocity = cursor is { } c && _cursor is { } p ? (c - p) / dt : null;
        _cursor = cursor;
        if (_clock >= _nextMeteor)
        {
            Launch();
            // 18% of gaps are short (0.3–0.8 s) and the rest long (1.8–4.5 s). With reduced motion
            // and Share 0.2 the divisor is 0.5 × 0.5, so a 2 s gap becomes 8 s.
            _nextMeteor = _clock + (EffectMath.Unit() < 0.18f ? EffectMath.RandD(0.3, 0.8) : EffectMath.RandD(1.8, 4.5)) /
                          (_slow * MathF.Max(Share, 0.5f));
        }

        AdvanceMeteors(dt);
        AdvanceStars(dt, cursor, cursorVelocity);
        // Walks backwards, so taking entry i out touches only entries already stepped.
        for (var i = _sparks.Count - 1; i >= 0; i--)
        {
            var s = _sparks[i];
            // Exponential drag: 0.8 per second for heavy burst sparks (gravity 700), 2 per second
            // otherwise.
            s.Velocity *= MathF.Exp(-dt * (s.Gravity > 100f ? 0.8f : 2f));
            s.Velocity.Y -= s.Gravity * dt;
            s.Position += s.Velocity * dt;
            s.Age += dt;
            _sparks[i] = s;
            if (s.Age >= s.Life)
            {
                EffectMath.Take(_sparks, i);
            }
        }
    }

    // One ledge per surface; stars resting on a surface that went fall on.
    public void Update(IReadOnlyList<SnowSurface> surfaces)
    {
        // Every surface refreshes its ledge; if an id repeats, the last surface with it wins.
        var seen = new HashSet<long>();
        foreach (var s in surfaces)
        {
            seen.Add(s.Id);
            _ledges[s.Id] = new Ledge { Frame = s.Frame, CornerRadius = (float)s.CornerRadius, Blockers = s.Blockers };
        }

        // Iterates a copy of the keys because entries are removed inside the loop.
        foreach (var id in new List<long>(_ledges.Keys))
        {
            if (seen.Contains(id))
            {
                continue;
            }

            _ledges.Remove(id);
            for (var i = 0; i < _stars.Count; i++)
            {
                var st = _stars[i];
                // Stars resting on a vanished ledge lose their rest and fall again from where they
                // are.
                if (st.Rest is { } rest && rest.On == id)
                {
                    st.Rest = null;
                    _stars[i] = st;
                }
            }
        }
    }

    // One launch: usually a grazing meteor from the radiant; sometimes a meteor drops down and reaches the snow itself.
    private void Launch()
    {
        if (EffectMath.Unit() < StrikeShare && Strike())
        {
            return;
        }

        // Spread of ±0.22 rad around the radiant.
        var angle = _radiant + EffectMath.Rand(-0.22f, 0.22f);
        var direction = new Vector2(MathF.Cos(angle), MathF.Sin(angle));
        var bright = EffectMath.Unit() < 0.15f;
        var speed = EffectMath.Rand(900f, 1700f) * _slow;
        var life = EffectMath.Rand(0.5f, 1f) * (bright ? 1.3f : 1f);

        // Somewhere along its own path, so the field looks lived-in from the first frame.
        var along = speed * life;
        var head = new Vector2(
            direction.X < 0 ? EffectMath.Rand(Width * 0.25f, Width + along * 0.3f) : EffectMath.Rand(-along * 0.3f, Width * 0.75f),
            EffectMath.Rand(Height * 0.45f, Height * 1.02f));
        _meteors.Add(new Meteor
        {
            Head = head, Velocity = direction * speed, Length = EffectMath.Rand(200f, 420f) * (bright ? 1.4f : 1f),
            Width = bright ? EffectMath.Rand(2.2f, 3f) : EffectMath.Rand(1.1f, 2f),
            Brightness = bright ? 1f : EffectMath.Rand(0.5f, 0.9f), Life = life, Bright = bright,
            Hue = EffectMath.Coin() ? 0f : EffectMath.Rand(0.5f, 1f)
        });
    }

    // A meteor aimed at the ground or a ledge top, so it lands there and bursts.
    private bool Strike()
    {
        // The ground point keeps the candidate list from ever being empty.
        var ledges = new List<Vector2> { new(EffectMath.Rand(Width * 0.1f, Width * 0.9f), Ground) };
        foreach (var l in _ledges.Values)
        {
            // Only ledges wider than 120 qualify, which leaves room for the 30-point inset on each
            // side.
            if (l.Frame.Width > 120)
            {
                var x = EffectMath.Rand((float)(l.Frame.MinX + 30), (float)(l.Frame.MaxX - 30));
                var y = (float)l.Frame.MaxY;
                if (!EffectMath.Blocked(l.Blockers, x, y))
                {
                    ledges.Add(new Vector2(x, y));
                }
            }
        }

        var landing = ledges[EffectMath.Whole(0, ledges.Count)];
        // Steeper than a grazing meteor, and mirrored to match the radiant's side (-1.57 is about
        // -π/2).
        var angle = (_radiant < -1.57f ? -2.15f : -0.99f) + EffectMath.Rand(-0.15f, 0.15f);
        var direction = new Vector2(MathF.Cos(angle), MathF.Sin(angle));
        var speed = EffectMath.Rand(1100f, 1700f) * _slow;
        var life = EffectMath.Rand(0.7f, 1f);
        // Starts the head back along its path so it reaches the landing at 65% of its life. At
        // speed 1400 and life 0.8, that is 728 points back, reached at 0.52 s.
        var head = landing - direction * speed * life * 0.65f;
        var bright = EffectMath.Unit() < 0.35f;
        _meteors.Add(new Meteor
        {
            Head = head, Velocity = direction * speed, Length = EffectMath.Rand(200f, 380f),
            Width = bright ? EffectMath.Rand(2.2f, 3f) : EffectMath.Rand(1.5f, 2.2f),
            Brightness = bright ? 1f : EffectMath.Rand(0.7f, 0.95f), Life = life, Bright = bright,
            Hue = EffectMath.Coin() ? 0f : EffectMath.Rand(0.5f, 1f)
        });
        return true;
    }

    // Where the step from one place to the next crosses a ledge top — or the ground — heading down.
    private Vector2? Hit(Vector2 from, Vector2 to)
    {
        // Among tops crossed in one step, the highest wins, since a falling body reaches it first.
        Vector2? best = null;
        foreach (var l in _ledges.Values)
        {
            var y = (float)l.Frame.MaxY;
            if (from.Y >= y && to.Y <= y && (best is null || y > best.Value.Y))
            {
                // Interpolates x where the segment crosses y; the 0.001 floor avoids dividing by
                // zero on a level step.
                var x = from.X + (to.X - from.X) * (from.Y - y) / MathF.Max(from.Y - to.Y, 0.001f);
                // Half the corner radius is kept clear, so nothing lands on a rounded corner.
                var margin = l.CornerRadius * 0.5f;
                if (x > (float)l.Frame.MinX + margin && x < (float)l.Frame.MaxX - margin && !EffectMath.Blocked(l.Blockers, x, y))
                {
                    best = new Vector2(x, y);
                }
            }
        }

        if (best is not null)
        {
            return best;
        }

        // The ground is checked only when no ledge was hit.
        return to.Y <= Ground
            ? new Vector2(from.X + (to.X - from.X) * (from.Y - Ground) / MathF.Max(from.Y - to.Y, 0.001f), Ground)
            : null;
    }

    private void Burst(Vector2 point, Vector2 velocity, bool bright)
    {
        // The flash is added even when the spark cap is already reached.
        _sparks.Add(new Spark(point + new Vector2(0f, 2f), Vector2.Zero, 0.45f, bright ? 34 : 24, 0f, 0f, true));
        // Keeps the spark total at or below 500.
        var count = Math.Min(bright ? 30 : 18, 500 - _sparks.Count);
        if (count <= 0)
        {
            return;
        }

        // The x part of the meteor's direction pushes the splash along its travel.
        var drift = Vector2.Normalize(velocity).X;
        for (var i = 0; i < count; i++)
        {
            // Angles between 0.15 and π−0.15 give positive sin, so the fan opens upward before
            // gravity 700 pulls it back.
            var a = EffectMath.Rand(0.15f, MathF.PI - 0.15f);
            var speed = EffectMath.Rand(90f, 380f) * _slow;
            _sparks.Add(new Spark(point + new Vector2(0f, 1f),
                new Vector2(MathF.Cos(a) * speed + drift * EffectMath.Rand(40f, 160f), MathF.Sin(a) * speed),
                EffectMath.Rand(0.5f, 1.1f), EffectMath.Rand(2.2f, 4f), 700f, EffectMath.Coin() ? 0.5f : 0f));
        }
    }

    private void AdvanceMeteors(float dt)
    {
        for (var i = _meteors.Count - 1; i >= 0; i--)
        {
            var m = _meteors[i];
            m.Age += dt;
            // A landed meteor keeps its head fixed for 0.16 s while WriteTrails shrinks its tail,
            // then it is removed.
            if (m.HitAt is { } hitAt)
            {
                if (m.Age - hitAt > 0.16f)
                {
                    EffectMath.Take(_meteors, i);
                }

                continue;
            }

            var from = m.Head;
            m.Head += m.Velocity * dt;
            // Grazing meteors can land too if a step crosses a ledge top or the ground.
            if (Hit(from, m.Head) is { } point)
            {
                m.Head = point;
                m.HitAt = m.Age;
                Burst(point, m.Velocity, m.Bright);
                continue;
            }

            // Bright meteors shed two sparks every 0.02 s while fewer than 400 exist, leaving room
            // under the 500 cap for bursts.
            if (m.Bright && m.Age - m.SparkedAt > 0.02f && _sparks.Count < 400)
            {
                m.SparkedAt = m.Age;
                var tail = -Vector2.Normalize(m.Velocity);
                for (var j = 0; j < 2; j++)
                {
                    _sparks.Add(new Spark(m.Head + tail * EffectMath.Rand(0f, 20f),
                        tail * EffectMath.Rand(20f, 80f) + new Vector2(EffectMath.Rand(-30f, 30f), EffectMath.Rand(-30f, 30f)),
                        EffectMath.Rand(0.3f, 0.7f), EffectMath.Rand(2f, 3.5f), 60f, 0.5f));
                }
            }

            // Bright meteors that expire unlanded leave a 0.7 s flash.
            if (m.Age >= m.Life)
            {
                if (m.Bright)
                {
                    _sparks.Add(new Spark(m.Head, Vector2.Zero, 0.7f, 22f, 0f, 0f, true));
                }

                EffectMath.Take(_meteors, i);
            }
        }
    }

    /// <summary>
    /// 0 is listed twice, so it takes two of the four slots.
    /// </summary>
    private static readonly float[] Hues = [0f, 0f, 0.5f, 1f];

    // One streak per meteor, from its head back along its path.
    public void WriteTrails(Span<StarTrail> buffer)
    {
        for (var i = 0; i < _meteors.Count; i++)
        {
            var m = _meteors[i];
            // Fades in over the first 12% of life and out from 60% to 100%. At phase 0.8 that
            // gives 1 − 0.2/0.4 = 0.5, and negative values past the end are clamped below.
            var phase = m.Age / m.Life;
            var fade = MathF.Min(phase / 0.12f, 1f) *
                       (phase > 0.6f ? 1f - (phase - 0.6f) / StrikeShare : 1f);

            // Still getting there: the stroke grows out. Once it has landed, the tail is caught up with.
            var length = m.Length * MathF.Min(1f, m.Age * 6f);
            if (m.HitAt is { } hitAt)
            {
                // At 0.08 s after landing, gone is 0.5: length halves and fade is 0.75.
                var gone = MathF.Min((m.Age - hitAt) / 0.16f, 1f);
                length *= 1f - gone;
                fade = 1f - gone * 0.5f;
            }

            var direction = Vector2.Normalize(m.Velocity);
            buffer[i] = new StarTrail
            {
                Head = m.Head, Tail = m.Head - direction * length, Width = m.Width,
                Alpha = m.Brightness * MathF.Max(fade, 0f), Hue = m.Hue
            };
        }
    }

    public void WriteSprites(Span<StarSprite> buffer)
    {
        // Stars fill the first entries and sparks follow, so the buffer needs SpriteCount slots.
        var i = 0;
        foreach (var star in _stars)
        {
            var s = star;
            // Ranges from 0.55 to 1; the cube sharpens peaks, so at sin 0 it is 0.55 + 0.45 ×
            // 0.125 ≈ 0.61.
            var glow = 0.55f + 0.45f * MathF.Pow(0.5f + 0.5f * MathF.Sin(s.Twinkle), 3f);

            // Resting it drains out at the end, or hides behind what stands on its ledge; falling it fades near the ground.
            float present;
            if (s.Rest is { } rest)
            {
                // Full until the last FadeTime before Until, which AdvanceStars includes when it
                // sets the rest.
                present = (float)Math.Min(Math.Max((rest.Until - _clock) / FadeTime, 0), 1);
                if (_ledges.TryGetValue(rest.On, out var l) && EffectMath.Blocked(l.Blockers, s.Position.X, s.Position.Y))
                {
                    present = 0f;
                }
            }
            else
            {
                // A falling star fades across the bottom 60 points.
                present = MathF.Min(MathF.Max(s.Position.Y / 60f, 0f), 1f);
            }

            buffer[i] = new StarSprite
            {
                Position = s.Position, Size = s.Size * (0.8f + 0.3f * glow), Angle = s.Angle,
                Alpha = s.Alpha * glow * present, Hue = s.Hue
            };
            i++;
        }

        foreach (var spark in _sparks)
        {
            // Flashes grow from 0.6 to 1.4 times their size with alpha (1−phase)²; other sparks
            // fade linearly from 0.85.
            var phase = spark.Age / spark.Life;
            buffer[i] = new StarSprite
            {
                Position = spark.Position,
                Size = spark.Flash ? spark.Size * (0.6f + 0.8f * phase) : spark.Size,
                Angle = spark.Flash ? StrikeShare : 0f,
                Alpha = spark.Flash ? (1f - phase) * (1f - phase) : 0.85f * (1f - phase),
                Hue = spark.Hue
            };
            i++;
        }
    }

    // A falling star; Rest is set while it lies on a ledge or the ground.
    private struct Star
    {
        public Vector2 Position;
        public Vector2 Velocity;
        public float Fall;
        public float Size;
        public float Angle, Spin;
        public float Twinkle, TwinkleRate, Alpha, Hue;
        public Rest? Rest;
    }

    // Kept as an offset along its ledge, so it stays with the ledge as the window moves.
    private struct Rest
    {
        /// <summary>
        /// A ledge id or Bottom.
        /// </summary>
        public long On;
        /// <summary>
        /// Offset from the ledge's MinX; for the ground it is the x position itself.
        /// </summary>
        public float Along;
        /// <summary>
        /// Clock time at which the star is removed.
        /// </summary>
        public double Until;
    }

    private Star NewStar(float y)
    {
        // The 1.4 power skews depth toward 0, so most stars are small, faint and slow. Depth 0
        // gives fall 14, size 3, alpha 0.45; depth 1 gives 40, 8, 0.95.
        var depth = MathF.Pow(EffectMath.Rand(0f, 1f), 1.4f);
        return new Star
        {
            Position = new Vector2(EffectMath.Rand(0f, Width), y), Velocity = Vector2.Zero,
            Fall = (14f + depth * 26f) * _slow, Size = 3f + depth * 5f, Angle = EffectMath.Rand(0f, MathF.PI / 2),
            Spin = EffectMath.Rand(-0.4f, 0.4f) * _slow,
            Twinkle = EffectMath.Rand(0f, MathF.PI * 2), TwinkleRate = EffectMath.Rand(1.5f, 4f),
            Alpha = 0.45f + depth * 0.5f, Hue = Hues[EffectMath.Whole(0, Hues.Length)]
        };
    }

    private void AdvanceStars(float dt, Vector2? pointer, Vector2? pointerVelocity)
    {
        for (var i = _stars.Count - 1; i >= 0; i--)
        {
            var s = _stars[i];
            s.Twinkle += s.TwinkleRate * dt;
            if (s.Rest is { } rest)
            {
                // The rest is over, so the star is removed.
                if (_clock >= rest.Until)
                {
                    EffectMath.Take(_stars, i);
                    continue;
                }

                // Follows its ledge as the ledge moves, sitting 0.35 of its size above the top.
                if (rest.On != Bottom && _ledges.TryGetValue(rest.On, out var l))
                {
                    s.Position = new Vector2((float)l.Frame.MinX + rest.Along,
                        (float)l.Frame.MaxY + s.Size * 0.35f);
                }

                s.Twinkle += s.TwinkleRate * dt;
                _stars[i] = s;
                continue;
            }

            s.Angle += s.Spin * dt;
            // Sways ±6 from the twinkle phase and drifts with the wind in proportion to Fall. With
            // wind 120 and _slow 1, a star with Fall 40 drifts at 120 and one with Fall 14 at 42.
            var target = new Vector2(MathF.Sin(s.Twinkle * 0.3f) * 6f + _blow.Speed * s.Fall / (40f * _slow), -s.Fall);
            // Eases toward the target at 1.5 per second, capped so a long dt cannot overshoot.
            s.Velocity += (target - s.Velocity) * MathF.Min(1f, dt * 1.5f);
            // Only a pointer moving faster than 20 points per second stirs stars.
            if (pointer is { } p && pointerVelocity is { } pv && pv.Length() > 20f)
            {
                var d = Vector2.Distance(s.Position, p);
                if (d < WakeRadius)
                {
                    // Gust it, and spin it — the way a falling leaf catches a breath.
                    s.Velocity += pv * (1f - d / WakeRadius) * 2f * dt;
                    s.Spin += (1f - d / WakeRadius) * EffectMath.Rand(-3f, 3f) * dt;
                }
            }

            var from = s.Position;
            s.Position += s.Velocity * dt;

            // A star that lands on a window or the ground settles there for a few seconds.
            if (s.Velocity.Y < 0 && Hit(from, s.Position) is { } point)
            {
                // Defaults to the ground, then takes the first ledge whose top is within 0.5 of
                // the hit and spans its x.
                var on = Bottom;
                foreach (var (id, ledge) in _ledges)
                {
                    if (MathF.Abs((float)ledge.Frame.MaxY - point.Y) < 0.5f &&
                        point.X >= ledge.Frame.MinX && point.X <= ledge.Frame.MaxX)
                    {
                        on = id;
                        break;
                    }
                }

                s.Position = new Vector2(point.X, point.Y + s.Size * 0.35f);
                var along = point.X - (_ledges.TryGetValue(on, out var l) ? (float)l.Frame.MinX : 0);
                // Rests 3–8 s, then spends a further FadeTime fading out.
                s.Rest = new Rest { On = on, Along = along, Until = _clock + EffectMath.RandD(3, 8) + FadeTime };
                _stars[i] = s;
                continue;
            }

            // Wraps horizontally with a 40-point margin; shifting by Width + 80 moves -40 to Width
            // + 40.
            if (s.Position.X < -40f)
            {
                s.Position.X += Width + 80f;
            }
            if (s.Position.X > Width + 40f)
            {
                s.Position.X -= Width + 80f;
            }

            if (s.Position.Y < -10f)
            {
                EffectMath.Take(_stars, i);
                continue;
            }

            _stars[i] = s;
        }

        // Only falling stars count toward Target, so resting ones do not hold back new stars.
        var free = 0;
        foreach (var star in _stars)
        {
            if (star.Rest is null)
            {
                free++;
            }
        }

        // At most three new stars per step, spawned just above the top edge.
        var add = Math.Min(Math.Max(Target - free, 0), 3);
        for (var i = 0; i < add; i++)
        {
            _stars.Add(NewStar(Height + EffectMath.Rand(5f, 40f)));
        }
    }
}
