/*
 * Holds plain data records for rain ripples, arcs and streaks. Their Padding fields carry no data
 * and bring RainBow and RainStroke up to 32 bytes each.
 */
using System.Numerics;

namespace MeldaFen;

public struct RainRipple
{
    public Vector2 Center;
    public float Radius;
    public float Alpha;
}

public struct RainBow
{
    public Vector2 Center;

    public float Radius;

    public float Width;

    public float From;

    public float To;

    public float Alpha;
    public float Padding;
}

public struct RainStroke
{
    public Vector2 Head;
    public Vector2 Tail;
    public float Width;
    public float Alpha;
    public float Glow;
    public float Padding;
}
