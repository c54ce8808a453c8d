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
        double need0 = Math.Max(Screen.MinX, minX - Pad);
        double need1 = Math.Min(Screen.MaxX, maxX + Pad);
        double needBottom = Math.Min(Screen.MaxY, maxY + Pad);
        if (_area is { } cur && cur.MinX <= need0 && cur.MaxX >= need1 && cur.MaxY >= needBottom)
            return;

        // The window only ever grows.
        if (_area is { } old)
        {
            need0 = Math.Min(need0, old.MinX);
            need1 = Math.Max(need1, old.MaxX);
            needBottom = Math.Max(needBottom, old.MaxY);
        }
        // Taking whole chunks instead of widening a hair keeps the refreshes
        // while the snow is spreading from each being its own surface rebuild.
        need0 = Math.Max(Screen.MinX, need0 - Chunk);
        need1 = Math.Min(Screen.MaxX, need1 + Chunk);
        needBottom = Math.Min(Screen.MaxY, needBottom + Chunk);
        Frame next = new(need0, Screen.MinY, need1 - need0, needBottom - Screen.MinY);
        bool isNew = _area is null;
        _area = next;

        Place(next);
        if (isNew) OrderFront();
    }
}
