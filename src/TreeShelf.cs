
namespace MeldaFen;

/// <summary>Identifies one tree shelf: the screen it belongs to and its id.</summary>
internal readonly record struct TreeShelfKey(SnowballVector Screen, long Id);

/// <summary>One tree shelf on a screen: its horizontal span, heights, motion and the frames that block it.</summary>
internal sealed record TreeShelf(TreeShelfKey Key, double MinX, double MaxX, double Top, double Middle, SnowballVector Velocity,
    bool Jumped, IReadOnlyList<Frame> Blockers, bool Shown, bool Ground)
{
    /// <summary>Whether any blocker covers x one unit below the shelf's top.</summary>
    public bool Blocked(double x)
    {
        foreach (Frame f in Blockers)
            if (f.Contains(x, Top + 1)) return true;
        return false;
    }
}
