/*
 * Declares the snow watcher contract and plain value records for snow, firefly, sakura and star
 * particles. An ISnowWatcher receives the snow state of every screen at once and answers gather,
 * plough and burst queries for one Frame at a time.
 */
using System.Collections.Generic;
using System.Numerics;

namespace MeldaFen;

public interface ISnowWatcher
{
    /// <summary>
    /// All screen states arrive in a single call as a read-only list.
    /// </summary>
    void Snow(IReadOnlyList<SnowScreenState> screens);

    /// <summary>
    /// Works from an area, a point, a velocity and the screen, and returns a float whose meaning
    /// rests with the implementer.
    /// </summary>
    float Gather(float area, Vector2 point, Vector2 velocity, Frame screen);

    /// <summary>
    /// A null result means there is no blade for that screen.
    /// </summary>
    SnowBlade? Plough(float depth, Frame screen);

    /// <summary>
    /// Returns the bursts for one screen as a read-only list.
    /// </summary>
    IReadOnlyList<SnowBurst> Bursts(Frame screen);
}

public struct SnowFlake
{
    public float X;

    public float Top;

    public float Born;

    public float Fall;

    public float Drift;

    public float WindAtBirth;

    public float Phase;

    public float SwayRate;

    public float Sway;

    public float Size;

    public float Alpha;

    public float Soft;

    public float Gone;
}

public struct SnowSprite
{
    public Vector2 Position;

    public Vector2 Velocity;

    public float Size;

    public float Alpha;

    public float Soft;

    public float Lump;
}

public struct SnowBlade
{
    public float Front;

    public float Way;

    public float Speed;

    public float Leave;

    public bool OnDock;
}

public struct FireflySprite
{
    public Vector2 Position;

    public float Glow;

    public float Hue;

    public float Size;
    /// <summary>
    /// Padding carries no data and only adds four bytes to the layout.
    /// </summary>
    public float Padding;
}

public struct SakuraSprite
{
    public Vector2 Position;
    public float Size;

    public float Angle;

    public float Flip;

    public float Alpha;

    public float Soft;

    public float Tint;

    public float Shape;
    /// <summary>
    /// Padding carries no data here either and only adds four bytes to the layout.
    /// </summary>
    public float Padding;
}

public struct StarSprite
{
    public Vector2 Position;

    public float Size;

    public float Angle;

    public float Alpha;

    public float Hue;
}
