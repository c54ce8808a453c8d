namespace MeldaFen;

/// <summary>
/// One display, as the rest of the app sees it: a monitor on which snow
/// might one day be wanted.
/// </summary>
internal sealed record Display(string Id, string Name, RECT Bounds, bool Primary);
