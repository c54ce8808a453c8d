using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;


namespace MeldaFen;

/// <summary>A small decorated tree topped with an amber star, drawn as vectors
/// so it still reads at 40 px.</summary>
internal sealed class LittleTree : FrameworkElement
{
    /// <summary>
    /// The tree is drawn 96 by 128 and ignores hit testing, so clicks fall through to whatever lies
    /// beneath it.
    /// </summary>
    public LittleTree()
    {
        Width = 96; Height = 128;
        IsHitTestVisible = false;
    }

    protected override void OnRender(DrawingContext drawingContext)
    {
        var d = drawingContext;
        var wreath = Brand.Solid(Brand.Rgb(0.80, 0.13, 0.16), 1);
        var gold = Brand.Solid(Brand.Rgb(0.95, 0.74, 0.25), 1);
        d.DrawRoundedRectangle(Brand.Solid(Brand.Rgb(0.42, 0.27, 0.16), 1), null, new Rect(41, 106, 14, 22), 2, 2);
        // Tiers go widest and lowest first, so each smaller tier above overlaps the one below it.
        foreach (var (apex, baseY, halfW, c) in new[]
        {
            (56.0, 110.0, 42.0, Brand.Rgb(0.09, 0.40, 0.24)),
            (33.0, 80.0, 32.0, Brand.Rgb(0.11, 0.47, 0.27)),
            (16.0, 52.0, 22.0, Brand.Rgb(0.14, 0.54, 0.31)),
        })
        {
            var g = new StreamGeometry();
            using (var s = g.Open())
            {
                // Each tier is a triangle centred on x = 48, with its apex at the given y and its
                // base halfW to either side.
                s.BeginFigure(new Point(48, apex), true, true);
                s.LineTo(new Point(48 + halfW, baseY), true, true);
                s.LineTo(new Point(48 - halfW, baseY), true, true);
            }
            g.Freeze();
            var b = Brand.Solid(c, 1);
            // The outline pen is the fill brush at width 5 with round joins, so each tier grows
            // 2.5 px all round and its corners come out rounded.
            d.DrawGeometry(b, new Pen(b, 5) { LineJoin = PenLineJoin.Round }, g);
        }
        // The baubles are drawn after the tiers so they sit on top.
        foreach (var (x, y, brush) in new[]
        {
            (42.0, 42.0, wreath), (55.0, 37.0, gold), (35.0, 70.0, gold), (60.0, 72.0, wreath),
            (48.0, 60.0, Brushes.White), (24.0, 102.0, wreath), (43.0, 97.0, gold), (63.0, 103.0, Brushes.White), (75.0, 100.0, wreath),
        })
            d.DrawEllipse(brush, null, new Point(x, y), 3.5, 3.5);

        // The star has ten points 36 degrees apart, alternating between radius 10 and 4.2. The
        // first point is at -90 degrees, so at k = 0 it lands at (48, 1), the tip.
        var star = new StreamGeometry();
        using (var s = star.Open())
            for (var k = 0; k < 10; k++)
            {
                var a = k * Math.PI / 5 - Math.PI / 2;
                var r = k % 2 == 0 ? 10.0 : 4.2;
                var p = new Point(48 + Math.Cos(a) * r, 11 + Math.Sin(a) * r);
                if (k == 0) s.BeginFigure(p, true, true); else s.LineTo(p, true, true);
            }
        star.Freeze();
        d.DrawGeometry(gold, null, star);
    }
}

/// <summary>The sleigh with its deer and two snowmen tossing a snowball, in one canvas at the foot
/// of the window. The sleigh is drawn once into a frozen image; each deer is two stacked images,
/// body and head, with their own transforms.</summary>
/// <remarks>The clock only ticks while the canvas is loaded and visible: a hidden window has nothing to
/// animate.</remarks>
internal sealed class GroundLife : Canvas
{
    /// <remarks>Where each snowman comes to rest.</remarks>
    static readonly double[] Spots = { 790, 915 };
    /// <summary>
    /// Snowman 0 arrives at 0.4 + 2.6 = 3.0 s and snowman 1 at 1.2 + 1.6 = 2.8 s. Both arrivals
    /// come before PlayFrom, so no throw starts while either is still running in.
    /// </summary>
    const double SleighLeft = 495, SnowmanSize = 64, Tall = 86, Entrance = 1030, PlayFrom = 4.2, ThrowEvery = 2.4;
    /// <remarks>Thirty a second is plenty for a scene that moves on seconds.</remarks>
    const double FrameTime = 1 / 30d;

    readonly System.Diagnostics.Stopwatch _clock = new();
    readonly List<(Canvas Body, RotateTransform Head, TranslateTransform Bounce, RotateTransform Leg)> _deer = new();
    readonly (Snowman Pose, Snowman Stop, TranslateTransform Move, RotateTransform Turn, ScaleTransform Face)[] _snowmen = new (Snowman, Snowman, TranslateTransform, RotateTransform, ScaleTransform)[2];
    readonly Ellipse _ball = new() { Width = 10, Height = 10, Fill = Brushes.White, Visibility = Visibility.Collapsed };
    /// <summary>
    /// With client-area animation off, the scene is drawn once at t = 100 and never ticks. At that
    /// time both snowmen stand at their spots, and the beat phase is about 0.92, so no ball is in
    /// flight.
    /// </summary>
    readonly bool _still = !SystemParameters.ClientAreaAnimation;
    /// <summary>
    /// Starting at -1 makes the first tick draw whatever the clock reads.
    /// </summary>
    double _drawn = -1;

    public GroundLife()
    {
        Width = 980; Height = 150;
        IsHitTestVisible = false;

        // The sleigh sits on the floor of the canvas: its top is 150 - 86 = 64.
        var sleigh = new Canvas { Width = SantaPanel.Length, Height = Tall };
        Canvas.SetLeft(sleigh, SleighLeft);
        Canvas.SetTop(sleigh, Height - Tall);
        sleigh.Children.Add(Picture(context => SantaPanel.DrawSleigh(context, false), SantaPanel.Length, Tall));
        for (var d = 0; d < SantaPanel.DeerAt.Length; d++)
        {
            var span = new Canvas { Width = 58, Height = 66 };
            Canvas.SetLeft(span, SantaPanel.DeerAt[d]);
            Canvas.SetTop(span, 18);
            var swing = new RotateTransform();
            for (var i = 0; i < SantaPanel.Hips.Length; i++)
            {
                var c = i % 2 == 0 ? Brand.Rgb(0.42, 0.27, 0.16) : Brand.Rgb(0.55, 0.36, 0.21);
                var leg = new Canvas { Width = 4.5, Height = 20 };
                leg.Children.Add(new Border { Width = 4.5, Height = 20, CornerRadius = new CornerRadius(2), Background = Brand.Solid(c, 1) });
                leg.Children.Add(new Border { Width = 4.5, Height = 4, CornerRadius = new CornerRadius(1.5), Background = Brand.Solid(Brand.Rgb(0.16, 0.12, 0.10), 1) });
                Canvas.SetTop(leg.Children[^1], 16);
                Canvas.SetLeft(leg, SantaPanel.Hips[i] - 2.25);
                Canvas.SetTop(leg, 44);
                // Only the fourth leg swings, pivoting on its top centre. If Hips has fewer than
                // four entries, swing stays unattached and Step turns nothing.
                if (i == 3) { swing = new RotateTransform(0, 2.25, 0); leg.RenderTransform = swing; }
                span.Children.Add(leg);
            }
            // The body goes over the legs and under the head: the body from 24 down, the head above 26.
            var bounce = new TranslateTransform();
            // The bounce moves body and head together, while the legs stay outside pose and keep
            // still.
            var pose = new Canvas { Width = 58, Height = 66, RenderTransform = bounce };
            pose.Children.Add(Picture(SantaPanel.DrawDeer, 58, 66, new Rect(0, 24, 58, 42)));
            // The head pivots at (41, 24), inside the band where the head and body clips overlap.
            var lift = new RotateTransform(0, 41, 24);
            var head = Picture(SantaPanel.DrawDeer, 58, 66, new Rect(0, 0, 58, 26));
            head.RenderTransform = lift;
            pose.Children.Add(head);
            span.Children.Add(pose);
            sleigh.Children.Add(span);
            _deer.Add((span, lift, bounce, swing));
        }
        Children.Add(sleigh);

        for (var s = 0; s < 2; s++)
        {
            var move = new TranslateTransform();
            // The turn pivots at the snowman's base, 0.4 of its width in. The mirror is centred on
            // the same vertical line, so flipping does not shift the figure.
            var turn = new RotateTransform(0, SnowmanSize * 0.4, SnowmanSize);
            var face = new ScaleTransform(1, 1, SnowmanSize * 0.4, 0);
            // Mirror first, then tilt, then move. A different order would swing or flip the figure
            // about the wrong point.
            var group = new TransformGroup();
            group.Children.Add(face);
            group.Children.Add(turn);
            group.Children.Add(move);
            var pose = new Snowman(SnowmanSize, false) { RenderTransform = group };
            // Both poses share one transform group, so swapping between them never jumps.
            var stop = new Snowman(SnowmanSize, true) { RenderTransform = group, Visibility = Visibility.Collapsed };
            Canvas.SetTop(pose, Height - SnowmanSize);
            Canvas.SetTop(stop, Height - SnowmanSize);
            Children.Add(pose);
            Children.Add(stop);
            _snowmen[s] = (pose, stop, move, turn, face);
        }
        // The snowball, drawn over both snowmen.
        Children.Add(_ball);

        Loaded += (_, _) => { _clock.Restart(); CompositionTarget.Rendering += Tick; Step(_still ? 100 : 0); };
        Unloaded += (_, _) => CompositionTarget.Rendering -= Tick;
        // Stop ticking while hidden.
        IsVisibleChanged += (_, _) =>
        {
            // Removing first means the handler is never attached twice. Removing a handler that is
            // not attached does nothing.
            CompositionTarget.Rendering -= Tick;
            if (IsVisible && IsLoaded) CompositionTarget.Rendering += Tick;
        };
    }

    /// <summary>One sprite drawn once into a frozen image, flipped upright. <paramref name="keep"/>,
    /// when given, is the part of the drawing that survives; the rest is clipped away.</summary>
    static Image Picture(Action<DrawingContext> draw, double width, double height, Rect? keep = null)
    {
        var group = new DrawingGroup();
        using (var context = group.Open())
        {
            // The clip is pushed before the flip, so keep is in the image's own y-down
            // coordinates.
            if (keep is { } k) context.PushClip(new RectangleGeometry(k));
            // This flip maps y to height - y, so drawings made with y upwards come out upright.
            // For example, y = 0 lands at the bottom.
            context.PushTransform(new MatrixTransform(1, 0, 0, -1, 0, height));
            draw(context);
            context.Pop();
            if (keep is not null) context.Pop();
            // The transparent rectangle sits outside the clip and fixes the image bounds at width
            // by height. Clipped parts therefore keep their places instead of shrinking to their
            // ink.
            context.DrawRectangle(Brushes.Transparent, null, new Rect(0, 0, width, height));
        }
        group.Freeze();
        return new Image { Source = new DrawingImage(group), Width = width, Height = height, Stretch = Stretch.None };
    }

    void Tick(object? sender, EventArgs e)
    {
        if (_still) return;
        var now = _clock.Elapsed.TotalSeconds;
        // Rendering fires at the display rate, so this keeps redraws to about thirty a second.
        if (now - _drawn < FrameTime) return;
        _drawn = now;
        Step(now);
    }

    /// <summary>A half-sine swell lasting <paramref name="lasting"/> seconds, once every
    /// <paramref name="every"/> seconds, resting at zero in between - carries a bounce or a sway.</summary>
    static double Pulse(double t, double every, double lasting)
    {
        var phase = t % every;
        // Example with every = 5 and lasting = 0.6: the value peaks at 1 at phase 0.3 and is 0
        // from 0.6 to 5.
        return phase < lasting ? Math.Sin(phase / lasting * Math.PI) : 0;
    }

    void Step(double t)
    {
        for (var d = 0; d < _deer.Count; d++)
        {
            // Each deer's offset puts it out of step with the others.
            var offset = d * 1.7;
            var (_, head, bounce, leg) = _deer[d];
            // Angles are in radians here and converted to degrees for RotateTransform. This kick
            // tops out near 20 degrees.
            leg.Angle = -Pulse(t + offset * 2, 5, 0.6) * 0.35 * 180 / Math.PI;
            bounce.Y = -Math.Sin(t * 1.6 + offset) * 0.6;
            head.Angle = -(Math.Sin(t * 0.9 + offset) * 0.035 + Pulse(t + offset * 3, 7, 1.2) * 0.16) * 180 / Math.PI;
        }
        for (var s = 0; s < 2; s++)
        {
            var (pose, stop, move, turn, face) = _snowmen[s];
            // staggered entrance from the right, easing out.
            var start = s == 0 ? 0.4 : 1.2;
            var lasting = s == 0 ? 2.6 : 1.6;
            var ease = Math.Clamp((t - start) / lasting, 0, 1);
            // Quadratic ease-out. For snowman 0 at t = 1.7, ease is 0.5 and the factor 0.75, so x
            // = 1030 - 240 × 0.75 = 850.
            var x = Entrance + (Spots[s] - Entrance) * (1 - (1 - ease) * (1 - ease));
            var running = ease < 1;
            var (lift, tip, stood) = Playing(s, t);
            // While running, a hop replaces whatever Playing returned.
            if (running) { lift = Math.Abs(Math.Sin(t * 9)) * 5; tip = Math.Sin(t * 9) * 5; }
            // Both run in mirrored. Once in place, snowman 0 turns back, so the two face each
            // other.
            face.ScaleX = (s == 0 && !running) ? 1 : -1;
            turn.Angle = tip;
            // x is the pivot line, not the left edge.
            move.X = x - SnowmanSize * 0.4;
            move.Y = -lift;
            pose.Visibility = stood ? Visibility.Collapsed : Visibility.Visible;
            stop.Visibility = stood ? Visibility.Visible : Visibility.Collapsed;
        }
        if (Turn(t) is (var turns, var phase) && phase >= 0.15 && phase < 0.55)
        {
            // the ball arcs from one snowman to the other, the direction alternating each throw.
            var p = (phase - 0.15) / 0.4;
            var from = Spots[0] + 22;
            var to = Spots[1] - 22;
            // Even turns throw from snowman 0 to 1, and odd turns the other way, matching the
            // thrower chosen in Playing.
            var across = turns % 2 == 0 ? from + (to - from) * p : to + (from - to) * p;
            Canvas.SetLeft(_ball, across - 5);
            // The ball starts and ends at a top of 102 and peaks 42 px higher, at 60, halfway
            // across.
            Canvas.SetTop(_ball, Height - 10 - 38 - Math.Sin(p * Math.PI) * 42);
            _ball.Visibility = Visibility.Visible;
        }
        else _ball.Visibility = Visibility.Collapsed;
    }

    /// <summary>The throw between the two snowmen.</summary>
    /// <param name="t">The clock in seconds.</param>
    /// <returns>Turn is null before the first throw.</returns>
    static (int Value, double Phase)? Turn(double t)
    {
        if (t < PlayFrom) return null;
        var beat = (t - PlayFrom) / ThrowEvery;
        // For example, t = 5.4 gives beat 0.5, turn 0 and phase 0.5.
        return ((int)beat, beat - Math.Floor(beat));
    }

    /// <summary>Lift, tilt and whether the figure is taking its stop.
    /// Sways in place between throws.</summary>
    static (double Lift, double Tip, bool Stood) Playing(int index, double t)
    {
        var sway = Math.Sin(t * 2 + index * 2) * 1.5;
        // Before play begins, both only sway.
        if (Turn(t) is not var (turns, phase)) return (0, sway, false);
        var lean = index == 0 ? -1 : 1;
        // The thrower leans back to 8 degrees, then swings through to -6 degrees by phase 0.30,
        // showing its stop pose throughout.
        if (index == turns % 2)
        {
            if (phase < 0.15) return (0, lean * 8 * phase / 0.15, true);
            if (phase < 0.30) return (0, lean * (8 - 14 * (phase - 0.15) / 0.15), true);
            return (0, sway, false);
        }
        // The other figure moves only between phases 0.55 and 0.80, as the ball lands.
        if (phase is < 0.55 or >= 0.80) return (0, sway, false);
        // lifts and leans into the throw - one swell.
        var throwing = Math.Sin((phase - 0.55) / 0.25 * Math.PI);
        return (throwing * 6, lean * throwing * 10, false);
    }
}
