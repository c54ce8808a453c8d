/*
 * Shows a wallpaper, found by id, as a rounded card with a shadow and a thin white rim. The
 * picture starts empty and fills in once a thumbnail has been made off the UI thread. With a
 * width, the card takes a sized 16:10 frame; without one, it fills its host and adds a dark fade
 * low down.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MeldaFen;

// One of the wallpaper library's own pictures in a window-card's frame.
internal sealed class WallpaperCard : Grid
{
    private readonly Image _image = new() { Stretch = Stretch.UniformToFill };

    public WallpaperCard(string id, double? width = null)
    {
        // A width of 400, for example, gives a card 250 high with a radius of 18.
        var radius = width.HasValue ? width.Value * 0.045 : 20;
        if (width is { } side)
        {
            Width = side;
            Height = side * 0.625;
        }
        Effect = Ui.Shadow(Brand.Rgb(0.2, 0.25, 0.4), 0.22, 20, 8);
        RenderOptions.SetBitmapScalingMode(_image, BitmapScalingMode.HighQuality);

        var glass = new Grid { Background = Brand.Solid(System.Windows.Media.Colors.White, 0.06) };
        glass.Children.Add(_image);
        if (width == null)
            glass.Children.Add(new System.Windows.Controls.Border { Background = Fade });
        Ui.RoundClip(glass, radius);
        Children.Add(glass);
        Children.Add(new System.Windows.Controls.Border
        {
            CornerRadius = new CornerRadius(radius), BorderThickness = new Thickness(1.5),
            BorderBrush = Brand.Solid(System.Windows.Media.Colors.White, 0.7)
        });
        // This call is not awaited, so the card shows at once and fills in later. Thumbnails are
        // requested at twice the width: 1600 when no width is given.
        _ = Load(id, (width ?? 800) * 2.0);
    }

    private async Task Load(string id, double side)
    {
        var paper = Wallpapers.All.FirstOrDefault(item => item.Id == id);
        if (paper == null)
            return;
        // The thumbnail is made on a pool thread, and the await resumes on the calling thread to
        // set Source. An unknown id leaves the card empty.
        _image.Source = await Task.Run(() => Wallpapers.Thumbnail(paper.Picture, side));
    }

    private static readonly Brush Fade = MakeFade();

    private static Brush MakeFade()
    {
        var stops = new GradientStopCollection
        {
            new GradientStop(System.Windows.Media.Color.FromArgb(0, 0, 0, 0), 0),
            new GradientStop(System.Windows.Media.Color.FromArgb(0, 0, 0, 0), 0.5),
            new GradientStop(System.Windows.Media.Color.FromArgb(140, 0, 0, 0), 1)
        };
        var brush = new LinearGradientBrush(stops, new Point(0.5, 0), new Point(0.5, 1));
        // Freezing the brush lets every card share this one static brush.
        brush.Freeze();
        return brush;
    }
}
