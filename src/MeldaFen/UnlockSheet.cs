/*
 * Builds the wardrobe unlock sheet as a full-size overlay: a dark scrim, then a panel anchored to
 * the bottom with the locked item, two explanatory tiles, the unlock button and a line to close.
 * The caller supplies dismiss, which the scrim and the closing line both call; the unlock button
 * starts Buy instead. On construction the overlay fades in, the panel slides up, and a "unlock
 * sheet shown" event is sent with the place and item. Buy keeps the button label and the status
 * line as fields so it can mark the button busy and show an error in place of the explanation.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace MeldaFen;

/// <summary>The wardrobe unlock sheet: the locked item, a pair of tiles for the
/// free way and the unlock-all way, the call to action with the price inside it,
/// and a quiet line that dismisses.</summary>
internal sealed class UnlockSheet : Grid
{
    /// <summary>
    /// The explanation line under the item's name; Buy overwrites its text and colour with an error
    /// message.
    /// </summary>
    private readonly TextBlock _line;
    /// <summary>
    /// The label inside the call-to-action button, changed by Buy while an unlock is starting.
    /// </summary>
    private readonly TextBlock _button;
    /// <summary>
    /// True while Buy is waiting, so a second tap does not start a second unlock.
    /// </summary>
    private bool _opening;

    /// <param name="item">The item tapped, for the metric only.</param>
    /// <param name="place">Where the tap came from.</param>
    public UnlockSheet(string item, string name, ImageSource icon, string place, System.Action dismiss)
    {
        DressUpText text = Localized.L.DressUp;
        // Tapping the dimmed part closes too.
        Border scrim = new() { Background = Brand.Solid(Colors.Black, 0.4) };
        // Marking the tap handled keeps it from reaching whatever lies behind the overlay.
        scrim.MouseLeftButtonDown += (_, e) => { e.Handled = true; dismiss(); };
        Children.Add(scrim);
        StackPanel sheet = new();
        // The locked item's tile and name.
        DockPanel header = new();
        // The tile stacks a rounded backdrop, the item's artwork and the lock badge in one 44 by
        // 44 cell, with the badge at the top right.
        Grid tile = new() { Width = 44, Height = 44, Margin = new Thickness(0, 0, 10, 0) };
        tile.Children.Add(new Border { CornerRadius = new CornerRadius(11), Background = Brand.Solid(Colors.White, 0.07) });
        tile.Children.Add(new Image { Source = icon, Width = 44, Height = 44 });
        tile.Children.Add(CardParts.LockBadge());
        header.Children.Add(tile);
        StackPanel head = new() { VerticalAlignment = VerticalAlignment.Center };
        head.Children.Add(CardParts.Text(name, 15, FontWeights.Bold, Colors.White));
        _line = CardParts.Text(text.TwoWays, 12, FontWeights.Normal, Colors.White, 0.62);
        _line.TextWrapping = TextWrapping.Wrap;
        head.Children.Add(_line);
        header.Children.Add(head);
        sheet.Children.Add(header);
        // Negative side margins cancel the four-unit margin of each tile, so the pair lines up
        // with the header and the button.
        System.Windows.Controls.Primitives.UniformGrid pair = new()
        {
            Columns = 2,
            Margin = new Thickness(-4, 6, -4, 0),
        };
        // The two tiles differ only in the fill, border brush, thickness and line colour passed
        // in: the free one is transparent with a faint white border, the other deep red with a 1.5
        // gold rim.
        pair.Children.Add(Tile("🎁", CardParts.Green,
            text.Free, text.FreeLine, Brushes.Transparent, Brand.Solid(Colors.White, 0.14), 1,
            Brand.Rgb(1, 1, 1, 0.62)));
        pair.Children.Add(Tile("✨", CardParts.Gold,
            text.AllNow(Wardrobe.LockedCount), text.AllNowLine(Wardrobe.Shared.Price),
            Brand.Solid(CardParts.DeepRed), Brand.Solid(CardParts.Gold), 1.5,
            Brand.Rgb(0.91, 0.79, 0.63)));
        sheet.Children.Add(pair);
        // The lambda keeps place, so Buy reports where the sheet was opened from.
        Border cta = CardParts.RedGold(text.UnlockAll(Wardrobe.Shared.Price), 36, () => Buy(place));
        cta.Margin = new Thickness(0, 8, 0, 0);
        // RedGold returns the same Border it styled, whose child is the label TextBlock, so the
        // cast holds.
        _button = (TextBlock)cta.Child;
        sheet.Children.Add(cta);
        TextBlock later = CardParts.Text(text.Wait, 12, FontWeights.Medium, Colors.White, 0.62);
        later.HorizontalAlignment = HorizontalAlignment.Center;
        Border waiting = new() { Background = Brushes.Transparent, Padding = new Thickness(0, 7, 0, 0), Child = later };
        // The transparent background makes the whole padded row hit-testable, not just the
        // letters.
        Border wait = CardParts.Clickable(waiting, dismiss);
        sheet.Children.Add(wait);
        Border floor = new()
        {
            Margin = new Thickness(8),
            Padding = new Thickness(12),
            CornerRadius = new CornerRadius(18),
            Background = Brand.Solid(Brand.Rgb(0.12, 0.12, 0.13)),
            BorderBrush = Brand.Solid(Colors.White, 0.08),
            BorderThickness = new Thickness(1),
            VerticalAlignment = VerticalAlignment.Bottom,
            Effect = new DropShadowEffect { BlurRadius = 16, ShadowDepth = 2, Direction = 90, Opacity = 0.45 },
            Child = sheet,
        };
        // The panel starts 40 units below its resting place and the lift animation moves it to 0.
        TranslateTransform lift = new(0, 40);
        floor.RenderTransform = lift;
        Children.Add(floor);
        // Opacity is set to 0 first, because an animation with only a target value starts from the
        // current value.
        Opacity = 0;
        BeginAnimation(OpacityProperty, new DoubleAnimation(1, TimeSpan.FromSeconds(0.2)));
        // BackEase with EaseOut overshoots slightly past the resting place and settles back, and
        // the small amplitude keeps the bounce subtle.
        lift.BeginAnimation(TranslateTransform.YProperty, new DoubleAnimation(0, TimeSpan.FromSeconds(0.3))
        {
            EasingFunction = new BackEase { EasingMode = EasingMode.EaseOut, Amplitude = 0.3 },
        });

        Analytics.Capture("unlock sheet shown", new() { ["from"] = place, ["item"] = item });
    }

    /// <summary>Marks the button busy while the unlock starts, waiting at most three
    /// seconds, and shows any failure in the sheet's line.</summary>
    private async void Buy(string place)
    {
        // Repeated taps while an unlock is starting are ignored.
        if (_opening)
        {
            return;
        }
        _opening = true;
        string label = _button.Text;
        _button.Text = "…  " + label;
        try
        {
            Task opening = Wardrobe.Shared.UnlockAll(place);
            // WhenAny never throws, so waiting returns after the unlock finishes or after three
            // seconds, whichever comes first, and a fault has to be checked separately.
            await Task.WhenAny(opening, Task.Delay(TimeSpan.FromSeconds(3)));
            if (opening.IsFaulted)
            {
                // Rethrowing the inner exception shows the message of the real failure rather than
                // the AggregateException wrapper; an exception thrown by UnlockAll itself is
                // caught too.
                throw opening.Exception!.InnerException!;
            }
        }
        catch (Exception error)
        {
            _line.Text = error.Message;
            _line.Foreground = Brand.Solid(Brand.Rgb(1, 0.55, 0.55));
        }
        // The original label comes back after success, failure or the three-second limit, and taps
        // are accepted again.
        _button.Text = label;
        _opening = false;
    }

    /// <summary>An equal half of the low-key pair: an emoji, a title, and a line below.</summary>
    private static FrameworkElement Tile(string symbol, Color tint, string title, string line,
        Brush fill, Brush border, double thickness, Color lineColor)
    {
        StackPanel stack = new();
        TextBlock brow = CardParts.Text(symbol, 15, FontWeights.SemiBold, tint);
        // The emoji take their glyphs from the symbol fonts named here.
        brow.FontFamily = new FontFamily("Segoe UI Symbol, Segoe UI Emoji");
        brow.HorizontalAlignment = HorizontalAlignment.Left;
        stack.Children.Add(brow);
        TextBlock heading = CardParts.Text(title, 13, FontWeights.Bold, Colors.White);
        heading.Margin = new Thickness(0, 2, 0, 0);
        stack.Children.Add(heading);
        TextBlock head = CardParts.Text(line, 11, FontWeights.Normal, lineColor);
        head.TextWrapping = TextWrapping.Wrap;
        stack.Children.Add(head);
        return new Border
        {
            Margin = new Thickness(4, 0, 4, 0),
            Padding = new Thickness(9, 8, 9, 8),
            CornerRadius = new CornerRadius(12),
            Background = fill,
            BorderBrush = border,
            BorderThickness = new Thickness(thickness),
            Child = stack,
        };
    }
}
