using System.Drawing.Imaging;
using PixelFormat = System.Drawing.Imaging.PixelFormat;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace MeldaFen;

/// <summary>The line icons as Windows bitmaps and icon handles, for the tray and its menu, drawn by <see cref="Glyph.Draw"/>.</summary>
internal static class IconBitmaps
{
    [DllImport("user32", EntryPoint = "DestroyIcon")]
    public static extern bool DestroyIcon(nint icon);

    /// <summary>The line's width on the 24-point square, held a little heavy for the tray's small size.</summary>
    private const double Weight = 2;

    /// <summary>An icon handle the caller gives back through <see cref="DestroyIcon"/>.</summary>
    public static nint IconHandle(string key, Color color, int side)
    {
        using var bitmap = Bitmap(key, color, side);
        return bitmap.GetHicon();
    }

    /// <summary>The icon on a clear square of <paramref name="side"/> pixels.</summary>
    public static System.Drawing.Bitmap Bitmap(string key, Color color, int side)
    {
        var visual = new DrawingVisual();
        using (var context = visual.RenderOpen()) Glyph.Draw(context, key, new SolidColorBrush(color), side, Weight);
        var render = new RenderTargetBitmap(side, side, 96, 96, PixelFormats.Pbgra32);
        render.Render(visual);
        // Both hold premultiplied blue, green, red and alpha bytes, in that order.
        var bitmap = new System.Drawing.Bitmap(side, side, PixelFormat.Format32bppPArgb);
        var bits = bitmap.LockBits(new(0, 0, side, side), ImageLockMode.WriteOnly, PixelFormat.Format32bppPArgb);
        render.CopyPixels(Int32Rect.Empty, bits.Scan0, bits.Stride * side, bits.Stride);
        bitmap.UnlockBits(bits);
        return bitmap;
    }
}
