using System.Collections.Generic;
using System.Text.Json;

namespace MeldaFen;

// The trees left standing around the desktop, kept between runs.
//
// A tree is regrown from what it was made of: where it is, who planted it, its size and look, and the seed the
// generator had been handed. There is no picture to write down, and none to rebuild from.
internal sealed class TreeMemory
{
    private const string Key = "standingTrees";

    private string? _written;

    /// <summary>
    /// Nothing stored yet gives an empty list, never null.
    /// </summary>
    public List<SavedTree> Load() => Prefs.Get<List<SavedTree>>(Key) ?? [];

    // Only writes when the list changed, the same as every other preference here.
    public void Save(List<SavedTree> trees)
    {
        string json = JsonSerializer.Serialize(trees);
        // Compared as text, so a list edited in place still counts as changed; _written starts
        // null, so the first save of a run always writes.
        if (json == _written) { return; }
        _written = json;

        Prefs.Set(Key, trees);
    }
}

// One standing tree, and what is needed to rebuild it: the patch it is on, its serial number there, who planted
// it, where it stood, how large, its look, and the seed it was dealt from.
internal sealed record SavedTree(SavedPlace Place, long Id, string Owner, double Middle, double Top,
    double ScreenX, double ScreenY, double Across, TreeLook Look, ulong Seed, byte[] Depths, byte Cap);
