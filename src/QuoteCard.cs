/*
 * Builds a small pop-up window that shows a quote on a snowy card, places it near a given screen
 * point, fades it in, and fades it out on a click or after a reading time. The public constructor
 * builds the card first through Card, which measures it, so the private constructor can size and
 * place the window from that measured size. A dispatcher timer and a click handler both lead to
 * Fade. Fade then hides the window unless OnClosed has already set _closed.
 */
namespace MeldaFen;

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;

/// A quote card floating above a point on screen.
sealed partial class QuoteCard : SnowballWindow {
    const double CardWidth = 340;
    const double Room = 24;   // shadow breathing room around the card
    /// <summary>
    /// A new array is built on each access, so the localized strings are read at that moment.
    /// </summary>
    static string[] Thanks => [Localized.L.Gift.HoHoHo, Localized.L.Gift.ThanksSanta,
        Localized.L.Gift.JingleOn, Localized.L.Gift.SleighOn];

    /// <summary>
    /// Card runs before the chained constructor so its measured DesiredSize is ready for the base
    /// call.
    /// </summary>
    public QuoteCard(Quote quote, SnowballVector above, Frame screen, string? badge = null) : this(quote, above, screen, Card(quote, badge)) { }

    /// Fades in above the point, kept inside the screen; goes on a click or once it has been read.
    QuoteCard(Quote quote, SnowballVector above, Frame screen, FrameworkElement card)
        : base(card, card.DesiredSize.Width, card.DesiredSize.Height) {
        // Lets clicks reach the card so OnCardClicked can fire.
        IgnoresMouse = false;
        double width = card.DesiredSize.Width, height = card.DesiredSize.Height;
        // Centres the window on the point's X, then clamps it 12 from each screen edge; with width
        // 388 (340 plus 24 each side), X 100 and MinX 0, the centre gives -94, so x becomes 12.
        double x = Math.Min(Math.Max(above.X - width / 2, screen.MinX + 12), screen.MaxX - width - 12);
        // Subtracting Room puts the visible card, not its shadow margin, 40 past the point; y is
        // capped so the bottom stays 12 inside the screen.
        double y = Math.Min(above.Y + 40 - Room, screen.MaxY - height - 12);
        Place(new Frame(x, y, width, height));
        // Longer quotes stay longer: a 100-character quote gets 6 + 4 = 10 seconds.
        _closing = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromSeconds(6 + quote.Text.Length / 25.0) };
        _closing.Tick += OnClosingTick;
        card.MouseLeftButtonUp += OnCardClicked;
        // Starts transparent before OrderFront so the window never flashes at full opacity.
        Opacity = 0;
        OrderFront();
        BeginAnimation(OpacityProperty, new DoubleAnimation(1, TimeSpan.FromSeconds(0.3)));
        _closing.Start();
    }

    readonly System.Windows.Threading.DispatcherTimer _closing;
    /// <summary>
    /// Set by OnClosed so a fade that finishes later does not hide a closed window.
    /// </summary>
    bool _closed;

    protected override void OnClosed(EventArgs e) { _closed = true; _closing.Stop(); base.OnClosed(e); }

    void Fade() {
        // Stopping the timer first keeps a click-started fade from being started again by the
        // tick.
        _closing.Stop();
        var fade = new System.Windows.Media.Animation.DoubleAnimation(0, TimeSpan.FromSeconds(0.3));
        fade.Completed += (_, _) => { if (!_closed) Hide(); };
        BeginAnimation(OpacityProperty, fade);
    }

    static FrameworkElement Card(Quote quote, string? badge) {
        var onBubble = SnowballPaint.Rgb(0.09, 0.17, 0.33);
        var hoHo = SnowballPaint.Rgb(0.80, 0.13, 0.20);
        // The large bottom margin keeps the text clear of the badge in the bottom-right corner.
        var paper = new StackPanel { Margin = new Thickness(22, 22, 22, 68) };
        paper.Children.Add(new TextBlock { Text = quote.Text,
            FontFamily = new FontFamily("Segoe UI, Yu Gothic UI, Meiryo UI, Malgun Gothic"), FontSize = 21, FontWeight = FontWeights.Bold,
            Foreground = Brand.Solid(onBubble), TextWrapping = TextWrapping.Wrap });
        if (quote.By is { } by) paper.Children.Add(new TextBlock { Text = by,
            FontFamily = new FontFamily("Segoe UI, Yu Gothic UI, Meiryo UI, Malgun Gothic"), FontSize = 14, FontWeight = FontWeights.Medium,
            Foreground = Brand.Solid(onBubble, 0.65), Margin = new Thickness(0, 8, 0, 0) });
        var stamp = new StackPanel { Orientation = Orientation.Horizontal };
        // A badge gets the envelope symbol; without one, the snowflake and a random thank-you line
        // are shown.
        stamp.Children.Add(new TextBlock { Text = badge is null ? "❄" : "✉",
            FontFamily = new FontFamily("Segoe UI Symbol"), FontSize = 14,
            Foreground = Brushes.White, VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(0, 0, 6, 0) });
        stamp.Children.Add(new TextBlock { Text = badge ?? Thanks[Random.Shared.Next(Thanks.Length)],
            FontFamily = new FontFamily("Segoe UI, Yu Gothic UI, Meiryo UI, Malgun Gothic"), FontSize = 14, FontWeight = FontWeights.Bold,
            Foreground = Brushes.White, VerticalAlignment = VerticalAlignment.Center });
        var corner = new Border { Margin = new Thickness(14), Padding = new Thickness(15, 8, 15, 8),
            CornerRadius = new CornerRadius(100), Background = Brand.Solid(hoHo),
            BorderBrush = SnowballPaint.Solid(1, 1, 1, 0.55), BorderThickness = new Thickness(1),
            HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Bottom,
            Effect = new DropShadowEffect { Color = hoHo, BlurRadius = 10, ShadowDepth = 2, Direction = 270, Opacity = 0.4 },
            Child = stamp };
        // Children stack in order: background, snow, snow bank, text, badge, then the rounded
        // outline on top.
        var scroll = new Grid { Width = CardWidth };
        scroll.Children.Add(new Border { Background = Brand.SnowDay });
        scroll.Children.Add(new FallingSnow(18));
        scroll.Children.Add(new SnowBank { Height = 34, VerticalAlignment = VerticalAlignment.Bottom });
        scroll.Children.Add(paper);
        scroll.Children.Add(corner);
        scroll.Children.Add(new Border { CornerRadius = new CornerRadius(22),
            BorderBrush = SnowballPaint.Solid(1, 1, 1, 0.8), BorderThickness = new Thickness(1.5) });

        // Outer margin gives the shadow room to breathe.
        var root = new Border { Margin = new Thickness(Room),
            Effect = new DropShadowEffect { BlurRadius = Room, ShadowDepth = 6, Direction = 270, Opacity = 0.35 },
            Child = scroll };
        // Measuring here sets DesiredSize, which the constructor and the clip's height need.
        root.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        scroll.Clip = new System.Windows.Media.RectangleGeometry(new Rect(0, 0, CardWidth, scroll.DesiredSize.Height), 22, 22);
        return root;
    }

    void OnCardClicked(object sender, MouseButtonEventArgs e) {
        Fade();
    }

    void OnClosingTick(object? sender, EventArgs e) {
        Fade();
    }

    void OnFadeCompleted(object? sender, EventArgs e) {
        if (!_closed) Hide();
    }
}
