/*
 * Draws and caches the images for the tree tile, each decoration tile and a menu icon. The WPF
 * images are drawn once each at two points a pixel. When the art routine returns null, an empty
 * DrawingImage is cached instead, so drawing is not retried. The menu icon renders the red bauble
 * into a WPF bitmap, passes it through PNG and copies it into a System.Drawing bitmap, cached for
 * the last size asked for.
 */
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using DrawingColor = System.Drawing.Color;
using DrawingPoint = System.Drawing.Point;

namespace MeldaFen;

/// <summary>The tree and each decoration's drawing, for the panel to show and the window to draw.</summary>
internal static class DecorationIcons
{
    /// <summary>
    /// Filled lazily by Image and never cleared here.
    /// </summary>
    private static readonly Dictionary<Decoration, ImageSource> Cache = [];
    private static ImageSource? _tree;
    /// <summary>
    /// Holds one bitmap; asking for a different side replaces it.
    /// </summary>
    private static System.Drawing.Bitmap? _menu;

    /// <summary>The tree's drawing for the panel's tile, dressed and lit, made once.</summary>
    public static ImageSource Tree
    {
        get
        {
            if (_tree is not null) return _tree;
            var look = new TreeLook();
            var shape = new TreeShape(1);
            ImageSource? image = TreeArt.Image(shape.Canvas.Item1, 2, canvas =>
            {
                TreeArt.Tree(canvas, shape, 42);
                TreeArt.Decor(canvas, look, shape, 42);
                TreeArt.Lights(canvas, shape, 0);
            }, upright: true);
            // A failed drawing is stored as an empty image, so later reads don't redraw it.
            _tree = image ?? new DrawingImage();
            return _tree;
        }
    }

    /// <summary>A decoration's drawing, at two points a pixel, made once.</summary>
    public static ImageSource Image(Decoration kind)
    {
        if (Cache.TryGetValue(kind, out var image)) return image;
        var drawn = DecorationArt.Picture(kind, 2) ?? (ImageSource)new DrawingImage();
        Cache[kind] = drawn;
        return drawn;
    }

    /// <summary>The red bauble drawn for a menu, a square bitmap of <paramref name="side"/> px.</summary>
    public static System.Drawing.Bitmap Menu(int side)
    {
        // Only Width is compared because the bitmap is always square.
        if (_menu is not null && _menu.Width == side) return _menu;
        var bauble = DecorationArt.Picture(Decoration.RedBauble, 4);
        var visual = new DrawingVisual();
        using (var context = visual.RenderOpen())
        {
            if (bauble is not null)
            {
                var size = DecorationArt.ArtSize(Decoration.RedBauble);
                // Fits the art inside the square and keeps its aspect ratio. For art 20×30 and
                // side 24, ratio is 0.8, giving 16×24 drawn at (4, 0).
                double ratio = Math.Min(side / size.Width, side / size.Height);
                double width = size.Width * ratio, height = size.Height * ratio;
                context.DrawImage(bauble, new((side - width) / 2, (side - height) / 2, width, height));
            }
        }
        var render = new RenderTargetBitmap(side, side, 96, 96, PixelFormats.Pbgra32);
        // Nearest-neighbour scaling keeps the small icon's pixels crisp instead of blurring them.
        RenderOptions.SetBitmapScalingMode(visual, BitmapScalingMode.NearestNeighbor);
        render.Render(visual);
        var encoder = new PngBitmapEncoder();
        encoder.Frames.Add(BitmapFrame.Create(render));
        using var bytes = new MemoryStream();
        encoder.Save(bytes);
        bytes.Position = 0;
        using var decoded = new System.Drawing.Bitmap(bytes);
        // A System.Drawing.Bitmap read from a stream needs that stream to stay open, so it is
        // copied into a new bitmap before the stream and the decoded bitmap are disposed.
        _menu = new(decoded);
        return _menu;
    }
}
