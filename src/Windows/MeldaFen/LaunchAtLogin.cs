using System.Runtime.InteropServices;
using Microsoft.Win32;
using Windows.ApplicationModel;

namespace MeldaFen;

/// <summary>
/// Opening at login: through the package's startup task when installed from the Store, through
/// the user's Run key otherwise. Either way the user can turn it off in Windows' Startup apps,
/// and then only they can turn it on again.
/// </summary>
internal static class LaunchAtLogin
{
    [DllImport("kernel32", EntryPoint = "GetCurrentPackageFullName", CharSet = CharSet.Unicode)]
    private static extern int GetCurrentPackageFullName(ref int length, char[]? name);

    private const int NoPackage = 15700;
    private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
    private const string ApprovedKey = @"Software\Microsoft\Windows\CurrentVersion\Explorer\StartupApproved\Run";
    private const string Name = "MeldaFen";

    /// <summary>Whether this copy runs from an installed package.</summary>
    public static readonly bool Packaged = InPackage();

    private static bool InPackage()
    {
        var length = 0;
        return GetCurrentPackageFullName(ref length, null) != NoPackage;
    }

    private static async Task<StartupTask?> Entry() => (await StartupTask.GetForCurrentPackageAsync()).FirstOrDefault();

    public static async Task<bool> IsOn()
    {
        if (Packaged)
            return await Entry() is { State: StartupTaskState.Enabled or StartupTaskState.EnabledByPolicy };
        using var run = Registry.CurrentUser.OpenSubKey(RunKey);
        return run?.GetValue(Name) is string && !TurnedOff();
    }

    /// <summary>Turns opening at login on or off, and says whether it now is as asked.</summary>
    public static async Task<bool> Set(bool on)
    {
        if (Packaged)
        {
            if (await Entry() is not { } task) return false;
            if (!on)
            {
                task.Disable();
                return true;
            }
            return await task.RequestEnableAsync() is StartupTaskState.Enabled or StartupTaskState.EnabledByPolicy;
        }
        using (var run = Registry.CurrentUser.CreateSubKey(RunKey))
        {
            if (on) run.SetValue(Name, $"\"{Environment.ProcessPath}\"");
            else run.DeleteValue(Name, false);
        }
        return await IsOn() == on;
    }

    /// <summary>Whether the user turned MeldaFen off in Startup apps, where only they can turn it on.</summary>
    public static async Task<bool> Blocked() =>
        Packaged ? await Entry() is { State: StartupTaskState.DisabledByUser or StartupTaskState.DisabledByPolicy } : TurnedOff();

    /// <summary>The Run entry marked off in Startup apps: the first byte of its record is odd.</summary>
    private static bool TurnedOff()
    {
        using var approved = Registry.CurrentUser.OpenSubKey(ApprovedKey);
        return approved?.GetValue(Name) is byte[] { Length: > 0 } record && (record[0] & 1) != 0;
    }

    public static void ShowStartupApps() => Web.Open("ms-settings:startupapps");
}
