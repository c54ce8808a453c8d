/*
 * Gives each fight variant its display title; any value other than Quick, Long or Both shows as
 * Backstab.
 */
namespace MeldaFen;

internal static class SnowmanFightVariants
{
    public static string Title(this SnowmanFight.Variant variant) => variant switch
    {
        SnowmanFight.Variant.Quick => "Quick kill",
        SnowmanFight.Variant.Long => "Long fight",
        SnowmanFight.Variant.Both => "Both die",
        _ => "Backstab",
    };
}
