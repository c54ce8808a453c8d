/*
 * Runs a single copy of the app that lives in the tray. The copy shows previews in the
 * screen-saver dialog, starts full-screen saver runs, and opens its window when asked. Begin reads
 * the launch verb first: a /p preview returns before any other setup. A second copy passes its
 * request to the first and then exits. The first copy sets up crash tracking, language, resources
 * and theme, then the settings and licence and the services built on them, then the window and the
 * tray. It listens for later launches last, then acts on the verb. Quit tears these down in order
 * before ending.
 */
using System.Windows;
using System.Windows.Threading;

namespace MeldaFen;

/// <summary>
/// The start: one copy of MeldaFen lives in the tray, makes the weather and visitors, and opens
/// its window when asked. Screen-saver launches (/s, /p hwnd, /c) come through here too.
/// </summary>
public sealed class App : Application
{
    /// <summary>Set while the app is going down, so the window really closes.</summary>
    public static bool Quitting { get; private set; }

    private SingleInstance? _single;
    private Tray? _tray;
    private SnowController? _snow;
    private MainWindow? _window;

    [STAThread]
    public static void Main(string[] args)
    {
        // With explicit shutdown, closing the main window does not end the process; only the
        // Shutdown calls in Begin and Quit end it.
        var app = new App { ShutdownMode = ShutdownMode.OnExplicitShutdown };
        app.Startup += (_, _) => app.Begin(args);
        app.Run();
    }

    private void Begin(string[] args)
    {
        // The Windows screen-saver convention: /p <hwnd> or /p:<hwnd>, /s, /c, in any case.
        var verb = args.Length > 0 ? args[0].ToLowerInvariant() : "";
        if (verb.StartsWith("/p"))
        {
            // The handle follows the verb either in the same argument or in the next one; for
            // "/p:4096", verb[3..] gives "4096", while a bare "/p" takes args[1].
            var parent = verb.Length > 3 ? verb[3..] : args.ElementAtOrDefault(1);
            // If the handle does not parse or the preview cannot start, the app ends; otherwise it
            // keeps running for the preview alone.
            if (!long.TryParse(parent, out var hwnd) || !ScreenSaverPreview.Start((nint)hwnd)) Shutdown();
            return;
        }
        bool saver = verb.StartsWith("/s");

        _single = new SingleInstance();
        // A later copy forwards its request, and whether it was a saver launch, to the first copy,
        // then releases the instance and exits without building anything.
        if (!_single.First)
        {
            _single.AskFirstToOpen(saver);
            _single.Dispose();
            Shutdown();
            return;
        }
        Crashes.Start();
        // Signing out or shutting Windows goes through the same teardown as the tray's Quit.
        SessionEnding += (_, _) => Quit();

        Languages.Current = Languages.Saved ?? Languages.System;
        Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("/MeldaFen;component/Resources.xaml", UriKind.Relative) });
        Theme.Apply(true);

        var settings = new AppSettings();
        var license = new License();
        _ = license.Refresh();
        Wardrobe.Shared.License = license;
        Friends.Shared = new Friends(license);
        FriendRequestSnowman.Watch(Friends.Shared);
        TrainMenu.OpenFriends = () => HomeView.Show(HomeView.Tab.Friends);

        new SeasonWeather(settings);
        new RandomPicks(settings);
        var snowballs = new Snowballs(settings);
        _snow = new SnowController(settings, snowballs.Feed);
        // Copies the settings that the snow and rain read. Storm is assigned only when it differs
        // from SnowStrength.
        void Follow()
        {
            if (_snow.Storm != settings.SnowStrength) _snow.Storm = settings.SnowStrength;
            RainField.Lightning = settings.LightningShown;
            RainField.Rainbow = settings.Rainbow;
        }
        settings.PropertyChanged += (_, _) => Follow();
        // Called once here so the starting values apply before any setting changes.
        Follow();

        Decorations.Shared.Show(true);
        Decorations.Shared.PlantTree = () => TreePlanting.Plant(settings, snowballs);

        new OutsideWeather(settings, license);
        new GameWatch(settings);
        WeatherWallpaper.Start(settings);
        DayAndNight.Start();
        WallpaperStore.Shared.Start(!settings.SeenWelcome);
        new WeatherWatch(settings);
        Clicks.Start();

        _window = new MainWindow(settings, license);
        _window.IsVisibleChanged += (_, _) => Friends.Shared.Watch(_window.IsVisible);
        _tray = new Tray(settings, license, () => snowballs.SendPlough(false), snowballs.SendSanta,
            variant => snowballs.SendFight(variant), snowballs.SendYeti, DecoratePanel.Open, _window.Open, Quit);

        // Requests from later copies are run through the dispatcher so they reach the window on
        // the UI thread.
        _single.Listen(toSaver => Dispatcher.BeginInvoke(() =>
        {
            if (toSaver) ScreenSaverRun.Start();
            else _window.Open();
        }));
        if (saver) ScreenSaverRun.Start();
        else if (verb.StartsWith("/c")) HomeView.Show(HomeView.Tab.ScreenSaver);
        else if (!settings.SeenWelcome) _window.Open();
        else ChristmasNews.ShowOnce();
    }

    /// <summary>Takes everything down and ends the app.</summary>
    public void Quit()
    {
        // Set before the window is closed below, so that close is a real one.
        Quitting = true;
        _tray?.Dispose();
        _snow?.Dispose();
        _window?.Close();
        Crashes.Finished();
        _single?.Dispose();
        Shutdown();
    }
}
