/*
 * Shows a friend request as a small panel placed against the right edge of a screen frame, where a
 * snowman puppet walks in from past the panel's edge. A speech bubble then pops up with yes and no
 * pills, and the chosen answer goes to a callback before the snowman walks back out. Watch hooks
 * the friend list's sync so the first pending request is shown, and a static field keeps a second
 * panel from opening while one is up. A per-frame render handler moves the snowman toward a goal
 * offset and passes the pose to the puppet. The file also holds the menu action that falls back to
 * the Friends tab when no train can be sent, and a badge counting waiting requests.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Drawing = System.Windows.Media;

namespace MeldaFen
{
    /// A snowman walks into the corner with a friend request and carries
    /// the answer back.
    internal sealed class FriendRequestSnowman : SnowballWindow
    {
        /// <summary>
        /// Rest and Outside are offsets from the panel's right edge, and Outside is negative so the
        /// snowman starts beyond it. Speed is in units per second, so walking from -50 to 34 covers
        /// 84 units in about 0.84 s. WaveEvery, WaveFor and Waits are seconds.
        /// </summary>
        const double PanelWidth = 360, PanelHeight = 190, Rest = 34, Outside = -50,
                     Speed = 100, WaveEvery = 4.5, WaveFor = 1.6, Waits = 90;
        /// <summary>
        /// Holds the one panel on screen; Leave clears it only after Close.
        /// </summary>
        static FriendRequestSnowman open;
        readonly FrameworkElement bubble;
        readonly ScaleTransform pop = new(0.85, 0.85);
        readonly Canvas floor = new() { IsHitTestVisible = false };
        readonly SnowmanFight.Puppet doll = new();
        readonly System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
        StackPanel buttons;
        readonly Action<bool> answer;
        /// <summary>
        /// hopAt starts at -10 so the first frames see an age far over 0.3 and do not hop.
        /// </summary>
        double fromRight = Outside, goal = Outside, walked, clock, ticked, hopAt = -10;
        bool shown, answering;

        public static void Watch(Friends friends)
        {
            // Every sync offers the first request, but Show returns early while a panel is already
            // open.
            friends.Synced += () =>
            {
                if (friends.Requests.Count == 0) return;
                var request = friends.Requests[0];
                Show(request, async yes =>
                {
                    // The callback returns at its first await, so Answer goes on to Leave without
                    // waiting; any exception from the call is caught and dropped.
                    try { await friends.Answer(request, yes); } catch { /* gone already */ }
                });
            };
        }

        public static void Show(FriendRequest request, Action<bool> answer)
        {
            if (open is not null) return;   // one request at a time
            var snowman = new FriendRequestSnowman(TreeScreens.Primary().Item2, request, answer);
            open = snowman;
            snowman.OrderFront();
            snowman.Perform();
            Analytics.Capture("friend request shown");
        }

        /// <summary>
        /// Chaining hands one fresh Grid both to the base as content and to the body that fills it.
        /// </summary>
        FriendRequestSnowman(Frame screen, FriendRequest request, Action<bool> answer)
            : this(screen, request, answer, new Grid())
        { }

        FriendRequestSnowman(Frame screen, FriendRequest request, Action<bool> answer, Grid stage)
            : base(stage, PanelWidth, PanelHeight)
        {
            this.answer = answer;
            bubble = Bubble(request.From);
            bubble.HorizontalAlignment = HorizontalAlignment.Right;
            bubble.VerticalAlignment = VerticalAlignment.Bottom;
            bubble.Margin = new Thickness(0, 0, 66, 26);   // resting just left of the snowman
            // The bubble stays invisible and ignores clicks until Talk(true).
            bubble.Opacity = 0;
            bubble.IsHitTestVisible = false;
            // Scaling from the lower right makes the pop grow out of the tail corner.
            bubble.RenderTransformOrigin = new Point(1, 1);
            bubble.RenderTransform = pop;

            stage.Children.Add(floor);
            stage.Children.Add(bubble);
            doll.Attach(floor);
            Place(new Frame(screen.MaxX - PanelWidth, screen.MinY, PanelWidth, PanelHeight));

            IgnoresMouse = false;   // the buttons take clicks
            // Leave unsubscribes this before closing the window.
            CompositionTarget.Rendering += Tick;
        }

        async void Perform()
        {
            // The 800 ms delay roughly covers the 0.84 s walk to Rest before the bubble appears.
            goal = Rest;                       // walk in first
            await Task.Delay(800);
            Talk(true);
            hopAt = clock;                     // hop as the message lands
            await Task.Delay(TimeSpan.FromSeconds(Waits));
            // If the user answered already, shown is false and the timer does nothing.
            if (shown) Leave();
        }

        async void Leave()
        {
            // Talk(false) clears shown, so a second call, such as the timer after an answer,
            // returns here.
            if (!shown) return;
            Talk(false);
            IgnoresMouse = true;
            goal = Outside;                    // walks back out
            // 1400 ms leaves room for the 84-unit walk out and the bubble fade before the window
            // closes.
            await Task.Delay(1400);
            CompositionTarget.Rendering -= Tick;
            Close();
            open = null;
        }

        void Answer(bool yes)
        {
            // A second click, or clicking the other pill, is ignored, so the callback runs at most
            // once; the dimmed pills show the answer was taken.
            if (answering) return;
            answering = true;
            if (buttons is not null) buttons.Opacity = 0.6;
            answer(yes);
            Leave();
        }

        /// <summary>
        /// The parameter shadows the field. Scale eases to 1 or 0.85 over 0.3 s with a slight
        /// overshoot, while opacity fades over 0.2 s.
        /// </summary>
        void Talk(bool shown)
        {
            this.shown = shown;
            bubble.IsHitTestVisible = shown;
            var spring = new BackEase { Amplitude = 0.3, EasingMode = EasingMode.EaseOut };
            var grow = new DoubleAnimation(shown ? 1 : 0.85, TimeSpan.FromSeconds(0.3)) { EasingFunction = spring };
            pop.BeginAnimation(ScaleTransform.ScaleXProperty, grow);
            pop.BeginAnimation(ScaleTransform.ScaleYProperty, grow);
            bubble.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(shown ? 1 : 0, TimeSpan.FromSeconds(0.2)));
        }

        void Tick(object sender, EventArgs e)
        {
            // dt is capped at 0.05 s, so after a one-second stall the snowman moves only 5 units;
            // clock advances by the capped value and lags real time after stalls.
            double now = watch.Elapsed.TotalSeconds, dt = Math.Min(now - ticked, 0.05);
            ticked = now; clock += dt;
            // Before layout the floor has no width, so nothing is drawn, but time still advances.
            if (floor.ActualWidth <= 0) return;

            double gap = goal - fromRight;
            // At a 16 ms frame the step is at most 1.6 units; a smaller gap is closed exactly, so
            // fromRight lands on the goal.
            double step = Math.Clamp(gap, -Speed * dt, Speed * dt);
            fromRight += step;
            walked += Math.Abs(step);
            // Within 0.5 units the snowman counts as standing, and the puppet gets null instead of
            // the walked distance.
            bool moving = Math.Abs(gap) > 0.5;

            double age = clock - hopAt;
            // A half sine over 0.3 s, peaking at 12 units when age is 0.15.
            double hop = age < 0.3 ? Math.Sin(age / 0.3 * Math.PI) * 12 : 0;

            // It faces 1 while heading out and -1 otherwise, and waves during the first 1.6 s of
            // every 4.5 s cycle.
            doll.Show(floor.ActualWidth - fromRight,   // fromRight → left in its floor
                      goal == Outside ? 1 : -1,
                      moving ? walked : null,
                      clock % WaveEvery < WaveFor,
                      hop, clock);
        }

        /// <summary>
        /// Builds a white rounded card with a blue header, the request line and two pills, plus a
        /// tail and a shadow. It also stores the pill row in the buttons field, so buttons is set
        /// once the constructor has run.
        /// </summary>
        FrameworkElement Bubble(string from)
        {
            var ink = Brand.Rgb(0.09, 0.17, 0.33, 1);
            var face = CardParts.Face;
            var banner = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Children =
                {
                    Flake(), // decorative snowflake
                    new TextBlock { Text = Localized.L.Friends.RequestTitle, FontFamily = face, FontSize = 11,
                                    FontWeight = FontWeights.Black, Foreground = Brushes.White,
                                    Margin = new Thickness(6, 0, 6, 0), VerticalAlignment = VerticalAlignment.Center },
                    Flake(), // decorative snowflake
                },
            };
            var headBand = new Border
            {
                Height = 28,
                CornerRadius = new CornerRadius(16, 16, 0, 0),
                Background = Brand.Vertical(Brand.Rgb(0.2, 0.55, 0.95, 1), Brand.Rgb(0.12, 0.4, 0.85, 1)),
                Child = banner,
            };

            var line = new TextBlock { Text = Localized.L.Friends.RequestLine(from), FontFamily = face, FontSize = 14,
                                       FontWeight = FontWeights.Bold, Foreground = Brand.Solid(ink, 1), TextWrapping = TextWrapping.Wrap };

            // Kept in a field so Answer can dim it.
            buttons = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 10, 0, 0) };
            buttons.Children.Add(Pill(Localized.L.Friends.Yes, Brand.Rgb(0.8, 0.13, 0.2, 1), Colors.White, () => Answer(true)));
            var no = Pill(Localized.L.Friends.No, Brand.Rgb(0.93, 0.95, 0.98, 1), ink, () => Answer(false));
            no.Margin = new Thickness(8, 0, 0, 0);
            buttons.Children.Add(no);

            var body = new StackPanel { Margin = new Thickness(14) };
            body.Children.Add(line);
            body.Children.Add(buttons);

            var bubble = new StackPanel();
            bubble.Children.Add(headBand);
            bubble.Children.Add(body);

            // The tail points at the snowman from the bubble's lower right.
            var content = new Grid { Width = 270 };
            // Added before the card so the card draws over the tail's left part; the negative
            // right margin pushes it past the content edge toward the snowman.
            content.Children.Add(new System.Windows.Shapes.Path
            {
                Data = Drawing.Geometry.Parse("M0,0 Q9,12 18,15 Q9,13.5 0,11.25 Z"), Fill = Brushes.White, Width = 18, Height = 15,
                HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Bottom,
                Margin = new Thickness(0, 0, -11, 14),
            });
            content.Children.Add(new Border
            {
                CornerRadius = new CornerRadius(16),
                Background = Brushes.White,
                Child = bubble,
            });
            content.Effect = new Drawing.Effects.DropShadowEffect
            {
                Color = Brand.Rgb(0.1, 0.2, 0.45, 1), BlurRadius = 20, ShadowDepth = 4, Direction = 270, Opacity = 0.28,
            };
            return content;
        }

        /// <summary>
        /// The automation name repeats the label so assistive tools can name the pill; the result
        /// is whatever CardParts.Clickable returns for it.
        /// </summary>
        static Border Pill(string text, Color fill, Color ink, Action clicked)
        {
            var pill = new Border
            {
                Height = 28, Padding = new Thickness(14, 0, 14, 0), CornerRadius = new CornerRadius(14),
                Background = Brand.Solid(fill, 1),
                Child = new TextBlock { Text = text, FontFamily = CardParts.Face, FontSize = 12,
                                        FontWeight = FontWeights.Bold, Foreground = Brand.Solid(ink, 1),
                                        VerticalAlignment = VerticalAlignment.Center },
            };
            AutomationProperties.SetName(pill, text);
            return CardParts.Clickable(pill, clicked);
        }

        /// <summary>
        /// A named symbol font is set for the flake glyph.
        /// </summary>
        static TextBlock Flake() => new()
        {
            Text = "❄", FontFamily = new Drawing.FontFamily("Segoe UI Symbol"), FontSize = 11,
            Foreground = Brushes.White, VerticalAlignment = VerticalAlignment.Center,
        };
    }

    /// Send a train from the menu.
    internal static class TrainMenu
    {
        /// The root installs this.
        public static Action? OpenFriends { get; set; }

        /// <summary>
        /// Summon is only called when a shared list with recipients exists; if any check fails or
        /// Summon reports NoSnow, the Friends tab opens and the OpenFriends hook runs if set.
        /// </summary>
        public static void Send()
        {
            Analytics.Capture("menu clicked", new System.Collections.Generic.Dictionary<string, object?> { ["item"] = "send train" });
            var friends = Friends.Shared;
            if (friends == null || friends.Recipients.Count == 0 || friends.Summon(null) == Summons.NoSnow)
            {
                HomeView.Show(HomeView.Tab.Friends);
                OpenFriends?.Invoke();
            }
        }
    }

    /// A red dot on Friends while someone is waiting, so nobody has to go looking.
    internal static class FriendsBadge
    {
        const string SeenKey = "seenFriendsTab";
        static event Action? Seen;

        /// A visit to Friends: the dot no longer shows without requests.
        public static void MarkSeen()
        {
            // Runs once in the life of the stored preference: once the key is true, later visits
            // return without raising Seen.
            if (Prefs.Bool(SeenKey)) return;
            Prefs.Set(SeenKey, true);
            Seen?.Invoke();
        }

        /// Stands beside the title with no room of its own.
        public static FrameworkElement Around(TextBlock title)
        {
            // The badge's negative left margin pulls it back against the title.
            var row = new StackPanel { Orientation = Orientation.Horizontal, Children = { title } };
            var count = new TextBlock
            {
                FontSize = 10, FontWeight = FontWeights.Bold, Foreground = Brushes.White,
                HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center,
            };
            Border badge = new()
            {
                MinWidth = 16, Height = 16, Padding = new Thickness(4, 0, 4, 0), CornerRadius = new CornerRadius(8),
                // iOS's badge red.
                Background = Brand.Solid(Brand.Rgb(1, 0.23, 0.19, 1), 1),
                VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(-8, 0, 12, 0),
                Child = count,
            };
            row.Children.Add(badge);

            void visibility()
            {
                int n = Friends.Shared?.Requests.Count ?? 0;
                // Shown until the tab has been visited once; after that only
                // requests show it, and the count says how many.
                badge.Visibility = n > 0 || !Prefs.Bool(SeenKey) ? Visibility.Visible : Visibility.Collapsed;
                // With no requests and the tab not yet visited, the badge still reads 1.
                count.Text = Math.Max(1, n).ToString();
            }
            visibility();
            // Ui.Watch gets one action that subscribes to Changed and one that unsubscribes; each
            // reads Friends.Shared when called, and a null list skips the step.
            Ui.Watch(row, () => { if (Friends.Shared is { } f) f.Changed += visibility; },
                          () => { if (Friends.Shared is { } f) f.Changed -= visibility; });
            // MarkSeen raises Seen, which re-runs this check on every badge built here.
            Seen += visibility;
            return row;
        }
    }
}
