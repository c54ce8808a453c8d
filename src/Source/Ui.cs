/*
 * Shared UI helpers. Logo loads a PNG once and shows it in a shadowed square. Brand turns 0–1
 * components into colours and frozen brushes. Theme.Apply writes ink, surface and sky brushes into
 * application resources by key. Ui builds text, cards, buttons, clips, shadows and animations, and
 * most of its builders bind to those keys through SetResourceReference, so their colours change
 * when Theme.Apply runs again.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;

namespace MeldaFen;

/// The program's picture.
public sealed class Logo : Grid
{
  public Logo() : this(56) { }

  public Logo(double side)
  {
    // If the file is missing, the grid has no child but is still sized and shadowed.
    if (Picture != null)
    {
      Children.Add(new Image { Source = Picture, Stretch = Stretch.UniformToFill });
    }

    RenderOptions.SetBitmapScalingMode(this, BitmapScalingMode.HighQuality);
    Side = side;
  }

  /// <summary>
  /// The picture is read once per process and is null when the file is absent.
  /// </summary>
  private static readonly ImageSource? Picture = LoadPicture();
  private static ImageSource? LoadPicture()
  {
    string path = AppFolder.Asset("meldafen-logo.png");
    if (!File.Exists(path))
    {
      return null;
    }

    BitmapImage picture = new BitmapImage();
    picture.BeginInit();
    // OnLoad reads the whole file during EndInit, so the bitmap does not keep the file open
    // afterwards.
    picture.CacheOption = BitmapCacheOption.OnLoad;
    picture.UriSource = new Uri(path);
    picture.EndInit();
    picture.Freeze();
    return picture;
  }

  /// <summary>
  /// The setter keeps the logo square, while the getter reports only Width. The shadow scales too:
  /// at side 56 the blur is 13.44 and the offset 2.8.
  /// </summary>
  public double Side
  {
    get => Width;
    set
    {
      Width = value;
      Height = value;
      Effect = Ui.Shadow(Colors.Black, 0.3, value * 0.12, value * 0.05);
    }
  }
}

/// Colours the app reads from Brand rather than restating.
public static class Brand
{
  public const double Corner = 12;
  public static readonly Color Accent = Rgb(0.12, 0.44, 0.88);
  public static readonly Color Frost = Rgb(0.80, 0.86, 0.95);
  public static readonly Color Ice = Rgb(0.40, 0.70, 1.00);
  public static readonly Brush AccentBrush = Solid(Accent);
  public static readonly Brush IceBrush = Solid(Ice);
  public static readonly Brush SnowDay = Vertical(Rgb(0.86, 0.93, 1.0), Rgb(0.55, 0.74, 0.98));

  /// <summary>
  /// Each component is clamped to 0..1 and scaled to a byte; 0.5 gives 127.5, which Math.Round
  /// takes to 128 by rounding half to even.
  /// </summary>
  public static Color Rgb(double red, double green, double blue, double alpha = 1.0)
  {
    return Color.FromArgb(Part(alpha), Part(red), Part(green), Part(blue));
  }

  /// <summary>
  /// Opacity multiplies the colour's existing alpha, so Solid(Rgb(r, g, b, 0.5), 0.5) ends with an
  /// alpha of 64.
  /// </summary>
  public static SolidColorBrush Solid(Color color, double opacity = 1.0)
  {
    SolidColorBrush brush = new SolidColorBrush(Color.FromArgb((byte)Math.Round(color.A * opacity), color.R, color.G, color.B));
    brush.Freeze();
    return brush;
  }

  public static LinearGradientBrush Vertical(Color top, Color bottom)
  {
    LinearGradientBrush brush = new LinearGradientBrush(top, bottom, new Point(0.5, 0), new Point(0.5, 1));
    brush.Freeze();
    return brush;
  }

  private static byte Part(double value)
  {
    return (byte)Math.Round(Math.Clamp(value, 0, 1) * 255);
  }
}

public static class Theme
{
  public static bool Dark { get; private set; }

  /// <summary>
  /// This replaces entries in Application.Current.Resources, so elements bound with resource
  /// references update. Elements whose brushes were assigned directly keep their old colours. Every
  /// ink key is white or black at its own opacity.
  /// </summary>
  public static void Apply(bool dark)
  {
    Dark = dark;
    ResourceDictionary resources = Application.Current.Resources;
    Color ink = dark ? Colors.White : Colors.Black;
    void Set(string key, double opacity) => resources[key] = Brand.Solid(ink, opacity);
    Set("InkBrush", 0.85);
    Set("Ink75Brush", 0.75);
    Set("SecondaryBrush", dark ? 0.55 : 0.50);
    Set("TertiaryBrush", dark ? 0.25 : 0.26);
    Set("DividerBrush", 0.06);
    Set("Ink025", 0.025); Set("Ink04", 0.04); Set("Ink05", 0.05); Set("Ink06", 0.06);
    Set("Ink07", 0.07); Set("Ink10", 0.10); Set("Ink16", 0.16); Set("Ink20", 0.20);
    Set("Ink25", 0.25); Set("CardBrush", 0.12); Set("SurfaceBrush", 0.13); Set("LineBrush", 0.20);
    resources["LinkBrush"] = Brand.Solid(dark ? Brand.Rgb(0.25, 0.61, 1.0) : Brand.Rgb(0.0, 0.41, 0.85));
    resources["MenuBrush"] = Brand.Solid(dark ? Brand.Rgb(0.11, 0.15, 0.23) : Brand.Rgb(0.97, 0.97, 0.98));
    resources["WindowBrush"] = Brand.Solid(dark ? Brand.Rgb(0.05, 0.09, 0.20) : Brand.Rgb(0.86, 0.93, 1.0));
    resources["SkyBrush"] = dark
      ? Brand.Vertical(Brand.Rgb(0.05, 0.09, 0.20), Brand.Rgb(0.07, 0.19, 0.40))
      : Brand.Vertical(Brand.Rgb(0.95, 0.98, 1.0), Brand.Rgb(0.76, 0.87, 0.99));
  }
}

public static class Ui
{
  private static IEasingFunction MakeSnappy()
  {
    QuinticEase ease = new QuinticEase { EasingMode = EasingMode.EaseOut };
    ease.Freeze();
    return ease;
  }

  public static readonly IEasingFunction Snappy = MakeSnappy();

  public static TextBlock Label(string text, double size, FontWeight? weight = null, string ink = "InkBrush")
  {
    TextBlock block = Plain(text, size, weight);
    block.SetResourceReference(TextBlock.ForegroundProperty, ink);
    return block;
  }

  /// <summary>
  /// The foreground is a fixed brush rather than a resource reference, so it does not follow
  /// Theme.Apply.
  /// </summary>
  public static TextBlock White(string text, double size, FontWeight? weight = null, double opacity = 1.0)
  {
    TextBlock block = Plain(text, size, weight);
    block.Foreground = Brand.Solid(Colors.White, opacity);
    return block;
  }

  /// <summary>
  /// BlockLineHeight gives every line exactly ceil(size × 1.22), so size 13 gives 16 whatever the
  /// font's own metrics.
  /// </summary>
  public static TextBlock Plain(string text, double size, FontWeight? weight = null)
  {
    TextBlock block = new TextBlock { Text = text, FontSize = size, FontWeight = weight ?? FontWeights.Normal };
    block.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
    block.LineHeight = Math.Ceiling(size * 1.22);
    return block;
  }

  public static TextBlock Centered(string text, double size, string ink, double lineGap = 0)
  {
    TextBlock block = Label(text, size, null, ink);
    block.TextAlignment = TextAlignment.Center;
    block.HorizontalAlignment = HorizontalAlignment.Center;
    // The gap is added to the height that Plain already set.
    block.LineHeight += lineGap;
    return block;
  }

  public static TextBlock Symbol(char code, double size, FontWeight? weight = null, string ink = "InkBrush")
  {
    TextBlock block = new TextBlock { Text = code.ToString(), FontSize = size, FontWeight = weight ?? FontWeights.Normal };
    block.HorizontalAlignment = HorizontalAlignment.Center;
    block.VerticalAlignment = VerticalAlignment.Center;
    block.SetResourceReference(TextBlock.FontFamilyProperty, "SymbolFont");
    block.SetResourceReference(TextBlock.ForegroundProperty, ink);
    return block;
  }

  public static TextBlock SectionTitle(string text)
  {
    // The text is upper-cased with invariant culture rules, and its look comes from the
    // "SectionTitleText" style.
    TextBlock block = new TextBlock { Text = text.ToUpperInvariant() };
    block.SetResourceReference(FrameworkElement.StyleProperty, "SectionTitleText");
    return block;
  }

  public static Border Divider()
  {
    Border line = new Border { Height = 1 };
    line.SetResourceReference(Border.BackgroundProperty, "DividerBrush");
    return line;
  }

  /// <summary>
  /// Fill and edge are resource keys, not brushes.
  /// </summary>
  public static Border Card(UIElement child, string fill = "CardBrush", string edge = "LineBrush")
  {
    Border card = new Border { Child = child, CornerRadius = new CornerRadius(Brand.Corner), BorderThickness = new Thickness(1) };
    card.SetResourceReference(Border.BackgroundProperty, fill);
    card.SetResourceReference(Border.BorderBrushProperty, edge);
    return card;
  }

  public static ScrollViewer Scroller(UIElement content)
  {
    ScrollViewer scroll = new ScrollViewer { Content = content };
    scroll.SetResourceReference(FrameworkElement.StyleProperty, "KoiScroll");
    return scroll;
  }

  /// <summary>
  /// Style is a resource key, and each click calls run.
  /// </summary>
  public static Button Button(string title, string style, Action run)
  {
    Button button = new Button { Content = title };
    button.SetResourceReference(FrameworkElement.StyleProperty, style);
    button.Click += (_, _) => run();
    return button;
  }


  /// Clips an element to a rounded rectangle as it resizes.
  public static void RoundClip(FrameworkElement element, double radius)
  {
    // A new frozen geometry replaces the clip on every resize. The immediate call sets a clip
    // before the first SizeChanged, using whatever size the element has at that moment.
    void Update()
    {
      RectangleGeometry shape = new RectangleGeometry(
        new Rect(0, 0, element.ActualWidth, element.ActualHeight), radius, radius
      );
      shape.Freeze();
      element.Clip = shape;
    }

    element.SizeChanged += (_, _) => Update();
    Update();
  }

  /// <summary>
  /// The blur is twice the given radius, and direction 270 pushes the shadow straight down by y.
  /// </summary>
  public static DropShadowEffect Shadow(Color color, double opacity, double radius, double y = 0)
  {
    DropShadowEffect effect = new DropShadowEffect
    {
      Color = color,
      Opacity = opacity,
      BlurRadius = radius * 2,
      ShadowDepth = y,
      Direction = 270
    };
    effect.Freeze();
    return effect;
  }

  /// Animates a dependency property.
  public static void To(IAnimatable target, DependencyProperty property, double value, double seconds, EventHandler? done = null)
  {
    // The animation starts from the property's current value and eases out. BeginAnimation
    // replaces any animation already running on that property, and done is attached before it
    // starts.
    DoubleAnimation animation = new DoubleAnimation(value, TimeSpan.FromSeconds(seconds)) { EasingFunction = Snappy };
    if (done != null)
    {
      animation.Completed += done;
    }

    target.BeginAnimation(property, animation);
  }

  public static void Watch(FrameworkElement element, Action start, Action stop)
  {
    element.Loaded += (_, _) => start();
    element.Unloaded += (_, _) => stop();
  }

  /// Changes an element where it is made, and hands it on.
  public static T Self<T>(this T item, Action<T> change)
  {
    change(item);
    return item;
  }
}
