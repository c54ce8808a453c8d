/*
 * Builds snowman pictures as frozen vector images. Picture gives each draw callback a canvas whose
 * origin is at the bottom left. Snowman sizes that canvas from three ball radii and stacks the
 * balls. Between the balls it calls SnowmanArt for layers behind the body, in front of it and on
 * the head. Ours is built once, by the static initializer, with one fixed look.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace MeldaFen;

internal static class TourArt
{
  public static readonly ImageSource Ours = Snowman(new SnowmanLook(
    SnowmanHat.Santa, SnowmanFace.Classic, SnowmanArms.CandyCane, SnowmanOutfit.Scarf
  ));

  /// Paints into a transparent image whose y axis points up.
  public static ImageSource Picture(double width, double height, Action<DrawingContext> draw)
  {
    DrawingGroup drawing = new DrawingGroup();
    using (DrawingContext context = drawing.Open())
    {
      Rect whole = new Rect(0, 0, width, height);
      // The transparent rectangle makes the drawing's bounds span the full width and height even
      // when the drawn content is smaller. The clip cuts off anything outside it.
      context.DrawRectangle(Brushes.Transparent, null, whole);
      context.PushClip(new RectangleGeometry(whole));
      // This matrix maps y to height minus y. The two pops afterwards undo the flip and then the
      // clip.
      context.PushTransform(new MatrixTransform(1, 0, 0, -1, 0, height));
      draw(context);
      context.Pop(); context.Pop();
    }

    drawing.Freeze();
    DrawingImage image = new DrawingImage(drawing);
    image.Freeze();
    return image;
  }

  /// One snowman: three balls stacked on one centre line, dressed by SnowmanArt.
  public static ImageSource Snowman(SnowmanLook look, double bottom = 21, double body = 15.5, double head = 11.5)
  {
    // With the defaults the canvas is 3.6 × 15.5 = 55.8 wide. It is 42 + 29.93 + 22.14 + 33.35 ≈
    // 127.4 tall, leaving room above the head for the hat.
    double width = 2 * body * 1.80;
    double height = 2 * bottom + (bottom + body) * 0.82 + (body + head) * 0.82 + head * 2.9;
    return Picture(width, height, context =>
    {
      double middle = width / 2;
      // Centres sit 0.82 of the sum of neighbouring radii apart, so the balls overlap. The base
      // centre rests 1 unit above the bottom.
      Point baseCenter = new Point(middle, bottom + 1);
      Point bodyCenter = new Point(middle, baseCenter.Y + (bottom + body) * 0.82);
      Point headCenter = new Point(middle, bodyCenter.Y + (body + head) * 0.82);
      Ball(context, baseCenter, bottom);
      SnowmanArt.Back(context, look, bodyCenter, body);
      Ball(context, bodyCenter, body);
      SnowmanArt.Front(context, look, bodyCenter, body);
      Ball(context, headCenter, head);
      SnowmanArt.Head(context, look, headCenter, head);
    });
  }

  private static void Ball(DrawingContext context, Point center, double radius)
  {
    // The origin moves to the centre minus the radius on each axis before DrawBall, and Pop
    // restores it for the next ball.
    context.PushTransform(new TranslateTransform(center.X - radius, center.Y - radius));
    SnowballView.DrawBall(context, radius);
    context.Pop();
  }
}
