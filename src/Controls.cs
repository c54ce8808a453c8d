using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;

namespace MeldaFen;

/// <summary>A flag tile for one language, with the choice drawn in.</summary>
sealed class LanguageCard : Button
{
    /// <summary>
    /// The picked state is fixed when the card is built; to show a different choice, build a new
    /// card.
    /// </summary>
    public LanguageCard(Language language, bool picked, Action choose)
    {
        var content = new Grid
        {
            Children =
            {
                new StackPanel
                {
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    Children =
                    {
                        new Flag(language, 48) { HorizontalAlignment = HorizontalAlignment.Center },
                        Ui.Label(Languages.Name(language), 16, FontWeights.SemiBold, "InkBrush").Self(l =>
                        {
                            l.HorizontalAlignment = HorizontalAlignment.Center;
                            l.Margin = new(0, 10, 0, 0);
                        }),
                    }
                },
            }
        };
        // Added after the name stack in the same Grid, so the badge draws over it in the top right
        // corner.
        if (picked)
        {
            content.Children.Add(new Border
            {
                Width = 22,
                Height = 22,
                CornerRadius = new(11),
                Background = Brand.IceBrush,
                HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new(10),
                Child = Ui.Symbol('\uE73E', 12, FontWeights.Bold, "InkBrush")
                    .Self(g => g.Foreground = Brushes.White),
            });
        }

        var card = new Border
        {
            Width = 118,
            Height = 112,
            CornerRadius = new CornerRadius(20),
            Background = Brand.Solid(Colors.White, picked ? 0.2 : 0.05),
            BorderBrush = picked ? Brand.IceBrush : Brand.Solid(Colors.White, 0.08),
            BorderThickness = new(picked ? 2 : 1),
            Child = content,
        };

        Content = card;
        // Only an unpicked card reacts to hover. The leave colour must match its starting
        // background (0.05), or the card would not return to how it was built.
        if (!picked)
        {
            MouseEnter += delegate { card.Background = Brand.Solid(Colors.White, 0.12); };
            MouseLeave += delegate { card.Background = Brand.Solid(Colors.White, 0.05); };
        }
        // A resource reference, so the style follows later changes to the "IconButton" resource.
        SetResourceReference(StyleProperty, "IconButton");
        AutomationProperties.SetName(this, Languages.Name(language));
        // choose runs on every click, including on the card that is already picked.
        Click += delegate { choose(); };
    }
}

/// <summary>
/// The screen saver settings: whether the app is used as the screen saver,
/// after how many minutes it starts, whether it shuffles the pictures, and
/// which picture it shows. Each picture can also be tried right away.
/// </summary>
sealed class ScreenSaverTab : UserControl
{
    const double Aspect = 2.3337393422655297;

    readonly Switch _use = new();
    readonly Switch _shuffle = new();
    /// <summary>
    /// Each chip is labelled through the localized text, and a pick goes straight into
    /// ScreenSaver.Minutes. The tab keeps no copy; Paint reads the value back.
    /// </summary>
    readonly Chips<int> _minutes = new(
        minutes => Localized.L.Saver.Minutes(minutes),
        minutes => ScreenSaver.Minutes = minutes)
    { Spacing = 6 };
    readonly FrameworkElement _timing;
    readonly FrameworkElement _pcFirst;
    readonly Dictionary<string, PictureTile> _tiles = new();
    /// <summary>
    /// -1 means no check is pending or done, so the next Paint while the saver is on always starts
    /// one.
    /// </summary>
    int _checked = -1; // minutes the PC-first idle was measured for

    public ScreenSaverTab()
    {
        var title = new StackPanel();
        title.Children.Add(Ui.SectionTitle(Localized.L.Saver.Title));
        title.Children.Add(Ui.Label(Localized.L.Saver.Line, 12, ink: "SecondaryBrush").Self(l =>
        {
            l.TextWrapping = TextWrapping.Wrap;
            l.Margin = new(0, 4, 0, 0);
        }));

        // The switches only write the settings. Their shown state is set again by Paint from
        // ScreenSaver.
        _use.Toggled += on => ScreenSaver.On = on;
        _shuffle.Toggled += on =>
        {
            ScreenSaver.Shuffle = on;
            // Shuffling through the pictures needs the screen saver on.
            if (on) ScreenSaver.On = true;
        };

        // After how long the screen saver starts.
        var after = Ui.Label(Localized.L.Saver.StartAfter, 12, FontWeights.Medium, "InkBrush");
        after.VerticalAlignment = VerticalAlignment.Center;
        after.Margin = new(0, 0, 12, 0);
        var timing = new DockPanel { Margin = new(30, 12, 0, 0) };
        DockPanel.SetDock(after, Dock.Left);
        timing.Children.Add(after);
        timing.Children.Add(_minutes);
        _timing = timing;

        _pcFirst = PcFirst();

        var fork = new StackPanel();
        fork.Children.Add(Row("starfall", Localized.L.Saver.UseIt, Localized.L.Saver.UseItLine, _use));
        fork.Children.Add(_timing);
        fork.Children.Add(_pcFirst);
        fork.Children.Add(Ui.Divider().Self(d =>
        {
            d.Opacity = 0.5;
            d.Margin = new(0, 12, 0, 12);
        }));
        fork.Children.Add(Row("random", Localized.L.Saver.Shuffle, Localized.L.Saver.ShuffleLine, _shuffle));

        var block = new Border { Padding = new(10), CornerRadius = new(12) }
            .Self(b => b.SetResourceReference(Border.BackgroundProperty, "Ink05"));
        block.Child = fork;
        block.Margin = new(0, 14, 0, 0);

        // One still per picture. Clicking a still picks it, stops shuffling
        // and turns the screen saver on.
        var grid = new EvenGrid { Columns = 2, ColumnGap = 16, RowGap = 16, Margin = new(0, 14, 0, 0) };
        foreach (var picture in ScreenSaver.Pictures)
        {
            var tile = new PictureTile(
                picture.Path,
                framed: false,
                click: () =>
                {
                    ScreenSaver.PictureId = picture.Id;
                    ScreenSaver.Shuffle = false;
                    ScreenSaver.On = true;
                },
                pin: null,
                ratio: Aspect);
            // Keyed by picture id. A repeated id would replace the earlier tile here, so that tile
            // would stay in the grid but Paint would no longer mark it.
            _tiles[picture.Id] = tile;

            var cell = new Grid();
            cell.Children.Add(tile);
            // Added after the tile in the same Grid cell, so the pill sits on top of the still at
            // its bottom right.
            cell.Children.Add(TryPill(picture.Id));
            grid.Children.Add(cell);
        }

        var stack = new StackPanel { Margin = new(24, 24, 24, 42) };
        stack.Children.Add(title);
        stack.Children.Add(block);
        stack.Children.Add(grid);
        Content = Ui.Scroller(stack);

        // Paint once now so the controls show the current settings before any change arrives.
        Paint();
        Ui.Watch(this,
            () => ScreenSaver.Changed += Paint,
            () => ScreenSaver.Changed -= Paint);
        // Settings may have changed while the tab was hidden.
        IsVisibleChanged += delegate { if (IsVisible) Paint(); };
    }

    /// <summary>One switch line: its icon to the left, the switch to the right, the words between.</summary>
    static FrameworkElement Row(string icon, string title, string help, Switch flip)
    {
        var mark = new Glyph { Icon = icon, Side = 20, Weight = 1.7, Tint = Brand.AccentBrush, VerticalAlignment = VerticalAlignment.Center };

        var words = new StackPanel { Margin = new(12, 0, 12, 0), VerticalAlignment = VerticalAlignment.Center };
        words.Children.Add(Ui.Label(title, 13, FontWeights.SemiBold, "InkBrush"));
        words.Children.Add(Ui.Label(help, 11, ink: "SecondaryBrush").Self(l =>
        {
            l.TextWrapping = TextWrapping.Wrap;
            l.Margin = new(0, 2, 0, 0);
        }));

        flip.VerticalAlignment = VerticalAlignment.Center;
        AutomationProperties.SetName(flip, title); // the words beside it are what it names
        DockPanel.SetDock(mark, Dock.Left);
        DockPanel.SetDock(flip, Dock.Right);

        // Dock order matters. The icon and switch are added first; the words go last, so they fill
        // the space left between them.
        var row = new DockPanel();
        row.Children.Add(mark);
        row.Children.Add(flip);
        row.Children.Add(words);
        return row;
    }

    /// <summary>
    /// The warning line below the timing, with a button that opens the system's
    /// power and sleep settings.
    /// </summary>
    static FrameworkElement PcFirst()
    {
        var line = Ui.Label(Localized.L.Saver.PcFirst, 12, FontWeights.Medium, "InkBrush");
        line.Foreground = Brand.Solid(Brand.Rgb(1, 0.6, 0.1, 1), 1);
        line.TextWrapping = TextWrapping.Wrap;
        line.VerticalAlignment = VerticalAlignment.Center;

        var setting = Ui.Button(Localized.L.Saver.OpenSettings, "QuietButton", () =>
        {
            // Captured before the launch, so the event is recorded even when opening the settings
            // fails.
            Analytics.Capture("screen saver settings opened", new Dictionary<string, object?>
            {
                ["minutes"] = ScreenSaver.Minutes,
            });
            // A failed launch is only reported. The click then has no visible effect.
            try
            {
                // UseShellExecute is needed to hand an ms-settings: URI to the shell. Without it,
                // Process.Start treats the string as a file to run.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("ms-settings:powersleep") { UseShellExecute = true });
            }
            catch (Exception error)
            {
                Analytics.Error("screen saver settings", error);
            }
        });
        setting.VerticalAlignment = VerticalAlignment.Center;
        setting.Margin = new(12, 0, 0, 0);
        DockPanel.SetDock(setting, Dock.Right);

        // The button is added first and docked right, so the warning text takes the rest of the
        // width and wraps.
        var row = new DockPanel { Margin = new(30, 12, 0, 0) };
        row.Children.Add(setting);
        row.Children.Add(line);
        return row;
    }

    /// <summary>The pill that starts this picture as the screen saver right now.</summary>
    static FrameworkElement TryPill(string id)
    {
        var face = new StackPanel { Orientation = Orientation.Horizontal };
        face.Children.Add(Ui.Symbol('\uE768', 10, FontWeights.Bold, "InkBrush").Self(g => g.Foreground = Brushes.White));
        face.Children.Add(new TextBlock
        {
            Text = Localized.L.Saver.TryIt,
            FontSize = 11,
            FontWeight = FontWeights.SemiBold,
            Foreground = Brushes.White,
            Margin = new(6, 0, 0, 0),
            VerticalAlignment = VerticalAlignment.Center,
        });

        var pill = new Button
        {
            Height = 24,
            Padding = new(10, 0, 10, 0),
            HorizontalAlignment = HorizontalAlignment.Right,
            VerticalAlignment = VerticalAlignment.Bottom,
            Margin = new(8),
            Background = Brand.Solid(Colors.Black, 0.45),
            Content = face,
        };
        pill.SetResourceReference(StyleProperty, "PillButton");
        // The id is added to the name so each pill on the page reads differently to assistive
        // tools.
        AutomationProperties.SetName(pill, Localized.L.Saver.TryIt + " " + id);
        pill.Click += delegate { ScreenSaver.Try(id); };
        return pill;
    }

    void Paint()
    {
        // Settings are read once into locals, so the rest of Paint works from one consistent set
        // of values.
        bool on = ScreenSaver.On;
        bool shuffle = ScreenSaver.Shuffle;
        int minutes = ScreenSaver.Minutes;

        _use.On = on;
        _shuffle.On = shuffle;
        _timing.Visibility = on ? Visibility.Visible : Visibility.Collapsed;
        _minutes.Show(ScreenSaver.Choices, minutes);
        // While shuffling, no tile is marked, even though a PictureId is still stored.
        foreach (var (id, tile) in _tiles)
            tile.Picked = !shuffle && ScreenSaver.PictureId == id;

        // The warning only matters while the screen saver is on.
        if (!on)
        {
            _pcFirst.Visibility = Visibility.Collapsed;
            _checked = -1; // check again once it is turned back on
            return;
        }
        // With the saver on and the same minutes, no new check starts, and the warning keeps its
        // last visibility.
        if (minutes == _checked) return; // already checked for these minutes
        _checked = minutes;
        // Not awaited. Paint returns at once, and the answer is applied later by CheckPcFirst.
        _ = CheckPcFirst(minutes);
    }

    /// <summary>
    /// Asks off the UI thread whether the PC comes first for these minutes;
    /// an answer for minutes that are no longer current is dropped.
    /// </summary>
    async Task CheckPcFirst(int minutes)
    {
        // When started from the UI thread, the await resumes there, so _pcFirst can be touched
        // below.
        bool pcFirst = await Task.Run(() => ScreenSaver.PcComesFirst(minutes));
        // For example, a check for 5 minutes is still running when 10 is picked. _checked becomes
        // 10, so the 5-minute answer is dropped. Turning the saver off sets -1, which also drops
        // it.
        if (minutes != _checked) return; // already measured for some other value

        // On is read again, so an answer arriving after the saver was switched off never shows the
        // warning.
        _pcFirst.Visibility = pcFirst && ScreenSaver.On
            ? Visibility.Visible
            : Visibility.Collapsed;
    }
}
