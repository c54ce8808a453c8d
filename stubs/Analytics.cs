// Stand-in for the client of MeldaFen's usage-analytics service, which cannot be had here.
// It keeps the state the app reads (where the user is, frame rates, version, session, launch time)
// and sends nothing: every event is dropped, and CaptureNow answers that nothing went out.
namespace MeldaFen;

public static class Analytics
{
    static readonly object Gate = new();
    static string _place = "";

    public static string Version { get; } =
        typeof(Analytics).Assembly.GetName().Version?.ToString(3) ?? "0.0.0";
    public static string Session { get; } = Guid.NewGuid().ToString();
    public static DateTime LaunchedAt { get; } = DateTime.Now;
    public static string FrameRates { get; set; } = "";

    /// <summary>The screen the user is on now, such as "onboarding welcome" or "closed".</summary>
    public static string Place
    {
        get { lock (Gate) return _place; }
    }

    public static void Capture(string name, Dictionary<string, object?>? properties = null) { }

    /// <summary>Send an event before the app goes down; true when it went out.</summary>
    public static bool CaptureNow(string name, Dictionary<string, object> properties) => false;

    public static void Entered(string place)
    {
        lock (Gate) _place = place;
    }

    public static void Entered(string place, string name, Dictionary<string, object?> properties)
    {
        Entered(place);
        Capture(name, properties);
    }

    public static void Switched(string setting, bool on, Dictionary<string, object>? properties) =>
        Capture(setting + (on ? " on" : " off"));

    public static void EffectChanged(ScreenWeather? from, ScreenWeather? to) => Capture("effect changed");

    public static void Menu(string item) => Capture("menu clicked", new() { ["item"] = item });

    public static void Error(string place, Exception error) => Capture("error", new() { ["where"] = place });
}
