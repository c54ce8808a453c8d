using System.Runtime.InteropServices;

namespace MeldaFen;

/// <summary>The desktop's own pictures, read and set through the shell's IDesktopWallpaper, one per monitor.</summary>
internal static class DesktopWallpaper {
    public sealed record Screen(string Id, int Width, int Height, string? Picture);

    [ComImport, Guid("B92B56A9-8B55-4E14-9A89-0199BBB6F93B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    private interface IDesktopWallpaper {
        void SetWallpaper([MarshalAs(UnmanagedType.LPWStr)] string? monitor, [MarshalAs(UnmanagedType.LPWStr)] string picture);
        [return: MarshalAs(UnmanagedType.LPWStr)]
        string GetWallpaper([MarshalAs(UnmanagedType.LPWStr)] string? monitor);
        [return: MarshalAs(UnmanagedType.LPWStr)]
        string GetMonitorDevicePathAt(uint index);
        uint GetMonitorDevicePathCount();
        RECT GetMonitorRECT([MarshalAs(UnmanagedType.LPWStr)] string monitor);
        void SetBackgroundColor(uint color);
        uint GetBackgroundColor();
        void SetPosition(int position);
    }

    [ComImport, Guid("C2CF3110-460E-4FC1-B9D0-8A1C0C9CC4BD")]
    private class Shell { }

    [DllImport("user32", EntryPoint = "SystemParametersInfoW", CharSet = CharSet.Unicode)]
    private static extern bool SystemParametersInfoW(uint action, uint number, string picture, uint flags);

    private const uint SetDeskWallpaper = 0x0014;
    private const uint UpdateIniFile = 0x01, SendChange = 0x02;
    private const int Fill = 4;

    /// <summary>The picture on the desktop: the first monitor's that has one.</summary>
    public static string? Current() => Screens().Select(screen => screen.Picture).FirstOrDefault(picture => !string.IsNullOrEmpty(picture));

    /// <summary>Every monitor attached now, by the id the shell knows it by, with its size in pixels and its picture.</summary>
    public static List<Screen> Screens() {
        var screens = new List<Screen>();
        try {
            var desktop = (IDesktopWallpaper)new Shell();
            for (uint i = 0, count = desktop.GetMonitorDevicePathCount(); i < count; i++) {
                var id = desktop.GetMonitorDevicePathAt(i);
                RECT bounds;
                // A monitor the shell remembers but that is not attached has no rectangle.
                try { bounds = desktop.GetMonitorRECT(id); } catch (COMException) { continue; }
                if (bounds.Width <= 0 || bounds.Height <= 0) continue;
                var picture = desktop.GetWallpaper(id);
                screens.Add(new(id, bounds.Width, bounds.Height, string.IsNullOrEmpty(picture) ? null : picture));
            }
        } catch (Exception) { }
        return screens;
    }

    /// <summary>One picture on every monitor, the way Windows' own settings set it.</summary>
    public static bool Set(string picture) => SystemParametersInfoW(SetDeskWallpaper, 0, picture, UpdateIniFile | SendChange);

    /// <summary>
    /// A picture for each monitor named. When they are all of them, the pictures fill their screens,
    /// which is how they are made; otherwise the placement the user chose stays.
    /// </summary>
    public static bool SetEach(List<(string Screen, string File)> each, bool all) {
        try {
            var desktop = (IDesktopWallpaper)new Shell();
            foreach (var (screen, file) in each) desktop.SetWallpaper(screen, file);
            if (all) desktop.SetPosition(Fill);
            return true;
        } catch (Exception) {
            return false;
        }
    }
}
