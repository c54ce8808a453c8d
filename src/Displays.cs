using System.Runtime.InteropServices;

namespace MeldaFen;

/// <summary>
/// The displays as the settings name them: each keeps the same id from run to run, the
/// monitor's own device path (the one the desktop wallpaper knows it by), and is numbered
/// from the left.
/// </summary>
internal static class Displays
{
    /// <summary>
    /// Field order and fixed string lengths must match the native DISPLAY_DEVICEW layout, or the
    /// call reads the wrong fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct DisplayDevice
    {
        public uint Size;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string Name;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string Title;
        public uint State;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string Id;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string Key;
    }

    [DllImport("user32", EntryPoint = "EnumDisplayDevicesW", CharSet = CharSet.Unicode)]
    private static extern bool EnumDisplayDevicesW(string device, uint index, ref DisplayDevice found, uint flags);

    /// <summary>
    /// With this flag, the call fills Id with the device interface path instead of the plain device
    /// id.
    /// </summary>
    private const uint InterfaceName = 0x00000001;

    /// <summary>
    /// Numbered left to right, with ties broken by the top edge. index + 1 makes the first screen
    /// 1.
    /// </summary>
    public static List<Display> All() =>
        DeskNative.Monitors().OrderBy(monitor => monitor.Pixels.Left).ThenBy(monitor => monitor.Pixels.Top)
            .Select((monitor, index) => new Display(Id(monitor.Pixels), Localized.L.Helpers.ScreenNumber(index + 1), monitor.Pixels, monitor.Primary))
            .ToList();

    private static string Id(RECT bounds)
    {
        var device = SnowNative.Device(bounds) ?? "";
        // Size must hold the marshalled struct size before the call, or the call fails.
        var monitor = new DisplayDevice { Size = (uint)Marshal.SizeOf<DisplayDevice>() };
        // Falls back to the device name when the call fails or returns an empty Id.
        return EnumDisplayDevicesW(device, 0, ref monitor, InterfaceName) && monitor.Id.Length > 0 ? monitor.Id : device;
    }
}
