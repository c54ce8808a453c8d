using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace MeldaFen;

// The wind setting: the strings it is stored as and how hard it blows.
public static class WindInfo
{
    // Every wind setting.
    public static readonly Wind[] All = Enum.GetValues<Wind>();

    /// <summary>
    /// Volatile so a read on any thread sees the latest setting.
    /// </summary>
    private static volatile int _current;

    public static Wind Current
    {
        get => (Wind)_current;
        set => _current = (int)value;
    }

    // The strings the setting is stored as.
    public static string RawValue(this Wind wind) => wind switch
    {
        Wind.GentleLeft => "gentleLeft",
        Wind.StrongLeft => "strongLeft",
        Wind.GentleRight => "gentleRight",
        Wind.StrongRight => "strongRight",
        Wind.Changing => "changing",
        _ => "none"
    };

    /// <summary>
    /// Any string matching no setting gives None.
    /// </summary>
    public static Wind Parse(string raw)
    {
        foreach (var wind in All)
        {
            if (wind.RawValue() == raw)
            {
                return wind;
            }
        }

        return Wind.None;
    }

    // Points per second; positive blows to the right.
    public static float Speed(this Wind wind) => wind switch
    {
        Wind.GentleLeft => -45f,
        Wind.StrongLeft => -120f,
        Wind.GentleRight => 45f,
        Wind.StrongRight => 120f,
        Wind.Changing => Shifting((double)Stopwatch.GetTimestamp() / Stopwatch.Frequency),
        _ => 0f
    };

    // A changing wind: three slow waves over the running clock, at most 130 either way.
    private static float Shifting(double time)
    {
        // Periods of about 331, 885 and 146 seconds; the weights reach 1.15, so the clamp clips
        // peaks. The stopwatch time ties it to no field's clock.
        var gust = 0.55 * Math.Sin(time * 0.019) + 0.35 * Math.Sin(time * 0.0071 + 2.1) + 0.25 * Math.Sin(time * 0.043 + 0.7);
        return (float)Math.Clamp(gust, -1, 1) * 130;
    }
}

// How hard the current is blowing right now, and how far everything has been carried since the last time anyone asked.
// A struct the field's stepping mutates in place; it belongs to the one field.
public struct Blow(float strength)
{
    private readonly float _strength = strength;
    private float _steady;

    // Where the world is being carried right now, and how far it was carried in all.
    public float Speed { get; private set; }
    public float Carried { get; private set; }

    public void Step(float dt, double clock)
    {
        // Ease towards what the setting asks for rather than jump to it; then vary it, fast and slow, so a gust is a gust and
        // not a metronome.
        _steady += (WindInfo.Current.Speed() * _strength - _steady) * MathF.Min(1, dt * 0.6f);
        var gust = 0.3 * Math.Sin(clock * 0.31) + 0.2 * Math.Sin(clock * 0.83 + 1.4) + 0.5 * Math.Pow(Math.Max(0, Math.Sin(clock * 0.12 + 0.5)), 4);
        // Gust stays within -0.5 to 1, so Speed runs from 0.35 to 1.85 times steady; the fourth
        // power adds a strong gust about every 52 seconds.
        Speed = _steady * (float)(0.85 + gust);
        Carried += Speed * dt;
    }

    // How far it has been carried since this last asked; counting starts again from zero.
    public float Rebase()
    {
        var carried = Carried;
        Carried = 0f;
        return carried;
    }
}
