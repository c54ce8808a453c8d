/*
 * Supplies the decorated scenes behind the tour's pages and the pieces they share: images scaled
 * in high quality, corner placement by alignment and margin, a bobbing Santa, hanging baubles and
 * an endless-animation starter. Each scene is a Grid whose parts are pinned to its edges, so they
 * overlap freely with no layout between them. The file also draws a mock taskbar whose open
 * overflow pop-up points out the app's icon. It uses unsized Canvases so that the pop-up and the
 * label spill past their hosts without taking layout space.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Brush = System.Windows.Media.Brush;
using MediaColor = System.Windows.Media.Color;

namespace MeldaFen;

// Festive backdrops for the tour's pages.
internal static class PageCompany
{
    public static readonly Decoration[] OnCards =
    [
        MeldaFen.Decoration.SantaHat, MeldaFen.Decoration.Holly, MeldaFen.Decoration.Wreath,
        MeldaFen.Decoration.CandyCane, MeldaFen.Decoration.Bells, MeldaFen.Decoration.Star
    ];

    // Language: Santa in the top right corner, clear of the copy.
    public static FrameworkElement Language()
    {
        var scene = new Grid();
        scene.Children.Add(Place(Santa(), HorizontalAlignment.Right, VerticalAlignment.Top,
            new Thickness(0, 34, 54, 0)));
        return scene;
    }

    // Welcome: through the gap beside the title, above and around the hero.
    public static FrameworkElement Welcome()
    {
        var scene = new Grid();

        var cluster = new StackPanel { Orientation = Orientation.Horizontal };
        // Both gifts are bottom-aligned in the row. The -16 left margin pulls the 30-high gift
        // back over the edge of the 44-high one, and it is drawn in front as the later child.
        cluster.Children.Add(Bottom(Decoration(MeldaFen.Decoration.Gift, 44)));
        var smallGift = Bottom(Decoration(MeldaFen.Decoration.Gift, 30));
        smallGift.Margin = new Thickness(-16, 0, 0, 0);
        cluster.Children.Add(smallGift);
        scene.Children.Add(Place(cluster, HorizontalAlignment.Left, VerticalAlignment.Bottom,
            new Thickness(258, 0, 0, 8)));

        var baubles = new StackPanel { Orientation = Orientation.Horizontal };
        baubles.Children.Add(Hanging(MeldaFen.Decoration.RedBauble, 64, 10));
        var gold = Hanging(MeldaFen.Decoration.GoldBauble, 46, 9);
        gold.Margin = new Thickness(14, 0, 0, 0);
        baubles.Children.Add(gold);
        // The -10 top margin starts the cords 10 pixels above the scene's top edge.
        scene.Children.Add(Place(baubles, HorizontalAlignment.Right, VerticalAlignment.Top,
            new Thickness(0, -10, 140, 0)));

        scene.Children.Add(Place(Tree(), HorizontalAlignment.Right, VerticalAlignment.Bottom,
            new Thickness(0, 0, 230, 6)));
        return scene;
    }

    // Price: gingerbread and a gift beside the button, clear of the copy.
    public static FrameworkElement Pricing()
    {
        var scene = new Grid();
        var cluster = new StackPanel { Orientation = Orientation.Horizontal };
        cluster.Children.Add(Bottom(Decoration(MeldaFen.Decoration.Gingerbread, 52)));
        var gift = Bottom(Decoration(MeldaFen.Decoration.Gift, 42));
        gift.Margin = new Thickness(6, 0, 0, 0);
        cluster.Children.Add(gift);

        scene.Children.Add(Place(cluster, HorizontalAlignment.Right, VerticalAlignment.Bottom,
            new Thickness(0, 0, 46, 14)));
        return scene;
    }

    // Done: Santa up top and a tree below.
    public static FrameworkElement Done()
    {
        var scene = new Grid();
        scene.Children.Add(Place(Santa(), HorizontalAlignment.Right, VerticalAlignment.Top,
            new Thickness(0, 34, 54, 0)));
        scene.Children.Add(Place(Tree(), HorizontalAlignment.Right, VerticalAlignment.Bottom,
            new Thickness(0, 0, 230, 6)));
        return scene;
    }

    // ---------------------------------------------------------------

    public static Image Decoration(Decoration kind, double height)
    {
        return Picture(DecorationIcons.Image(kind), height);
    }

    // One cut-out, scaled in high quality.
    public static Image Picture(ImageSource source, double height)
    {
        var image = new Image { Source = source, Height = height, Stretch = Stretch.Uniform };
        RenderOptions.SetBitmapScalingMode(image, BitmapScalingMode.HighQuality);
        return image;
    }

    /// <summary>
    /// Sets alignment and margin on the element itself and returns the same element. A later Place,
    /// Part or Bottom on it overwrites these. Inside a Grid cell, this pins the part to a side or
    /// corner at the margin's distance.
    /// </summary>
    public static FrameworkElement Place(FrameworkElement part, HorizontalAlignment across,
        VerticalAlignment down, Thickness margin)
    {
        part.HorizontalAlignment = across;
        part.VerticalAlignment = down;
        part.Margin = margin;
        return part;
    }

    // Santa, tilted and gently bobbing up and down.
    public static FrameworkElement Santa(double width = 170, double tilt = -8, double seconds = 2.2)
    {
        var image = new Image { Source = SantaPanel.Still, Width = width, Stretch = Stretch.Uniform };
        RenderOptions.SetBitmapScalingMode(image, BitmapScalingMode.HighQuality);

        // Rotation precedes translation, so the bob stays vertical despite the tilt. Starting Y at
        // 6 matches the animation's first value, so nothing jumps when it starts, and Santa rests
        // there when animation is off. Running from 6 to -6 with auto-reverse, one rise and fall
        // takes twice the seconds: 4.4 at the default.
        var bob = new TranslateTransform { Y = 6 };
        image.RenderTransformOrigin = new Point(0.5, 0.5);
        var group = new TransformGroup();
        group.Children.Add(new RotateTransform(tilt));
        group.Children.Add(bob);
        image.RenderTransform = group;
        Forever(bob, TranslateTransform.YProperty, 6, -6, seconds, back: true,
            new SineEase { EasingMode = EasingMode.EaseInOut });
        return image;
    }

    public static Image Tree()
    {
        return Picture(DecorationIcons.Tree, 110);
    }

    // A bauble hanging from a thin cord.
    private static FrameworkElement Hanging(Decoration kind, double height, double drop)
    {
        // Cord and bauble share the Grid's top edge. The cord is drop + 16 tall while the bauble
        // is pushed down by drop, so the cord reaches 16 pixels into the image. For the red
        // bauble, a drop of 10 gives a 26-high cord with the bauble starting at 10.
        var hanging = new Grid { VerticalAlignment = VerticalAlignment.Top };
        var cord = new System.Windows.Controls.Border
        {
            Width = 1.3, Height = drop + 16,
            Background = Brand.Solid(Brand.Rgb(0.62, 0.12, 0.16)),
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Top
        };
        hanging.Children.Add(cord);
        var ornament = Decoration(kind, height);
        ornament.VerticalAlignment = VerticalAlignment.Top;
        ornament.Margin = new Thickness(0, drop, 0, 0);
        hanging.Children.Add(ornament);
        return hanging;
    }

    private static FrameworkElement Bottom(FrameworkElement part)
    {
        // Sets only the vertical alignment and leaves any margin as it is, unlike Place.
        part.VerticalAlignment = VerticalAlignment.Bottom;
        return part;
    }

    // ---------------------------------------------------------------

    public static void Forever(IAnimatable target, DependencyProperty property, double from, double to,
        double seconds, bool back, IEasingFunction ease)
    {
        // Skipped when the system has client-area animation turned off.
        if (!SystemParameters.ClientAreaAnimation) return;
        // With back false, the value snaps from 'to' to 'from' at each repeat. With back true, it
        // runs there and back, so one cycle lasts twice the seconds.
        var animation = new DoubleAnimation(from, to, TimeSpan.FromSeconds(seconds))
        {
            AutoReverse = back, RepeatBehavior = RepeatBehavior.Forever, EasingFunction = ease
        };
        // BeginAnimation replaces any animation already running on that property, so a second call
        // restarts the loop rather than stacking another.
        target.BeginAnimation(property, animation);
    }
}

// A sketch of the taskbar, showing where the app's tray icon lives.
internal sealed class TraySketch : Grid
{
    /// <summary>
    /// One brush shared by every tray mark and clock line.
    /// </summary>
    private static readonly Brush Ink = Brand.Solid(System.Windows.Media.Colors.Black, 0.75);

    public TraySketch()
    {
        Width = 620;
        Height = 170;
        // The shadow sits on the outer Grid, whose children are the clipped picture and the rim.
        // It therefore follows the rounded shape rather than a square box.
        Effect = Ui.Shadow(Brand.Rgb(0.2, 0.25, 0.4), 0.18, 18, 6);

        var shot = new Grid { Background = new LinearGradientBrush(
            Brand.Rgb(0.84, 0.9, 1), Brand.Rgb(0.6, 0.73, 0.96), 90) };
        shot.Children.Add(Taskbar());
        Ui.RoundClip(shot, 12);
        Children.Add(shot);
        // The rim is a separate layer with the same 12 radius as the clip. It is added after the
        // picture so the outline lies over the rounded edge.
        Children.Add(new System.Windows.Controls.Border
        {
            CornerRadius = new CornerRadius(12), BorderThickness = new Thickness(1.5),
            BorderBrush = Brand.Solid(System.Windows.Media.Colors.White, 0.7)
        });
    }

    private static UIElement Taskbar()
    {
        var bar = new Grid
        {
            Height = 44, VerticalAlignment = VerticalAlignment.Bottom,
            Background = Brand.Solid(Brand.Rgb(0.96, 0.97, 0.99), 0.94)
        };
        // The bar is 44 high and bottom-aligned, and this 1-pixel strip at its top draws the line
        // that divides it from the picture above.
        bar.Children.Add(new System.Windows.Controls.Border
        {
            Height = 1, VerticalAlignment = VerticalAlignment.Top,
            Background = Brand.Solid(System.Windows.Media.Colors.Black, 0.07)
        });

        var start = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
        start.Children.Add(Part(Start(), 14));
        start.Children.Add(Part(App(Brand.Rgb(0.98, 0.78, 0.3)), 14));
        start.Children.Add(Part(App(Brand.Rgb(0.2, 0.6, 0.95)), 14));
        // The last app gets no right gap, so no trailing space shifts the centred group.
        start.Children.Add(Part(App(Brand.Rgb(0.35, 0.75, 0.5)), 0));

        var tray = new StackPanel
        {
            Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right,
            VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(0, 0, 14, 0)
        };
        tray.Children.Add(Part(Overflow(), 10));
        tray.Children.Add(Part(Mark('\uE701'), 10));
        tray.Children.Add(Part(Mark('\uE767'), 10));
        tray.Children.Add(Part(Mark('\uE83F'), 14));
        tray.Children.Add(Clock());

        bar.Children.Add(start);
        bar.Children.Add(tray);
        return bar;
    }

    private static FrameworkElement Start()
    {
        var four = new Grid { Width = 18, Height = 18 };
        four.ColumnDefinitions.Add(new ColumnDefinition());
        four.ColumnDefinitions.Add(new ColumnDefinition());
        four.RowDefinitions.Add(new RowDefinition());
        four.RowDefinitions.Add(new RowDefinition());
        // Each index maps to column index % 2 and row index / 2. Each tile gets a 1-pixel margin
        // only on its inner sides, which leaves a 2-pixel cross between the tiles. Index 1, for
        // example, is the top-right tile, with a left margin of 1 and a bottom margin of 1.
        for (var index = 0; index < 4; index++)
        {
            bool left = index % 2 == 0, top = index < 2;
            var tile = new System.Windows.Controls.Border
            {
                Background = Brand.AccentBrush, CornerRadius = new CornerRadius(1.5),
                Margin = new Thickness(left ? 0 : 1, top ? 0 : 1, left ? 1 : 0, top ? 1 : 0)
            };
            Grid.SetColumn(tile, index % 2);
            Grid.SetRow(tile, index / 2);
            four.Children.Add(tile);
        }
        return four;
    }

    private static FrameworkElement App(MediaColor color)
    {
        return new System.Windows.Controls.Border
        {
            Width = 22, Height = 22, CornerRadius = new CornerRadius(6),
            Background = Brand.Solid(color)
        };
    }

    private static FrameworkElement Clock()
    {
        var stamp = new StackPanel { VerticalAlignment = VerticalAlignment.Center };
        // Two right-aligned lines: the localized clock text, then today's date in the current
        // culture's short date form.
        foreach (var line in new[] { Localized.L.Onboarding.Clock, DateTime.Today.ToString("d") })
        {
            var text = Ui.Plain(line, 11, null);
            text.Foreground = Ink;
            text.HorizontalAlignment = HorizontalAlignment.Right;
            stamp.Children.Add(text);
        }
        return stamp;
    }

    private static FrameworkElement Part(FrameworkElement part, double gap)
    {
        // Replaces the whole margin with a right gap only.
        part.Margin = new Thickness(0, 0, gap, 0);
        part.VerticalAlignment = VerticalAlignment.Center;
        return part;
    }

    private static System.Windows.Controls.TextBlock Mark(char code)
    {
        var text = Ui.Symbol(code, 12, FontWeights.Medium, "InkBrush");
        // Ink is set on each mark after it is made, so every mark uses the sketch's own brush.
        text.Foreground = Ink;
        return text;
    }

    // The tray's overflow button with its pop-up of hidden icons open.
    private static FrameworkElement Overflow()
    {
        var pad = new Grid { Width = 26, Height = 28 };
        pad.Children.Add(new System.Windows.Controls.Border
        {
            CornerRadius = new CornerRadius(5),
            Background = Brand.Solid(System.Windows.Media.Colors.Black, 0.07)
        });
        pad.Children.Add(Mark('\uE70E'));

        var row = new StackPanel { Orientation = Orientation.Horizontal };
        row.Children.Add(Spare('\uE753'));
        row.Children.Add(Picked());
        row.Children.Add(Spare('\uE83D'));
        var slot = new System.Windows.Controls.Border
        {
            CornerRadius = new CornerRadius(8), Padding = new Thickness(6),
            Background = Brand.Solid(Brand.Rgb(0.98, 0.98, 0.99)),
            BorderBrush = Brand.Solid(System.Windows.Media.Colors.Black, 0.08),
            BorderThickness = new Thickness(1),
            Effect = Ui.Shadow(Brand.Rgb(0.2, 0.25, 0.4), 0.18, 10, 3),
            Child = row
        };
        // The Canvas has no size, so the slot drawn at negative offsets spills above and to the
        // left of the 26-wide pad without enlarging it. The slot is 112 wide (two 34-wide spares,
        // the 30-wide chip, 12 of padding and 2 of border), so -43 centres it on the pad: -43 + 56
        // = 13. It is 40 high, so -50 leaves a 10-pixel gap above the pad.
        Canvas.SetLeft(slot, -43);
        Canvas.SetTop(slot, -50);
        var pop = new Canvas();
        pop.Children.Add(slot);
        pad.Children.Add(pop);
        return pad;
    }

    private static FrameworkElement Spare(char code)
    {
        var other = new Grid { Width = 30, Height = 26, Margin = new Thickness(2, 0, 2, 0) };
        other.Children.Add(Mark(code));
        return other;
    }

    private static FrameworkElement Picked()
    {
        var chip = new Grid { Width = 30, Height = 26 };
        chip.Children.Add(new System.Windows.Controls.Border { CornerRadius = new CornerRadius(6), Background = Brand.AccentBrush });
        var gem = new Glyph { Icon = "snow", Side = 17, Weight = 1.8, Tint = System.Windows.Media.Brushes.White,
            HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
        chip.Children.Add(gem);

        var name = Ui.Plain("MeldaFen", 11, FontWeights.SemiBold);
        name.Foreground = Brand.AccentBrush;
        name.HorizontalAlignment = HorizontalAlignment.Center;
        var arrow = Ui.Symbol('\uE74B', 13, FontWeights.Bold, "InkBrush");
        arrow.Foreground = Brand.AccentBrush;
        arrow.HorizontalAlignment = HorizontalAlignment.Center;
        arrow.Margin = new Thickness(0, 2, 0, 0);
        var callout = new StackPanel { Width = 70 };
        callout.Children.Add(name);
        callout.Children.Add(arrow);
        // This uses the same unsized-Canvas trick. The 70-wide callout at -20 centres on the
        // 30-wide chip (-20 + 35 = 15), and -42 lifts the name and arrow above the chip without
        // adding to its size.
        Canvas.SetLeft(callout, -20);
        Canvas.SetTop(callout, -42);
        var reach = new Canvas();
        reach.Children.Add(callout);
        chip.Children.Add(reach);
        return chip;
    }
}
