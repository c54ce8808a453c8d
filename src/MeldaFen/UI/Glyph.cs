/*
 * Draws the app's line icons from path outlines keyed by name. Each outline is parsed into a
 * Geometry once, on first use, and then cached. The element form renders its Icon, Tint, Side and
 * Weight through the static Draw. IconBitmaps calls that same Draw to render the tray bitmaps.
 * Every setter calls InvalidateVisual, so any change redraws the icon.
 */
using System.Windows;
using System.Windows.Media;

namespace MeldaFen;

/// <summary>The app's line icons, drawn on a 24-point square and scaled to <see cref="Side"/>. The
/// tray menu's bitmaps are the same shapes, drawn through <see cref="Draw"/>, so a page and the menu
/// never show two different snowflakes. <see cref="Weight"/> is the line's width on the 24-point square.</summary>
internal sealed class Glyph : FrameworkElement
{
    /// <summary>Each icon's outline: the effects by their raw value, the visitors, the menu's keys.</summary>
    static readonly Dictionary<string, string> Paths = new()
    {
        ["snow"] = "M12,21.5 L12,2.5 M3.77,16.75 L20.23,7.25 M3.77,7.25 L20.23,16.75 M9.2,20.3 L12,18.2 L14.8,20.3 M3.41,13.73 L6.63,15.1 L6.21,18.57 M6.21,5.43 L6.63,8.9 L3.41,10.27 M14.8,3.7 L12,5.8 L9.2,3.7 M20.59,10.27 L17.37,8.9 L17.79,5.43 M17.79,18.57 L17.37,15.1 L20.59,13.73",
        ["rain"] = "M7,14.5 A4,4 0 0 1 6.4,6.55 A5.6,5.6 0 0 1 17.1,5.6 A4.5,4.5 0 0 1 17,14.5 Z M8.5,17.5 L7.5,20.5 M12.5,17.5 L11.5,20.5 M16.5,17.5 L15.5,20.5",
        ["storm"] = "M7,14.5 A4,4 0 0 1 6.4,6.55 A5.6,5.6 0 0 1 17.1,5.6 A4.5,4.5 0 0 1 17,14.5 M13,11 L10.5,16 H13.5 L11,21",
        ["outside"] = "M12,7.2 A3,3 0 0 0 6.2,9.8 M4.2,8.5 L2.7,8.5 M5.61,5.11 L4.55,4.05 M9,3.7 L9,2.2 M12.39,5.11 L13.45,4.05 M9,20 A3.5,3.5 0 0 1 8.6,13.02 A5,5 0 0 1 18,12.3 A3.9,3.9 0 0 1 18,20 Z",
        ["sakura"] = "M12,10.6 C9.2,9.4 8.2,5.6 10.2,3.4 L12,4.6 L13.8,3.4 C15.8,5.6 14.8,9.4 12,10.6 Z M13.33,11.57 C13.61,8.53 16.91,6.41 19.62,7.63 L19.04,9.71 L20.74,11.05 C19.26,13.64 15.34,13.86 13.33,11.57 Z M12.82,13.13 C15.79,12.46 18.84,14.94 18.51,17.9 L16.35,17.99 L15.6,20.02 C12.69,19.41 11.26,15.75 12.82,13.13 Z M11.18,13.13 C12.74,15.75 11.31,19.41 8.4,20.02 L7.65,17.99 L5.49,17.9 C5.16,14.94 8.21,12.46 11.18,13.13 Z M10.67,11.57 C8.66,13.86 4.74,13.64 3.26,11.05 L4.96,9.71 L4.38,7.63 C7.09,6.41 10.39,8.53 10.67,11.57 Z",
        ["leaves"] = "M5,19 C4.5,10 10,4.5 19.5,4.5 C19.5,14 14,19.5 5,19 Z M5,19 L14,10 M9.5,14.5 L9.5,11 M12,12 L15.5,12",
        ["fireflies"] = "M12,12 m-2.2,0 a2.2,2.2 0 1 0 4.4,0 a2.2,2.2 0 1 0 -4.4,0 M16.5,12 L18,12 M15.18,15.18 L16.24,16.24 M12,16.5 L12,18 M8.82,15.18 L7.76,16.24 M7.5,12 L6,12 M8.82,8.82 L7.76,7.76 M12,7.5 L12,6 M15.18,8.82 L16.24,7.76 M4.5,5 m-0.8,0 a0.8,0.8 0 1 0 1.6,0 a0.8,0.8 0 1 0 -1.6,0 M19.5,19.5 m-0.8,0 a0.8,0.8 0 1 0 1.6,0 a0.8,0.8 0 1 0 -1.6,0",
        ["starfall"] = "M15.5,10 L16.91,13.56 L20.73,13.8 L17.78,16.24 L18.73,19.95 L15.5,17.9 L12.27,19.95 L13.22,16.24 L10.27,13.8 L14.09,13.56 Z M3,3 L9,9 M7,3 L10.5,6.5 M3,7 L6.5,10.5",
        ["plough"] = "M8,17 V11.5 H11.5 L12.5,7 H17 V11.5 H21 V17 Z M13.5,11.5 H17 M2.5,10.5 C4.5,12.5 4.5,16 3,19 M4,14.5 H8 M11,19 m-1.8,0 a1.8,1.8 0 1 0 3.6,0 a1.8,1.8 0 1 0 -3.6,0 M18,19 m-1.8,0 a1.8,1.8 0 1 0 3.6,0 a1.8,1.8 0 1 0 -3.6,0",
        ["snowman"] = "M12,7 m-3.5,0 a3.5,3.5 0 1 0 7,0 a3.5,3.5 0 1 0 -7,0 M9.2,11.3 A5.6,5.6 0 1 0 14.8,11.3 M8,2.8 H16 M9.5,2.8 V0.8 H14.5 V2.8 M6.8,13.5 L3.5,11 M17.2,13.5 L20.5,11",
        ["yeti"] = "M5.5,21 V12 C5.5,6.5 8.5,4 12,4 C15.5,4 18.5,6.5 18.5,12 V21 M7,6.5 C4.5,6 3.5,3.5 4,2 M17,6.5 C19.5,6 20.5,3.5 20,2 M9,12.5 h0.01 M15,12.5 h0.01 M9.5,16 C11,17.2 13,17.2 14.5,16",
        ["elf"] = "M4,13 L12,2.5 L20,13 Z M3,13 H21 M12,17 m-4,0 a4,4 0 1 0 8,0 a4,4 0 1 0 -8,0 M8,16.5 L5,14.5 M16,16.5 L19,14.5",
        ["santa"] = "M4,17 C5,9 9,4 14.5,4 C18,4 19.5,7 19.5,10.5 M3,17 H21 V21 H3 Z M19.5,12.5 m-1.8,0 a1.8,1.8 0 1 0 3.6,0 a1.8,1.8 0 1 0 -3.6,0",
        ["train"] = "M3,17 V9 H11 V17 Z M11,12 H19.5 L21,14.5 V17 H3 M5,9 V5.5 H8 V9 M14,12 V8 H18 V12 M6,19.5 m-1.6,0 a1.6,1.6 0 1 0 3.2,0 a1.6,1.6 0 1 0 -3.2,0 M15.5,19.5 m-1.6,0 a1.6,1.6 0 1 0 3.2,0 a1.6,1.6 0 1 0 -3.2,0",
        ["wind"] = "M3,9 H14 A3,3 0 1 0 11,6 M3,14 H18 A3,3 0 1 1 15,17 M3,19 H9",
        ["random"] = "M3,7 H7 C12,7 12,17 17,17 H21 M18,14 L21,17 L18,20 M3,17 H7 C9,17 10,15.5 10.8,13.8 M13.2,10.2 C14,8.5 15,7 17,7 H21 M18,4 L21,7 L18,10",
        ["minus-circle"] = "M12,12 m-9,0 a9,9 0 1 0 18,0 a9,9 0 1 0 -18,0 M8,12 H16",
        ["home"] = "M3,11 L12,3.5 L21,11 M5.5,9 V20.5 H10 V14.5 H14 V20.5 H18.5 V9",
        ["logout"] = "M10,4 H5.5 A1.5,1.5 0 0 0 4,5.5 V18.5 A1.5,1.5 0 0 0 5.5,20 H10 M10,12 H20.5 M17,8.5 L20.5,12 L17,15.5",
        ["tree"] = "M12,2.5 L7,9 H9.5 L5,15 H8 L4,20 H20 L16,15 H19 L14.5,9 H17 Z M12,20 V22",
    };

    /// <summary>
    /// Parsed outlines, filled on first use by Draw and kept for the life of the process.
    /// </summary>
    static readonly Dictionary<string, Geometry> Shapes = [];

    string _icon = "";
    double _side = 24;
    /// <summary>
    /// The width used on pages. The tray's bitmaps pass their own weight of 2.
    /// </summary>
    double _weight = 1.7;
    Brush _tint = Brushes.White;

    /// <summary>
    /// The element starts as a 24-point square, matching the default Side.
    /// </summary>
    public Glyph()
    {
        Width = _side;
        Height = _side;
    }

    public string Icon { get => _icon; set { _icon = value; InvalidateVisual(); } }

    public double Side
    {
        get => _side;
        // Width and Height follow Side, so the space the element takes in layout matches the size
        // it draws at.
        set { _side = value; Width = value; Height = value; InvalidateVisual(); }
    }

    public double Weight { get => _weight; set { _weight = value; InvalidateVisual(); } }

    public Brush Tint { get => _tint; set { _tint = value; InvalidateVisual(); } }

    protected override void OnRender(DrawingContext context) => Draw(context, _icon, _tint, _side, _weight);

    /// <summary>Draws an icon in the square of <paramref name="side"/> points at the origin; a name it
    /// does not know draws nothing.</summary>
    public static void Draw(DrawingContext context, string icon, Brush tint, double side, double weight)
    {
        // Any key not in Paths draws nothing, including the default empty Icon.
        if (!Paths.TryGetValue(icon, out string? path)) return;
        if (!Shapes.TryGetValue(icon, out Geometry? shape))
        {
            shape = Geometry.Parse(path);
            // Frozen, the geometry can't change and can be drawn again from any DrawingContext.
            shape.Freeze();
            Shapes[icon] = shape;
        }
        // Round caps and joins soften line ends and corners, which keeps the small strokes looking
        // alike at any size.
        var pen = new Pen(tint, weight) { StartLineCap = PenLineCap.Round, EndLineCap = PenLineCap.Round, LineJoin = PenLineJoin.Round };
        // Scales the 24-point square to side. Because the pen is drawn under this transform, its
        // width scales as well. For example, at side 48 the factor is 2, so a weight of 2 strokes
        // 4 points wide.
        context.PushTransform(new ScaleTransform(side / 24, side / 24));
        // The outline is stroked with no fill, so even closed shapes show as lines only.
        context.DrawGeometry(null, pen, shape);
        context.Pop();
    }
}
