namespace MeldaFen;

/// <summary>
/// A rectangle in points, y up: X and Y are the bottom-left corner, so MinY is the bottom and MaxY the top.
/// Screens, windows and ledges are all frames; two frames are the same screen when they are equal.
/// </summary>
public readonly record struct Frame(double X, double Y, double Width, double Height)
{
    public double MinX => X;
    public double MinY => Y;
    public double MaxX => X + Width;
    public double MaxY => Y + Height;

    public Frame Offset(double dx, double dy) => this with { X = X + dx, Y = Y + dy };

    /// <summary>Smaller by dx on the left and right and dy at the top and bottom; negative grows.</summary>
    public Frame Inset(double dx, double dy) => new(X + dx, Y + dy, Width - 2 * dx, Height - 2 * dy);

    public bool Contains(double x, double y) => x >= MinX && x < MaxX && y >= MinY && y < MaxY;

    public bool Contains(Frame other) =>
        other.MinX >= MinX && other.MaxX <= MaxX && other.MinY >= MinY && other.MaxY <= MaxY;

    public bool Intersects(Frame other) =>
        other.MinX < MaxX && other.MaxX > MinX && other.MinY < MaxY && other.MaxY > MinY;
}
