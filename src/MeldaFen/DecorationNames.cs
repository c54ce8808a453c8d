namespace MeldaFen;

/// <summary>Each decoration's raw name: its case name, lowercased at the start.</summary>
internal static class DecorationNames
{
    /// <summary>The decoration's raw name.</summary>
    public static string Raw(this Decoration kind)
    {
        string name = kind.ToString();
        // Only the first letter changes, so RedBauble becomes redBauble.
        return char.ToLowerInvariant(name[0]) + name[1..];
    }

    /// <summary>The decoration a raw name names, or none.</summary>
    public static Decoration? Parse(string raw) =>
        Enum.GetValues<Decoration>().Cast<Decoration?>()
            .FirstOrDefault(kind => kind!.Value.Raw() == raw);
}
