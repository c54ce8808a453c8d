using System.Numerics;

namespace MeldaFen;

/// <summary>One star seen trailing across the screen.</summary>
public struct StarTrail
{
    /// <summary>
    /// A copy of this struct carries every field; changing the copy leaves the original alone.
    /// </summary>
    public Vector2 Head;
    public Vector2 Tail;
    public float Width;

    public float Alpha;

    public float Hue;
}
