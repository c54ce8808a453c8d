using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using static MeldaFen.Snowplough;
using static System.Math;

namespace MeldaFen;

/// <summary>The rows and the hops between them for touring a whole desk - pure
/// geometry over the screens, drawing nothing.</summary>
internal static class ScreenTour
{
    /// <summary>The setting for touring the whole desk.</summary>
    public static volatile bool On = true;

    /// <summary>How far apart two screens' edges may be, in points, and still count as
    /// touching - a little slack for rounding.</summary>
    private const double Joint = 2;

    /// <summary>How much of a vertical edge, in points, two screens must share to count
    /// as side by side.</summary>
    private const double Shared = 240;

    /// <summary>Where a screen's edges fall in pixels, for the rounding the points hide.</summary>
    public static Func<Frame, ScreenPixels> Physical = SnowballScreens.Physical;

    /// <summary>The shown screens in reading order: bands down the stack, each band running
    /// left to right.</summary>
    public static List<List<Screen>> Rows(IReadOnlyList<Screen> screens)
    {
        var shown = screens.Where(screen => screen.Shown).ToList();
        static double Middle(List<Screen> row) => row.Average(screen =>
        {
            var rect = Physical(screen.Frame).Pixels;
            return rect.Y + rect.Height / 2;
        });
        var rows = new List<List<Screen>>();
        while (shown.Count != 0)
        {
            // Each row is chained only from unplaced screens and always holds its home, so every
            // pass removes at least one screen and the loop ends.
            var row = Chain(shown[0], shown);
            rows.Add(row);
            shown.RemoveAll(screen => row.Any(one => one.Frame == screen.Frame));
        }
        return rows.OrderBy(Middle).ThenBy(row => Physical(row[0].Frame).Pixels.X).ToList();
    }

    /// <summary>Every screen once with how to go across it - alternate down the stack, sweeping
    /// each row the way it faces - starting how the caller is facing.</summary>
    public static List<(Screen Screen, double Way)> Passes(IReadOnlyList<Screen> screens, double way)
    {
        var order = new List<(Screen, double)>();
        foreach (var row in Rows(screens))
        {
            // A zero way reverses every row and never alternates, since negating zero leaves zero.
            foreach (var screen in way > 0 ? row : row.AsEnumerable().Reverse())
                order.Add((screen, way));
            way = -way;
        }
        return order;
    }

    /// <summary>Whether the desk still flows from one screen into the next - a flat seam
    /// along the way it is going - so the walk continues rather than stopping.</summary>
    public static bool Continues(Frame screen, Frame next, double way)
    {
        var from = Physical(screen);
        var to = Physical(next);
        var gap = way > 0 ? to.Pixels.MinX - from.Pixels.MaxX : from.Pixels.MinX - to.Pixels.MaxX;
        // Only the horizontal gap is measured. Abs lets a slight overlap pass as well as a slight
        // gap, up to 4 pixels at scale 2.
        return Abs(gap) <= Joint * Max(from.Scale, to.Scale);
    }

    /// <summary>Where a point along its edges lands on a connected screen, in its points.</summary>
    public static double Across(double x, Frame from, Frame to) =>
        Physical(to).PointX(Physical(from).PixelX(x));

    /// <summary>The shown screens in a horizontal row, left to right, walking both ways from
    /// the one it is on.</summary>
    public static List<Screen> Chain(Screen home, IReadOnlyList<Screen> screens)
    {
        var shown = screens.Where(screen => screen.Shown).ToList();
        var chain = new List<Screen> { home };
        // The walk stops at the first neighbour already in the chain, so a ring of screens cannot
        // loop forever. Screens with equal frames count as one.
        while (Neighbour(chain[^1], true) is { } next && chain.All(screen => screen.Frame != next.Frame))
            chain.Add(next);
        while (Neighbour(chain[0], false) is { } next && chain.All(screen => screen.Frame != next.Frame))
            chain.Insert(0, next);
        return chain;

        Screen? Neighbour(Screen screen, bool right)
        {
            var here = Physical(screen.Frame);
            Screen? best = null;
            var most = 0d;
            foreach (var other in shown)
            {
                if (other.Frame == screen.Frame) continue;
                var there = Physical(other.Frame);
                var gap = right ? there.Pixels.MinX - here.Pixels.MaxX : here.Pixels.MinX - there.Pixels.MaxX;
                var scale = Max(here.Scale, there.Scale);
                // Pixel overlap is turned into points by the larger scale: 600 shared pixels at
                // scale 2 is 300 points, past the 240 needed.
                var over = (Min(here.Pixels.MaxY, there.Pixels.MaxY) - Max(here.Pixels.MinY, there.Pixels.MinY)) / scale;
                // Of the touching candidates, the one sharing the most edge wins; on a tie, the
                // earlier one stays.
                if (Abs(gap) <= Joint * scale && over >= Shared && over > most) { best = other; most = over; }
            }
            return best;
        }
    }
}

/// <summary>A screen's frame in both coordinate spaces: points and pixels.</summary>
internal readonly record struct ScreenPixels(Frame Points, Frame Pixels, double Scale)
{
    public double PixelX(double x) => Pixels.X + (x - Points.MinX) * Scale;
    /// <summary>
    /// Points.MinY maps to Pixels.MaxY, so the two y axes run opposite ways.
    /// </summary>
    public double PixelY(double y) => Pixels.MaxY - (y - Points.MinY) * Scale;
    public double PointX(double x) => Points.MinX + (x - Pixels.X) / Scale;
    public double PointY(double y) => Points.MinY + (Pixels.MaxY - y) / Scale;
}
