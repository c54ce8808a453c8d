using System.Runtime.InteropServices;

namespace MeldaFen;

/// <summary>What the machine runs on: its memory, and its battery if it has one.</summary>
internal static class Power
{
    internal struct PowerStatus
    {
        public byte Line;
        public byte Battery;
        public byte Percent;
        public byte Saver;
        public uint Life;
        public uint FullLife;
    }

    [DllImport("kernel32", EntryPoint = "GetSystemPowerStatus")]
    internal static extern bool GetSystemPowerStatus(out PowerStatus status);

    [DllImport("kernel32", EntryPoint = "GetPhysicallyInstalledSystemMemory")]
    private static extern bool GetPhysicallyInstalledSystemMemory(out ulong kilobytes);

    private const byte Offline = 0;
    private const byte NoBattery = 128;
    private const byte Unknown = 255;

    /// <summary>The memory built into the machine, in gigabytes; 0 when Windows cannot say.</summary>
    public static double InstalledGigabytes() =>
        GetPhysicallyInstalledSystemMemory(out var kilobytes) ? kilobytes / (1024.0 * 1024.0) : 0;

    public static bool OnBattery() => GetSystemPowerStatus(out var status) && status.Line == Offline;

    public static bool HasBattery() =>
        GetSystemPowerStatus(out var status) && status.Battery != NoBattery && status.Battery != Unknown;
}
