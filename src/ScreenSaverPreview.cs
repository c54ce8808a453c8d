/*
 * Embeds a WPF child window in the given parent window handle and shows the next screen saver's
 * picture under a layer of falling snow. Start checks the parent and loads the bitmap, adopts the
 * parent's DPI awareness, then sizes an HwndSource to the parent's client area in
 * device-independent units. Snow then builds the flakes and hooks Fall to every WPF render frame.
 * The application shuts down when the source is disposed or when a once-a-second poll finds the
 * parent window gone.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using Application = System.Windows.Application;
using Brushes = System.Windows.Media.Brushes;
using Canvas = System.Windows.Controls.Canvas;
using Grid = System.Windows.Controls.Grid;

namespace MeldaFen;

/// Screen saver preview: paints the next saver picture with falling snow inside the
/// small preview window of the Windows screen-saver picker.
internal sealed class ScreenSaverPreview
{
    /// <summary>
    /// One flake per 300 square units of preview: a 150 by 100 pane gives 15000 / 300 = 50 flakes,
    /// clamped to between 20 and 400.
    /// </summary>
    const double FlakeArea = 300;

    readonly List<Flake> _flakes = [];
    readonly Stopwatch _clock = Stopwatch.StartNew();
    /// <summary>
    /// Stopwatch seconds at the previous frame; it starts at 0, so the first step is measured from
    /// construction and capped like any other.
    /// </summary>
    double _last;
    /// <summary>
    /// Preview size in device-independent units, set in Start before Snow reads it.
    /// </summary>
    double _width, _height;

    [DllImport("user32")] static extern bool GetClientRect(nint window, out RECT rect);
    [DllImport("user32")] static extern bool IsWindow(nint window);
    [DllImport("user32")] static extern nint GetWindowDpiAwarenessContext(nint window);
    [DllImport("user32")] static extern nint SetThreadDpiAwarenessContext(nint context);

    /// <summary>
    /// Returns false and creates nothing when the parent is not a window, its client area is empty,
    /// no saver is picked or its bitmap fails to load.
    /// </summary>
    public static bool Start(nint parent)
    {
        if (!IsWindow(parent) || !GetClientRect(parent, out var area) ||
            area.Width <= 0 || area.Height <= 0) return false;
        if (ScreenSaver.Next() is not { } pick
            || ScreenSaverRun.Load(pick.Path, 400) is not { } bitmap) return false;

        // WPF sizes content by DPI: take the parent window's awareness so the child
        // lays out at the same scaling as the pane it sits in.
        SetThreadDpiAwarenessContext(GetWindowDpiAwarenessContext(parent));
        var preview = new ScreenSaverPreview();

        var source = new HwndSource(
            new HwndSourceParameters("MeldaFen preview", area.Width, area.Height)
            {
                ParentWindow = parent,
                PositionX = 0,
                PositionY = 0,
                WindowStyle = 0x54000000, // WS_CHILD | WS_VISIBLE
            });
        // TransformFromDevice converts pixels to layout units: at 150% scaling M11 is 1/1.5, so a
        // 300 pixel wide pane becomes 200 units; without a composition target the scale stays 1.
        var scale = source.CompositionTarget?.TransformFromDevice.M11 ?? 1;
        preview._width = area.Width * scale;
        preview._height = area.Height * scale;

        var root = new Grid
        {
            Background = Brushes.Black,
            ClipToBounds = true,
            Width = preview._width,
            Height = preview._height,
        };
        root.Children.Add(ScreenSaverRun.Picture(bitmap));
        var sky = new Canvas { IsHitTestVisible = false };
        root.Children.Add(sky);
        source.RootVisual = root;

        // Snow must run after the size fields are set, since flake count and positions depend on
        // them.
        preview.Snow(sky);
        source.Disposed += (_, _) => Application.Current.Shutdown();

        // The picker may destroy the parent without telling the child: poll for it.
        var watch = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
        watch.Tick += (_, _) =>
        {
            if (IsWindow(parent)) return;
            watch.Stop();
            Application.Current.Shutdown();
        };
        watch.Start();
        return true;
    }

    void Snow(Canvas sky)
    {
        var count = (int)Math.Clamp(_width * _height / FlakeArea, 20, 400);
        for (var n = 0; n < count; n++)
        {
            var size = EffectMath.RandD(1.2, 3.2);
            var dot = new Ellipse
            {
                Width = size,
                Height = size,
                Fill = Brushes.White,
                Opacity = EffectMath.RandD(0.55, 0.95),
            };
            // Starting Y spans one height above the top down to the bottom, so flakes enter
            // gradually; Speed grows with dot size, so a size 2 flake keeps its drawn base speed
            // and bigger ones fall faster.
            _flakes.Add(new Flake
            {
                Dot = dot,
                X = EffectMath.RandD(0, _width),
                Y = EffectMath.RandD(-_height, _height),
                Speed = EffectMath.RandD(10, 24) * size / 2,
                Sway = EffectMath.RandD(2, 6),
                Phase = EffectMath.RandD(0, Math.PI * 2),
            });
            sky.Children.Add(dot);
        }
        CompositionTarget.Rendering += (_, _) => Fall();
    }

    void Fall()
    {
        var now = _clock.Elapsed.TotalSeconds;
        // Capping the step at 0.1 seconds keeps flakes from jumping after a stalled or delayed
        // frame.
        var step = Math.Min(now - _last, 0.1);
        _last = now;
        foreach (var flake in _flakes)
        {
            flake.Y += flake.Speed * step;
            // The 4-unit margin exceeds the largest dot size of 3.2, so flakes wrap only once
            // fully off screen and re-enter just above the top at a new X.
            if (flake.Y > _height + 4)
            {
                flake.Y = -4;
                flake.X = EffectMath.RandD(0, _width);
            }
            // Sway is added only to the drawn position, not stored in X; sin(now × 0.8) repeats
            // about every 7.85 seconds.
            Canvas.SetLeft(flake.Dot, flake.X + Math.Sin(now * 0.8 + flake.Phase) * flake.Sway);
            Canvas.SetTop(flake.Dot, flake.Y);
        }
    }

    sealed class Flake
    {
        public required Ellipse Dot;
        public double X;
        public double Y;
        public double Speed;
        public double Sway;
        public double Phase;
    }
}
