/*
 * Extension methods that turn tree topper and trim enum values into display strings, plus a test
 * that separates hanging trims from those spread over the branches.
 */
using static MeldaFen.Localized;

namespace MeldaFen;

internal static class TreeNames
{
    /// <summary>
    /// Any topper value not listed falls through to the Spire string. The trim mapping below
    /// likewise defaults to Stars, and Tinsel uses the Garland string.
    /// </summary>
    public static string Title(this TreeTopper topper) => topper switch
    {
        TreeTopper.Star => L.Tree.Star,
        TreeTopper.Snowflake => L.Tree.Snowflake,
        TreeTopper.Bow => L.Tree.Bow,
        TreeTopper.Bell => L.Tree.Bell,
        TreeTopper.Heart => L.Tree.Heart,
        TreeTopper.Angel => L.Tree.Angel,
        TreeTopper.Moon => L.Tree.Moon,
        TreeTopper.SantaHat => L.Tree.SantaHat,
        TreeTopper.Bird => L.Tree.Bird,
        _ => L.Tree.Spire,
    };

    public static string Title(this TreeTrim trim) => trim switch
    {
        TreeTrim.Baubles => L.Tree.Baubles,
        TreeTrim.Lights => L.Tree.Lights,
        TreeTrim.Tinsel => L.Tree.Garland,
        TreeTrim.Candy => L.Tree.CandyCanes,
        TreeTrim.Bells => L.Tree.Bells,
        TreeTrim.Gingerbread => L.Tree.Gingerbread,
        TreeTrim.Bows => L.Tree.Bows,
        TreeTrim.Snowflakes => L.Tree.Snowflakes,
        TreeTrim.Icicles => L.Tree.Icicles,
        TreeTrim.Pinecones => L.Tree.Pinecones,
        TreeTrim.Hearts => L.Tree.Hearts,
        _ => L.Tree.Stars,
    };

    // Которые вешают на нитке (а не гирляндой по веткам).
    public static bool Hangs(this TreeTrim trim) => trim != TreeTrim.Lights && trim != TreeTrim.Tinsel;
}
