using System.Globalization;

namespace MeldaFen;

/// <summary>
/// How a computer on the key is named on screen: its icon, its name (or what it is and when it
/// was added), the kind of computer, and when it was last used.
/// </summary>
public static class ComputerWords
{
    private static bool Mac(License.Computer computer) =>
        computer.Platform?.Contains("mac", StringComparison.OrdinalIgnoreCase) == true;

    /// <summary>A laptop for a Mac, a desktop for a PC.</summary>
    public static char Glyph(License.Computer computer) => Mac(computer) ? '\uE7F8' : '\uE977';

    public static string Title(License.Computer computer) =>
        computer.Name is { Length: > 0 } name ? name : Localized.L.Transfer.Unnamed(Kind(computer), Day(computer.Added));

    public static string Kind(License.Computer computer) =>
        Mac(computer) ? Localized.L.Transfer.Mac : Localized.L.Transfer.Pc;

    /// <summary>When it was last used, else when it was added; empty when the server knows neither.</summary>
    public static string When(License.Computer computer) =>
        computer.LastSeen is { } seen ? Localized.L.Transfer.LastUsed(Day(seen))
        : computer.Added is { } added ? Localized.L.Account.Added(Day(added))
        : "";

    private static string Day(DateTimeOffset? when) =>
        when?.ToLocalTime().ToString(Localized.L.Changelog.DateFormat, new CultureInfo(Languages.Code(Languages.Current))) ?? "";
}
