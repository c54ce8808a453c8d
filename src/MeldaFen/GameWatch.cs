using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using Microsoft.Win32;

namespace MeldaFen;

/// <summary>
/// Tells the settings, once a second, which game is in front: a program running full screen
/// through Direct3D, or one Windows' game bar knows as a game filling a whole screen. A game
/// that leaves the front is let go a few seconds later, and a game the user turns the weather
/// back on for keeps it.
/// </summary>
public sealed class GameWatch
{
    /// <summary>A game in front, by the name of its program.</summary>
    public sealed record Found(string Name);

    [DllImport("user32", EntryPoint = "GetForegroundWindow")]
    private static extern nint GetForegroundWindow();

    [DllImport("shell32", EntryPoint = "SHQueryUserNotificationState")]
    private static extern int SHQueryUserNotificationState(out int state);

    private const int Direct3DFullScreen = 3;

    /// <summary>Where the game bar keeps the programs it has found to be games.</summary>
    private const string Games = @"System\GameConfigStore\Children";

    private static readonly TimeSpan LetGo = TimeSpan.FromSeconds(3);

    private readonly AppSettings _settings;
    private readonly DispatcherTimer _timer = new() { Interval = TimeSpan.FromSeconds(1) };

    /// <summary>Games the weather was turned back on for while they were in front.</summary>
    private readonly HashSet<string> _kept = new(StringComparer.OrdinalIgnoreCase);
    private DateTime? _goneSince;

    public GameWatch(AppSettings settings)
    {
        _settings = settings;
        settings.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName is not (nameof(AppSettings.Weather) or nameof(AppSettings.MatchWeather)
                    or nameof(AppSettings.RandomWeather) or nameof(AppSettings.MatchSeason))
                || !settings.WeatherOn || settings.Game is not { } game) return;
            _kept.Add(game.Name);
            settings.Game = null;
        };
        _timer.Tick += (_, _) =>
        {
            try { Tick(); } catch { }
        };
        _timer.Start();
    }

    private void Tick()
    {
        if (!_settings.PauseWhileGaming)
        {
            _settings.Game = null;
            return;
        }
        if (Front() is { } found && !_kept.Contains(found.Name))
        {
            _goneSince = null;
            _settings.Game = found;
            return;
        }
        if (_settings.Game is null) return;
        _goneSince ??= DateTime.UtcNow;
        if (DateTime.UtcNow - _goneSince < LetGo) return;
        _goneSince = null;
        _settings.Game = null;
    }

    private static Found? Front()
    {
        var window = GetForegroundWindow();
        if (window == 0) return null;
        SnowNative.GetWindowThreadProcessId(window, out var process);
        if (process == 0 || process == Environment.ProcessId) return null;
        var exclusive = SHQueryUserNotificationState(out var state) == 0 && state == Direct3DFullScreen;
        if (!exclusive && DeskNative.FullScreen().Count == 0) return null;
        string name;
        try
        {
            using var running = Process.GetProcessById((int)process);
            name = running.ProcessName;
        }
        catch (Exception)
        {
            return null;
        }
        return exclusive || Known(name) ? new Found(name) : null;
    }

    private static bool Known(string name)
    {
        using var games = Registry.CurrentUser.OpenSubKey(Games);
        if (games is null) return false;
        foreach (var child in games.GetSubKeyNames())
        {
            using var game = games.OpenSubKey(child);
            if (game?.GetValue("MatchedExeFullPath") is string path
                && string.Equals(Path.GetFileNameWithoutExtension(path), name, StringComparison.OrdinalIgnoreCase))
                return true;
        }
        return false;
    }
}
