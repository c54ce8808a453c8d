using System.Windows;
using System.Windows.Controls;
using System.Windows.Shell;

namespace MeldaFen;

/// <summary>
/// The home screen once a key is active: the tabs along the top and, under them, the page of
/// the one picked, over the snowy sky. A page is made the first time its tab is picked and
/// kept, so each is as it was left; the tab last picked is the one that opens next time.
/// </summary>
public sealed class HomeView : UserControl
{
    /// <summary>The tabs, in the order the bar shows them.</summary>
    public enum Tab { Effects, Wallpapers, ScreenSaver, HowTo, Friends, Changelog, Settings }

    public static Size Size => new(1032, 620);

    private static Tab _tab = Tab.Effects;
    private static HomeView? _shown;

    private readonly AppSettings _settings;
    private readonly License _license;
    private readonly TabBar _bar;
    private readonly Grid _pages = new();
    private readonly Toast _toast = new();
    private readonly Dictionary<Tab, FrameworkElement> _made = new();

    public HomeView(AppSettings settings, License license)
    {
        _settings = settings;
        _license = license;

        _bar = new TabBar(_tab, Pick) { VerticalAlignment = VerticalAlignment.Center };
        // The bar sits in the title bar's band, and still takes clicks there.
        WindowChrome.SetIsHitTestVisibleInChrome(_bar, true);
        var top = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(16, 8, 100, 8) };
        top.Children.Add(new Logo(26) { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(0, 0, 14, 0) });
        top.Children.Add(_bar);

        var body = new Grid();
        body.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        body.RowDefinitions.Add(new RowDefinition());
        body.Children.Add(top);
        Grid.SetRow(_pages, 1);
        body.Children.Add(_pages);
        Grid.SetRowSpan(_toast, 2);
        body.Children.Add(_toast);
        Content = new SnowDayPage(body, false);

        Pick(_tab);
        Ui.Watch(this, () => _shown = this, () => { if (_shown == this) _shown = null; });
    }

    public static string Title(Tab tab) => tab switch
    {
        Tab.Effects => Localized.L.Home.Effects,
        Tab.Wallpapers => Localized.L.Home.Wallpapers,
        Tab.ScreenSaver => Localized.L.Saver.Tab,
        Tab.HowTo => Localized.L.Home.HowTo,
        Tab.Friends => Localized.L.Friends.Tab,
        Tab.Changelog => Localized.L.Changelog.Tab,
        _ => Localized.L.Home.Settings
    };

    /// <summary>Opens the window on this tab.</summary>
    public static void Show(Tab tab)
    {
        _tab = tab;
        Application.Current.Windows.OfType<MainWindow>().FirstOrDefault()?.Open();
        _shown?._bar.Select(tab);
    }

    private void Pick(Tab tab)
    {
        _tab = tab;
        if (!_made.ContainsKey(tab))
        {
            _made[tab] = Make(tab);
            _pages.Children.Add(_made[tab]);
        }
        foreach (var (each, page) in _made)
            page.Visibility = each == tab ? Visibility.Visible : Visibility.Collapsed;
    }

    private FrameworkElement Make(Tab tab) => tab switch
    {
        Tab.Effects => new EffectsTab(_settings),
        Tab.Wallpapers => new WallpapersTab(_settings, _toast),
        Tab.ScreenSaver => new ScreenSaverTab(),
        Tab.HowTo => new HowToTab(),
        Tab.Friends => new FriendsTab(Friends.Shared!, _license, _toast),
        Tab.Changelog => new ChangelogTab(),
        _ => new SettingsTab(_settings, _license)
    };
}
