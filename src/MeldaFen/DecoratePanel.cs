/*
 * Shows a borderless, always-on-top card from which the user plants the tree or adds decorations
 * to the shared Decorations collection. Only one card is held open at a time, in a static field.
 * Toggle, Open and Dismiss create or close it, and the Closed handler clears that field and
 * unsubscribes from Decorations.Shared.Changed. The constructor builds the content once, then
 * ShowNearPointer measures it and places the window in screen pixels before showing it. Each
 * change to the shared decorations runs Refresh, which updates the count text and the take-down
 * button, and dims the tiles when the collection is full.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Runtime.InteropServices;

namespace MeldaFen;

/// <summary>
/// The decorations panel. It holds the tree to plant and a tile for each decoration to stick
/// onto the widget. It also shows how many are stuck (up to thirty, then Full) and a button that
/// takes them all down. It opens near the pointer, inside the screen's work area.
/// </summary>
internal sealed class DecoratePanel : Window
{
    /// <summary>
    /// The window sizes to its content, so the 18-unit margin around the card becomes transparent
    /// space that the drop shadow draws into.
    /// </summary>
    private const double CardWidth = 406;
    private static readonly FontFamily Face = new("Segoe UI");
    /// <summary>
    /// The card now open, or null; Open, Dismiss and the Closed handler are the only places that
    /// write it.
    /// </summary>
    private static DecoratePanel? _open;

    /// <summary>
    /// Bounds uses this to return the open card's screen rectangle in pixels, or null when no card
    /// is open or the call fails.
    /// </summary>
    [DllImport("user32", SetLastError = false)]
    private static extern bool GetWindowRect(nint hwnd, out RECT bounds);

    /// The card's rectangle in pixels, while it is open.
    public static Rect? Bounds =>
        _open is { } panel && GetWindowRect(new WindowInteropHelper(panel).Handle, out var b)
            ? new Rect(b.Left, b.Top, b.Width, b.Height)
            : null;

    private readonly StackPanel _stack = new();
    /// <summary>
    /// Kept so Refresh can dim every decoration tile at once when the collection fills.
    /// </summary>
    private readonly List<(Border Tile, Decoration Kind)> _tiles = [];
    private readonly TextBlock _count = new();
    /// <summary>
    /// Created in the constructor before Build runs, because Build docks it into the footer.
    /// </summary>
    private readonly Button _takeDown;

    public static void Toggle()
    {
        if (_open is not null) Dismiss();
        else Open();
    }

    public static void Open()
    {
        // Closing any earlier card first keeps a single instance. The new card is stored in _open
        // before it is shown, so the Deactivated and Closed checks against _open match it.
        Dismiss();
        (_open = new()).ShowNearPointer();
        // Formatted with the invariant culture, so the recorded count doesn't depend on the user's
        // locale.
        Analytics.Capture("decorations opened", new() { ["count"] = Decorations.Shared.Count.ToString(System.Globalization.CultureInfo.InvariantCulture) });
    }

    public static void Dismiss()
    {
        var panel = _open;
        // Cleared before Close so the Closed handler, and any Deactivated callback still pending,
        // see that this card is no longer current and do nothing.
        _open = null;
        panel?.Close();
    }

    private DecoratePanel()
    {
        WindowStyle = WindowStyle.None;
        // WPF allows transparency only with WindowStyle.None, and it is what lets the rounded card
        // and its shadow float with nothing behind them.
        AllowsTransparency = true;
        ResizeMode = ResizeMode.NoResize;
        ShowInTaskbar = false;
        Topmost = true;
        SizeToContent = SizeToContent.WidthAndHeight;
        Background = Brushes.Transparent;
        Title = Localized.L.Decor.Title;

        _takeDown = new Button
        {
            Content = Localized.L.Decor.TakeAllDown,
            FontFamily = Face,
            FontSize = 11,
            Padding = new(10, 3, 10, 3),
            Foreground = Brushes.White,
            Background = SnowballPaint.Solid(1, 1, 1, 0.12),
            BorderBrush = SnowballPaint.Solid(1, 1, 1, 0.18),
            Cursor = Cursors.Hand,
            VerticalAlignment = VerticalAlignment.Center,
        };
        // Replaces the default button chrome; the background, border brush and padding set above
        // reach it through TemplatedParent bindings.
        _takeDown.Template = PillTemplate();
        _takeDown.Click += static (_, _) => Decorations.Shared.RemoveAll();
        // Build fills _stack and runs Refresh once directly, since the Changed subscription below
        // comes only afterwards.
        Build();

        var card = new Border
        {
            Margin = new(18),
            Width = CardWidth,
            CornerRadius = new(16),
            Background = SnowballPaint.Solid(0.13, 0.14, 0.18, 0.97),
            BorderBrush = SnowballPaint.Solid(1, 1, 1, 0.10),
            BorderThickness = new(1),
            Effect = new DropShadowEffect { Color = Colors.Black, BlurRadius = 24, ShadowDepth = 4, Direction = 270, Opacity = 0.45 },
            Child = _stack,
        };
        Content = card;
        // The Closed handler removes this subscription; otherwise the shared collection would keep
        // refreshing a closed card.
        Decorations.Shared.Changed += Refresh;
        // Clicking another window dismisses it.
        Deactivated += (_, _) => Dispatcher.BeginInvoke(() => { if (_open == this) Dismiss(); });
        // Escape dismisses it.
        KeyDown += (_, e) => { if (e.Key == Key.Escape) Dismiss(); };
        // Clears _open only if it still points here, so closing an older card never forgets a
        // newer one.
        Closed += (_, _) => { Decorations.Shared.Changed -= Refresh; if (_open == this) _open = null; };
    }

    private void ShowNearPointer()
    {
        // EnsureHandle creates the native window without showing it, so SetWindowPos can place it
        // before the first frame appears.
        var h = new WindowInteropHelper(this).EnsureHandle();
        var position = DeskNative.Cursor();
        DeskScreen deskScreen = DeskScreens.AtPixel(position.X, position.Y);
        // A non-positive scale falls back to 1, so pixel sizes never collapse to zero.
        double scale = deskScreen.Scale > 0 ? deskScreen.Scale : 1;
        ((FrameworkElement)Content).Measure(new(double.PositiveInfinity, double.PositiveInfinity));
        var size = ((FrameworkElement)Content).DesiredSize;
        // DesiredSize is in device-independent units and includes the card's 18-unit margin;
        // multiplying by scale gives pixels, which match the cursor and work-area coordinates.
        double width = size.Width * scale, height = size.Height * scale;
        var work = deskScreen.Work;
        // Left of the pointer, kept within the work area.
        double margin = 18 * scale;
        // Example at scale 1: pointer x 1000, work area 0 to 1920, width 442 (406 plus two 18
        // margins). The candidate is 1000 − 40 − 18 = 942, the lower bound is −18 + 8 = −10, and
        // the upper bound is 1920 − 442 + 18 − 8 = 1488, so x is 942. At either bound the visible
        // card sits 8 px inside the work area.
        double x = Math.Min(Math.Max(position.X - (40 * scale) - margin, work.Left - margin + (8 * scale)), work.Right - width + margin - (8 * scale));
        // At the top of the work area when it starts below the screen's top, else at its bottom.
        double y = work.Top > deskScreen.Pixels.Top ? work.Top - margin + (6 * scale) : work.Bottom - height + margin - (6 * scale);
        // Moves only; NOSIZE leaves the content-driven size alone, and NOACTIVATE defers
        // activation to the explicit calls below.
        SnowballNative.SetWindowPos(h, 0, (int)Math.Round(x), (int)Math.Round(y), 0, 0, SnowballNative.SWP_NOACTIVATE | SnowballNative.SWP_NOZORDER | SnowballNative.SWP_NOSIZE);
        // Activation gives the card keyboard focus for Escape and makes a later click elsewhere
        // raise Deactivated.
        Show(); Activate(); Focus();
    }

    private void Build()
    {
        _stack.Margin = new(16);
        _stack.Children.Add(new TextBlock { Text = Localized.L.Decor.Title, FontFamily = Face, FontSize = 15, FontWeight = FontWeights.Bold, Foreground = Brushes.White });
        _stack.Children.Add(new TextBlock { Text = Localized.L.Decor.Line, FontFamily = Face, FontSize = 12, Foreground = SnowballPaint.Solid(1, 1, 1, 0.6), TextWrapping = TextWrapping.Wrap, Margin = new(0, 4, 0, 0) });
        _stack.Children.Add(TreeTile());
        // Inner width 406 − 32 = 374 plus the 10 from the negative margins gives 384, so each of
        // four cells is 96 wide. An 86-wide tile centred in a cell leaves 5 on each side, which
        // the −5 margins cancel so the outer tiles line up with the text.
        var grid = new UniformGrid { Columns = 4, Margin = new(-5, 9, -5, 0) };
        // One tile for each enum value, in declaration order.
        foreach (var kind in Enum.GetValues<Decoration>())
            grid.Children.Add(Tile(kind));
        _stack.Children.Add(grid);
        var footer = new DockPanel { Margin = new(0, 14, 0, 0), LastChildFill = true };
        // The button is docked right and added first, so the count text, added last, fills the
        // remaining width through LastChildFill.
        DockPanel.SetDock(_takeDown, Dock.Right);
        footer.Children.Add(_takeDown);
        _count.FontFamily = Face; _count.FontSize = 11; _count.Foreground = SnowballPaint.Solid(1, 1, 1, 0.6);
        _count.TextWrapping = TextWrapping.Wrap; _count.VerticalAlignment = VerticalAlignment.Center; _count.Margin = new(0, 0, 10, 0);
        footer.Children.Add(_count);
        _stack.Children.Add(footer);
        Refresh();
    }

    private void Refresh()
    {
        var decorations = Decorations.Shared;
        // When full, one message replaces the "count of Decorations.Most" text.
        _count.Text = decorations.Full ? Localized.L.Decor.Full : Localized.L.Decor.Count(decorations.Count, Decorations.Most);
        // Hidden while there is nothing to take down.
        _takeDown.Visibility = decorations.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
        foreach (var (tile, _) in _tiles)
        {
            // The dimming is only visual; each tile's press checks Full again itself.
            tile.Opacity = decorations.Full ? 0.45 : 1;
            tile.Cursor = decorations.Full ? Cursors.Arrow : Cursors.Hand;
        }
    }

    /// <summary>The tree's tile: pressing it plants the tree and dismisses the panel.</summary>
    private FrameworkElement TreeTile()
    {
        var image = new System.Windows.Controls.Image
        {
            Source = DecorationIcons.Tree,
            Width = 56,
            Height = 62,
            Stretch = Stretch.Uniform,
        };
        var labels = new StackPanel { VerticalAlignment = VerticalAlignment.Center, Margin = new(12, 0, 0, 0) };
        labels.Children.Add(new TextBlock { Text = Localized.L.Decor.Tree, FontFamily = Face, FontSize = 13, FontWeight = FontWeights.SemiBold, Foreground = Brushes.White });
        labels.Children.Add(new TextBlock { Text = Localized.L.Decor.TreeLine, FontFamily = Face, FontSize = 11, Foreground = SnowballPaint.Solid(1, 1, 1, 0.6), TextWrapping = TextWrapping.Wrap, Margin = new(0, 3, 0, 0) });
        var row = new DockPanel();
        DockPanel.SetDock(image, Dock.Left);
        row.Children.Add(image);
        row.Children.Add(labels);
        var card = new Border
        {
            Height = 76,
            Margin = new(0, 14, 0, 0),
            Padding = new(12, 0, 12, 0),
            CornerRadius = new(12),
            Background = SnowballPaint.Solid(1, 1, 1, 0.05),
            Cursor = Cursors.Hand,
            Child = row,
        };
        // The condition always returns true, so the tree grows on hover even when the decorations
        // are full.
        Hover(card, image, 1.08, static () => true);
        // If PlantTree is null the press only dismisses the card.
        return Pressable(card, Localized.L.Decor.Tree, static () => { Decorations.Shared.PlantTree?.Invoke(); Dismiss(); });
    }

    /// <summary>
    /// Wraps a tile so it stands as a button: the keyboard reaches it, a screen reader reads its
    /// name, and Enter or Space does what the click does. The tile keeps its own look.
    /// </summary>
    private static Button Pressable(Border tile, string name, System.Action pressed)
    {
        // A template holding only a ContentPresenter drops the button chrome, so the tile draws
        // itself while the Button still gives focus, Enter and Space, and Click.
        var keyboard = new System.Windows.Controls.ControlTemplate(typeof(Button)) { VisualTree = new(typeof(ContentPresenter)) };
        var button = new Button
        {
            Content = tile,
            Template = keyboard,
            FocusVisualStyle = null,
            Cursor = Cursors.Hand,
        };
        AutomationName(button, name);
        button.Click += (_, _) => pressed();
        return button;
    }

    private FrameworkElement Tile(Decoration kind)
    {
        var raw = kind.Raw();
        // Falls back to the raw name when no localized name exists.
        string name = Localized.L.Decor.Names.TryGetValue(raw, out var known) ? known : raw;
        var image = new System.Windows.Controls.Image { Source = DecorationIcons.Image(kind), Width = 70, Height = 50, Stretch = Stretch.Uniform };
        var stack = new StackPanel { VerticalAlignment = VerticalAlignment.Center };
        stack.Children.Add(image);
        // The fixed 28-unit label height keeps every tile the same size whatever the name's
        // length; longer text is trimmed with an ellipsis.
        stack.Children.Add(new TextBlock { Text = name, FontFamily = Face, FontSize = 10.5, FontWeight = FontWeights.Medium, Foreground = Brushes.White, TextAlignment = TextAlignment.Center, TextWrapping = TextWrapping.Wrap, TextTrimming = TextTrimming.CharacterEllipsis, Height = 28, Margin = new(4, 5, 4, 0) });
        var tile = new Border
        {
            Width = 86,
            Height = 92,
            Margin = new(0, 5, 0, 5),
            CornerRadius = new(12),
            Background = SnowballPaint.Solid(1, 1, 1, 0.05),
            Cursor = Cursors.Hand,
            Child = stack,
        };
        // Fullness is checked each time the pointer enters, so tiles stop growing as soon as the
        // collection fills.
        Hover(tile, image, 1.1, () => !Decorations.Shared.Full);
        _tiles.Add((tile, kind));
        // Full is checked again at press time, since a full tile can still be clicked or reached
        // by keyboard.
        return Pressable(tile, name, () => { if (!Decorations.Shared.Full) Decorations.Shared.Add(kind); });
    }

    /// <summary>Gives the element the name a screen reader reads.</summary>
    private static void AutomationName(FrameworkElement element, string name) =>
        AutomationProperties.SetName(element, name);

    /// <summary>Grows the decoration to <paramref name="grow"/> and lightens the tile, while the
    /// pointer is on it and the panel still takes more.</summary>
    private static void Hover(Border tile, System.Windows.Controls.Image picture, double grow, System.Func<bool> allowed)
    {
        var scale = new ScaleTransform(1, 1);
        picture.RenderTransform = scale;
        picture.RenderTransformOrigin = new(0.5, 0.5);
        void Press(bool on)
        {
            var time = new Duration(TimeSpan.FromSeconds(0.18));
            // Leaving always returns to 1. Entering grows only if allowed() holds at that moment.
            double to = on && allowed() ? grow : 1;
            // Each new animation replaces the running one and starts from the current value, so a
            // quick leave reverses smoothly.
            scale.BeginAnimation(ScaleTransform.ScaleXProperty, new DoubleAnimation(to, time));
            scale.BeginAnimation(ScaleTransform.ScaleYProperty, new DoubleAnimation(to, time));
            // The background lightens on hover even when growing is not allowed.
            tile.Background = SnowballPaint.Solid(1, 1, 1, on ? 0.12 : 0.05);
        }
        tile.MouseEnter += (_, _) => Press(true);
        tile.MouseLeave += (_, _) => Press(false);
    }

    private static ControlTemplate PillTemplate()
    {
        var border = new FrameworkElementFactory(typeof(Border));
        border.SetValue(Border.CornerRadiusProperty, new CornerRadius(9));
        // The template takes Background, BorderBrush and Padding from the button, so the values
        // set on _takeDown apply; corner radius and thickness stay fixed.
        border.SetBinding(Border.BackgroundProperty, new System.Windows.Data.Binding("Background") { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent });
        border.SetBinding(Border.BorderBrushProperty, new System.Windows.Data.Binding("BorderBrush") { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent });
        border.SetValue(Border.BorderThicknessProperty, new Thickness(1));
        border.SetBinding(Border.PaddingProperty, new System.Windows.Data.Binding("Padding") { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent });
        var presenter = new FrameworkElementFactory(typeof(ContentPresenter));
        presenter.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Center);
        presenter.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
        border.AppendChild(presenter);
        return new ControlTemplate(typeof(Button)) { VisualTree = border };
    }
}
