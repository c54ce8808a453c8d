/*
 * Collects drawings as a tree of WPF visuals, adding each new one on top of the earlier ones in
 * whichever container is current. Placed temporarily makes a rotated container current, so drawing
 * calls inside its callback land in that frame. It then restores the previous container.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace MeldaFen;

internal sealed class TreeCanvas
{
    private ContainerVisual _current;
    private readonly ContainerVisual _root = new();

    public TreeCanvas(double flipHeight = 0)
    {
        _current = new ContainerVisual();
        if (flipHeight > 0)
            _current.Transform = new MatrixTransform(new Matrix(1, 0, 0, -1, 0, flipHeight));
        _root.Children.Add(_current);
    }

    public Visual Visual => _root;

    // Новая фигура поверх всех прежних (у ёлки — мишура над игрушками).
    public void Draw(Action<DrawingContext> draw)
    {
        var drawing = new DrawingVisual();
        using (DrawingContext context = drawing.RenderOpen()) draw(context);
        _current.Children.Add(drawing);
    }

    // Фигура вместе со своей тенью.
    public void Shadowed(Color color, double down, double blur, Action<DrawingContext> draw)
    {
        var shadow = new DrawingVisual { Effect = TreeArt.Shadow(color, down, blur) };
        using (DrawingContext context = shadow.RenderOpen()) draw(context);
        _current.Children.Add(shadow);
    }

    // Фигура под поворотом.
    public void Placed(double x, double y, double turn, Action draw)
    {
        ContainerVisual ground = _current;
        var turned = new ContainerVisual { Transform = new MatrixTransform(SnowballPaint.Pose(0, 0, 1, 1, turn, x, y)) };
        ground.Children.Add(turned);
        _current = turned;
        draw();
        _current = ground;
    }
}
