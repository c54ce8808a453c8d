using System.Windows;

namespace MeldaFen;

/// <summary>One snowball on its own transparent window.</summary>
sealed class SnowballPanel : SnowballWindow
{
    public SnowballView View { get; }

    public SnowballPanel(ulong seed) : this(new SnowballView(seed)) { }

    /// <summary>
    /// The window starts at 10 by 10 and Show resizes it around the ball.
    /// </summary>
    SnowballPanel(SnowballView view) : base(view, 10, 10)
    {
        View = view;
        // Capturing keeps the release coming even after the pointer leaves the small window.
        MouseLeftButtonDown += (_, _) => { CaptureMouse(); View.Grabbed?.Invoke(); };
        MouseLeftButtonUp += (_, _) => { ReleaseMouseCapture(); View.Released?.Invoke(); };
        // A wall made at the very moment of the grab took the mouse first, and no release is coming to say so.
        LostMouseCapture += (_, _) => View.Released?.Invoke();
    }

    protected override bool OnDesk => true;

    /// <summary>Moves the window around the ball only when it has shifted, then draws the ball, hidden or not,
    /// taking the mouse or letting it through.</summary>
    public void Show(
        SnowballVector center, double radius, double angle, SnowballView.Decor decor, SnowmanLook look, bool hidden, bool takesMouse)
    {
        // The window spans the diameter plus padding on each side. With radius 20 and pad 5, that
        // is 50.
        var size = 2 * (radius + SnowballView.Pad(decor, radius));
        var wanted = new Frame(center.X - size / 2, center.Y - size / 2, size, size);
        var placed = Placed;
        // Moves under 0.2 leave the window where it is rather than placing it again.
        if (Math.Abs(placed.MinX - wanted.MinX) > .2 || Math.Abs(placed.MinY - wanted.MinY) > .2
            || Math.Abs(placed.Width - size) > .2) Place(wanted);
        View.Show(radius, angle, decor, look);
        View.Root.Opacity = hidden ? 0 : 1;
        IgnoresMouse = !takesMouse;
    }
}
