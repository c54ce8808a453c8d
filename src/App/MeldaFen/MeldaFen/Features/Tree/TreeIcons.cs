/*
 * Draws the 34 px icons for toppers and trims with TreeArt and caches each by a name made from its
 * kind and enum value, so it is drawn once. A null result from TreeArt is replaced by an empty
 * DrawingImage, which is cached as well. Lights and tinsel draw directly on the canvas, while
 * other trims hang as an ornament centred across the icon.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace MeldaFen;

/// <summary>
/// Small icons for the picker's toppers and trims, drawn with the same art as the tree.
/// </summary>
internal static class TreeIcons
{
    private const double Side = 34;

    /// <summary>
    /// The "top-" and "trim-" prefixes keep a topper and a trim with the same enum name from
    /// sharing an entry.
    /// </summary>
    private static readonly Dictionary<string, ImageSource> Cache = [];

    private static ImageSource Image(string name, Action<TreeCanvas> draw)
    {
        if (Cache.TryGetValue(name, out var image))
            return image;
        var result = TreeArt.Image(new Size(Side, Side), 2, draw, upright: true) ?? (ImageSource)new DrawingImage();
        Cache[name] = result;
        return result;
    }

    public static ImageSource Topper(TreeTopper topper) => Image($"top-{topper}", canvas =>
        canvas.Placed(17, 4, 0, () => TreeArt.DrawTopper(canvas, topper, 15)));

    public static ImageSource Trim(TreeTrim trim) => Image($"trim-{trim}", canvas =>
    {
        switch (trim)
        {
            case TreeTrim.Lights:
                canvas.Draw(context => TreeArt.DrawLightsIcon(context, Side));
                break;
            case TreeTrim.Tinsel:
                canvas.Draw(context => TreeArt.DrawTinselIcon(context, Side));
                break;
            default:
                var candy = trim == TreeTrim.Candy;
                // x = 17 is half of Side; candy hangs higher (26 against 30) and smaller (10
                // against 12) than the other ornaments.
                canvas.Placed(17, candy ? 26 : 30, 0, () =>
                    TreeArt.Hanging(canvas, trim, candy ? 10 : 12, 0.1));
                break;
        }
    });
}
