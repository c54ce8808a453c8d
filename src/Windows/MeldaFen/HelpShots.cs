using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using static MeldaFen.Localized;

namespace MeldaFen;

/// The screenshots that go with a help message: the button that adds them,
/// the limits beside it, and a thumbnail for each (a click takes it off
/// again). Files dropped on the page come in through <see cref="Add"/>.
internal sealed class HelpShots : StackPanel
{
    private const int Most = 5;
    private const long Largest = 5 * 1024 * 1024;
    // The longest side a screenshot is sent at.
    private const int Side = 1920;

    private readonly List<byte[]> _shots = new();
    private readonly WrapPanel _thumbs = new();
    private readonly TextBlock _problem = Ui.Label("", 12, null, "SecondaryBrush");

    public IReadOnlyList<byte[]> Shots => _shots;

    public HelpShots(Button add)
    {
        Margin = new Thickness(0, 0, 0, 15);
        add.Click += (_, _) => Pick();
        var hint = Ui.Label(L.Help.ScreenshotsHint, 12, null, "TertiaryBrush");
        hint.VerticalAlignment = VerticalAlignment.Center;
        hint.Margin = new Thickness(10, 0, 0, 0);
        var row = new StackPanel { Orientation = Orientation.Horizontal };
        row.Children.Add(add);
        row.Children.Add(hint);
        Children.Add(row);
        Children.Add(_thumbs);
        _problem.TextWrapping = TextWrapping.Wrap;
        _problem.Margin = new Thickness(0, 6, 0, 0);
        _problem.Visibility = Visibility.Collapsed;
        Children.Add(_problem);
    }

    private void Pick()
    {
        var dialog = new Microsoft.Win32.OpenFileDialog
        {
            Multiselect = true,
            Filter = L.Help.AddScreenshots + "|*.png;*.jpg;*.jpeg;*.bmp;*.gif"
        };
        if (dialog.ShowDialog(Window.GetWindow(this)) == true) Add(dialog.FileNames);
    }

    /// Takes the pictures among the files, up to five of at most 5 MB each, and
    /// says why any were left out.
    public void Add(string[] paths)
    {
        string? problem = null;
        foreach (var path in paths)
        {
            if (_shots.Count >= Most)
            {
                problem = L.Help.ScreenshotsFull;
                break;
            }
            try
            {
                if (new FileInfo(path).Length > Largest)
                {
                    problem = L.Help.ScreenshotTooBig(Path.GetFileName(path));
                    continue;
                }
                var shot = File.ReadAllBytes(path);
                Show(shot, Thumbnail(shot));
            }
            catch { /* not a picture, or gone: left out */ }
        }
        _problem.Text = problem ?? "";
        _problem.Visibility = problem is null ? Visibility.Collapsed : Visibility.Visible;
    }

    public void Clear()
    {
        _shots.Clear();
        _thumbs.Children.Clear();
        _problem.Visibility = Visibility.Collapsed;
    }

    private void Show(byte[] shot, ImageSource thumbnail)
    {
        _shots.Add(shot);
        var tile = new Border
        {
            Height = 56,
            Margin = new Thickness(0, 8, 8, 0),
            CornerRadius = new CornerRadius(6),
            BorderThickness = new Thickness(1),
            BorderBrush = Brand.Solid(Colors.White, 0.2),
            Child = new Image { Source = thumbnail, Stretch = Stretch.Uniform }
        };
        _thumbs.Children.Add(CardParts.Clickable(tile, () =>
        {
            _shots.Remove(shot);
            _thumbs.Children.Remove(tile);
        }));
    }

    private static BitmapImage Thumbnail(byte[] shot)
    {
        var image = new BitmapImage();
        image.BeginInit();
        image.CacheOption = BitmapCacheOption.OnLoad;
        image.DecodePixelHeight = 112;
        image.StreamSource = new MemoryStream(shot);
        image.EndInit();
        image.Freeze();
        return image;
    }

    /// The screenshot as it is sent: no longer than <see cref="Side"/> on its
    /// longest side, as a JPEG when it had to be made smaller. Null when it does
    /// not read as a picture.
    public static byte[]? Shrunk(byte[] shot)
    {
        try
        {
            var frame = BitmapDecoder.Create(new MemoryStream(shot), BitmapCreateOptions.None, BitmapCacheOption.OnLoad).Frames[0];
            var longest = Math.Max(frame.PixelWidth, frame.PixelHeight);
            if (longest <= Side) return shot;
            var scale = (double)Side / longest;
            var encoder = new JpegBitmapEncoder { QualityLevel = 85 };
            encoder.Frames.Add(BitmapFrame.Create(new TransformedBitmap(frame, new ScaleTransform(scale, scale))));
            using var output = new MemoryStream();
            encoder.Save(output);
            return output.ToArray();
        }
        catch
        {
            return null;
        }
    }
}
