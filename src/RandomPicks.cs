/*
 * Picks a random effect whenever random weather is switched on, then again every three hours on a
 * dispatcher timer. Pick writes the result to RandomPick.
 */
using System.Windows.Threading;

namespace MeldaFen;

/// While random weather is on, a different effect is picked every three hours.
public sealed class RandomPicks
{
    readonly AppSettings _settings;
    DispatcherTimer? _timer;

    public RandomPicks(AppSettings settings)
    {
        _settings = settings;
        settings.PropertyChanged += (_, e) =>
        {
            // Restarts only when the setting and the timer disagree. This way, other setting
            // changes don't reset the three-hour clock.
            if (e.PropertyName == nameof(AppSettings.RandomWeather) && settings.RandomWeather != (_timer != null))
                Run(settings.RandomWeather);
        };
        Run(settings.RandomWeather);
    }

    static readonly TimeSpan Every = TimeSpan.FromHours(3);

    void Run(bool on)
    {
        _timer?.Stop();
        _timer = null;
        if (!on) return;
        Pick();
        _timer = new DispatcherTimer { Interval = Every };
        _timer.Tick += (_, _) => Pick();
        _timer.Start();
    }

    /// Any effect but the one showing.
    void Pick()
    {
        if (!_settings.RandomWeather) return;
        // Leaves out the effect now picked, so each pick changes what shows.
        var others = ScreenWeatherInfo.All.Where(weather => weather != _settings.RandomPick).ToArray();
        _settings.RandomPick = others[Random.Shared.Next(others.Length)];
    }
}
