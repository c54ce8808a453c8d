namespace MeldaFen;

/// What is known about the visitors.
public static class VisitorInfo
{
    public static readonly Visitor[] All = Enum.GetValues<Visitor>();

    /// The visitors that are turned off.
    public static volatile IReadOnlySet<Visitor> Away = new HashSet<Visitor>();

    /// Whether one comes.
    public static bool Comes(this Visitor visitor) => !Away.Contains(visitor);

    /// Its name in lowercase.
    public static string RawValue(this Visitor visitor) => visitor.ToString().ToLowerInvariant();

    /// The visitor whose raw value is the given name, if any.
    public static Visitor? Parse(string raw)
    {
        foreach (var candidate in All)
            if (candidate.RawValue() == raw) return candidate;
        return null;
    }

    public static string Title(this Visitor visitor) => visitor switch
    {
        Visitor.Santa => Localized.L.Visitors.Santa,
        Visitor.Snowmen => Localized.L.Visitors.Snowmen,
        Visitor.Elves => Localized.L.Visitors.Elves,
        Visitor.Yeti => Localized.L.Visitors.Yeti,
        Visitor.Plough => Localized.L.Visitors.Plough,
        _ => Localized.L.Visitors.Train
    };
}
