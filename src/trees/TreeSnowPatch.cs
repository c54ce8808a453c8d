using System;

namespace MeldaFen;

// One sprite of snow resting on a ground line: its spot, its lean, and how
// wide/far it spreads. `Cling` tracks how firm the snow's lower side is on the
// face below it. `Depth` is how built-up this spot is at its centre.
internal struct TreeSnowPatch(double x, double y, double angle, double widest,
    double weight, double fullest, double cling)
{
    public readonly double X = x, Y = y, Angle = angle, Widest = widest, Weight = weight, Fullest = fullest, Cling = cling;
    /// <summary>
    /// Starts at 0, so Radius is a tenth of Widest until raised, and 1 gives all of Widest. A
    /// negative value makes Radius NaN.
    /// </summary>
    public double Depth = 0;

    // How far across the patch's middle reaches, which is the half the
    // neighbouring patch mustn't creep onto. Narrowed where the snow is thin.
    public readonly double Radius => Widest * (0.1 + 0.9 * Math.Pow(Depth, 0.7));
}
