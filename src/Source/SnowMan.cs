/*
 * Draws a small snowman straight into the drawing context, with every coordinate given as a
 * fraction of one side length so the figure scales with the constructor argument. The constructor
 * fixes the element at 0.8 by 1 of that side and adds a drop shadow. Brushes are frozen statics
 * shared by every instance. OnRender paints back to front (arms, balls with buttons, face, hat,
 * scarf), so each later shape covers the earlier ones, and each helper converts fractions to
 * pixels through the stored side.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Threading;

namespace MeldaFen;

public sealed class Snowman : FrameworkElement
{
  public Snowman(double side = 80, bool waving = false)
  {
    _side = side;
    _waving = waving;
    Width = side * 0.8;
    Height = side;
    IsHitTestVisible = false;
    // Ui.Shadow doubles the radius it is given, so a side of 80 gives a blur of 9.6 and a downward
    // offset of 2.4.
    Effect = Ui.Shadow(Brand.Rgb(0.3, 0.4, 0.6), 0.18, side * 0.06, side * 0.03);
  }

  private readonly double _side;
  private readonly bool _waving;
  /// <summary>
  /// The gradient runs diagonally from white at the top left to pale blue at the bottom right.
  /// Freezing it lets one brush be shared by all instances.
  /// </summary>
  private static Brush MakeSnow()
  {
    LinearGradientBrush snow = new LinearGradientBrush(
      Colors.White, Brand.Rgb(0.9, 0.93, 0.98), new Point(0, 0), new Point(
      1, 1
    ));
    snow.Freeze();
    return snow;
  }

  private static readonly Brush Snow = MakeSnow();
  private static readonly Brush Twig = Brand.Solid(Brand.Rgb(0.42, 0.28, 0.18));
  private static readonly Brush Coal = Brand.Solid(Colors.Black, 0.85);
  private static readonly Brush Buttons = Brand.Solid(Colors.Black, 0.75);
  private static readonly Brush Carrot = Brand.Solid(Brand.Rgb(1.0, 0.55, 0.15));
  private static readonly Brush Cheek = Brand.Solid(Brand.Rgb(1.0, 45 / 255.0, 85 / 255.0), 0.35);
  private static readonly Brush FrostBrush = Brand.Solid(Brand.Frost);

  protected override void OnRender(DrawingContext drawingContext)
  {
    DrawingContext dc = drawingContext;
    double s = _side;
    // Arms are drawn before the balls so the body hides their inner ends. When waving, the right
    // arm is raised to 0.30 and tilted to -48 degrees instead of mirroring the left one.
    Arm(dc, 0.15, 0.370, 28);
    Arm(dc, 0.65, _waving ? 0.30 : 0.370, _waving ? -48 : -28);
    // All balls are centred on x 0.40: the base (diameter 0.46) is at y 0.74, the body (0.34) at
    // 0.40 and the head (0.26) at 0.16, each drawn over the one below.
    Ball(dc, 0.740, 0.46);
    Ball(dc, 0.400, 0.34);
    Dot(dc, Buttons, 0.400, 0.3775, 0.035);
    Dot(dc, Buttons, 0.400, 0.4825, 0.035);
    Ball(dc, 0.160, 0.26);
    Dot(dc, Coal, 0.354, 0.145, 0.032);
    Dot(dc, Coal, 0.446, 0.145, 0.032);
    // The nose is a closed triangle whose base runs from y 0.164 to 0.196 at x 0.40, with its tip
    // pointing right at (0.49, 0.180).
    StreamGeometry nose = new StreamGeometry();
    using (StreamGeometryContext c = nose.Open())
    {
      c.BeginFigure(new Point(0.40 * s, 0.164 * s), true, true);
      c.LineTo(new Point(0.49 * s, 0.180 * s), true, false);
      c.LineTo(new Point(0.40 * s, 0.196 * s), true, false);
    }
    nose.Freeze();
    dc.DrawGeometry(Carrot, null, nose);
    Dot(dc, Cheek, 0.3225, 0.195, 0.035);
    Dot(dc, Cheek, 0.4775, 0.195, 0.035);
    dc.DrawGeometry(Brand.AccentBrush, null, Hat());
    // The pompom's centre has a negative y, so it lies above the element's top edge.
    Dot(dc, Brushes.White, 0.40, -0.0375, 0.055);
    // This draws the scarf band across the neck, and the next rectangle draws its hanging tail.
    dc.DrawRoundedRectangle(
      Brand.AccentBrush, null, new Rect(0.26 * s, 0.23 * s, 0.28 * s, 0.05 * s), 0.025 * s, 0.025 * s
    );
    dc.DrawRoundedRectangle(
      Brand.AccentBrush, null, new Rect(0.46 * s, 0.26 * s, 0.05 * s, 0.12 * s), 0.015 * s, 0.015 * s
    );
  }

  /// <summary>
  /// The hat's dome is two elliptical arcs that meet at x 0.40 (for side 80: from 23.2 up to the
  /// apex at (32, -2.8) and down to 40.8). The sides then run down to the brim at 0.05, which has
  /// rounded corners of 0.02.
  /// </summary>
  private Geometry Hat()
  {
    double s = _side; double left = 0.290 * s; double right = 0.51 * s; double top = -0.035 * s;
    double brim = 0.05 * s; double corner = 0.02 * s;
    Size arcSize = new Size(0.11 * s, 0.065 * s);
    Size cornerSize = new Size(corner, corner);
    StreamGeometry g = new StreamGeometry();
    using (StreamGeometryContext c = g.Open())
    {
      c.BeginFigure(new Point(left, top + arcSize.Height), true, true);
      c.ArcTo(new Point(left + arcSize.Width, top), arcSize, 0, false, SweepDirection.Clockwise, true, false);
      c.ArcTo(new Point(right, top + arcSize.Height), arcSize, 0, false, SweepDirection.Clockwise, true, false);
      c.LineTo(new Point(right, brim - corner), true, false);
      c.ArcTo(new Point(right - corner, brim), cornerSize, 0, false, SweepDirection.Clockwise, true, false);
      c.LineTo(new Point(left + corner, brim), true, false);
      c.ArcTo(new Point(left, brim - corner), cornerSize, 0, false, SweepDirection.Clockwise, true, false);
    }
    g.Freeze();
    return g;
  }

  /// <summary>
  /// The twig is a rounded bar 0.26 of the side long, centred on (x, y) and rotated about that
  /// centre. Its width never drops below 1.5, so for side 80 it is 1.76.
  /// </summary>
  private void Arm(DrawingContext dc, double x, double y, double degrees)
  {
    double s = _side;
    double length = 0.26 * s;
    double width = Math.Max(1.5, 0.022 * s);
    dc.PushTransform(new RotateTransform(degrees, x * s, y * s));
    dc.DrawRoundedRectangle(
      Twig, null, new Rect(x * s - length / 2, y * s - width / 2, length, width), width / 2, width / 2
    );
    dc.Pop();
  }

  /// <summary>
  /// The frost ring's radius is reduced by half the pen width so the stroke lies just inside the
  /// snow fill. For side 80 the ring is 1.0 wide, because 0.96 is raised to the minimum of 1.
  /// </summary>
  private void Ball(DrawingContext dc, double y, double diameter)
  {
    double s = _side;
    double r = diameter * s / 2;
    double ring = Math.Max(1.0, s * 0.012);
    Point c = new Point(0.40 * s, y * s);
    dc.DrawEllipse(Snow, null, c, r, r);
    dc.DrawEllipse(null, new Pen(FrostBrush, ring), c, r - ring / 2, r - ring / 2);
  }

  private void Dot(DrawingContext dc, Brush brush, double x, double y, double diameter)
  {
    double s = _side;
    dc.DrawEllipse(brush, null, new Point(x * s, y * s), diameter * s / 2, diameter * s / 2);
  }
}
