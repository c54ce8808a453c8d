/*
 * Builds the shared look of the app's dark cards: fonts, colors and brushes, and factory methods
 * that return ready-styled WPF elements. Screens call these factories to build cards, text, glyph
 * buttons, thumbnail chips and the red-gold call-to-action button instead of styling elements
 * themselves. Clickable and Hover attach press and hover behaviour by replacing an element's
 * RenderTransform with their own ScaleTransform, so the two are applied to different elements.
 * Gray keeps a static cache from each source image to its grayscale copy, so every later call with
 * the same source returns the stored bitmap.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;

namespace MeldaFen;

/// <summary>The solid dark card look, shared by every screen that wants to match it.</summary>
internal static class CardParts
{
    /// <summary>
    /// WPF reads a comma-separated family name as a fallback chain, so characters missing from the
    /// first font come from the later ones.
    /// </summary>
    public static readonly FontFamily Face = new("Segoe UI, Yu Gothic UI, Meiryo UI, Malgun Gothic");
    public static readonly FontFamily Icons = new("Segoe Fluent Icons, Segoe MDL2 Assets");
    public const string LockGlyph = "\uE72E";
    public const string CloseGlyph = "\uE711";
    public const string RefreshGlyph = "\uE72C";

    public static readonly Color Ink = Colors.White;
    public static readonly Color Gold = Brand.Rgb(0.91, 0.72, 0.29);
    public static readonly Color GoldInk = Brand.Rgb(0.36, 0.18, 0);
    public static readonly Color RedFill = Brand.Rgb(0.78, 0.06, 0.18);
    public static readonly Color DeepRed = Brand.Rgb(0.23, 0.08, 0.09);
    public static readonly Color Green = Brand.Rgb(0.50, 0.82, 0.66);
    /// <summary>Worn and selectable. Sky-blue, so green keeps meaning "free".</summary>
    public static readonly Color Chosen = Brand.Rgb(0.40, 0.70, 1.0);

    /// <summary>
    /// Frozen-style shared brushes: both are static and handed to every element that uses them, so
    /// one instance serves all cards.
    /// </summary>
    public static readonly Brush GoldFill = Brand.Vertical(Brand.Rgb(1.0, 0.88, 0.48), Brand.Rgb(0.93, 0.68, 0.2));
    public static readonly Brush Glass = Brand.Solid(Brand.Rgb(0.16, 0.16, 0.18), 0.97);

    /// <summary>One per source, so a thumbnail decodes and converts once.</summary>
    static readonly System.Collections.Generic.Dictionary<ImageSource, ImageSource> Grays = [];

    /// <summary>
    /// The margin is the room outside the card, so the drop shadow below it has space to draw; the
    /// border is white at one-tenth opacity.
    /// </summary>
    public static Border Card(double width, double height, double corner, double room) => new()
    {
        Margin = new Thickness(room),
        Width = width,
        Height = height,
        CornerRadius = new CornerRadius(corner),
        Background = Glass,
        BorderBrush = Brand.Solid(Colors.White, 0.1),
        BorderThickness = new Thickness(1),
        Effect = new DropShadowEffect { BlurRadius = 22, ShadowDepth = 5, Direction = 270, Opacity = 0.45 },
    };

    /// <summary>
    /// Text is always centred vertically in its slot; the opacity is applied to the foreground
    /// brush, not to the element.
    /// </summary>
    public static TextBlock Text(string text, double size, FontWeight weight, Color color, double opacity = 1) =>
        new()
        {
            Text = text,
            FontFamily = Face,
            FontSize = size,
            FontWeight = weight,
            Foreground = Brand.Solid(color, opacity),
            VerticalAlignment = VerticalAlignment.Center,
        };

    /// <summary>
    /// Same as Text but in the icon font and centred both ways, so a glyph sits in the middle of a
    /// round button.
    /// </summary>
    public static TextBlock Symbol(string glyph, double size, Color color, double opacity = 1) =>
        new()
        {
            Text = glyph,
            FontFamily = Icons,
            FontSize = size,
            Foreground = Brand.Solid(color, opacity),
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
        };

    /// <summary>The round glyph button on a card. A disabled one keeps its
    /// slot, so the layout never moves between pages.</summary>
    public static Border Round(string glyph, double size, System.Action clicked, bool enabled = true)
    {
        // A 22 by 22 box with corner radius 11 is a full circle; the glyph inside is drawn at 0.7
        // opacity over a 0.1 white fill.
        Border button = new()
        {
            Width = 22,
            Height = 22,
            CornerRadius = new CornerRadius(11),
            Background = Brand.Solid(Ink, 0.1),
            Opacity = enabled ? 1 : 0.4,
            Child = Symbol(glyph, size, Ink, 0.7),
        };
        // A disabled button gets no click handler and no hand cursor, only the 0.4 opacity set
        // above.
        return enabled ? Clickable(button, clicked) : button;
    }

    /// <summary>A thumbnail that cannot be worn yet. The tile keeps its place, so
    /// wardrobe order survives.</summary>
    public static ImageSource Gray(ImageSource source)
    {
        // The cache is keyed by the source object, so the same ImageSource instance is needed for
        // a hit; an equal but separate image converts again.
        if (Grays.TryGetValue(source, out ImageSource? cached))
        {
            return cached;
        }
        // Supersampled, so the gray copy stays sharp.
        const double supersample = 3;
        // Example: a 40 by 40 source becomes a 120 by 120 bitmap; Ceiling rounds a fractional size
        // up so no edge pixel is cut.
        int width = (int)Math.Ceiling(source.Width * supersample);
        int height = (int)Math.Ceiling(source.Height * supersample);
        DrawingVisual art = new();
        using (DrawingContext canvas = art.RenderOpen())
        {
            canvas.DrawImage(source, new Rect(0, 0, width, height));
        }
        // Rendered at 96 DPI so one pixel equals one device-independent unit of the enlarged
        // drawing.
        RenderTargetBitmap render = new(width, height, 96, 96, PixelFormats.Pbgra32);
        render.Render(art);
        // Pbgra is premultiplied; the weighted average stays premultiplied too.
        byte[] pixel = new byte[width * height * 4];
        render.CopyPixels(pixel, width * 4, 0);
        // Pixels are four bytes in blue, green, red, alpha order, so the loop steps by four and
        // leaves alpha untouched.
        for (int i = 0; i < pixel.Length; i += 4)
        {
            // The weights sum to one, so the gray value never exceeds the pixel's alpha and stays
            // valid premultiplied data; pure green (0, 255, 0) gives round(149.685) = 150.
            byte luma = (byte)Math.Round(pixel[i] * 0.114 + pixel[i + 1] * 0.587 + pixel[i + 2] * 0.299);
            pixel[i] = pixel[i + 1] = pixel[i + 2] = luma;
        }
        // Declaring three times 96 DPI shrinks the bitmap back to its source size on screen: 120
        // pixels at 288 DPI show as 40 units.
        BitmapSource gray = BitmapSource.Create(width, height, 96 * supersample, 96 * supersample,
            PixelFormats.Pbgra32, null, pixel, width * 4);
        gray.Freeze();
        // Frozen first, so the cached copy can be shared by every chip that shows this item.
        Grays[source] = gray;
        return gray;
    }

    /// <summary>A thumbnail tile: artwork over its name. On means it is being worn
    /// now. Locked art is grayed, dimmed and badged.</summary>
    public static FrameworkElement Chip(string title, ImageSource icon, double side, bool on, bool locked, System.Action clicked)
    {
        Grid stack = new() { Width = side, Height = side, HorizontalAlignment = HorizontalAlignment.Center };
        // Locked art is both converted to gray and drawn at 0.4 opacity; the grid holds the image
        // and any badge in the same cell.
        stack.Children.Add(new Image { Source = locked ? Gray(icon) : icon, Width = side, Height = side, Opacity = locked ? 0.4 : 1 });
        if (locked)
        {
            stack.Children.Add(LockBadge());
        }
        // Hover only belongs to the thumbnail, not a status line or the ground around it.
        Hover(stack, 1.1);
        // The hover grow is set on the thumbnail grid while the press scale goes on the outer
        // chip, so neither replaces the other's RenderTransform.
        StackPanel inner = new();
        inner.Children.Add(stack);
        // The name stays under the thumbnail; long names shrink to fit the chip.
        TextBlock label = Text(title, 10.5, FontWeights.Medium, Ink, on ? 1 : 0.8);
        // DownOnly lets the Viewbox shrink a long name to fit the 13-unit row but never enlarges a
        // short one.
        inner.Children.Add(new Viewbox
        {
            StretchDirection = StretchDirection.DownOnly,
            Margin = new Thickness(2, 1, 2, 0),
            Height = 13,
            Child = label,
        });
        // The border thickness stays 1.5 whether on or not, and a transparent brush hides it, so a
        // chip keeps the same size when it is selected.
        Border chip = new()
        {
            Margin = new Thickness(3),
            Padding = new Thickness(3, 4, 3, 4),
            CornerRadius = new CornerRadius(12),
            Background = Brand.Solid(Ink, on ? 0.2 : 0.05),
            BorderBrush = on ? Brand.Solid(Chosen, 1) : Brushes.Transparent,
            BorderThickness = new Thickness(1.5),
            Child = inner,
        };
        // A chip that is on keeps its 0.2 background; only chips that are off brighten from 0.05
        // to 0.12 on hover and return on leave.
        chip.MouseEnter += (_, _) =>
        {
            if (!on)
            {
                chip.Background = Brand.Solid(Ink, 0.12);
            }
        };
        chip.MouseLeave += (_, _) =>
        {
            if (!on)
            {
                chip.Background = Brand.Solid(Ink, 0.05);
            }
        };
        // The click handler is attached to the whole chip, so a tap on the name or padding counts
        // as well as on the art.
        return Clickable(chip, clicked);
    }

    /// <summary>Locked badge in the thumbnail's corner.</summary>
    public static FrameworkElement LockBadge() => new Border
    {
        Width = 16,
        Height = 16,
        CornerRadius = new CornerRadius(8),
        Background = GoldFill,
        HorizontalAlignment = HorizontalAlignment.Right,
        VerticalAlignment = VerticalAlignment.Top,
        Margin = new Thickness(0, -2, -4, 0),
        Child = Symbol(LockGlyph, 8, GoldInk),
        IsHitTestVisible = false,
    };

    /// <summary>The red, gold-rimmed call to action.</summary>
    public static Border RedGold(string text, double height, System.Action clicked)
    {
        TextBlock label = Text(text, 13.5, FontWeights.Bold, Colors.White);
        label.HorizontalAlignment = HorizontalAlignment.Center;
        Border button = new()
        {
            Height = height,
            Padding = new Thickness(22, 0, 22, 0),
            CornerRadius = new CornerRadius(height / 2),
            Background = Brand.Solid(RedFill),
            BorderBrush = Brand.Solid(Gold),
            BorderThickness = new Thickness(1.5),
            Child = label,
        };
        return Clickable(button, clicked);
    }

    /// <summary>Press feedback and a hand cursor. Release only counts over the
    /// element, so a held click that drifts off is cancelled.</summary>
    public static T Clickable<T>(T element, System.Action clicked) where T : FrameworkElement
    {
        // pressed is per element, captured by the handlers below, and tells a release that follows
        // this element's own press apart from a stray one.
        bool pressed = false;
        ScaleTransform scale = new(1, 1);
        element.Cursor = Cursors.Hand;
        element.RenderTransformOrigin = new Point(0.5, 0.5);
        element.RenderTransform = scale;
        // Handling the press stops it reaching parents, and capturing the mouse makes the release
        // arrive here even if the pointer has moved away.
        element.MouseLeftButtonDown += (_, e) =>
        {
            pressed = true;
            scale.ScaleX = scale.ScaleY = 0.96;
            element.CaptureMouse();
            e.Handled = true;
        };
        // A release without an earlier press on this element, or after capture was lost, does
        // nothing.
        element.MouseLeftButtonUp += (_, e) =>
        {
            if (!pressed)
            {
                return;
            }
            pressed = false;
            scale.ScaleX = scale.ScaleY = 1;
            // Capture state is read before ReleaseMouseCapture, which would clear it and also
            // raise LostMouseCapture.
            bool captured = element.IsMouseCaptured;
            element.ReleaseMouseCapture();
            e.Handled = true;
            // With capture held, the click fires only when the release point lies inside the
            // element's own bounds; if capture never took hold, the release counts as a click.
            if (!captured || new Rect(element.RenderSize).Contains(e.GetPosition(element)))
            {
                clicked();
            }
        };
        // Losing capture to another window or element cancels the press and undoes the 0.96
        // shrink, so no click follows.
        element.LostMouseCapture += (_, _) =>
        {
            pressed = false;
            scale.ScaleX = scale.ScaleY = 1;
        };
        return element;
    }

    /// <summary>
    /// Scales the element about its centre to grow on enter and back to 1 on leave; a new animation
    /// starts from the current value, so a quick leave reverses smoothly.
    /// </summary>
    public static void Hover(FrameworkElement element, double grow)
    {
        ScaleTransform scale = new(1, 1);
        element.RenderTransformOrigin = new Point(0.5, 0.5);
        element.RenderTransform = scale;
        void AnimateTo(double value)
        {
            // One animation object drives both axes, so width and height scale in step over 0.15
            // seconds.
            DoubleAnimation step = new(value, TimeSpan.FromSeconds(0.15));
            scale.BeginAnimation(ScaleTransform.ScaleXProperty, step);
            scale.BeginAnimation(ScaleTransform.ScaleYProperty, step);
        }
        element.MouseEnter += (_, _) => AnimateTo(grow);
        element.MouseLeave += (_, _) => AnimateTo(1);
    }
}
