using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace MeldaFen;

/// <summary>
/// Which game, if any, is in front: a program running full screen through Direct3D, or one
/// Windows' game bar knows as a game filling a whole screen.
/// </summary>
internal static class GameWatch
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

    public static Found? Front()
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
