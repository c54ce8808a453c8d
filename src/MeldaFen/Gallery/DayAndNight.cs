using System;
using System.Linq;
using System.Windows.Threading;

namespace MeldaFen;

/// <summary>
/// A paper that follows the sky: as the time of day moves on, the desktop
/// changes to match.
/// </summary>
public static class DayAndNight
{
    private const string PaperKey = "dayWallpaper";
    private const string ShownKey = "dayWallpaperShown";

    /// <summary>The paper that day and night are following, if any.</summary>
    public static string? Paper => Prefs.String(PaperKey);

    /// <summary>Sets the paper to follow the sky and shows it at once; returns whether that worked.</summary>
    public static bool Turn(Wallpapers.Paper paper)
    {
        Prefs.Set(PaperKey, paper.Id);
        Prefs.Set(ShownKey, null);            // a new choice always shows at once
        bool shown = Show(paper);
        if (!shown) Stop();                   // setting the wallpaper failed: stay off rather
                                              // than retrying forever against it
        Changed?.Invoke();
        return shown;
    }

    /// <summary>Stops following the sky.</summary>
    public static void Stop()
    {
        // Already off: return without raising Changed.
        if (Paper == null) return;
        Prefs.Set(PaperKey, null);
        Prefs.Set(ShownKey, null);
        Changed?.Invoke();
    }

    /// <summary>Raised when the setting changes, so the UI stays in step.</summary>
    public static event Action? Changed;

    private static DispatcherTimer? _timer;

    /// Starts following the sky, checking once a minute.
    public static void Start()
    {
        _timer = new DispatcherTimer { Interval = TimeSpan.FromMinutes(1) };
        _timer.Tick += (_, _) => Step();
        _timer.Start();
        // Step once now rather than waiting a minute for the first tick.
        Step();
    }

    /// <summary>
    /// Each tick: find the paper, notice if the desktop was changed behind our
    /// backs, and change the wallpaper when the light changes.
    /// </summary>
    private static void Step()
    {
        string? id = Paper;
        Wallpapers.Paper? paper = id == null ? null
            : Wallpapers.All.FirstOrDefault(p => p.Id == id);
        // Also returns when the saved id matches no known paper.
        if (paper == null) return;            // nothing to follow

        // If the desktop is no longer the picture we set, the user has moved on.
        string? shown = Prefs.String(ShownKey);
        if (shown != null)
        {
            string? current = DesktopWallpaper.Current();
            // A desktop that can't be read is not taken as the user moving on; following carries
            // on.
            if (current != null && !Wallpapers.Same(current, shown))
            {
                Stop();
                return;
            }
        }

        // Only touch the desktop when the still for the current time differs from the one last
        // shown, so most minutely ticks change nothing.
        if (shown == null || !Wallpapers.Same(shown, paper.Still(Wallpapers.TimeNow)))
            Show(paper);
    }

    private static bool Show(Wallpapers.Paper paper)
    {
        string file = paper.Still(Wallpapers.TimeNow);
        if (!Wallpapers.Set(file))
        {
            WallpaperStore.Shared.Hurry(Wallpapers.Needed(paper, paper.Id + "-" + Wallpapers.TimeNow.Name));
            return false;
        }
        // Recorded only after a successful set, so a failed show leaves the old value and a later
        // tick tries again.
        Prefs.Set(ShownKey, file);
        return true;
    }
}
