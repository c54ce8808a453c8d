using Microsoft.Win32;
using System.Windows.Threading;

namespace MeldaFen;

/// While matching the weather is on, the server is asked every hour what it is doing
/// outside, and the screen copies it: the effect, heavy snow, and lightning.
public sealed class OutsideWeather
{
    readonly AppSettings _settings;
    readonly License _license;
    DispatcherTimer? _timer;

    public OutsideWeather(AppSettings settings, License license)
    {
        _settings = settings;
        _license = license;
        settings.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == nameof(AppSettings.MatchWeather) && settings.MatchWeather != (_timer != null))
                Run(settings.MatchWeather);
        };
        // After a resume the sky may have changed.
        SystemEvents.PowerModeChanged += (_, e) =>
        {
            if (e.Mode == PowerModes.Resume)
                System.Windows.Application.Current?.Dispatcher.BeginInvoke(new Action(() => Run(_settings.MatchWeather)));
        };
        Run(settings.MatchWeather);
    }

    static readonly TimeSpan Every = TimeSpan.FromHours(1);

    void Run(bool on)
    {
        _timer?.Stop();
        _timer = null;
        if (!on) return;
        _ = Look();
        _timer = new DispatcherTimer { Interval = Every };
        _timer.Tick += (_, _) => _ = Look();
        _timer.Start();
    }

    /// The server names the weather as the effects are stored ("snow", "rain", ...), or
    /// "heavySnow"; anything else is a sky with no effect.
    async Task Look()
    {
        if (await _license.Outside() is not { } outside || !_settings.MatchWeather) return;
        bool heavy = outside.Weather == "heavySnow";
        _settings.OutsideHeavy = heavy;
        _settings.OutsideLightning = outside.Lightning;
        _settings.Outside = heavy ? ScreenWeather.Snow : ScreenWeatherInfo.Parse(outside.Weather);
    }
}
