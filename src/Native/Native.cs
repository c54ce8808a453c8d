/*
 * Gathers, as named constants, the Win32 event ids, message values and window style flags the
 * window watch uses.
 */
namespace MeldaFen;

/// <summary>The numbers the window watch reads: window event ids, the power message, window styles.</summary>
internal static class Native
{
    public const uint EventSystemForeground = 0x0003;
    public const uint EventSystemMoveSizeStart = 0x000A;
    public const uint EventSystemMoveSizeEnd = 0x000B;
    public const uint EventSystemMinimizeStart = 0x0016;
    public const uint EventObjectDestroy = 0x8001;
    public const uint EventObjectHide = 0x8003;
    public const int WmPowerBroadcast = 0x0218;
    public const int PbtPowerSettingChange = 0x8013;
    public const uint WsExTopmost = 0x00000008;
    /// <summary>
    /// These extended styles reuse SnowballNative's values, so the two classes share one definition
    /// of each.
    /// </summary>
    public const uint WsExTransparent = SnowballNative.WsExTransparent;
    public const uint WsExToolWindow = SnowballNative.WsExToolWindow;
    public const uint WsExAppWindow = 0x00040000;
    public const uint WsExLayered = 0x00080000;
    public const uint WsExNoActivate = SnowballNative.WsExNoActivate;
    public const uint WsCaption = 0x00C00000;
    public const uint LwaAlpha = 0x00000002;
}
