/*
 * Shows a borderless, click-through label beside the tray icon for a few seconds. Show first
 * checks with Tray that the icon sits on the taskbar and has a spot, then builds the window
 * through Pointer, shows it and moves it next to the icon. _shown holds the one pointer on screen,
 * so calls made while it is up return true without building another. The pointer's own timer fades
 * it out and closes it, and closing clears _shown, so the next Show builds a fresh one.
 */
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;

namespace MeldaFen;

/// <summary>
/// A label that points at MeldaFen's tray icon for a few seconds, so the menu can be found.
/// </summary>
internal static class TrayPointer
{
    private const double Seconds = 4;
    private const int Gap = 6;
    private const uint NoZOrder = 0x0004, NoActivate = 0x0010, NoSize = 0x0001;

    private static Window? _shown;

    [DllImport("user32.dll")]
    private static extern bool SetWindowPos(nint window, nint after, int x, int y, int width, int height, uint flags);

    [DllImport("user32.dll")]
    private static extern bool GetWindowRect(nint window, out RECT bounds);

    /// <summary>Points at the icon; false when it is hidden in the overflow and cannot be pointed at.</summary>
    public static bool Show()
    {
        if (!Tray.IconOnTaskbar() || Tray.IconSpot() is not { } spot) return false;
        // Already pointing.
        if (_shown is not null) return true;
        var pointer = Pointer();
        _shown = pointer;
        pointer.Show();

        // Beside the icon, on the side away from the screen's edge the taskbar is on.
        var handle = new WindowInteropHelper(pointer).Handle;
        // The window must already be shown: only then does it have a handle and a laid-out size in
        // physical pixels, the same units as the icon's spot.
        GetWindowRect(handle, out var size);
        var screen = System.Windows.Forms.Screen.FromRectangle(spot).Bounds;
        // The pointer's right edge lands at the icon's middle, kept on screen. For example, an
        // icon with Left 1800 and Width 24 has its middle at 1812, so a 200-pixel pointer gets x
        // 1612.
        var x = Math.Clamp(spot.Left + spot.Width / 2 - size.Width, screen.Left, screen.Right - size.Width);
        // Goes above the icon when there is more room above it than below, as with a taskbar at
        // the bottom, and below it otherwise.
        var y = spot.Top - screen.Top > screen.Bottom - spot.Bottom ? spot.Top - Gap - size.Height : spot.Bottom + Gap;
        // Moves the window only: its size, its topmost place and the focus all stay as they are.
        SetWindowPos(handle, 0, x, y, 0, 0, NoZOrder | NoActivate | NoSize);
        Analytics.Capture("tray pointer shown");
        return true;
    }

    private static Window Pointer()
    {
        var pointer = new Window
        {
            WindowStyle = WindowStyle.None,
            AllowsTransparency = true,
            Background = Brushes.Transparent,
            ResizeMode = ResizeMode.NoResize,
            SizeToContent = SizeToContent.WidthAndHeight,
            ShowInTaskbar = false,
            ShowActivated = false,
            Topmost = true,
            IsHitTestVisible = false,
            Opacity = 0,
            Content = new Border
            {
                Margin = new Thickness(10),
                Padding = new Thickness(14, 8, 14, 8),
                CornerRadius = new CornerRadius(16),
                Background = Brand.AccentBrush,
                Effect = Ui.Shadow(Colors.Black, 0.35, 8, 2),
                Child = Ui.White(Localized.L.Helpers.Pointer, 15, FontWeights.Bold),
            },
        };
        pointer.Loaded += (_, _) => Ui.To(pointer, UIElement.OpacityProperty, 1, 0.2);
        var timer = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromSeconds(Seconds) };
        // After Seconds, fades out over 0.4 seconds and closes once the fade ends.
        timer.Tick += (_, _) =>
        {
            timer.Stop();
            Ui.To(pointer, UIElement.OpacityProperty, 0, 0.4, (_, _) => pointer.Close());
        };
        timer.Start();
        // Also stops the timer, and clears _shown only while it still points at this window.
        pointer.Closed += (_, _) =>
        {
            timer.Stop();
            if (_shown == pointer) _shown = null;
        };
        return pointer;
    }
}
