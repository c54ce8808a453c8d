/*
 * Builds a first-run tour as a fixed list of pages and moves a step index through it, driven by
 * the Back and Next buttons, the license and a usage clock. Every step change after construction
 * goes through Turn, usually by way of Go. Turn repaints the bar (dots, Back and primary button)
 * with Paint and cross-fades the page and its background decoration with SetPage and Swap. Show
 * then records the page for analytics and sets the settings' screen effect to the one an effect
 * page demonstrates. While unlicensed, seconds on screen add up in a stored preference; once they
 * reach the free limit the tour is forced onto the pricing page, with no Back or Next, until the
 * license turns active. Start and Stop attach and detach the handlers and the timer, and Stop also
 * decides whether the tour counts as finished.
 */
namespace MeldaFen;

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Threading;

/// <summary>The first-run tour — language, welcome, each screen effect, the wallpapers, four
/// features, the price and the hand-off. A timer counts the free time used, across runs.</summary>
public sealed class OnboardingView : UserControl
{
    /// <summary>
    /// Durations in seconds of the page cross-fade in Swap and of the dot width animation in Paint.
    /// </summary>
    private const double PageSeconds = 0.35, DotSeconds = 0.3;
    /// <summary>
    /// Free demo allowance in seconds: FindFreeTime gives 30 × 60 = 1800, thirty minutes of counted
    /// time.
    /// </summary>
    private static readonly double FreeTime = FindFreeTime();
    /// <summary>
    /// Preference key under which Used keeps the running total of counted seconds, so the total
    /// carries over between runs.
    /// </summary>
    private const string UsedKey = "onboardingSeconds";

    private readonly AppSettings _settings;
    private readonly License _license;

    // One page of the tour: its kind, the screen effect it shows and the feature it presents.
    private readonly record struct Page(Kind Kind,
                                        ScreenWeather Weather = ScreenWeather.Snow,
                                        Feature Feature = Feature.DressUp);

    private enum Kind
    {
        Language,
        Welcome,
        Effect,
        Wallpapers,
        Feature,
        Pricing,
        Done,
    }

    // The screen effects, in the order of their pages.
    private readonly ScreenWeather[] _effects = ScreenWeatherInfo.All;
    /// <summary>
    /// Built once in the constructor; its order is the step order, so _step indexes straight into
    /// it.
    /// </summary>
    private readonly Page[] _tour;

    // Steps found by the kind of their page.
    private int WallpaperStep => Index(Kind.Wallpapers);
    private int PricingStep => Index(Kind.Pricing);
    private int DoneStep => Index(Kind.Done);
    /// <summary>
    /// Index of the current page in _tour; after construction only Turn changes it.
    /// </summary>
    private int _step;
    /// <summary>
    /// Hard-coded to match the constructor, which always puts the welcome page second, right after
    /// the language page.
    /// </summary>
    private const int WelcomeStep = 1;

    // The page passes under a navigation bar that stays still: the old page fades out while the
    // new one fades in and rises, and the bar and its dots stay where they are.
    private readonly Grid _pages = new();
    /// <summary>
    /// Holds the decoration behind the card; hit testing is off so it never takes clicks meant for
    /// the page.
    /// </summary>
    private readonly Grid _company = new() { IsHitTestVisible = false };
    private readonly Decorator _back = new()    { HorizontalAlignment = HorizontalAlignment.Left },
                               _middle = new() { HorizontalAlignment = HorizontalAlignment.Center,
                                                 VerticalAlignment = VerticalAlignment.Center },
                               _forward = new() { HorizontalAlignment = HorizontalAlignment.Right };
    private readonly StackPanel _dots = new() { Orientation = Orientation.Horizontal };
    /// <summary>
    /// The page and decoration now showing, handed to Swap as the ones to fade out on the next
    /// change.
    /// </summary>
    private FrameworkElement? _page, _around;
    private Window? _window;
    /// <summary>
    /// Each tick lets Count bank the time since the last one and checks whether the allowance has
    /// just run out.
    /// </summary>
    private readonly DispatcherTimer _ticks = new() { Interval = TimeSpan.FromSeconds(5) };

    // The snowy scene behind the tour; the snowman shows on the welcome and done pages.
    private readonly SnowDayPage _scene;

    public OnboardingView(AppSettings settings, License license)
    {
        _settings = settings; _license = license;

        // Tour order is language, welcome, one page per entry of ScreenWeatherInfo.All,
        // wallpapers, four feature pages, pricing and done. If All held six effects that would
        // make 15 pages, with wallpapers at 8, pricing at 13 and done at 14.
        List<Page> tour = [new(Kind.Language),
                           new(Kind.Welcome, ScreenWeather.Snow, Feature.DressUp)];
        tour.AddRange(_effects.Select(weather => new Page(Kind.Effect, weather, Feature.DressUp)));
        tour.Add(new(Kind.Wallpapers, ScreenWeather.Snow, Feature.DressUp));
        tour.AddRange(new[] { Feature.DressUp, Feature.Train, Feature.Yeti, Feature.Santa }
                        .Select(feature => new Page(Kind.Feature, ScreenWeather.Snow, feature)));
        tour.Add(new(Kind.Pricing, ScreenWeather.Snow, Feature.DressUp));
        tour.Add(new(Kind.Done, ScreenWeather.Snow, Feature.DressUp));
        _tour = [.. tour];
        // FirstStep returns 0, so the tour opens on the language page; the clamp keeps any other
        // value inside the tour.
        _step = Math.Clamp(FirstStep(), 0, _tour.Length - 1);

        // Fixed 160-unit side columns hold Back and the primary button, and a star column holds
        // the dots or support line, so the middle stays centred whatever sits at the sides.
        Grid bar = new() { ColumnDefinitions = { new() { Width = new GridLength(160) },
                                                 new() { Width = new GridLength(1, GridUnitType.Star) },
                                                 new() { Width = new GridLength(160) } } };
        _middle.SetValue(Grid.ColumnProperty, 1);
        _forward.SetValue(Grid.ColumnProperty, 2);
        bar.Children.Add(_back);
        bar.Children.Add(_middle);
        bar.Children.Add(_forward);

        // The page host fills the star row and the bar takes the auto row below it, so pages swap
        // above a bar that does not move.
        Grid card = new() { Margin = new(40, 38, 40, 26),
                            RowDefinitions = { new() { Height = new GridLength(1, GridUnitType.Star) },
                                               new() { Height = GridLength.Auto } } };
        bar.SetValue(Grid.RowProperty, 1);
        card.Children.Add(_pages);
        card.Children.Add(bar);

        // One dot for every page up to the price; the done page has none.
        for (int i = 0; i <= PricingStep; i++)
            _dots.Children.Add(new Border { Height = 6, Width = 6, CornerRadius = new(3),
                                            Margin = new(i == 0 ? 0 : 7, 0, 0, 0) });

        // Behind the card: the decoration of the current page, swapped along with it.
        Grid back = new();
        back.Children.Add(_company);
        back.Children.Add(card);

        // The snowman flag is set here from the first step, and Turn keeps it in line afterwards.
        _scene = new(back, _step == WelcomeStep || _step == DoneStep, 210);
        Content = _scene;

        _ticks.Tick += (_, _) => Tick();
        // Paint runs before SetPage, both without animation, so the first bar and page appear at
        // once; Ui.Watch is given Start and Stop, which pair every subscription with its removal.
        Paint(animated: false);
        SetPage(animated: false);
        Ui.Watch(this, Start, Stop);
    }

    /// <summary>
    /// Linear search over _tour on every access; returns -1 if no page has the kind.
    /// </summary>
    private int Index(Kind kind) => Array.FindIndex(_tour, page => page.Kind == kind);

    private static double FindFreeTime() => 30 * 60;

    private static int FirstStep() => 0;

    // The current page of the tour.
    private Page Current => _tour[Math.Clamp(_step, 0, _tour.Length - 1)];

    /// <summary>
    /// Subscribes to license changes, window state and application exit, starts the timer, and
    /// calls Show so the clock starts and the current page's effect applies.
    /// </summary>
    private void Start()
    {
        _license.PropertyChanged += Changed;
        _window = Window.GetWindow(this);
        if (_window is not null) _window.StateChanged += StateChanged;
        System.Windows.Application.Current.Exit += Quitting;
        _ticks.Start();
        Show();
    }

    /// <summary>
    /// Undoes everything Start attached, banks the last stretch of time and clears _shownAt so no
    /// later Count adds time spent away.
    /// </summary>
    private void Stop()
    {
        _license.PropertyChanged -= Changed;
        if (_window is not null) _window.StateChanged -= StateChanged;
        _window = null;
        System.Windows.Application.Current.Exit -= Quitting;
        _ticks.Stop(); Count(); _shownAt = null;
        // Closing on the done page with a license marks the tour seen, as the OK button does.
        // Closing elsewhere before the tour was seen goes through Away, which turns the demo
        // effect off. Once the tour has been seen, an unlicensed user still loses the effect.
        if (!_settings.SeenWelcome && _license.Active && _step == DoneStep)
        { _settings.SeenWelcome = true; Analytics.Capture("onboarding finished", new() { ["how"] = "closed" }); }
        else if (!_settings.SeenWelcome) Away("closed");
        else if (!_license.Active) _settings.Weather = null;
    }

    /// <summary>
    /// Banks the time since the last tick when the application exits.
    /// </summary>
    private void Quitting(object? sender, ExitEventArgs e) => Count();

    /// <summary>
    /// Start of the stretch not yet added to Used; null while the tour is away or stopped, which
    /// makes Count do nothing.
    /// </summary>
    private System.DateTime? _shownAt;

    // The clock stops while the window is minimized and starts again when it comes back.
    private void StateChanged(object? sender, System.EventArgs e)
    {
        // Restoring calls Show, which restarts the clock from now because Away cleared _shownAt,
        // and records the page entry again.
        if (_window?.WindowState == WindowState.Minimized) Away("minimized");
        else Show();
    }

    private void Changed(object? sender, PropertyChangedEventArgs e)
    {
        // Reacts only to Active turning true; a license lost during the tour changes nothing here.
        if (e.PropertyName != nameof(License.Active) || !_license.Active) return;
        if (_step == PricingStep) Go(DoneStep);    // bought while on the price page
    }

    // Without a license the tour is free for a set time only.
    private bool TimeUp => !_license.Active && Used >= FreeTime;

    /// <summary>
    /// Persistent total of counted seconds, read and written through Prefs on every access; a
    /// missing value counts as zero.
    /// </summary>
    private static double Used
    {
        get => Prefs.Number(UsedKey) ?? 0;
        set => Prefs.Set(UsedKey, value);
    }

    // Called by the timer too, so the total is kept even when the app quits.
    private void Count()
    {
        // Without a start mark there is nothing to add; with an active license nothing is stored
        // and the start mark stays as it was.
        if (_shownAt is not { } began) return;
        if (_license.Active) return;                               // a real customer has no demo to count
        // Example: ticks five seconds apart each add 5; after the machine sleeps for an hour the
        // next tick adds only 10, and a clock set backwards adds 0.
        DateTime now = DateTime.UtcNow;
        Used += Math.Clamp((now - began).TotalSeconds, 0, 10);      // never for more than a few seconds at a time
        // Moving the start mark forward means each second is counted once, however often Count
        // runs.
        _shownAt = now;
    }

    private void Tick()
    {
        // Example: with 1796 seconds used, passed is false, Count adds 5 to make 1801, TimeUp
        // turns true, so this tick reports and calls Show, which moves to pricing; later ticks see
        // passed as true and return.
        bool passed = TimeUp;
        Count(); if (!TimeUp || passed) return;                     // only the tick that runs the time out reports it
        Analytics.Capture("onboarding time up", new() { ["step"] = StepName, ["seconds"] = (long)Used });
        Show();
    }

    // Leaving the tour by closing or minimizing: the clock stops and the demo effect goes off.
    private void Away(string how)
    {
        // Banks the time and clears the start mark, so nothing counts until Show runs again.
        Count(); _shownAt = null;
        // A licensed user leaving from the done page keeps the chosen effect; in every other case
        // the demo effect is switched off.
        if (_license.Active && _step == DoneStep) return;
        _settings.Weather = null;
        if (!_license.Active) Analytics.Capture("onboarding left", new() { ["step"] = StepName, ["how"] = how });
    }

    private void Show()
    {
        // Starts the clock only if it is not already running, so repeated calls do not reset a
        // stretch not yet counted.
        _shownAt ??= DateTime.UtcNow;
        // Out of free time: no effect plays, and the tour turns to pricing without recording a
        // page entry.
        if (TimeUp)
        {
            _settings.Weather = null;
            if (_step != PricingStep) Turn(PricingStep);
            return;
        }
        Analytics.Entered("onboarding " + StepName, "onboarding step", new() { ["step"] = StepName });
        // Effect pages switch the live screen effect to the one they present; every other page
        // sets it to default.
        _settings.Weather = Current.Kind == Kind.Effect ? Current.Weather : default;
    }

    private void Go(int next)
    {
        // Once the free time is up, any move other than to done is redirected to pricing, so
        // neither button can leave it.
        Turn(TimeUp && next != DoneStep ? PricingStep : next);
        Show();
    }

    /// <summary>
    /// Changes the step and redraws without touching the clock, the effect or analytics; Go adds
    /// Show for those.
    /// </summary>
    private void Turn(int next)
    {
        _step = next;
        _scene.ShowSnowman = next == WelcomeStep || next == DoneStep;
        Paint(animated: true);
        SetPage(animated: true);
    }

    private void SetPage(bool animated)
    {
        // Page and decoration swap together so the background always matches the page; only the
        // page rises.
        _page = Swap(_pages, _page, MakePage(), animated, rise: true);
        _around = Swap(_company, _around, Company(), animated, rise: false);
    }

    /// <summary>
    /// Adds the new element over the old one in the same grid cell, fades it in (and lifts it when
    /// rise is set), and fades the old one out, removing it from the host once that fade completes.
    /// Returns the new element, which becomes the next old one.
    /// </summary>
    private static FrameworkElement Swap(Grid host, FrameworkElement? old, FrameworkElement page, bool animated, bool rise)
    {
        host.Children.Add(page);
        if (animated)
        {
            // When animated, the element starts transparent and, if rising, 10 units low; both
            // reach their final values over PageSeconds.
            page.Opacity = 0;
            Ui.To(page, UIElement.OpacityProperty, 1, PageSeconds, null);
            if (rise)
            {
                TranslateTransform lift = new(0, 10);
                page.RenderTransform = lift;
                Ui.To(lift, TranslateTransform.YProperty, 0, PageSeconds, null);
            }
        }
        // An old element is still faded out when the new one appears without animation.
        if (old is null) return page;
        // The outgoing element stops taking clicks at once, so a button on it cannot fire during
        // its fade.
        old.IsHitTestVisible = false;
        Ui.To(old, UIElement.OpacityProperty, 0, PageSeconds, (_, _) => host.Children.Remove(old));
        return page;
    }

    private void Paint(bool animated)
    {
        // Each dot's index is a step index, so the dot at _step is lit and widened to 18; the done
        // step has no dot, so no dot is lit there.
        for (int i = 0; i < _dots.Children.Count; i++)
        {
            Border dot = (Border)_dots.Children[i];
            bool on = i == _step;
            dot.Background = on ? Brushes.White : Brand.Solid(Colors.White, 0.22);
            if (animated) Ui.To(dot, FrameworkElement.WidthProperty, on ? 18 : 6, DotSeconds, null);
            else dot.Width = on ? 18 : 6;
        }
        // The middle slot shows the support line on pricing, nothing on done, and the same reused
        // dot panel on every other page.
        _middle.Child = _step == PricingStep ? new SupportLine() : _step == DoneStep ? null : _dots;
        // Back is hidden on the first page, on done, and on pricing once the free time is up.
        bool canGoBack = _step > 0 && _step != DoneStep && !(TimeUp && _step == PricingStep);
        _back.Child = canGoBack ? Ui.Button(Localized.L.Onboarding.Back, "QuietButton", () => Go(_step - 1)) : null;
        _forward.Child = PrimaryButton();
    }

    /// <summary>
    /// Language saves the choice and goes to welcome, welcome goes to step 2, and done marks the
    /// tour seen. The Santa page skips pricing when already licensed, and other pages go one step
    /// on. Pricing gets no button, because a purchase moves it on through Changed.
    /// </summary>
    private Button? PrimaryButton()
    {
        Button? button = null;
        if (_step == 0)
            button = Ui.Button(Localized.L.Onboarding.Next, "WhiteButton", () =>
            {
                _settings.Pick(_settings.Language, "onboarding");
                Go(WelcomeStep);
            });
        else if (_step == WelcomeStep)
            button = Ui.Button(Localized.L.Onboarding.ShowMe, "WhiteButton", () => Go(2));
        else if (_step == DoneStep)
            button = Ui.Button(Localized.L.Onboarding.OkGotIt, "WhiteButton", () =>
            {
                // Only sets SeenWelcome and reports the event; the step and the effect stay as
                // they are.
                _settings.SeenWelcome = true;
                Analytics.Capture("onboarding finished", null);
            });
        else if (Current is { Kind: Kind.Feature, Feature: Feature.Santa })
            button = Ui.Button(Localized.L.Onboarding.Next, "WhiteButton", () => Go(_license.Active ? DoneStep : PricingStep));
        else if (_step != PricingStep)
            button = Ui.Button(Localized.L.Onboarding.Next, "WhiteButton", () => Go(_step + 1));
        // IsDefault lets Enter press the primary button.
        if (button is not null) button.IsDefault = true;
        return button;
    }

    /// <summary>
    /// The fallback arm handles effect pages; the number passed is the effect's 1-based position in
    /// _effects.
    /// </summary>
    private FrameworkElement MakePage() => Current.Kind switch
    {
        Kind.Language => LanguagePage(),
        Kind.Welcome => Welcome(),
        Kind.Wallpapers => WallpaperPage(),
        Kind.Feature => FeaturePage(Current.Feature),
        Kind.Pricing => new PricingPanel(_license) { HorizontalAlignment = HorizontalAlignment.Center,
                                                     VerticalAlignment = VerticalAlignment.Center },
        Kind.Done => AllSet(),
        _ => EffectPage(Current.Weather, Array.IndexOf(_effects, Current.Weather) + 1),
    };

    /// <summary>
    /// Only language, welcome, pricing and done have decorations; other pages get an empty Grid, so
    /// Swap still has something to fade.
    /// </summary>
    private FrameworkElement Company() => Current.Kind switch
    {
        Kind.Language => PageCompany.Language(),
        Kind.Welcome => PageCompany.Welcome(),
        Kind.Pricing => PageCompany.Pricing(),
        Kind.Done => PageCompany.Done(),
        _ => new Grid(),
    };

    private static FrameworkElement Middle(params UIElement[] parts)
    {
        StackPanel middle = new() { HorizontalAlignment = HorizontalAlignment.Center,
                                    VerticalAlignment = VerticalAlignment.Center };
        foreach (UIElement part in parts) middle.Children.Add(part);
        return middle;
    }

    private static TextBlock Heading(string text, double size)
    {
        TextBlock heading = Ui.Label(text, size, FontWeights.Bold, "InkBrush");
        heading.HorizontalAlignment = HorizontalAlignment.Center;
        return heading;
    }

    private FrameworkElement LanguagePage()
    {
        Logo logo = new(72) { HorizontalAlignment = HorizontalAlignment.Center };
        TextBlock title = Heading(Localized.L.Onboarding.LanguageTitle, 32);
        title.Margin = new(0, 30, 0, 0);
        TextBlock note = Ui.Centered(Localized.L.Onboarding.LanguageNote, 15, "SecondaryBrush", 0);
        note.Margin = new(0, 10, 0, 0);
        StackPanel rows = new() { HorizontalAlignment = HorizontalAlignment.Center, Margin = new(0, 28, 0, 0) };
        // Six language cards per row; the first row and the first card of each row get no leading
        // gap.
        foreach (Language[] chunk in Languages.All.Chunk(6))
        {
            StackPanel row = new() { Orientation = Orientation.Horizontal,
                                     HorizontalAlignment = HorizontalAlignment.Center,
                                     Margin = new(0, rows.Children.Count == 0 ? 0 : 10, 0, 0) };
            foreach (Language choice in chunk)
            {
                LanguageCard languageCard = new(choice, _settings.Language == choice, () =>
                {
                    // Clicking the language already chosen does nothing; otherwise the bar and
                    // page are rebuilt without animation, so all their text is read again from
                    // Localized.L.
                    if (_settings.Language == choice) return;
                    _settings.Language = choice;
                    Paint(animated: false);
                    SetPage(animated: false);
                });
                languageCard.Margin = new(row.Children.Count == 0 ? 0 : 10, 0, 0, 0);
                row.Children.Add(languageCard);
            }
            rows.Children.Add(row);
        }
        return Middle(logo, title, note, rows);
    }

    private static FrameworkElement Welcome()
    {
        Logo logo = new(96) { HorizontalAlignment = HorizontalAlignment.Center };
        TextBlock title = Heading(Localized.L.Onboarding.WelcomeTitle, 36);
        title.Margin = new(0, 34, 0, 0);
        TextBlock line = Ui.Centered(Localized.L.Onboarding.WelcomeLine, 15, "SecondaryBrush", 3);
        line.Margin = new(0, 10, 0, 0);
        return Middle(logo, title, line);
    }

    /// <summary>
    /// The effect's wallpaper fills the card; the step label, title, pitch and try-it line sit
    /// bottom-left over a shadow; a tilted sticker sits at the top-left corner.
    /// </summary>
    private FrameworkElement EffectPage(ScreenWeather weather, int number)
    {
        StackPanel title = new() { Orientation = Orientation.Horizontal, Margin = new(0, 4, 0, 0) };
        title.Children.Add(new Glyph { Icon = ScreenWeatherInfo.RawValue(weather), Side = 38, Weight = 1.7,
                                       VerticalAlignment = VerticalAlignment.Center, Margin = new(0, 0, 8, 0) });
        title.Children.Add(Ui.White(ScreenWeatherInfo.Title(weather), 34, FontWeights.Bold, 1));
        TextBlock pitch = Ui.White(Pitch(weather), 15, null, 0.9);
        pitch.Margin = new(0, 6, 0, 0);
        TextBlock tryIt = Ui.White(Localized.L.Onboarding.OnScreen(TryIt(weather)), 12, null, 0.7);
        tryIt.Margin = new(0, 8, 0, 0);

        StackPanel words = new() { HorizontalAlignment = HorizontalAlignment.Left,
                                   VerticalAlignment = VerticalAlignment.Bottom,
                                   Margin = new(28),
                                   Effect = Ui.Shadow(Colors.Black, 0.4, 8, 0) };
        words.Children.Add(Ui.White(Localized.L.Onboarding.Step(number, _effects.Length), 12, FontWeights.SemiBold, 0.8));
        words.Children.Add(title);
        words.Children.Add(pitch);
        words.Children.Add(tryIt);

        // Stickers cycle through OnCards: with three of them, effect 4 gives (4 − 1) % 3 = 0 and
        // reuses the first.
        Image sticker = PageCompany.Decoration(PageCompany.OnCards[(number - 1) % PageCompany.OnCards.Length], 58);
        sticker.HorizontalAlignment = HorizontalAlignment.Left;
        sticker.VerticalAlignment = VerticalAlignment.Top;
        sticker.RenderTransformOrigin = new(0.5, 0.5);
        TransformGroup tilt = new();
        tilt.Children.Add(new RotateTransform(-12));
        tilt.Children.Add(new TranslateTransform(-6, -18));
        sticker.RenderTransform = tilt;

        // The negative margins widen the page 26 units past each side and raise it 14 units, so
        // the wallpaper spreads into the card's margins.
        Grid page = new() { Margin = new(-26, -14, -26, 14) };
        page.Children.Add(new WallpaperCard(ScreenWeatherInfo.Wallpaper(weather), null));
        page.Children.Add(words);
        page.Children.Add(sticker);
        return page;
    }

    private static FrameworkElement WallpaperPage()
    {
        TextBlock title = Heading(Localized.L.Onboarding.WallpapersTitle, 32);
        TextBlock line = Ui.Centered(Localized.L.Onboarding.WallpapersLine, 15, "SecondaryBrush", 3);
        line.Margin = new(0, 10, 0, 0);
        StackPanel rows = new() { HorizontalAlignment = HorizontalAlignment.Center, Margin = new(0, 22, 0, 0) };
        // Three wallpaper tiles per row, each 150 wide with its name below.
        foreach (Wallpapers.Paper[] chunk in Wallpapers.All.Chunk(3))
        {
            StackPanel row = new() { Orientation = Orientation.Horizontal,
                                     Margin = new(0, rows.Children.Count == 0 ? 0 : 12, 0, 0) };
            foreach (Wallpapers.Paper paper in chunk)
            {
                TextBlock name = Ui.Label(paper.Name, 12, FontWeights.Medium, "SecondaryBrush");
                name.HorizontalAlignment = HorizontalAlignment.Center;
                name.Margin = new(0, 6, 0, 0);
                StackPanel tile = new() { Margin = new(row.Children.Count == 0 ? 0 : 18, 0, 0, 0) };
                tile.Children.Add(new WallpaperCard(paper.Id, 150));
                tile.Children.Add(name);
                row.Children.Add(tile);
            }
            rows.Children.Add(row);
        }
        TextBlock note = Ui.Centered(Localized.L.Onboarding.WallpapersNote, 12, "TertiaryBrush", 0);
        note.Margin = new(0, 14, 0, 0);
        return Middle(title, line, rows, note);
    }

    /// <summary>
    /// Feature pages share the snow wallpaper and place the feature's scene between it and the
    /// text; any value past the first three falls to the Santa texts.
    /// </summary>
    private static FrameworkElement FeaturePage(Feature feature)
    {
        (string title, string line) = feature switch
        {
            Feature.DressUp => (Localized.L.Tour.DressTitle, Localized.L.Tour.DressLine),
            Feature.Train => (Localized.L.Tour.TrainTitle, Localized.L.Tour.TrainLine),
            Feature.Yeti => (Localized.L.Tour.YetiTitle, Localized.L.Tour.YetiLine),
            _ => (Localized.L.Tour.SantaTitle, Localized.L.Tour.SantaLine),
        };
        TextBlock heading = Ui.White(title, 34, FontWeights.Bold, 1);
        heading.TextWrapping = TextWrapping.Wrap;
        heading.MaxWidth = 440;
        TextBlock text = Ui.White(line, 15, null, 0.9);
        text.TextWrapping = TextWrapping.Wrap;
        text.MaxWidth = 440;
        text.Margin = new(0, 6, 0, 0);

        StackPanel words = new() { HorizontalAlignment = HorizontalAlignment.Left,
                                   VerticalAlignment = VerticalAlignment.Bottom,
                                   Margin = new(28),
                                   Effect = Ui.Shadow(Colors.Black, 0.45, 8, 0) };
        words.Children.Add(heading);
        words.Children.Add(text);

        Grid page = new() { Margin = new(-26, -14, -26, 14) };
        page.Children.Add(new WallpaperCard(ScreenWeatherInfo.Wallpaper(ScreenWeather.Snow), null));
        page.Children.Add(FeatureScene.Make(feature));
        page.Children.Add(words);
        return page;
    }

    private static FrameworkElement AllSet()
    {
        TextBlock title = Heading(Localized.L.Onboarding.DoneTitle, 36);
        TextBlock line = Ui.Centered(Localized.L.Onboarding.DoneLine, 15, "SecondaryBrush", 0);
        line.Margin = new(0, 10, 0, 0);
        TraySketch tray = new() { Margin = new(0, 30, 0, 0), HorizontalAlignment = HorizontalAlignment.Center };
        TextBlock note = Ui.Centered(Localized.L.Onboarding.DoneNote, 13, "SecondaryBrush", 3);
        note.Margin = new(0, 28, 0, 0);
        return Middle(title, line, tray, note);
    }

    /// <summary>
    /// Step names sent with analytics events; effect pages use the effect's raw value.
    /// </summary>
    private string StepName => Current.Kind switch
    {
        Kind.Language => "language",
        Kind.Welcome => "welcome",
        Kind.Wallpapers => "wallpapers",
        Kind.Feature => Current.Feature switch
        {
            Feature.DressUp => "dressUp",
            Feature.Train => "train",
            Feature.Yeti => "yeti",
            _ => "santa",
        },
        Kind.Pricing => "pricing",
        Kind.Done => "done",
        _ => ScreenWeatherInfo.RawValue(Current.Weather),
    };

    /// <summary>
    /// Any effect other than the five named ones gets the starfall text, and TryIt below follows
    /// the same mapping.
    /// </summary>
    private static string Pitch(ScreenWeather weather) => weather switch
    {
        ScreenWeather.Snow => Localized.L.Onboarding.SnowPitch,
        ScreenWeather.Rain => Localized.L.Onboarding.RainPitch,
        ScreenWeather.Sakura => Localized.L.Onboarding.SakuraPitch,
        ScreenWeather.Leaves => Localized.L.Onboarding.LeavesPitch,
        ScreenWeather.Fireflies => Localized.L.Onboarding.FirefliesPitch,
        _ => Localized.L.Onboarding.StarfallPitch,
    };

    private static string TryIt(ScreenWeather weather) => weather switch
    {
        ScreenWeather.Snow => Localized.L.Onboarding.SnowTry,
        ScreenWeather.Rain => Localized.L.Onboarding.RainTry,
        ScreenWeather.Sakura => Localized.L.Onboarding.SakuraTry,
        ScreenWeather.Leaves => Localized.L.Onboarding.LeavesTry,
        ScreenWeather.Fireflies => Localized.L.Onboarding.FirefliesTry,
        _ => Localized.L.Onboarding.StarfallTry,
    };
}
