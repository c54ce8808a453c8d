/*
 * Shows a borderless, always-on-top window in the bottom-right corner of the work area. A puppet
 * walks in from the right edge and pops up a speech bubble asking whether to show what is new. If
 * the answer is yes, it pages through a deck of illustrated cards. ShowOnce and Open keep only one
 * window at a time. The constructor hooks a per-frame Tick that moves the puppet toward _goal,
 * while Arrive, Accept, Refuse, Next and Leave drive the script by changing _stage, _goal and the
 * content of _slot. Both answers set SeenKey, so ShowOnce stays quiet afterwards. The deck depends
 * on which earlier news flags are set in Prefs, and each card's art comes from a live Preview
 * builder or, failing that, a PNG.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace MeldaFen;

sealed class ChristmasNews : Window
{
    static readonly Color Ink = Brand.Rgb(0.09, 0.17, 0.33);
    static readonly Color Berry = Brand.Rgb(0.8, 0.13, 0.2);
    static readonly FontFamily Face = new("Segoe UI, Yu Gothic UI, Meiryo UI, Malgun Gothic");

    /// <summary>
    /// The first three flags are only read, to pick the deck; SeenKey is the one this window
    /// writes, and it gates ShowOnce.
    /// </summary>
    const string SeenFirstKey = "seenChristmasNews";
    const string SeenSendThemKey = "seenSendThemNews";
    const string SeenWeatherKey = "seenWeatherNews";
    const string SeenKey = "seenDayAndNightNews";

    /// <summary>
    /// Keys matched in Preview to build live art; keys with no builder there, such as "news-yeti",
    /// fall through to a PNG of that name in Picture.
    /// </summary>
    const string DaylongArt = "daylong";
    const string PaintingsArt = "paintings";
    const string ShootingStarsArt = "shooting-stars";
    const string MenuArt = "menu";
    const string TreeArt_ = "tree";
    const string WeatherArt = "weather";
    const string SnowballsArt = "snowballs-switch";
    const string BatteryArt = "battery-switch";

    /// <summary>
    /// Win32 extended window styles WS_EX_NOACTIVATE and WS_EX_TOOLWINDOW, OR'd into the window's
    /// styles so clicking it does not take focus and it stays out of the task switcher.
    /// </summary>
    const long NoActivate = 0x08000000;
    const long ToolWindow = 0x80;

    /// <summary>
    /// Asking shows the yes/no bubble, Sulking shows the refusal bubble just before leaving, and
    /// Showing shows the cards; Bubble and Arrive both branch on it.
    /// </summary>
    enum Stage { Asking, Sulking, Showing }
    sealed record Card(string Art, string Title, string Line);

    /// <summary>
    /// These card lists are properties, so each access builds new records and reads the localized
    /// strings at that moment.
    /// </summary>
    static Card MatchWeather => new(WeatherArt, Localized.L.News.LookOutside, Localized.L.News.LookOutsideLine);

    /// <summary>
    /// One switch card when there is no battery and two when there is, which changes the deck
    /// length and the dot count.
    /// </summary>
    static Card[] Switches => AppSettings.HasBattery
        ? new[]
        {
            new Card(SnowballsArt, Localized.L.News.JustSnowIf, Localized.L.News.JustSnowIfLine),
            new Card(BatteryArt, Localized.L.News.EasyOnYour, Localized.L.News.EasyOnYourLine),
        }
        : new[] { new Card(SnowballsArt, Localized.L.News.JustSnowIf, Localized.L.News.JustSnowIfLine) };

    static Card[] SendThem => new[]
    {
        new Card(TreeArt_, Localized.L.News.GrowYourOwn, Localized.L.News.GrowYourOwnLine),
        new Card("news-yeti", Localized.L.News.NowYoureIn, Localized.L.News.NowYoureInLine),
        new Card(MenuArt, Localized.L.News.ItsByTheClock, Localized.L.News.ItsByTheClockLine),
    };

    static Card[] DayAndNightCards => new[]
    {
        new Card(DaylongArt, Localized.L.News.DayAndNight, Localized.L.News.DayAndNightLine),
        new Card(PaintingsArt, Localized.L.News.NewPaintings, Localized.L.News.NewPaintingsLine),
        new Card(ShootingStarsArt, Localized.L.News.NewShootingStars, Localized.L.News.NewShootingStarsLine),
    };

    static Card[] EveryCard => new[]
    {
        new Card("news-snowman", Localized.L.News.BuildASnowman, Localized.L.News.BuildASnowmanLine),
        new Card("news-santa", Localized.L.News.SantaStopsBy, Localized.L.News.SantaStopsByLine),
        new Card("news-plough", Localized.L.News.TheSnowplough, Localized.L.News.TheSnowploughLine),
        new Card("news-fight", Localized.L.News.SnowmenFightNow, Localized.L.News.SnowmenFightNowLine),
        new Card("news-yeti", Localized.L.News.BewareTheYeti, Localized.L.News.BewareTheYetiLine),
        new Card("news-stay", Localized.L.News.TheyStay, Localized.L.News.TheyStayLine),
    };

    /// <summary>
    /// Flags are tested newest first, so the latest one seen wins. No flags gives 3 + 6 + 3 + 1 =
    /// 13 cards. Only SeenFirstKey gives 3 + 3 + 1 + 1 = 8 cards, or 9 with a battery.
    /// SeenSendThemKey gives 5 or 6, and SeenWeatherKey gives just the 3 day-and-night cards.
    /// </summary>
    static Card[] PickCards()
    {
        if (Prefs.Bool(SeenWeatherKey)) return DayAndNightCards;
        if (Prefs.Bool(SeenSendThemKey)) return [.. DayAndNightCards, MatchWeather, .. Switches];
        if (Prefs.Bool(SeenFirstKey)) return [.. DayAndNightCards, .. SendThem, MatchWeather, .. Switches];
        return [.. DayAndNightCards, .. EveryCard, .. SendThem, MatchWeather];
    }

    /// <summary>
    /// Cached deck, built on first use by CardView and cleared in Open so each new window re-reads
    /// the flags and battery state.
    /// </summary>
    static Card[] _cards;
    static Card[] Cards => _cards ??= PickCards();

    /// <summary>
    /// Only this entry checks SeenKey; Open itself always shows the window unless one is already
    /// up.
    /// </summary>
    public static void ShowOnce()
    {
        if (Prefs.Bool(SeenKey)) return;
        Analytics.Capture("whats new shown");
        Open();
    }

    /// <summary>
    /// The single live window; Leave clears it after Close so Open can make another.
    /// </summary>
    static ChristmasNews _open;

    public static void Open()
    {
        if (_open != null) return;
        // Dropping the cache here keeps a window opened after flags changed from showing a stale
        // deck.
        _cards = null;
        _open = new ChristmasNews();
        _open.Show();
    }

    /// <summary>
    /// Holds whichever bubble or card is showing, pinned bottom-right; the 66 px right margin
    /// leaves room for the puppet beside it.
    /// </summary>
    readonly Decorator _slot = new()
    {
        HorizontalAlignment = HorizontalAlignment.Right,
        VerticalAlignment = VerticalAlignment.Bottom,
        Margin = new Thickness(0, 0, 66, 26),
    };

    /// <summary>
    /// Drawn above _slot but not hit-testable, so clicks on the puppet's area pass through to the
    /// bubble's buttons.
    /// </summary>
    readonly Canvas _floor = new() { IsHitTestVisible = false };
    readonly SnowmanFight.Puppet _puppet = new();

    // How far from the right edge they sit.
    const double Outside = -50;
    /// <summary>
    /// Walking speed in pixels per second along the floor.
    /// </summary>
    const double Speed = 100;
    /// <summary>
    /// The puppet waves for the first 1.6 s of every 4.5 s cycle, tested in Tick as _clock % 4.5
    /// &lt; 1.6.
    /// </summary>
    const double WaveEvery = 4.5, WaveFor = 1.6;

    Stage _stage = Stage.Asking;
    int _card;
    bool _talking;
    bool _leaving;
    /// <summary>
    /// Distances from the right edge of _floor; the negative start of -50 puts the puppet
    /// off-screen until Arrive moves _goal.
    /// </summary>
    double _fromRight = Outside, _goal = Outside;
    /// <summary>
    /// Total distance walked, passed to the puppet as a stride phase while it moves.
    /// </summary>
    double _walked;

    /// <summary>
    /// Resize keeps the bottom-right corner fixed, so switching to the larger showing size grows
    /// the window up and to the left.
    /// </summary>
    const double AskingWidth = 322, AskingHeight = 210;
    const double ShowingWidth = 362, ShowingHeight = 330;

    // How long they keep a question before walking back off.
    const double Waits = 25;

    /// <summary>
    /// Resting spot, 34 px in from the right edge, where the puppet stands while talking.
    /// </summary>
    const double Rest = 34;

    /// <summary>
    /// The handle is created here with EnsureHandle before Show, so the extended styles are already
    /// set when the window first appears.
    /// </summary>
    ChristmasNews()
    {
        WindowStyle = WindowStyle.None;
        AllowsTransparency = true;
        ResizeMode = ResizeMode.NoResize;
        ShowInTaskbar = false;
        Topmost = true;
        ShowActivated = false;
        Focusable = false;
        Background = Brushes.Transparent;

        var grid = new Grid();
        grid.Children.Add(_slot);
        grid.Children.Add(_floor);
        Content = grid;

        var hwnd = new WindowInteropHelper(this).EnsureHandle();
        var ex = SnowballNative.GetWindowLongPtrW(hwnd, SnowballNative.GwlExStyle);
        SnowballNative.SetWindowLongPtrW(hwnd, SnowballNative.GwlExStyle,
            new(ex.ToInt64() | NoActivate | ToolWindow));

        // Sized and placed before Show so it does not flash at a default position.
        Resize(AskingWidth, AskingHeight);
        _puppet.Attach(_floor);

        // Tick runs on every rendered frame until Leave unhooks it; the static Rendering event
        // keeps this window referenced until then.
        CompositionTarget.Rendering += Tick;
        Arrive();
    }

    /// <summary>
    /// For a work area whose right edge is at 1920 and a width of 322, Left becomes 1598; Top is
    /// worked out the same way from the bottom edge.
    /// </summary>
    void Resize(double width, double height)
    {
        var work = SystemParameters.WorkArea;
        Width = width;
        Height = height;
        Left = work.Right - width;
        Top = work.Bottom - height;
    }

    readonly System.Diagnostics.Stopwatch _watch = System.Diagnostics.Stopwatch.StartNew();
    /// <summary>
    /// _ticked is the last stopwatch reading and _clock the capped running time. _hopAt starts at
    /// -10 so the hop test in Tick finds about 10 s elapsed and draws no hop at start-up.
    /// </summary>
    double _ticked, _clock, _hopAt = -10;

    void Tick(object sender, EventArgs e)
    {
        var now = _watch.Elapsed.TotalSeconds;
        // Capping the step at 0.05 s means a stall, say of half a second, moves the puppet 5 px
        // instead of jumping 50.
        var dt = Math.Min(now - _ticked, 0.05);
        _ticked = now;
        _clock += dt;

        // Before layout gives the floor a width nothing is drawn, but _clock keeps advancing.
        if (_floor.ActualWidth <= 0) return;

        var gap = _goal - _fromRight;
        // The step is capped at Speed × dt in either direction, so it never overshoots. Going from
        // -50 to 34 is 84 px, about 0.84 s at 100 px/s.
        var stepped = Math.Clamp(gap, -Speed * dt, Speed * dt);
        _fromRight += stepped;
        _walked += Math.Abs(stepped);
        // Gaps under half a pixel count as standing, so the stride stops instead of twitching at
        // the goal.
        var walking = Math.Abs(gap) > 0.5;

        // A hop as each card arrives.
        var since = _clock - _hopAt;
        // Half a sine wave over 0.3 s, rising to 12 px at 0.15 s and back to 0.
        var hop = since < 0.3 ? Math.Sin(since / 0.3 * Math.PI) * 12 : 0;

        // X is measured from the left as width minus _fromRight. The direction argument is 1 while
        // the goal is Outside (walking off) and -1 otherwise, and the stride is null when
        // standing.
        _puppet.Show(_floor.ActualWidth - _fromRight, _goal == Outside ? 1 : -1,
            walking ? _walked : null, _clock % WaveEvery < WaveFor, hop, _clock);
    }

    /// <summary>
    /// Runs as a fire-and-forget sequence on the UI thread. The 900 ms pause covers the roughly
    /// 0.84 s walk in, so the bubble appears once the puppet has stopped.
    /// </summary>
    async void Arrive()
    {
        // One beat so it reads as walking on rather than appearing.
        await Task.Delay(150);
        _goal = Rest;

        await Task.Delay(900);
        // If leaving has already begun, no question bubble is popped.
        if (_leaving) return;
        Talk(Bubble());
        await Task.Delay(TimeSpan.FromSeconds(Waits));
        // After 25 s the window leaves only if the question is still open; answering changes
        // _stage, so the timer does nothing then.
        if (_stage == Stage.Asking && _talking) Leave();
    }

    /// <summary>
    /// Replaces whatever _slot held and pops the new content from 40% to full size over 0.28 s.
    /// BackEase overshoots slightly, and the scale origin is the bottom-right corner, nearest the
    /// puppet.
    /// </summary>
    void Talk(FrameworkElement content)
    {
        _talking = true;
        _slot.Child = content;
        _slot.Opacity = 1;

        var scale = new ScaleTransform(0.4, 0.4);
        content.RenderTransformOrigin = new(1, 1);
        content.RenderTransform = scale;
        var bounce = new BackEase { Amplitude = 0.35, EasingMode = EasingMode.EaseOut };
        var pop = new DoubleAnimation(0.4, 1, TimeSpan.FromSeconds(0.28)) { EasingFunction = bounce };
        scale.BeginAnimation(ScaleTransform.ScaleXProperty, pop);
        scale.BeginAnimation(ScaleTransform.ScaleYProperty, pop);
    }

    /// <summary>
    /// Yes and No both record the answer, so either one stops ShowOnce from opening the window
    /// again.
    /// </summary>
    static void Answered() => Prefs.Set(SeenKey, true);

    /// <summary>
    /// The resize comes before Talk so the card has room in the larger window; _card is still 0, so
    /// the first card shows.
    /// </summary>
    void Accept()
    {
        Analytics.Capture("whats new yes");
        Answered();
        _stage = Stage.Showing;
        Resize(ShowingWidth, ShowingHeight);
        Talk(CardView());
    }

    /// <summary>
    /// _stage must be Sulking before Bubble is built, since Bubble picks the refusal text and
    /// leaves out the buttons based on it.
    /// </summary>
    async void Refuse()
    {
        Analytics.Capture("whats new no");
        Answered();
        _stage = Stage.Sulking;
        Talk(Bubble());
        await Task.Delay(1700);
        Leave();
    }

    /// <summary>
    /// On the last card the forward button acts as finish and leaves. Otherwise it swaps in the
    /// next card with a slide and sets _hopAt so Tick plays a hop.
    /// </summary>
    void Next()
    {
        if (_card >= Cards.Length - 1)
        {
            Leave();
            return;
        }
        _card++;
        _slot.Child = CardView(slide: true);
        _hopAt = _clock;
    }

    /// <summary>
    /// The _leaving flag turns repeat calls from the close button, the timeout or Next into no-ops.
    /// The bubble fades in 0.18 s while the puppet walks off, and the 900 ms wait lets it clear the
    /// edge before Tick is unhooked and the window closes.
    /// </summary>
    async void Leave()
    {
        if (_leaving) return;
        _leaving = true;
        _talking = false;
        _slot.BeginAnimation(OpacityProperty, new DoubleAnimation(0, TimeSpan.FromSeconds(0.18)));
        _goal = Outside;
        await Task.Delay(900);
        CompositionTarget.Rendering -= Tick;
        Close();
        // Cleared last so Open can create a fresh window once this one is closed.
        _open = null;
    }

    // ── the bubble ──────────────────────────────────────────────────────────

    FrameworkElement Bubble()
    {
        // Red banner with the greeting between two snowflakes, then the spoken line; the yes/no
        // pills are added only while Asking.
        var top = new StackPanel
        {
            Orientation = Orientation.Horizontal,
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
        };
        top.Children.Add(Flake());
        top.Children.Add(new TextBlock
        {
            Text = Localized.L.News.MerryChristmas, FontFamily = Face, FontSize = 11, FontWeight = FontWeights.Black,
            Foreground = Brushes.White, Margin = new Thickness(6, 0, 6, 0), VerticalAlignment = VerticalAlignment.Center,
        });
        top.Children.Add(Flake());

        var banner = new Border
        {
            Height = 28,
            CornerRadius = new CornerRadius(16, 16, 0, 0),
            Background = Brand.Vertical(Brand.Rgb(0.91, 0.2, 0.25), Brand.Rgb(0.76, 0.1, 0.17)),
            Child = top,
        };

        var said = new TextBlock
        {
            Text = _stage == Stage.Asking ? Localized.L.News.Ask : Localized.L.News.Refused,
            FontFamily = Face, FontSize = 14, FontWeight = FontWeights.Bold,
            Foreground = Brand.Solid(Ink), TextWrapping = TextWrapping.Wrap,
        };

        var body = new StackPanel { Margin = new Thickness(14) };
        body.Children.Add(said);

        if (_stage == Stage.Asking)
        {
            // The -6 bottom margin cancels the 6 px bottom margin each pill carries for wrapping,
            // so a single row adds no extra space.
            var choices = new WrapPanel { Margin = new Thickness(0, 10, 0, -6) };
            var yes = Pill(Localized.L.News.Yes, Berry, Colors.White, Accept);
            yes.Margin = new Thickness(0, 0, 6, 6);
            choices.Children.Add(yes);
            var no = Pill(Localized.L.News.No, Brand.Rgb(0.98, 0.91, 0.91), Brand.Rgb(0.62, 0.14, 0.2), Refuse);
            no.Margin = new Thickness(0, 0, 0, 6);
            choices.Children.Add(no);
            body.Children.Add(choices);
        }

        var col = new StackPanel();
        col.Children.Add(banner);
        col.Children.Add(body);

        // The tail its words come from.
        var bubble = new Grid { Width = 240 };
        // The tail is added before the rounded border so the border paints over its base; the
        // negative right margin pushes its point out toward the puppet.
        bubble.Children.Add(new System.Windows.Shapes.Path
        {
            Data = Geometry.Parse("M0,0 Q9,12 18,15 Q9,13.5 0,11.25 Z"),
            Fill = Brushes.White, Width = 18, Height = 15,
            HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Bottom,
            Margin = new Thickness(0, 0, -11, 14),
        });
        bubble.Children.Add(new Border
        {
            CornerRadius = new CornerRadius(16),
            Background = Brushes.White,
            Child = col,
        });
        bubble.Effect = Shadow(20, 4, 0.28);
        return bubble;
    }

    static TextBlock Flake() => new()
    {
        Text = "❄", FontFamily = new("Segoe UI Symbol"), FontSize = 11,
        Foreground = Brushes.White, VerticalAlignment = VerticalAlignment.Center,
    };

    /// <summary>
    /// Direction 270 casts the shadow straight down; depth and blur vary by caller.
    /// </summary>
    static DropShadowEffect Shadow(double blur, double depth, double opacity) => new()
    {
        Color = Brand.Rgb(0.1, 0.2, 0.45), BlurRadius = blur, ShadowDepth = depth, Direction = 270, Opacity = opacity,
    };

    /// <summary>
    /// Builds the page for Cards[_card]. The art is a live Preview when one exists for the key,
    /// else a PNG from Picture, else just the snowy backdrop and bank.
    /// </summary>
    FrameworkElement CardView(bool slide = false)
    {
        var card = Cards[_card];

        var artwork = new Grid { Height = 156, ClipToBounds = true };
        artwork.Children.Add(new Border { Background = Brand.SnowDay });
        artwork.Children.Add(new FallingSnow(14));

        artwork.Children.Add(new SnowBank { Height = 28, VerticalAlignment = VerticalAlignment.Bottom });
        if (Preview(card.Art) is { } shown)
            artwork.Children.Add(shown);
        else if (Picture(card.Art) is { } image)
            artwork.Children.Add(new Image { Source = image, Stretch = Stretch.Uniform });

        var words = new StackPanel { Margin = new Thickness(16, 12, 16, 0) };
        words.Children.Add(new TextBlock
        {
            Text = card.Title, FontFamily = Face, FontSize = 18, FontWeight = FontWeights.Bold,
            Foreground = Brand.Solid(Ink), TextWrapping = TextWrapping.Wrap,
        });
        words.Children.Add(new TextBlock
        {
            Text = card.Line, FontFamily = Face, FontSize = 13, FontWeight = FontWeights.Medium,
            Foreground = Brand.Solid(Ink, 0.65), Margin = new Thickness(0, 3, 0, 0), TextWrapping = TextWrapping.Wrap,
        });

        var page = new StackPanel();
        page.Children.Add(artwork);
        page.Children.Add(words);

        // Turning a page slides it rather than snapping it.
        if (slide)
        {
            page.RenderTransform = new TranslateTransform();
            ((TranslateTransform)page.RenderTransform).BeginAnimation(TranslateTransform.XProperty,
                new DoubleAnimation(40, 0, TimeSpan.FromSeconds(0.22)) { EasingFunction = new CubicEase { EasingMode = EasingMode.EaseOut } });
            page.BeginAnimation(OpacityProperty, new DoubleAnimation(0, 1, TimeSpan.FromSeconds(0.18)));
        }

        var dots = new StackPanel { Orientation = Orientation.Horizontal, VerticalAlignment = VerticalAlignment.Center };
        // No dots are drawn for a one-card deck; the current card's dot is 12 px wide against 5 px
        // for the others.
        for (var i = 0; i < Cards.Length && Cards.Length > 1; i++)
            dots.Children.Add(new Border
            {
                Width = i == _card ? 12 : 5, Height = 5, CornerRadius = new CornerRadius(2.5),
                Background = Brand.Solid(i == _card ? Berry : Brand.Rgb(0.09, 0.17, 0.33, 0.16)),
                Margin = new Thickness(0, 0, 6, 0),
            });

        // Only the label changes on the last card; Next itself notices the end and leaves.
        var last = _card == Cards.Length - 1;
        var forward = Pill(last ? Localized.L.News.MerryChristmasDone : Localized.L.News.Next, Berry, Colors.White, Next);
        forward.HorizontalAlignment = HorizontalAlignment.Right;

        var footer = new Grid { Margin = new Thickness(16, 10, 16, 14) };
        footer.Children.Add(dots);
        footer.Children.Add(forward);

        var whole = new StackPanel();
        whole.Children.Add(page);
        whole.Children.Add(footer);

        var close = new Border
        {
            Width = 20, Height = 20, CornerRadius = new CornerRadius(10),
            Background = Brand.Solid(Colors.White, 0.75), Cursor = Cursors.Hand,
            HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Top,
            Margin = new Thickness(8),
            Child = new TextBlock
            {
                Text = "✕", FontFamily = new("Segoe UI Symbol"), FontSize = 9, FontWeight = FontWeights.Bold,
                Foreground = Brand.Solid(Ink, 0.7), HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center,
            },
        };
        // The close button leaves from any card; the answer was already recorded in Accept.
        close.MouseLeftButtonUp += (_, _) => Leave();

        var face = new Grid { Width = 280, Background = Brushes.White };
        face.Children.Add(whole);
        face.Children.Add(close);
        // The clip is rebuilt on every size change so the 18 px rounded corners also crop the
        // artwork.
        face.SizeChanged += (_, e) => face.Clip = new RectangleGeometry(new(e.NewSize), 18, 18);
        return new Border { Child = face, Effect = Shadow(24, 5, 0.3) };
    }

    /// <summary>
    /// Pressing shrinks the pill to 95% and captures the mouse so the release is seen even off the
    /// pill. The action runs only if the release lands inside its bounds, and a release with no
    /// matching press does nothing.
    /// </summary>
    static Border Pill(string text, Color fill, Color ink, Action clicked)
    {
        var scale = new ScaleTransform(1, 1);
        var pressed = false;
        var pill = new Border
        {
            Height = 26, Padding = new Thickness(11, 0, 11, 0), CornerRadius = new CornerRadius(13),
            Background = Brand.Solid(fill), Cursor = Cursors.Hand,
            RenderTransformOrigin = new(0.5, 0.5), RenderTransform = scale,
            Child = new TextBlock { Text = text, FontFamily = Face, FontSize = 12, FontWeight = FontWeights.Bold, Foreground = Brand.Solid(ink), VerticalAlignment = VerticalAlignment.Center },
        };
        pill.MouseLeftButtonDown += (_, e) => { pressed = true; scale.ScaleX = scale.ScaleY = 0.95; pill.CaptureMouse(); e.Handled = true; };
        pill.MouseLeftButtonUp += (_, e) =>
        {
            if (!pressed) return;
            pressed = false;
            scale.ScaleX = scale.ScaleY = 1;
            pill.ReleaseMouseCapture();
            e.Handled = true;
            if (new Rect(pill.RenderSize).Contains(e.GetPosition(pill))) clicked();
        };
        return pill;
    }

    // The app as it is now. Lifted back from the same code it reads, so it cannot go stale.
    static FrameworkElement Preview(string art) => art switch
    {
        MenuArt => MenuPreview([(Localized.L.News.MenuAddTree, TreeArt_, Brand.Rgb(0.13, 0.55, 0.33)), (Localized.L.News.MenuSendSnowmen, "snow", Brand.Rgb(0.2, 0.56, 0.97)), (Localized.L.News.MenuSendYeti, "snow", Brand.Rgb(0.2, 0.56, 0.97))], 190),
        WeatherArt => MenuPreview([(Localized.L.News.MenuMatchChecked, "outside", Brand.Rgb(0.95, 0.68, 0.1)), (Localized.L.News.MenuOff, "minus-circle", Brand.Rgb(0.557, 0.557, 0.576))], 222),
        SnowballsArt => SwitchPreview(Localized.L.News.SwitchSnowballs, on: false),
        BatteryArt => SwitchPreview(Localized.L.News.SwitchPauseOnBattery, on: true),
        TreeArt_ => TreePreview(),
        DaylongArt => DaylongPreview(),
        PaintingsArt => PaintingsPreview(),
        ShootingStarsArt => ShootingStarsPreview(),
        _ => null,
    };

    // The frame a person can pick, read the way they pick it.
    static ImageSource Painting(string id, string time)
    {
        // Returns null for an unknown id or a paper without Daylong, and Fill then shows an empty
        // image.
        var paper = Wallpapers.All.FirstOrDefault(p => p.Id == id);
        if (paper is null || !paper.Daylong) return null;
        // First throws if no entry in Wallpapers.Times has that name, so each time string passed
        // in must match one.
        return Wallpapers.Thumbnail(paper.Still(Wallpapers.Times.First(each => each.Name == time)), 720);
    }

    /// <summary>
    /// UniformToFill covers the whole cell, cropping the overflow; the callers' ClipToBounds keeps
    /// it inside.
    /// </summary>
    static Image Fill(ImageSource source) => new()
    {
        Source = source, Stretch = Stretch.UniformToFill,
        HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center,
    };

    /// <summary>
    /// Four equal columns of the same painting at four times of day, each with a round symbol badge
    /// near the bottom.
    /// </summary>
    static FrameworkElement DaylongPreview()
    {
        (string time, char mark)[] steps =
        [
            ("sunrise", '\uE706'), ("midday", '\uE706'), ("sunset", '\uE708'), ("night", '\uE708'),
        ];

        var strip = new Grid();
        for (var i = 0; i < steps.Length; i++)
        {
            strip.ColumnDefinitions.Add(new ColumnDefinition());
            var cell = new Grid { ClipToBounds = true };
            cell.Children.Add(Fill(Painting("snow", steps[i].time)));

            var icon = Ui.Symbol(steps[i].mark, 13, FontWeights.Bold, "InkBrush");
            // White replaces the brush requested in the Ui.Symbol call so the glyph reads on the
            // dark badge.
            icon.Foreground = Brushes.White;
            cell.Children.Add(new Border
            {
                Width = 26, Height = 26, CornerRadius = new CornerRadius(13),
                Background = Brand.Solid(Colors.Black, 0.3),
                VerticalAlignment = VerticalAlignment.Bottom, HorizontalAlignment = HorizontalAlignment.Center,
                Margin = new Thickness(0, 0, 0, 10),
                Child = icon,
            });

            // Every column after the first gets a 1.5 px white line on its left edge as a divider.
            if (i > 0)
                cell.Children.Add(new Border
                {
                    Width = 1.5, HorizontalAlignment = HorizontalAlignment.Left,
                    Background = Brand.Solid(Colors.White, 0.85),
                });

            Grid.SetColumn(cell, i);
            strip.Children.Add(cell);
        }
        return strip;
    }

    // Yours leads, the app's follows.
    static FrameworkElement PaintingsPreview()
    {
        // Three columns with a fixed 1.5 px middle one; the white row background shows through it
        // as the divider.
        var row = new Grid { Background = Brushes.White };
        row.ColumnDefinitions.Add(new ColumnDefinition());
        // A hair of white between the two, where the divider in the menu is.
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.5) });
        row.ColumnDefinitions.Add(new ColumnDefinition());

        var yours = new Grid { ClipToBounds = true };
        yours.Children.Add(Fill(Painting("sky", "night")));

        var theirs = new Grid { ClipToBounds = true };
        theirs.Children.Add(Fill(Painting("autumn", "midday")));
        Grid.SetColumn(theirs, 2);

        // The night painting stays in column 0 by default, so it sits on the left.
        row.Children.Add(yours);
        row.Children.Add(theirs);
        return row;
    }

    // The night sky brought down to the size the app puts one on.
    static FrameworkElement ShootingStarsPreview()
    {
        var cell = new Grid { ClipToBounds = true };
        cell.Children.Add(Fill(Painting("sky", "night")));

        var sky = new Canvas();
        (double x, double y, double length)[] streaks =
        [
            (0.22, 0.22, 70), (0.58, 0.14, 96), (0.80, 0.36, 54),
        ];

        // Placed on Loaded because ActualWidth and ActualHeight are still 0 before layout.
        // Positions are fractions of the canvas: at 280 × 156 the first streak centres at (61.6,
        // 34.3).
        sky.Loaded += (_, _) =>
        {
            foreach (var (x, y, length) in streaks)
            {
                var tail = new Border
                {
                    Width = length, Height = 2.5, CornerRadius = new CornerRadius(1.25),
                    Background = new LinearGradientBrush(Color.FromArgb(0, 255, 255, 255), Color.FromArgb(242, 255, 255, 255), 0),
                    RenderTransformOrigin = new(0.5, 0.5), RenderTransform = new RotateTransform(152),
                };
                var head = new Ellipse { Width = 5, Height = 5, Fill = Brushes.White, Effect = new DropShadowEffect { Color = Colors.White, BlurRadius = 8, ShadowDepth = 0, Opacity = 1 } };

                // The tail is rotated 152° about its centre, and the head is placed half a length
                // from that centre along the same angle. That puts the head at the opaque end of
                // the gradient. For length 70 the head's left is about 61.6 − 30.9 − 2.5 = 28.2.
                var angle = 152.0 * Math.PI / 180.0;
                var cx = sky.ActualWidth * x;
                var cy = sky.ActualHeight * y;
                Canvas.SetLeft(tail, cx - length / 2);
                Canvas.SetTop(tail, cy - 1.25);
                Canvas.SetLeft(head, cx + Math.Cos(angle) * length / 2 - 2.5);
                Canvas.SetTop(head, cy + Math.Sin(angle) * length / 2 - 2.5);

                sky.Children.Add(tail);
                sky.Children.Add(head);
            }
        };

        cell.Children.Add(sky);
        return cell;
    }

    // The little menu the card is about.
    static FrameworkElement MenuPreview((string label, string icon, Color tint)[] rows, double width)
    {
        // One row per entry, stacked with a 2 px gap and shown as a shadowed white card, with a
        // small snow tile centred underneath, all sitting 10 px above the bottom.
        var stack = new StackPanel { Margin = new Thickness(5) };
        foreach (var (label, icon, tint) in rows)
        {
            var item = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                Margin = new Thickness(9, 0, 9, 0),
                VerticalAlignment = VerticalAlignment.Center,
            };
            item.Children.Add(new Glyph { Icon = icon, Side = 14, Weight = 1.8, Tint = Brand.Solid(tint), VerticalAlignment = VerticalAlignment.Center });
            item.Children.Add(new TextBlock
            {
                Text = label, FontFamily = Face, FontSize = 13, FontWeight = FontWeights.SemiBold,
                Foreground = Brand.Solid(Ink), Margin = new Thickness(8, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center,
            });
            stack.Children.Add(new Border
            {
                Height = 28, Margin = new Thickness(0, stack.Children.Count == 0 ? 0 : 2, 0, 0),
                CornerRadius = new CornerRadius(8),
                Background = Brand.Solid(Brand.Rgb(0.92, 0.96, 1), 1),
                Child = item,
            });
        }

        // MinWidth lets callers make the card wider than its rows; the weather card asks for 222
        // against 190 for the menu card.
        var card = new Border
        {
            MinWidth = width,
            HorizontalAlignment = HorizontalAlignment.Center,
            CornerRadius = new CornerRadius(12),
            Background = Brushes.White,
            Effect = Shadow(18, 4, 0.22),
            Child = stack,
        };

        var tray = new Border
        {
            Width = 30, Height = 22, CornerRadius = new CornerRadius(7),
            Background = Brand.Solid(Colors.White, 0.75),
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 5, 0, 0),
            Child = new Glyph { Icon = "snow", Side = 13, Weight = 2.2, Tint = Brand.Solid(Ink), HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center },
        };

        var shown = new StackPanel { VerticalAlignment = VerticalAlignment.Bottom, HorizontalAlignment = HorizontalAlignment.Center, Margin = new Thickness(0, 0, 0, 10) };
        shown.Children.Add(card);
        shown.Children.Add(tray);
        return shown;
    }

    static FrameworkElement SwitchPreview(string title, bool on)
    {
        // On puts the knob on the right over the accent track; off puts it on the left over a
        // faint ink track.
        var knob = new Border
        {
            Width = 19, Height = 19, CornerRadius = new CornerRadius(9.5),
            Background = Brushes.White, Margin = new Thickness(2.5),
            HorizontalAlignment = on ? HorizontalAlignment.Right : HorizontalAlignment.Left,
            Effect = Shadow(3, 1, 0.15),
        };
        var track = new Border
        {
            Width = 40, Height = 24, CornerRadius = new CornerRadius(12),
            Background = on ? Brand.AccentBrush : Brand.Solid(Ink, 0.18),
            Child = knob,
        };

        var label = new TextBlock
        {
            Text = title, FontFamily = Face, FontSize = 14, FontWeight = FontWeights.SemiBold,
            Foreground = Brand.Solid(Ink), VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(0, 0, 12, 0),
        };
        // The last child of a DockPanel fills by default, so the docked track is added first and
        // the label takes the remaining width.
        DockPanel.SetDock(track, Dock.Right);
        var row = new DockPanel { Margin = new Thickness(14, 0, 14, 0) };
        row.Children.Add(track);
        row.Children.Add(label);

        return new Border
        {
            MinWidth = 210, Height = 48, CornerRadius = new CornerRadius(12),
            Background = Brushes.White, Effect = Shadow(18, 4, 0.22),
            Child = row,
            VerticalAlignment = VerticalAlignment.Bottom, HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 0, 0, 40),
        };
    }

    // The tree the card is about, grown from the same code the Light grows it from.
    static FrameworkElement TreePreview()
    {
        // Two images are drawn at the same tile size, the bare tree and then its star, baubles,
        // tinsel and candy over it. Any image that comes back null is skipped.
        var look = new TreeLook { Level = 1, Topper = TreeTopper.Star, Trims = [TreeTrim.Baubles, TreeTrim.Tinsel, TreeTrim.Candy] };
        var shape = new TreeShape(look.Level);
        var tile = shape.Canvas.Item1;

        const double height = 146;
        var shown = new Grid { Height = height, Margin = new Thickness(0, 0, 0, 8), VerticalAlignment = VerticalAlignment.Bottom };
        foreach (var image in new[]
        {
            TreeArt.Image(tile, 2, c => TreeArt.Tree(c, shape, 7), true),
            TreeArt.Image(tile, 2, c => TreeArt.Decor(c, look, shape, 7), true),
        })
        {
            if (image != null) shown.Children.Add(new Image { Source = image, Stretch = Stretch.Uniform });
        }
        return shown;
    }

    static ImageSource Picture(string name)
    {
        // Looks for Assets/News/{name}.png beside the app binaries and returns null when it is
        // missing, which leaves the card with only its snowy backdrop.
        var path = System.IO.Path.Combine(AppContext.BaseDirectory, "Assets", "News", $"{name}.png");
        if (!File.Exists(path)) return null;
        var image = new BitmapImage();
        image.BeginInit();
        // OnLoad reads the whole file during EndInit so the file is not kept open, and Freeze then
        // makes the bitmap read-only and usable from any thread.
        image.CacheOption = BitmapCacheOption.OnLoad;
        image.UriSource = new Uri(path);
        image.EndInit();
        image.Freeze();
        return image;
    }
}
