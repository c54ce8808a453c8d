/*
 * Builds the wallpaper picker: a follow-weather switch card above a three-column grid with one
 * cell per entry in Wallpapers.All, each holding a picture tile, optional day-and-night and
 * resolution pills, the name and a link that sets the wallpaper together with its weather. Every
 * choice goes through Set, which either leaves it waiting on WallpaperStore for missing files or
 * calls Wallpapers.Put, and reports the outcome in a toast. The picked id in _picked is the shared
 * state behind all highlighting: it is replaced when Wallpapers raises Picked, and Paint recolours
 * tiles and pills from it. Download rings and tile pictures are refreshed from
 * WallpaperStore.Shared whenever it raises Changed, and its Went event shows a toast.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using static MeldaFen.Localized;

namespace MeldaFen;

internal sealed class WallpapersTab : UserControl
{
    private readonly AppSettings _settings;
    private readonly Toast _toast;
    /// <summary>
    /// Tiles, rings and pills are each keyed by paper id so Paint and Downloads can reach a paper's
    /// controls; _pills only gets entries for papers that are Daylong.
    /// </summary>
    private readonly Dictionary<string, PictureTile> _tiles = [];
    private readonly Dictionary<string, Button> _pills = [];
    private readonly Dictionary<string, DownloadRing> _rings = [];
    /// <summary>
    /// Holds a variant id: the plain paper id, the id plus "-day" for the day-changing version, or
    /// the id plus "-" and a time name for one fixed still. At start it is the day variant of
    /// DayAndNight.Paper when that is set, otherwise null.
    /// </summary>
    private string? _picked = DayAndNight.Paper is { } p ? p + "-day" : null;

    public WallpapersTab(AppSettings settings, Toast toast)
    {
        _settings = settings;
        _toast = toast;

        var grid = new EvenGrid
        {
            Columns = 3,
            ColumnGap = 16,
            RowGap = 18,
            Margin = new Thickness(0, 14, 0, 0)
        };

        foreach (var paper in Wallpapers.All)
        {
            var ring = new DownloadRing();
            _rings[paper.Id] = ring;
            // The tile starts picked only when _picked begins with this id and a dash; Paint, run
            // at the end of the constructor, also counts an exact match. Clicking the tile sets
            // the plain picture through the one-argument Set.
            var tile = new PictureTile(paper.Picture, _picked?.StartsWith(paper.Id + "-") ?? false, () => Set(paper), ring, 1.6);
            _tiles[paper.Id] = tile;

            // Pills go into the same single-cell Grid as the tile, so they lie over the picture,
            // placed by their own bottom alignment.
            var stack = new Grid();
            stack.Children.Add(tile);
            if (paper.Daylong)
            {
                stack.Children.Add(DayPill(paper));
            }
            if (paper.Versions)
            {
                stack.Children.Add(ResolutionPill(paper));
            }

            var band = new Grid { Margin = new Thickness(0, 6, 0, 0) };
            band.Children.Add(Ui.Label(paper.Name, 13, FontWeights.SemiBold, "InkBrush"));
            var with = Ui.Button(L.Home.WithWeather(ScreenWeatherInfo.Title(paper.Weather)), "LinkButton",
                () =>
                {
                    // Weather in settings is written after Set returns, whether the picture was
                    // put or only left waiting for its download.
                    Set(paper, paper.Id, paper.Picture, "with weather");
                    _settings.Weather = paper.Weather;
                });
            with.HorizontalAlignment = HorizontalAlignment.Right;
            band.Children.Add(with);

            var cell = new StackPanel();
            cell.Children.Add(stack);
            cell.Children.Add(band);
            grid.Children.Add(cell);
        }

        var page = new StackPanel { Margin = new Thickness(24, 24, 24, 42) };
        page.Children.Add(Ui.SectionTitle(L.Home.WallpapersTitle));
        page.Children.Add(Follow());
        page.Children.Add(grid);
        Content = Ui.Scroller(page);
        // Paint and Downloads run once here so the first view matches the current pick and
        // download state before any event arrives.
        Paint();
        Downloads();
        // Each handler is handed to Ui.Watch as a subscribe and unsubscribe pair tied to this
        // control.
        Ui.Watch(this, () => Wallpapers.Picked += Picked, () => Wallpapers.Picked -= Picked);
        Ui.Watch(this, () => WallpaperStore.Shared.Changed += Downloads, () => WallpaperStore.Shared.Changed -= Downloads);
        Ui.Watch(this, () => WallpaperStore.Shared.Went += Went, () => WallpaperStore.Shared.Went -= Went);
    }

    /// <summary>
    /// The id is ignored; every wallpaper the store reports through Went gets the same toast.
    /// </summary>
    private void Went(string id) => _toast.Show(L.Home.WallpaperSet);

    private void Downloads()
    {
        var store = WallpaperStore.Shared;
        foreach (var (id, ring) in _rings)
        {
            // Only the ring of the paper the store is waiting on is shown, with the store's one
            // shared Fraction; every other ring gets false.
            ring.Show(store.Wait?.Paper == id, store.Fraction);
        }
        // Every tile is reloaded on each call, not only the one whose download moved.
        foreach (var tile in _tiles.Values) tile.Reload();
    }

    /// <summary>
    /// Raised by Wallpapers when a pick is made; the new id replaces _picked and every tile and
    /// pill is repainted from it.
    /// </summary>
    private void Picked(string id) { _picked = id; Paint(); }

    private FrameworkElement Follow()
    {
        var icon = new Glyph
        {
            Icon = "outside", Side = 20, Weight = 1.7,
            Tint = Brand.AccentBrush,
            VerticalAlignment = VerticalAlignment.Center
        };

        var wording = new StackPanel
        {
            Margin = new Thickness(12, 0, 12, 0),
            VerticalAlignment = VerticalAlignment.Center
        };
        wording.Children.Add(Ui.Label(L.WeatherWallpaper.FollowWeather, 13, FontWeights.SemiBold, "InkBrush"));
        var help = Ui.Label(L.WeatherWallpaper.FollowWeatherHelp, 11, null, "SecondaryBrush");
        help.TextWrapping = TextWrapping.Wrap;
        help.Margin = new Thickness(0, 2, 0, 0);
        wording.Children.Add(help);

        var toggle = new Switch { On = _settings.WallpaperFollowsWeather, VerticalAlignment = VerticalAlignment.Center };
        AutomationProperties.SetName(toggle, L.WeatherWallpaper.FollowWeather);
        // Each toggle writes straight into settings; the starting state is read from the same
        // property.
        toggle.Toggled += on => _settings.WallpaperFollowsWeather = on;

        // The icon docks left and the switch right; wording is added last so, as the last child,
        // it fills the space between them and its help text can wrap.
        DockPanel.SetDock(icon, Dock.Left);
        DockPanel.SetDock(toggle, Dock.Right);
        var line = new DockPanel();
        line.Children.Add(icon);
        line.Children.Add(toggle);
        line.Children.Add(wording);

        var card = new Border
        {
            Padding = new Thickness(10),
            Margin = new Thickness(0, 14, 0, 0),
            CornerRadius = new CornerRadius(12),
            Child = line
        };
        // A resource reference ties the background to Ink05, so it follows a change of that
        // resource instead of keeping a copied brush.
        card.SetResourceReference(Border.BackgroundProperty, "Ink05");
        return card;
    }

    // The day variant changes with the clock; say so on the wallpaper itself.
    private FrameworkElement DayPill(Wallpapers.Paper paper)
    {
        var face = new StackPanel { Orientation = Orientation.Horizontal };
        var sun = Ui.Symbol('\uE706', 11, FontWeights.Bold, "InkBrush");
        sun.Foreground = Brushes.White;
        face.Children.Add(sun);
        face.Children.Add(new TextBlock
        {
            Text = L.Home.DayAndNight,
            FontSize = 11, FontWeight = FontWeights.SemiBold,
            Foreground = Brushes.White,
            Margin = new Thickness(5, 0, 5, 0),
            VerticalAlignment = VerticalAlignment.Center
        });
        var chevron = Ui.Symbol('\uE70D', 8, FontWeights.Bold, "InkBrush");
        chevron.Foreground = Brushes.White;
        face.Children.Add(chevron);

        var pill = new Button
        {
            Content = face,
            Height = 24,
            Padding = new Thickness(9, 0, 9, 0),
            HorizontalAlignment = HorizontalAlignment.Right,
            VerticalAlignment = VerticalAlignment.Bottom,
            Margin = new Thickness(8),
            ToolTip = L.Home.DayAndNightHelp,
        };
        pill.SetResourceReference(StyleProperty, "PillButton");
        AutomationProperties.SetName(pill, L.Home.DayAndNight + " " + paper.Name);
        // Registering the pill lets Paint colour it: accent while any dashed variant of this paper
        // is picked, dim black otherwise.
        _pills[paper.Id] = pill;

        var popup = new Popup
        {
            PlacementTarget = pill,
            Placement = PlacementMode.Bottom,
            StaysOpen = false,
            AllowsTransparency = true,
            PopupAnimation = PopupAnimation.Fade,
        };
        pill.Click += (_, _) =>
        {
            // The popup content is rebuilt on every click, so Times reads the current _picked and
            // shows the right button and picked still; StaysOpen false lets a click outside close
            // it.
            popup.Child = Times(paper, () => popup.IsOpen = false);
            popup.IsOpen = true;
            Analytics.Capture("wallpaper times opened", new Dictionary<string, object?> { ["wallpaper"] = paper.Id });
        };
        return pill;
    }

    private FrameworkElement Times(Wallpapers.Paper paper, Action close)
    {
        // True only while the day variant of this paper is the pick; a fixed still or the plain
        // picture counts as off.
        var moving = _picked == paper.Id + "-day";

        var sun = Ui.Symbol('\uE706', 18, null, "InkBrush");
        sun.Foreground = Brand.AccentBrush;
        sun.VerticalAlignment = VerticalAlignment.Top;

        var words = new StackPanel { Margin = new Thickness(10, 0, 12, 0) };
        words.Children.Add(Ui.Label(L.Home.ChangesWithTheDay, 13, FontWeights.SemiBold, "InkBrush"));
        var help = Ui.Label(L.Home.DayAndNightHelp, 11, null, "SecondaryBrush");
        help.TextWrapping = TextWrapping.Wrap;
        help.Margin = new Thickness(0, 2, 0, 0);
        words.Children.Add(help);

        var switches = moving
            ? Ui.Button(L.Home.TurnOff, "QuietButton", () =>
            {
                var time = Wallpapers.TimeNow;
                // Turning it off keeps the wallpaper as it looks now: the still for
                // Wallpapers.TimeNow, under the id built from that time's name.
                Set(paper, paper.Id + "-" + time.Name, paper.Still(time), "kept time");
                close();
            })
            : Ui.Button(L.Home.TurnOn, "WhiteButton", () =>
            {
                // Turning it on passes only the "-day" id, with null as the picture.
                Set(paper, paper.Id + "-day", null, "changes with day");
                close();
            });
        switches.VerticalAlignment = VerticalAlignment.Center;

        DockPanel.SetDock(sun, Dock.Left);
        DockPanel.SetDock(switches, Dock.Right);
        var bar = new DockPanel();
        bar.Children.Add(sun);
        bar.Children.Add(switches);
        bar.Children.Add(words);

        var barCard = new Border { Padding = new Thickness(10), CornerRadius = new CornerRadius(12), Child = bar };
        barCard.SetResourceReference(BackgroundProperty, "Ink05");

        var grid = new EvenGrid { Columns = 4, ColumnGap = 10, RowGap = 10, Margin = new Thickness(0, 10, 0, 0) };
        foreach (var time in Wallpapers.Times)
        {
            // Built in the same form Paint and Turn Off use, so the still matching a fixed-time
            // pick shows as picked; these tiles get no download ring.
            var id = paper.Id + "-" + time.Name;

            var cell = new StackPanel();
            cell.Children.Add(new PictureTile(paper.Still(time), _picked == id, () =>
            {
                Set(paper, id, paper.Still(time), "kept time");
                close();
            }, null, 1.6));
            var name = Ui.Label(time.Title, 11, FontWeights.Medium, "InkBrush");
            name.Margin = new Thickness(0, 4, 0, 0);
            cell.Children.Add(name);

            grid.Children.Add(cell);
        }

        var heading = Ui.SectionTitle(L.Home.OrPickATime);
        heading.Margin = new Thickness(0, 12, 0, 0);

        // The fixed width sizes the popup, shared by four tile columns and three gaps of 10.
        var menu = new StackPanel { Width = 502 };
        menu.Children.Add(barCard);
        menu.Children.Add(heading);
        menu.Children.Add(grid);
        return Card(menu);
    }

    /// <summary>
    /// Shared frame for both popups: shadowed, rounded and bordered, with background, border brush
    /// and font taken by resource reference so they follow changes to those resources.
    /// </summary>
    private static Border Card(UIElement child)
    {
        var card = new Border
        {
            Padding = new Thickness(16),
            Margin = new Thickness(12),
            CornerRadius = new CornerRadius(14),
            BorderThickness = new Thickness(1),
            Effect = Ui.Shadow(Colors.Black, 0.35, 18, 8),
            Child = child,
        };
        card.SetResourceReference(Border.BackgroundProperty, "MenuBrush");
        card.SetResourceReference(Border.BorderBrushProperty, "Ink10");
        card.SetResourceReference(TextElement.FontFamilyProperty, "KoiFont");
        return card;
    }

    // The resolution a wallpaper is worked out at, where it comes in sizes.
    private FrameworkElement ResolutionPill(Wallpapers.Paper paper)
    {
        var face = new StackPanel { Orientation = Orientation.Horizontal };
        var ruler = Ui.Symbol('\uE799', 11, FontWeights.Bold, "InkBrush");
        ruler.Foreground = Brushes.White;
        face.Children.Add(ruler);
        var label = new TextBlock
        {
            FontSize = 11, FontWeight = FontWeights.SemiBold,
            Foreground = Brushes.White,
            Margin = new Thickness(5, 0, 5, 0),
            VerticalAlignment = VerticalAlignment.Center
        };
        face.Children.Add(label);
        var chevron = Ui.Symbol('\uE70D', 8, FontWeights.Bold, "InkBrush");
        chevron.Foreground = Brushes.White;
        face.Children.Add(chevron);

        var pill = new Button
        {
            Content = face,
            Height = 24,
            Padding = new Thickness(9, 0, 9, 0),
            HorizontalAlignment = HorizontalAlignment.Left,
            VerticalAlignment = VerticalAlignment.Bottom,
            Margin = new Thickness(8),
            ToolTip = L.Wallpaper.ResolutionHelp
        };
        pill.SetResourceReference(StyleProperty, "PillButton");
        AutomationProperties.SetName(pill, L.Wallpaper.Resolution + " " + paper.Name);

        // Declared before Redraw so the local function can capture it while the chips' own
        // callback calls Redraw; the null check in Redraw covers any call made before the
        // assignment.
        Chips<Wallpapers.Resolution> chips = null!;

        void Redraw()
        {
            var resolution = Wallpapers.ResolutionOf(paper);
            label.Text = L.Wallpaper.Choice(resolution);
            // Any resolution other than Auto lights the pill in the accent colour, so a paper with
            // a chosen size stands out in the grid.
            pill.Background = resolution == Wallpapers.Resolution.Auto
                ? Brand.Solid(Colors.Black, 0.45)
                : Brand.AccentBrush;
            chips?.Show(Enum.GetValues<Wallpapers.Resolution>(), resolution);
        }

        chips = new Chips<Wallpapers.Resolution>(L.Wallpaper.Choice, to =>
        {
            var from = Wallpapers.ResolutionOf(paper);
            // Picking the chip already chosen does nothing: no restore, download, toast or
            // analytics.
            if (to == from) return;
            Wallpapers.Choose(paper, to);
            // Restore returns a count of screens changed, used for the toast and the analytics.
            var changed = Wallpapers.Restore(paper);

            // The other window of the day has its own file at this size, and
            // to let one lag would show the wrong resolution at dusk.
            var store = WallpaperStore.Shared;
            // The needed files for the plain id and for the current time's still are joined into
            // one list, plain first, and passed to Hurry together.
            var order = Wallpapers.Needed(paper, paper.Id);
            var later = Wallpapers.Needed(paper, paper.Id + "-" + Wallpapers.TimeNow.Name);
            store.Hurry([.. order, .. later]);

            // The toast appears only when at least one screen actually changed.
            if (changed > 0) _toast.Show(L.Home.WallpaperSet);
            Analytics.Capture("wallpaper resolution changed", new Dictionary<string, object?>
            {
                ["wallpaper"] = paper.Id,
                ["from"] = from.ToString().ToLowerInvariant(),
                ["to"] = to.ToString().ToLowerInvariant(),
                ["screens_changed"] = changed,
                ["screen_kind"] = Wallpapers.ScreenKind
            });
            // Redraw brings the label, colour and chips in line with the new choice.
            Redraw();
        }) { Margin = new Thickness(0, 10, 0, 0) };

        var help = Ui.Label(L.Wallpaper.ResolutionHelp, 11, null, "SecondaryBrush");
        help.TextWrapping = TextWrapping.Wrap;
        help.Margin = new Thickness(0, 2, 0, 0);

        var menu = new StackPanel { Width = 248 };
        menu.Children.Add(Ui.Label(L.Wallpaper.Resolution, 13, FontWeights.SemiBold, "InkBrush"));
        menu.Children.Add(help);
        menu.Children.Add(chips);

        var popup = new Popup
        {
            PlacementTarget = pill,
            Placement = PlacementMode.Bottom,
            StaysOpen = false,
            AllowsTransparency = true,
            PopupAnimation = PopupAnimation.Fade,
            Child = Card(menu)
        };
        pill.Click += (_, _) =>
        {
            // Redrawing before each open picks up a resolution changed elsewhere since the pill
            // was last drawn.
            Redraw();
            popup.IsOpen = true;
        };

        // First draw, once chips exists, so the label has text before the pill is shown.
        Redraw();
        return pill;
    }

    /// <summary>
    /// A tile click sets the plain picture under the paper's own id, with how left at "tile".
    /// </summary>
    private void Set(Wallpapers.Paper paper) => Set(paper, paper.Id, paper.Picture);

    /// <summary>
    /// how names the way the choice was made and is passed on to both WaitIfMissing and Put.
    /// </summary>
    private void Set(Wallpapers.Paper paper, string id, string picture, string how = "tile")
    {
        // Put a wallpaper before its pixels are on disk and we have changed
        // nothing at all, only said we had.
        if (WallpaperStore.Shared.WaitIfMissing(paper, id, how))
        {
            _toast.Show(L.Wallpaper.Downloading);
            return;
        }
        // Put reports success as a bool; either outcome shows its own toast.
        var done = Wallpapers.Put(paper, id, picture, how);
        _toast.Show(done ? L.Home.WallpaperSet : L.Home.WallpaperFailed);
    }

    private void Paint()
    {
        foreach (var (id, tile) in _tiles)
        {
            // A tile is picked for its exact id or any dashed variant: for a paper with id x, a
            // pick of x, x-day or x followed by a dash and a time name all mark tile x.
            tile.Picked = _picked == id || (_picked?.StartsWith(id + "-") == true);
        }
        foreach (var (id, pill) in _pills)
        {
            // Pills light only for dashed variants, so picking a paper's plain picture leaves its
            // pill dim.
            pill.Background = _picked?.StartsWith(id + "-") == true
                ? Brand.AccentBrush
                : Brand.Solid(Colors.Black, 0.45);
        }
    }
}
