using System.Runtime.InteropServices;

namespace MeldaFen;

/// <summary>
/// Keeps an eye, once a second, on MeldaFen's own weather windows and on
/// whether the display is busy, covered by a running game, or being presented.
/// </summary>
internal sealed partial class WeatherWatch
{
    /// <summary>Window enumeration, for counting this process's weather windows.</summary>
    [DllImport("user32")]
    static extern bool EnumWindows(EnumProc callback, nint param);

    [DllImport("user32", CharSet = CharSet.Unicode)]
    static extern int GetClassNameW(nint window, System.Text.StringBuilder name, int length);

    [DllImport("user32")]
    static extern bool IsWindowVisible(nint window);

    [DllImport("user32")]
    static extern uint GetWindowThreadProcessId(nint window, out uint process);

    /// <summary>What is busy over the whole display, as the shell itself names it.</summary>
    [DllImport("shell32")]
    static extern int SHQueryUserNotificationState(out int state);

    /// <summary>The window class name of MeldaFen's own weather windows.</summary>
    const string WeatherClass = "MeldaFenSnow";

    /// <summary>SHQueryUserNotificationState's own words, for being busy.</summary>
    const int Busy = 2;
    const int FullScreenGame = 3;
    const int Presenting = 4;

    readonly AppSettings _settings;
    readonly System.Windows.Threading.DispatcherTimer _timer = new() { Interval = TimeSpan.FromSeconds(1) };
    int _visible;
    bool _covered;
    bool _missingTold;
    DateTime? _missingSince;

    public WeatherWatch(AppSettings settings)
    {
        _settings = settings;

        _timer.Tick += (_, _) =>
        {
            try { Tick(); } catch { }
        };
        _timer.Start();
    }

    /// <summary>
    /// Once a second: how many weather windows show, whether something covers the display, and
    /// one report when weather is wanted but its windows stay missing for a minute.
    /// </summary>
    void Tick()
    {
        var (ofMeldaFen, visible) = Count();
        _visible = visible;
        _covered = FullScreen();
        if (_settings.ShownWeather is not { } weather || _covered || visible > 0)
        {
            _missingSince = null;
            return;
        }
        _missingSince ??= DateTime.UtcNow;
        if (_missingTold || DateTime.UtcNow - _missingSince < TimeSpan.FromMinutes(1)) return;
        _missingTold = true;
        Analytics.Capture("weather windows missing", new() { ["windows"] = ofMeldaFen, ["weather"] = weather.RawValue() });
    }

    /// <summary>How many weather windows this process has, and how many of them are visible.</summary>
    static (int OfMeldaFen, int Visible) Count()
    {
        int all = 0;
        int visible = 0;
        uint me = (uint)System.Environment.ProcessId;
        System.Text.StringBuilder name = new(32);

        EnumWindows((window, _) =>
        {
            GetWindowThreadProcessId(window, out uint process);
            if (process != me) return true;

            name.Clear();
            GetClassNameW(window, name, name.Capacity);
            if (name.ToString() != WeatherClass) return true;

            all++;
            if (IsWindowVisible(window)) visible++;
            return true;
        }, 0);

        return (all, visible);
    }

    /// <summary>
    /// Whether the shell says the display is busy, a game runs over all of it,
    /// or the screen is being presented.
    /// </summary>
    /// <remarks>
    /// A return of 0 means the state was read; of the states, 2 is busy, 3 a
    /// full-screen Direct3D program and 4 presentation mode.
    /// </remarks>
    static bool FullScreen() => SHQueryUserNotificationState(out int state) == 0 &&
                                state is Busy or FullScreenGame or Presenting;

    delegate bool EnumProc(nint window, nint param);
}
