using System.Windows.Threading;

namespace MeldaFen;

/// <summary>Plants the tree: turns snow on if it isn't showing, then waits for the trees to be ready and grows one.</summary>
internal static class TreePlanting
{
    public static void Plant(AppSettings settings, Snowballs snowballs)
    {
        // The weather shown is read before snow is turned on, so the event records the state the
        // user had.
        bool wasSnowing = settings.ShownWeather == ScreenWeather.Snow;
        Analytics.Capture("decorate tree", new() {
            ["snowing"] = wasSnowing ? "true" : "false",
        });
        // It stands over a snowy ground, so have that on when you've chosen to plant one.
        if (!wasSnowing)
            settings.Weather = ScreenWeather.Snow;
        Wait(settings, snowballs, 0);
    }

    private static void Wait(AppSettings settings, Snowballs snowballs, int tries)
    {
        if (snowballs.TreesReady)
        {
            snowballs.GrowTree();
            return;
        }
        // It gives up after 16 retries at half a second each, about 8 seconds after planting.
        if (tries >= 16)
        {
            Analytics.Capture("decorate tree failed", new() {
                ["shown"] = (settings.ShownWeather is { } shown ? ScreenWeatherInfo.RawValue(shown) : null) ?? "none",
            });
            return;
        }
        var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(0.5) };
        // The timer is stopped so it fires only once; each retry makes its own timer.
        timer.Tick += (_, _) => { timer.Stop(); Wait(settings, snowballs, tries + 1); };
        timer.Start();
    }
}
