using System;

namespace MeldaFen;

// The panel snow shows through, placed only where the snow falls, and grown
// from there for a little past it.
internal sealed class TreeClumpPanel : SnowballWindow
{
    public Frame Screen { get; }
    public SnowballStage Stage { get; }

    // What the window is sized to. It only ever grows.
    private Frame? _area;

    private const double Pad = 40;
    private const double Chunk = 120;

    public TreeClumpPanel(Frame screen) : this(screen, new SnowballStage())
    {
    }

    private TreeClumpPanel(Frame screen, SnowballStage stage) : base(stage, 1, 1)
    {
        Screen = screen;
        Stage = stage;
    }

    public void Cover(double minX, double maxX, double maxY)
    {
        double needLeft = Math.Max(Screen.MinX, minX - Pad);
        double needRight = Math.Min(Screen.MaxX, maxX + Pad);
        double needBottom = Math.Min(Screen.MaxY, maxY + Pad);
        // Already covers the padded need, so nothing is placed again and repeated calls cost
        // nothing.
        if (_area is { } cur && cur.MinX <= needLeft && cur.MaxX >= needRight && cur.MaxY >= needBottom)
            return;

        // The window only ever grows.
        if (_area is { } old)
        {
            needLeft = Math.Min(needLeft, old.MinX);
            needRight = Math.Max(needRight, old.MaxX);
            needBottom = Math.Max(needBottom, old.MaxY);
        }
        // Taking whole chunks instead of widening a hair keeps the refreshes
        // while the snow is spreading from each being its own surface rebuild.
        needLeft = Math.Max(Screen.MinX, needLeft - Chunk);
        needRight = Math.Min(Screen.MaxX, needRight + Chunk);
        needBottom = Math.Min(Screen.MaxY, needBottom + Chunk);
        // The top is always the screen's top; only the bottom grows. With a screen from 0 to 1000,
        // Cover(300, 500, 200) pads to 260–540 and 240, then chunks to Frame(140, 0, 520, 360).
        Frame next = new(needLeft, Screen.MinY, needRight - needLeft, needBottom - Screen.MinY);
        bool isNew = _area is null;
        _area = next;

        Place(next);
        // Brought to the front only on the first placement.
        if (isNew) OrderFront();
    }
}
