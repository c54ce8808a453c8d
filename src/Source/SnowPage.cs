/*
 * Background layers for pages: drifting snow, a hilly snow bank, and grids that stack them over a
 * sky or tint. FallingSnow keeps no state for each flake; every frame it recomputes each position
 * from the current time and fixed noise values. It redraws at most 30 times a second from
 * CompositionTarget.Rendering. Run subscribes or unsubscribes only on a change of state, driven by
 * loading, unloading and visibility. IcySky follows the "SkyBrush" resource that Theme.Apply
 * writes, while FrostedSky and SnowDayPage pick a translucent tint when the OS build number is at
 * least 22621 and an opaque one otherwise.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace MeldaFen;

/// A quiet ground bank along the bottom edge.
public sealed class SnowBank : FrameworkElement
{
  public SnowBank()
  {
    IsHitTestVisible = false;
  }

  private static readonly Pen Edge = MakeEdge();
  private static Pen MakeEdge()
  {
    Pen pen = new Pen(Brand.Solid(Brand.Frost, 0.7), 1.5);
    pen.Freeze();
    return pen;
  }

  /// <summary>
  /// The outline starts 42% down the left edge and follows three Bézier humps to 22% down the right
  /// edge. It then drops to both bottom corners and closes, and is filled white with a frost edge.
  /// Everything scales with the element's actual size.
  /// </summary>
  protected override void OnRender(DrawingContext drawingContext)
  {
    double w = ActualWidth; double h = ActualHeight;
    StreamGeometry geometry = new StreamGeometry();
    using (StreamGeometryContext c = geometry.Open())
    {
      c.BeginFigure(new Point(0, h * 0.42), true, true);
      c.BezierTo(new Point(w * 0.12, h * 0.05), new Point(w * 0.26, h * 0.05), new Point(w * 0.38, h * 0.30), true, false);
      c.BezierTo(new Point(w * 0.50, h * 0.55), new Point(w * 0.60, h * 0.10), new Point(w * 0.72, h * 0.34), true, false);
      c.BezierTo(new Point(w * 0.84, h * 0.58), new Point(w * 0.94, h * 0.18), new Point(w, h * 0.22), true, false);
      c.LineTo(new Point(w, h), true, false);
      c.LineTo(new Point(0, h), true, false);
    }
    geometry.Freeze();
    drawingContext.DrawGeometry(Brushes.White, Edge, geometry);
  }
}

public sealed class FallingSnow : FrameworkElement
{
  /// <summary>
  /// Each flake gets its own brush, with an opacity between 0.55 and 1.0 taken from Noise(i, 6). A
  /// count of zero draws nothing. Unloaded stops the animation so the static Rendering event no
  /// longer holds the element once it leaves the tree.
  /// </summary>
  public FallingSnow(int count = 60)
  {
    _count = count;
    _white = new Brush[count];
    for (int i = 0; i < count; i++)
    {
      _white[i] = Brand.Solid(Colors.White, 0.55 + Noise(i, 6) * 0.45);
    }

    IsHitTestVisible = false;
    IsVisibleChanged += (_, _) => Run(IsVisible);
    Unloaded += (_, _) => Run(false);
    Loaded += (_, _) => Run(IsVisible);
  }

  private readonly int _count;
  private readonly Brush[] _white;
  /// <summary>
  /// This field mirrors whether Tick is currently subscribed.
  /// </summary>
  private bool _running;
  /// <summary>
  /// This is the time of the last redraw request, in Stopwatch seconds.
  /// </summary>
  private double _drawn;
  private const double Frame = 1.0 / 30.0;

  /// <summary>
  /// The halo is ice blue at alpha 64, fading to transparent at its rim, and is drawn 2 pixels
  /// wider than each flake.
  /// </summary>
  private static readonly Brush Halo = MakeHalo();
  private static Brush MakeHalo()
  {
    Color ice = Brand.Rgb(0.1, 0.3, 0.7);
    RadialGradientBrush g = new RadialGradientBrush(
      Color.FromArgb(64, ice.R, ice.G, ice.B), Color.FromArgb(0, ice.R, ice.G, ice.B)
    );
    g.Freeze();
    return g;
  }

  /// <summary>
  /// This is a monotonic time with an arbitrary origin. Only its differences and the wrapped
  /// positions derived from it matter.
  /// </summary>
  private static double Seconds => (double)Stopwatch.GetTimestamp() / Stopwatch.Frequency;

  /// <summary>
  /// The result is a repeatable value in [0, 1) that depends on the flake index i and the channel
  /// k. Because the same pair always gives the same value, each flake keeps the same speed, size
  /// and column from frame to frame.
  /// </summary>
  private static double Noise(int i, int k)
  {
    double v = Math.Sin((i * 13 + k) * 12.9898) * 43758.5453;
    return v - Math.Floor(v);
  }

  private void Run(bool on)
  {
    // This guard prevents a second subscription, which would call Tick twice per frame.
    if (on == _running)
    {
      return;
    }

    _running = on;
    if (on)
    {
      CompositionTarget.Rendering += Tick;
    }
    else
    {
      CompositionTarget.Rendering -= Tick;
    }
  }

  /// <summary>
  /// Rendering fires once per composed frame. The elapsed-time check throttles redraws, so on a 60
  /// Hz display roughly every other frame invalidates.
  /// </summary>
  private void Tick(object? sender, EventArgs e)
  {
    double now = Seconds;
    if (now - _drawn >= Frame)
    {
      _drawn = now;
      InvalidateVisual();
    }
  }

  protected override void OnRender(DrawingContext drawingContext)
  {
    double now = Seconds;
    double w = ActualWidth; double h = ActualHeight;
    for (int i = 0; i < _count; i++)
    {
      // Speed is 12 to 34 pixels per second and radius is 1 to 3.2. The modulo over h + 10,
      // followed by the -5 shift, lets flakes enter above the top and leave below the bottom. For
      // example, with h 100, noise 0.5, speed 20 and now 3, the value is (50 + 60) % 110 - 5 = -5.
      double speed = 12 + Noise(i, 1) * 22;
      double radius = 1.0 + Noise(i, 2) * 2.2;
      double y = ((Noise(i, 3) * h + now * speed) % (h + 10)) - 5;
      // Each flake sways up to 10 pixels either side of its column, with a period of about 12.6
      // seconds.
      double x = Noise(i, 4) * w + Math.Sin(now * 0.5 + Noise(i, 5) * 6.3) * 10;
      Point c = new Point(x, y);
      drawingContext.DrawEllipse(Halo, null, c, radius + 2, radius + 2);
      drawingContext.DrawEllipse(_white[i], null, c, radius, radius);
    }
  }
}

public sealed class IcySky : Grid
{
  public IcySky()
  {
    IsHitTestVisible = false;
    // Using a resource reference makes the background follow a later Theme.Apply.
    SetResourceReference(BackgroundProperty, "SkyBrush");
    Children.Add(new FallingSnow(40));
    // The bank is added after the snow, so it is drawn over the flakes along the bottom 34 pixels.
    Children.Add(new SnowBank { Height = 34, VerticalAlignment = VerticalAlignment.Bottom });
  }
}

public sealed class FrostedSky : Grid
{
  public FrostedSky()
  {
    IsHitTestVisible = false;
    Background = Tint;
    Children.Add(new FallingSnow(40));
  }

  /// <summary>
  /// On the newer builds the alpha of 0.6 and 0.48 lets what lies behind the window show through.
  /// </summary>
  private static readonly Brush Tint = SnowDayPage.Frosted
    ? Brand.Vertical(Brand.Rgb(0.02, 0.05, 0.14, 0.6), Brand.Rgb(0.03, 0.08, 0.22, 0.48))
    : Brand.Vertical(Brand.Rgb(0.06, 0.08, 0.14), Brand.Rgb(0.08, 0.10, 0.17));
}

/// The snow day page. On a build without the backdrop it keeps an opaque tint.
public sealed class SnowDayPage : Grid
{
  /// <summary>
  /// Content is added last so it sits above the snow and the snowman image. The image starts at
  /// opacity 0 when hidden, so that ShowSnowman can fade it in later.
  /// </summary>
  public SnowDayPage(UIElement content, bool snowman = true, double snowmanLeft = 210)
  {
    Background = Tint;
    _showing = snowman;
    _snowman = new Image
    {
      Source = TourArt.Ours,
      Height = 150,
      HorizontalAlignment = HorizontalAlignment.Left,
      VerticalAlignment = VerticalAlignment.Bottom,
      Margin = new Thickness(snowmanLeft, 0, 0, 6),
      IsHitTestVisible = false,
      Opacity = snowman ? 1 : 0
    };
    Children.Add(new FallingSnow());
    Children.Add(_snowman);
    Children.Add(content);
  }

  public static readonly bool Frosted = Environment.OSVersion.Version.Build >= 22621;

  private static readonly Brush Tint = Frosted
    ? Brand.Vertical(Brand.Rgb(0.05, 0.09, 0.20, 0.35), Brand.Rgb(0.07, 0.19, 0.40, 0.55))
    : Brand.Vertical(Brand.Rgb(0.05, 0.09, 0.20), Brand.Rgb(0.07, 0.19, 0.40));

  private readonly Image _snowman;
  private bool _showing;

  /// <summary>
  /// Setting the same value does nothing. Otherwise the image's opacity is animated over 0.35 s,
  /// and the image stays in the tree even while hidden.
  /// </summary>
  public bool ShowSnowman
  {
    get => _showing;
    set
    {
      if (_showing == value)
      {
        return;
      }

      _showing = value;
      Ui.To(_snowman, OpacityProperty, value ? 1 : 0, 0.35);
    }
  }
}
