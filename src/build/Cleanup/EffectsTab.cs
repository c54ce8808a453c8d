namespace MeldaFen;

using System.ComponentModel;
using System.Windows.Automation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using static System.Windows.VerticalAlignment;
using static System.Windows.Controls.Orientation;
using static System.Windows.Visibility;

/// <summary>
/// A grid of effect tiles; picking one plays it, picking it again stops it. Snow and rain carry their two variants
/// under their tiles, and the rain tile carries the rainbow switch.
/// </summary>
internal sealed class EffectsTab : UserControl {

    private readonly AppSettings _settings;
    private readonly Button _turnOff;
    private readonly TwoWays _amount;
    private readonly TwoWays _storm;
    private readonly List<Cell> _cells = [];
    private readonly Switch _rainbow = new();

    /// <summary>
    /// Settings fields are read on every Refresh, and the variant rails, badges and rainbow switch
    /// only mirror them.
    /// </summary>
    public EffectsTab(AppSettings settings) {
        _settings = settings;

        // Picking a variant also picks its effect.
        _amount = new(
            Localized.L.Home.Snow, Localized.L.Home.HeavySnow,
            heavy => settings.HeavySnow = heavy,
            () => { if (_settings.Weather != ScreenWeather.Snow) _settings.Weather = ScreenWeather.Snow; }
        );
        // Picking Rain or Thunderstorm sets Lightning first, then switches the effect to rain if
        // it isn't already.
        _storm = new(
            Localized.L.Weather.Rain, Localized.L.Wind.Thunderstorm,
            storm => settings.Lightning = storm,
            () => { if (_settings.Weather != ScreenWeather.Rain) _settings.Weather = ScreenWeather.Rain; }
        );

        _turnOff = Ui.Button(Localized.L.Home.TurnOffEffects, "QuietButton", _settings.TurnOff);
        _turnOff.VerticalAlignment = Top;
        _turnOff.HorizontalAlignment = HorizontalAlignment.Right;
        _turnOff.Margin = new(0, -11, 0, 0);

        var heading = new StackPanel();
        heading.Children.Add(Ui.SectionTitle(Localized.L.Home.PickAnEffect));

        var hint = Ui.Label(Localized.L.Home.PickAnEffectLine, 12, ink: "SecondaryBrush");
        hint.Margin = new(0, 4, 0, 0);
        heading.Children.Add(hint);

        // Heading and button share one grid cell; the button's top-right alignment and negative
        // top margin set it beside the title.
        var top = new Grid();
        top.Children.Add(heading);
        top.Children.Add(_turnOff);

        // Three across, one cell per effect.
        var grid = new EvenGrid { Columns = 3, ColumnGap = 16, RowGap = 18, Margin = new(0, 14, 0, 0) };
        // One cell per entry, in the order ScreenWeatherInfo.All gives; MakeCell also fills
        // _cells, which Refresh walks.
        foreach (var weather in ScreenWeatherInfo.All) grid.Children.Add(MakeCell(weather));

        var body = new StackPanel { Margin = new(24, 24, 24, 42) };
        body.Children.Add(top);
        body.Children.Add(grid);
        Content = Ui.Scroller(body);

        // Runs after the cells exist, so badges and tiles start matching the current settings.
        Refresh();

        Ui.Watch(
            this,
            () => settings.PropertyChanged += Changed,
            () => settings.PropertyChanged -= Changed
        );
    }

    /// <summary>A tile with its name and on-badge, then the variants or a short detail under it.</summary>
    private UIElement MakeCell(ScreenWeather weather) {
        var glyph = new Glyph {
            Icon = ScreenWeatherInfo.RawValue(weather),
            Side = 34,
            Weight = 1.7,
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = Center,
            Effect = Ui.Shadow(Colors.Black, 0.35, 8),
        };

        // Poster is null when no wallpaper has the effect's id.
        var poster = Wallpapers.All.FirstOrDefault(item => item.Id == ScreenWeatherInfo.Wallpaper(weather))?.Picture;
        // Clicking the playing tile sets Weather to null, which turns effects off; any other tile
        // becomes the effect.
        var tile = new PictureTile(poster, _settings.Weather == weather, () => _settings.Weather = _settings.Weather == weather ? null : weather, glyph, 1.6);

        // The accent chip marks the effect that is playing.
        var badge = new Border {
            Padding = new(5, 2, 5, 2), CornerRadius = new(7), Background = Brand.AccentBrush,
            Margin = new(6, 0, 0, 0), VerticalAlignment = Center, Child = Ui.White(Localized.L.Home.On, 9, FontWeights.Bold, 1),
        };
        var title = new StackPanel { Orientation = Horizontal, Margin = new(0, 6, 0, 0) };
        title.Children.Add(Ui.Label(ScreenWeatherInfo.Title(weather), 13, FontWeights.SemiBold, "InkBrush"));
        title.Children.Add(badge);

        var cell = new StackPanel();
        if (weather == ScreenWeather.Rain) {
            // The rainbow switch sits on the rain tile itself, so the tiles line up across the grid.
            var tileRow = new Grid();
            tileRow.Children.Add(tile);
            tileRow.Children.Add(RainbowSwitch());
            cell.Children.Add(tileRow);
        }
        else {
            cell.Children.Add(tile);
        }
        cell.Children.Add(title);

        // The two rails are single instances, so each can sit in one cell only; this relies on
        // Snow and Rain each appearing once.
        if (weather == ScreenWeather.Snow) {
            _amount.Margin = new(0, 6, 0, 0);
            cell.Children.Add(_amount);
        }
        else if (weather == ScreenWeather.Rain) {
            _storm.Margin = new(0, 6, 0, 0);
            cell.Children.Add(_storm);
        }
        else {
            var caption = Ui.Label(ScreenWeatherInfo.Detail(weather), 11, ink: "SecondaryBrush");
            caption.TextWrapping = TextWrapping.Wrap;
            caption.TextTrimming = TextTrimming.CharacterEllipsis;
            // Captions are held to two lines' height so cells line up; longer details end in an
            // ellipsis.
            caption.Height = caption.LineHeight * 2;
            caption.Margin = new(0, 6, 0, 0);
            cell.Children.Add(caption);
        }

        // Kept so Refresh can move the picked state and badge without rebuilding cells.
        _cells.Add(new(weather, tile, badge));
        return cell;
    }

    /// <summary>The rainbow switch and its name on a dark chip, set in the rain tile's lower right corner.</summary>
    private FrameworkElement RainbowSwitch() {
        // Called once, from the rain cell; a second call would add another Toggled handler.
        _rainbow.On = _settings.Rainbow;
        _rainbow.Margin = new(6, 0, 0, 0);
        _rainbow.VerticalAlignment = Center;
        AutomationProperties.SetName(_rainbow, Localized.L.WeatherWallpaper.Rainbow);
        _rainbow.Toggled += on => {
            _settings.Rainbow = on;
            // Rainbow plays over rain, so switching it on starts rain.
            if (on && _settings.Weather != ScreenWeather.Rain) _settings.Weather = ScreenWeather.Rain;
        };

        var row = new StackPanel { Orientation = Horizontal };
        row.Children.Add(new TextBlock {
            Text = Localized.L.WeatherWallpaper.Rainbow, FontSize = 11, FontWeight = FontWeights.SemiBold,
            Foreground = Brushes.White, VerticalAlignment = Center,
        });
        row.Children.Add(_rainbow);

        // Its own dark cushion, because it sits on the poster.
        var chip = new Border {
            Padding = new(9, 4, 4, 4), Margin = new(8), CornerRadius = new(15),
            Background = Brand.Solid(Colors.Black, 0.45),
            HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = Bottom, Child = row,
        };
        return chip;
    }

    private void Changed(object? sender, PropertyChangedEventArgs e) {
        // Matched by name, so a renamed settings property stops refreshing without any error.
        if (e.PropertyName is "Weather" or "Rainbow" or "HeavySnow" or "Lightning" or "MatchWeather" or "RandomWeather" or "MatchSeason") Refresh();
    }

    private void Refresh() {
        // Only the picked tile wears the badge, an effect that is off has nothing to say "on" about.
        foreach (var cell in _cells) {
            // With Weather null, no tile is picked and every badge is hidden.
            var picked = _settings.Weather == cell.Weather;
            cell.Tile.Picked = picked;
            cell.Badge.Visibility = picked ? Visible : Collapsed;
        }

        _turnOff.Visibility = _settings.WeatherOn ? Visible : Collapsed;
        _amount.Show(_settings.HeavySnow);
        _storm.Show(_settings.Lightning);
        _rainbow.On = _settings.Rainbow;
    }

    private sealed record Cell(ScreenWeather Weather, PictureTile Tile, Border Badge);
}
