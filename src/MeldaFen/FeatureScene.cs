/*
 * Builds the hero picture for a feature's page as one Grid that ignores the mouse, holding art
 * chosen by the feature. Dress-up, train and yeti each get their own arrangement, and any other
 * feature falls back to Santa with a falling gift. The pieces come from PageCompany's helpers,
 * which size images, pin them to a corner by alignment and margin, and start the endless
 * animations.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace MeldaFen;

// The hero image for a feature's page – the way one looks on the screen.
internal static class FeatureScene
{
    public static FrameworkElement Make(Feature feature)
    {
        var stage = new Grid { IsHitTestVisible = false };
        switch (feature)
        {
            case Feature.DressUp:
            {
                var row = new StackPanel { Orientation = Orientation.Horizontal };
                var man = PageCompany.Picture(TourArt.Snowman(new SnowmanLook(
                    SnowmanHat.Santa, SnowmanFace.Classic, SnowmanArms.CandyCane,
                    SnowmanOutfit.Scarf), bottom: 21, body: 15.5, head: 11.5), 130);
                man.VerticalAlignment = VerticalAlignment.Bottom;
                var tree = PageCompany.Picture(DecorationIcons.Tree, 150);
                tree.VerticalAlignment = VerticalAlignment.Bottom;
                tree.Margin = new Thickness(8, 0, 0, 0);
                row.Children.Add(man);
                row.Children.Add(tree);
                stage.Children.Add(PageCompany.Place(row, HorizontalAlignment.Right, VerticalAlignment.Bottom,
                    new Thickness(0, 0, 36, 26)));
                break;
            }
            case Feature.Train:
            {
                // The 360-wide track fixes the strip's width, and Uniform stretch then sets its
                // height from the snapshot's shape. The 50-high snowman is laid over the strip at
                // the track's bottom-left.
                var track = new Grid { Width = 360 };
                var strip = new Image { Source = TrainPanel.Snapshot(), Stretch = Stretch.Uniform };
                RenderOptions.SetBitmapScalingMode(strip, BitmapScalingMode.HighQuality);
                track.Children.Add(strip);
                var goer = PageCompany.Picture(TourArt.Snowman(new SnowmanLook(
                    SnowmanHat.Bobble, SnowmanFace.Classic, SnowmanArms.Waving,
                    SnowmanOutfit.StripedScarf), bottom: 21, body: 15.5, head: 11.5), 50);
                track.Children.Add(PageCompany.Place(goer, HorizontalAlignment.Left, VerticalAlignment.Bottom,
                    new Thickness(14, 0, 0, 12)));
                stage.Children.Add(PageCompany.Place(track, HorizontalAlignment.Right, VerticalAlignment.Bottom,
                    new Thickness(0, 0, 50, 24)));
                break;
            }
            case Feature.Yeti:
            {
                var yeti = PageCompany.Picture(YetiPanel.Still, 100);
                yeti.RenderTransformOrigin = new Point(0.5, 0.5);
                // A scale of -1 on X mirrors the yeti. With the origin at its centre the flip
                // happens in place, whereas the default top-left origin would swing the picture
                // out of its slot to the left.
                yeti.RenderTransform = new ScaleTransform(-1, 1);
                stage.Children.Add(PageCompany.Place(yeti, HorizontalAlignment.Right, VerticalAlignment.Bottom,
                    new Thickness(0, 0, 110, 22)));
                break;
            }
            default:
            {
                // Santa up top, a gift tumbling down from him and fading out.
                stage.Children.Add(PageCompany.Place(PageCompany.Santa(220, -8, 1.8), HorizontalAlignment.Right,
                    VerticalAlignment.Top, new Thickness(0, 50, 60, 0)));
                var gift = PageCompany.Decoration(Decoration.Gift, 32);
                // Rotation comes before translation in the group, so the 170-pixel drop stays
                // straight down on screen instead of following the tilt. Both turn about the
                // gift's centre.
                var tumble = new RotateTransform(-10);
                var drift = new TranslateTransform();
                gift.RenderTransformOrigin = new Point(0.5, 0.5);
                gift.RenderTransform = new TransformGroup { Children = { tumble, drift } };
                var ease = new QuadraticEase { EasingMode = EasingMode.EaseIn };
                // All three loops share the 2.2-second length and the ease-in, so the gift turns
                // from -10 to 30 degrees, falls and fades out together. None of them reverses, so
                // each snaps back to its start. With system animation off, none of them run and
                // the gift rests tilted at -10, fully shown.
                PageCompany.Forever(tumble, RotateTransform.AngleProperty, -10, 30, 2.2, back: false, ease);
                PageCompany.Forever(drift, TranslateTransform.YProperty, 0, 170, 2.2, back: false, ease);
                PageCompany.Forever(gift, UIElement.OpacityProperty, 1, 0, 2.2, back: false, ease);
                stage.Children.Add(PageCompany.Place(gift, HorizontalAlignment.Right, VerticalAlignment.Top,
                    new Thickness(0, 104, 222, 0)));
                break;
            }
        }
        return stage;
    }
}
