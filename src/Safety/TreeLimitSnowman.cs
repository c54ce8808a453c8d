using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace MeldaFen
{
    /// The limit notice's visitor. It walks in beside the panel, shows the notice, waves now and then, and walks off again.
    /// While one is on the desk, another arrival is ignored.
    internal sealed class TreeLimitSnowman : SnowballWindow
    {
        private const double PanelWidth = 322, PanelHeight = 176; /// the window around a bubble whose arrow points at the lip
        private const double Rest = 34;                  /// clear of the lip, left of the panel's seam
        private const double Outside = -50;              /// fully off the right edge, the window continuing past the desk
        private const double Speed = 100;                /// desk points per second, an unhurried stroll
        private const double WaveEvery = 4.5, WaveFor = 1.6;

        private readonly FrameworkElement _bubble;       /// echoes the panel's line and corner, so it reads as its speech
        private readonly ScaleTransform _pop = new ScaleTransform(0.85, 0.85);
        private readonly Canvas _floor = new Canvas { IsHitTestVisible = false };
        private readonly SnowmanFight.Puppet _puppet = new SnowmanFight.Puppet();
        private readonly Stopwatch _watch = Stopwatch.StartNew();

        private double _fromRight = Outside, _goal = Outside;
        private double _walked, _clock, _ticked;         /// the sway is not the slide, or it nods in place
        private double _hopAt = -10;                     /// seconds in, or -10 for no hop

        private static TreeLimitSnowman _open;           /// a second arrival is ignored while one is on the desk

        public static void Visit()
        {
            if (_open != null) return;
            var current = TreeScreens.Primary().Work;    /// the primary screen's work area
            _open = new TreeLimitSnowman(current);
            _open.OrderFront();
            _open.Perform();
        }

        private TreeLimitSnowman(Frame screen) : this(screen, new Grid()) { }

        private TreeLimitSnowman(Frame screen, Grid stage) : base(stage, PanelWidth, PanelHeight)
        {
            _bubble = Bubble();
            _bubble.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            _bubble.VerticalAlignment = VerticalAlignment.Bottom;
            _bubble.Margin = new Thickness(0, 0, 66, 26);
            _bubble.Opacity = 0;
            // The scale grows from the lower right corner, where the tail is, so the card pops out
            // of the tail.
            _bubble.RenderTransformOrigin = new Point(1, 1);
            _bubble.RenderTransform = _pop;
            stage.Children.Add(_bubble);

            // Added after the bubble, so the snowman draws over it. Stretched by the Grid, its
            // width is the window's.
            stage.Children.Add(_floor);
            _puppet.Attach(_floor);
            // The window hugs the work area's right edge at its MinY side, the same corner that
            // Points places at the lower edge.
            Place(new Frame(screen.MaxX - PanelWidth, screen.MinY, PanelWidth, PanelHeight));
            // Rendering is a static event, so it keeps this window alive and ticking until Perform
            // unsubscribes.
            CompositionTarget.Rendering += Tick;
        }

        private async void Perform()
        {
            _goal = Rest;
            // The walk in is 84 points (-50 to 34) at 100 per second, about 0.84 s, so the bubble
            // appears as it arrives.
            await Task.Delay(800);
            Talk(true);
            _hopAt = _clock;                          /// it climbs over the panel's line as it arrives
            await Task.Delay(4500);
            Talk(false);                              /// fades and pops out, then walks off past the right edge
            _goal = Outside;
            // The walk off is again 84 points, about 0.84 s, after the 0.3 s pop, so 1.3 s lets it
            // clear the edge before closing.
            await Task.Delay(1300);
            // Unsubscribe before Close so no tick runs against a closed window.
            CompositionTarget.Rendering -= Tick;
            Close();
            // Cleared last, so a Visit during the walk off is still ignored.
            _open = null;
        }

        private void Talk(bool shown)
        {
            var time = TimeSpan.FromSeconds(0.30);
            var ease = new BackEase { Amplitude = 0.3, EasingMode = EasingMode.EaseOut };
            // One animation drives both axes so they stay in step. Hiding returns to the starting
            // 0.85 rather than 0, since the opacity does the vanishing. BackEase overshoots the
            // target slightly, giving the pop.
            var pop = new DoubleAnimation(shown ? 1 : 0.85, time) { EasingFunction = ease };
            _pop.BeginAnimation(ScaleTransform.ScaleXProperty, pop);
            _pop.BeginAnimation(ScaleTransform.ScaleYProperty, pop);
            _bubble.BeginAnimation(OpacityProperty, new DoubleAnimation(shown ? 1 : 0, TimeSpan.FromSeconds(0.20)));
        }

        private void Tick(object sender, EventArgs e)
        {
            var now = _watch.Elapsed.TotalSeconds;
            // After a stall, or on the first frame, a long gap would teleport it. The 0.05 s cap
            // limits a step to 5 points.
            double dt = Math.Min(now - _ticked, 0.05);
            _ticked = now;
            _clock += dt;
            // Before layout there is no width to place against. The clock still runs, so wave and
            // hop timing carry on.
            if (_floor.ActualWidth <= 0) return;

            /// A constant pace, capped by what is left to walk.
            double gap = _goal - _fromRight;
            // At 60 fps a step is about 1.67 points. A smaller gap is taken whole, so it lands
            // exactly on the goal.
            double stride = Math.Clamp(gap, -Speed * dt, Speed * dt);
            _fromRight += stride;
            _walked += Math.Abs(stride);
            // gap is measured before the step, so the arrival frame still counts as walking. Null
            // asks for the standing pose.
            bool walking = Math.Abs(gap) > 0.5;
            double hopped = _clock - _hopAt;
            // Half a sine over 0.30 s, peaking at 12 points at 0.15 s. With _hopAt at -10, hopped
            // is at least 10, so nothing shows.
            double hop = hopped < 0.30 ? Math.Sin(hopped / 0.30 * Math.PI) * 12 : 0;  /// over the line at the turn-around
            _puppet.Show(_floor.ActualWidth - _fromRight, _goal == Outside ? 1 : -1,
                walking ? _walked : null,
                _clock % WaveEvery < WaveFor, hop, _clock);
        }

        /// Its voice: a white card with a red title band, and a tail toward the snowman.
        private static FrameworkElement Bubble()
        {
            var font = new FontFamily("Segoe UI, Yu Gothic UI, Meiryo UI, Malgun Gothic");
            /// The notice's title, flanked by two crystals, over a red band.
            var header = new StackPanel { Orientation = System.Windows.Controls.Orientation.Horizontal, HorizontalAlignment = System.Windows.HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
            header.Children.Add(Flake());
            // The family list is a fallback chain, so titles in other scripts still find a face.
            header.Children.Add(new TextBlock { Text = Localized.L.Tree.LimitTitle, FontFamily = font, FontSize = 11,
                FontWeight = FontWeights.Black, Foreground = Brushes.White, Margin = new Thickness(6, 0, 6, 0), VerticalAlignment = VerticalAlignment.Center });
            header.Children.Add(Flake());
            var band = new Border { Height = 28, CornerRadius = new CornerRadius(16, 16, 0, 0),
                Background = Brand.Vertical(Brand.Rgb(0.91, 0.20, 0.25, 1), Brand.Rgb(0.76, 0.10, 0.17, 1)), Child = header };

            var text = new TextBlock { Text = Localized.L.Tree.LimitLine,
                FontFamily = font, FontSize = 14, FontWeight = FontWeights.Bold,
                Foreground = Brand.Solid(Brand.Rgb(0.09, 0.17, 0.33, 1), 1),
                TextWrapping = TextWrapping.Wrap, Margin = new Thickness(14) };
            var card = new StackPanel();
            card.Children.Add(band);
            card.Children.Add(text);

            // Margin -11 pushes the tail past the card's right edge. Drawn under the card, only
            // that part shows.
            var tail = new Path { Data = Geometry.Parse("M 0,0 Q 9,12 18,15 Q 9,13.5 0,11.25 Z"), Fill = Brushes.White,
                Width = 18, Height = 15, HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Bottom, Margin = new Thickness(0, 0, -11, 14) };

            // A fixed width sets where the line wraps: 240 less the 14 margins leaves 212.
            var root = new Grid { Width = 240 };
            root.Children.Add(tail);
            root.Children.Add(new Border { CornerRadius = new CornerRadius(16), Background = Brushes.White, Child = card });
            root.Effect = new DropShadowEffect { Color = Brand.Rgb(0.10, 0.20, 0.45, 1), BlurRadius = 20, ShadowDepth = 4, Direction = 270, Opacity = 0.28 };
            return root;
        }

        private static TextBlock Flake() => new TextBlock { Text = "\u2744", FontFamily = new FontFamily("Segoe UI Symbol"),
            FontSize = 11, Foreground = Brushes.White, VerticalAlignment = VerticalAlignment.Center };
    }
}
