using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shell;

namespace MeldaFen;

/// <summary>
/// The whole application window: where <see cref="SnowDayPage"/> tries to be the snow,
/// this one has to be a window.
///
/// When frosted, the window is transparent over the snow and DWM draws an Acrylic
/// backdrop behind it, the title bar included.
/// </summary>
public partial class MainWindow : Window
{
    private const int CornerPreference = 33;    // DWMWA_WINDOW_CORNER_PREFERENCE
    private const int RoundCorners = 2;         // DWMWCP_ROUND
    private const int DarkMode = 20;            // DWMWA_USE_IMMERSIVE_DARK_MODE
    private const int Backdrop = 38;            // DWMWA_SYSTEMBACKDROP_TYPE
    private const int NoBackdrop = 1;           // DWMSBT_NONE
    private const int Acrylic = 3;              // DWMSBT_TRANSIENTWINDOW
    private const int StyleIndex = -16;         // GWL_STYLE
    private const long SystemMenu = 0x00080000; // WS_SYSMENU
    private const double Seconds = 0.30;

    private enum Screen { None, Onboarding, Locked, Home }

    private readonly AppSettings _settings;
    private readonly License _license;
    /// <summary>
    /// None means nothing is on screen. Pick then treats the next screen as the first, with no
    /// cross-fade.
    /// </summary>
    private Screen _shown = Screen.None;
    /// <summary>
    /// This is true only between Open and a close. While it is false, Pick renames captions but
    /// builds no screen.
    /// </summary>
    private bool _open;
    private bool _frosted;
    private Color? _solid;

    public MainWindow(AppSettings settings, License license)
    {
        _settings = settings;
        _license = license;

        InitializeComponent();
        SetIcon();

        MinimizeButton.Click += (_, _) => WindowState = WindowState.Minimized;
        CloseButton.Click += (_, _) => Close();

        // Must wait for the real window - the helper's handle does not exist before this.
        SourceInitialized += (_, _) => { RoundOff(); Frost(_frosted); };
        Closing += HideInstead;
        PreviewKeyDown += Shortcut;

        // Tray-menu actions change these far from anything on screen; follow along.
        _settings.PropertyChanged += Watch;
        _license.PropertyChanged += Watch;
    }

    /// <summary>
    /// Shows the window on the screen it should be on and brings it to the front.
    /// </summary>
    public void Open()
    {
        // This must be set before Pick, or Pick returns without building a screen.
        _open = true;
        Pick();
        if (!IsVisible) Show();
        if (WindowState == WindowState.Minimized) WindowState = WindowState.Normal;
        Activate();
        // The taskbar will not reliably hand focus to a window launched from a background
        // process, so lift it above the rest for a moment - and drop it again.
        Topmost = true;
        Topmost = false;
        Focus();
    }

    private void Shortcut(object sender, KeyEventArgs e)
    {
        // The modifiers must be exactly Control. Ctrl+Shift+W or Ctrl+Alt+Q does nothing.
        if (Keyboard.Modifiers != ModifierKeys.Control) return;
        // Ctrl+W closes the window, Ctrl+Q quits the app.
        if (e.Key == Key.W) Close();
        else if (e.Key == Key.Q) ((App)Application.Current).Quit();
        else return;
        // The key is marked handled only for W and Q. Other Ctrl keys still reach the focused
        // control.
        e.Handled = true;
    }

    private void HideInstead(object? sender, CancelEventArgs e)
    {
        // While the app is quitting the window really closes.
        if (App.Quitting) return;

        e.Cancel = true;
        Hide();
        // The event is logged only when the window was actually open. Closing an already hidden
        // window adds no second entry.
        if (_open) Analytics.Entered("closed");
        _open = false;
        // Drop the screen, and leave the next open on the first screen.
        Host.Children.Clear();
        _shown = Screen.None;
    }

    private void Watch(object? sender, PropertyChangedEventArgs e)
    {
        // Pick is safe to call often, because it returns early when the wanted screen is already
        // shown.
        if (e.PropertyName == nameof(AppSettings.SeenWelcome) || e.PropertyName == nameof(License.Active)) Pick();
        if (e.PropertyName == nameof(AppSettings.Language)) NameCaptions();
        // An open screen bakes its words once and never re-reads them, so rebuild it when the
        // language changes.
        if (e.PropertyName == nameof(AppSettings.Language) && _shown is Screen.Locked or Screen.Home) { _shown = Screen.None; Pick(); }
    }

    private void NameCaptions()
    {
        NoGraphicsText.Text = Localized.L.Graphics.CantDraw;
        AutomationProperties.SetName(MinimizeButton, Localized.L.Home.Minimize);
        AutomationProperties.SetName(CloseButton, Localized.L.Home.Close);
        MinimizeButton.ToolTip = Localized.L.Home.Minimize;
        CloseButton.ToolTip = Localized.L.Home.Close;
    }

    private void Pick()
    {
        // Captions are refreshed even while closed, so the window opens in the current language.
        NameCaptions();
        if (!_open) return;

        NoGraphics.Visibility = Gpu.Shared is null ? Visibility.Visible : Visibility.Collapsed;
        var wanted = !_settings.SeenWelcome ? Screen.Onboarding
            : !_license.Active ? Screen.Locked
            : Screen.Home;
        if (wanted == _shown) return;

        // After a language change _shown is None, so the rebuilt screen counts as first. It
        // replaces the old one at once instead of fading.
        var first = _shown == Screen.None;
        _shown = wanted;

        FrameworkElement content = wanted switch
        {
            Screen.Onboarding => new OnboardingView(_settings, _license),
            Screen.Locked => new LicenseView(_license),
            _ => new HomeView(_settings, _license)
        };
        Fit(wanted == Screen.Home ? HomeView.Size
            : wanted == Screen.Onboarding ? new Size(1032, 620)
            : new Size(860, 620));
        // Every screen sits over the snow.
        Frost(true);

        if (first)
        {
            // Clearing also removes any screen still fading out from an earlier switch.
            Host.Children.Clear();
            Host.Children.Add(content);
            return;
        }
        // Screens cross-fade, so moving on reads as one app rather than windows flickering past.
        var old = Host.Children.Count > 0 ? Host.Children[^1] : null;
        // Opacity is set to zero before the screen joins the tree, so it never shows at full
        // opacity for a frame.
        content.Opacity = 0;
        Host.Children.Add(content);
        Ui.To(content, OpacityProperty, 1, Seconds);
        if (old is null) return;
        // The fade-out must be allowed to FINISH - yanking the old screen out of the tree
        // mid-flight strands it at partial opacity while the new one has already faded in.
        Ui.To(old, OpacityProperty, 0, Seconds, (_, _) =>
        {
            Host.Children.Remove(old);
        });
    }

    /// <summary>
    /// Resizes the window for the screen it shows; re-centres only when the size actually
    /// changes.
    /// </summary>
    private void Fit(Size size)
    {
        // The half-pixel tolerance keeps rounding in the current size from causing a needless
        // re-centre.
        if (Math.Abs(Width - size.Width) < 0.5 && Math.Abs(Height - size.Height) < 0.5) return;

        // Kept centred on wherever the window already is.
        if (IsVisible)
        {
            // This uses the old Width and Height, so it must run before they are assigned. Going
            // from 860 to 1032 wide moves Left by -86, which keeps the centre in place.
            Left += (Width - size.Width) / 2;
            // Only the top edge is clamped to the work area, so the caption stays reachable when
            // the window grows taller.
            Top = Math.Max(SystemParameters.WorkArea.Top, Top + (Height - size.Height) / 2);
        }
        Width = size.Width;
        Height = size.Height;
    }

    private void SetIcon()
    {
        var file = AppFolder.Asset("AppIcon.ico");
        if (!File.Exists(file)) return;
        // Any failure to load the file leaves the window's default icon.
        try { Icon = BitmapFrame.Create(new Uri(file)); } catch { /* fall back to the default */ }
    }

    // --------------------------------------------------------------- DWM

    [DllImport("dwmapi.dll", EntryPoint = "DwmSetWindowAttribute")]
    private static extern int DwmSetWindowAttribute(nint window, int attribute, ref int value, int size);

    [DllImport("user32.dll", EntryPoint = "GetWindowLongPtrW")]
    private static extern nint GetWindowLongPtrW(nint window, int index);

    [DllImport("user32.dll", EntryPoint = "SetWindowLongPtrW")]
    private static extern nint SetWindowLongPtrW(nint window, int index, nint value);

    private void RoundOff()
    {
        var value = RoundCorners;
        DwmSetWindowAttribute(new WindowInteropHelper(this).Handle, CornerPreference, ref value, sizeof(int));
    }

    /// <summary>
    /// Frosted: a transparent window with an Acrylic backdrop over the snow. Otherwise a plain
    /// window on its own background. Does nothing until the window's handle exists.
    /// </summary>
    private void Frost(bool on)
    {
        // _frosted is stored before the handle check. A call made before SourceInitialized is then
        // applied by that handler.
        _frosted = on && SnowDayPage.Frosted;

        var handle = new WindowInteropHelper(this).Handle;
        // The handle is zero until SourceInitialized. HwndSource can also be missing, and both
        // cases leave the window untouched.
        if (handle == nint.Zero || HwndSource.FromHwnd(handle) is not { } source) return;

        // Remembered before the first change, so it is the original colour.
        _solid ??= source.CompositionTarget.BackgroundColor;

        // The composition target must be transparent for the DWM backdrop to show through.
        source.CompositionTarget.BackgroundColor = _frosted ? Colors.Transparent : _solid.Value;

        // GlassFrameThickness is what lets the backdrop through rather than being drawn over.
        WindowChrome.SetWindowChrome(this, new WindowChrome
        {
            CaptionHeight = 30,
            CornerRadius = new CornerRadius(0),
            GlassFrameThickness = _frosted ? new Thickness(-1) : new Thickness(0, 0, 0, 1),
            NonClientFrameEdges = NonClientFrameEdges.None,
            ResizeBorderThickness = new Thickness(0),
            UseAeroCaptionButtons = false
        });

        // The resource reference lets the solid background follow changes to "WindowBrush".
        if (_frosted) Background = System.Windows.Media.Brushes.Transparent;
        else SetResourceReference(BackgroundProperty, "WindowBrush");

        // No system menu while frosted.
        var style = GetWindowLongPtrW(handle, StyleIndex).ToInt64();
        // The bit is set or cleared explicitly, so repeated calls with the same value change
        // nothing.
        style = _frosted ? style & ~SystemMenu : style | SystemMenu;
        SetWindowLongPtrW(handle, StyleIndex, new nint(style));

        var dark = 1;
        // Dark mode is requested in both states.
        DwmSetWindowAttribute(handle, DarkMode, ref dark, sizeof(int));

        // NoBackdrop is sent explicitly, because an Acrylic backdrop set earlier would otherwise
        // stay.
        var backdrop = _frosted ? Acrylic : NoBackdrop;
        DwmSetWindowAttribute(handle, Backdrop, ref backdrop, sizeof(int));
    }
}
