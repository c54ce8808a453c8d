using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace MeldaFen;

/// <summary>A picture in a rounded frame, as wide as its cell and as tall as its ratio makes it.
/// The picked one wears the accent ring; a pin (a glyph, a download ring) sits over the picture.
/// A picture not on disk yet leaves the frame empty until <see cref="Reload"/> finds it.</summary>
internal sealed class PictureTile : Border
{
    readonly string? _path;
    readonly double _ratio;
    readonly Image _image = new() { Stretch = Stretch.UniformToFill };
    DateTime _written;

    public PictureTile(string? path, bool framed, Action click, UIElement? pin, double ratio)
    {
        _path = path;
        _ratio = ratio;
        CornerRadius = new CornerRadius(12);
        BorderThickness = new Thickness(2);
        SetResourceReference(BackgroundProperty, "Ink05");
        RenderOptions.SetBitmapScalingMode(_image, BitmapScalingMode.HighQuality);
        var stage = new Grid();
        stage.Children.Add(_image);
        if (pin != null) stage.Children.Add(pin);
        Ui.RoundClip(stage, 10);
        Child = stage;
        Picked = framed;
        Reload();
        CardParts.Clickable(this, click);
    }

    public bool Picked
    {
        set
        {
            if (value) BorderBrush = Brand.AccentBrush;
            else SetResourceReference(BorderBrushProperty, "Ink10");
        }
    }

    /// <summary>Reads the picture again if its file came or changed since it was last read.</summary>
    public void Reload()
    {
        if (_path is null || !File.Exists(_path))
        {
            _image.Source = null;
            _written = default;
            return;
        }
        DateTime written = File.GetLastWriteTimeUtc(_path);
        if (written == _written) return;
        _written = written;
        var picture = new BitmapImage();
        picture.BeginInit();
        picture.CacheOption = BitmapCacheOption.OnLoad;
        picture.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
        picture.DecodePixelWidth = 480;
        picture.UriSource = new Uri(_path);
        picture.EndInit();
        picture.Freeze();
        _image.Source = picture;
    }

    protected override Size MeasureOverride(Size constraint)
    {
        double width = double.IsInfinity(constraint.Width) ? 240 : constraint.Width;
        var size = new Size(width, width / _ratio);
        base.MeasureOverride(size);
        return size;
    }
}

/// <summary>The ring over a picture that is still on its way: a faint track and, over it, the part
/// that has come. Hidden while nothing is coming.</summary>
internal sealed class DownloadRing : FrameworkElement
{
    const double Side = 36, Line = 3;
    double _fraction;

    public DownloadRing()
    {
        Width = Side;
        Height = Side;
        HorizontalAlignment = HorizontalAlignment.Center;
        VerticalAlignment = VerticalAlignment.Center;
        IsHitTestVisible = false;
        Visibility = Visibility.Collapsed;
    }

    public void Show(bool active, double fraction)
    {
        Visibility = active ? Visibility.Visible : Visibility.Collapsed;
        _fraction = Math.Clamp(fraction, 0, 1);
        InvalidateVisual();
    }

    protected override void OnRender(DrawingContext context)
    {
        var middle = new Point(Side / 2, Side / 2);
        double radius = Side / 2 - Line - 2;
        var pen = new Pen(Brushes.White, Line) { StartLineCap = PenLineCap.Round, EndLineCap = PenLineCap.Round };
        context.DrawEllipse(Brand.Solid(Colors.Black, 0.45), null, middle, Side / 2, Side / 2);
        context.DrawEllipse(null, new Pen(Brand.Solid(Colors.White, 0.25), Line), middle, radius, radius);
        if (_fraction >= 1)
        {
            context.DrawEllipse(null, pen, middle, radius, radius);
            return;
        }
        if (_fraction <= 0) return;
        double turn = _fraction * 2 * Math.PI;
        var arc = new StreamGeometry();
        using (StreamGeometryContext path = arc.Open())
        {
            path.BeginFigure(new Point(middle.X, middle.Y - radius), false, false);
            path.ArcTo(new Point(middle.X + radius * Math.Sin(turn), middle.Y - radius * Math.Cos(turn)),
                new Size(radius, radius), 0, turn > Math.PI, SweepDirection.Clockwise, true, false);
        }
        context.DrawGeometry(null, pen, arc);
    }
}
