using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;
using System.Windows.Threading;

namespace MeldaFen;

/// Month -> weather: snow in winter, sakura in spring, rain in June, fireflies in July,
/// starfall in August, leaves in autumn. While matching seasons is on, the season pick
/// follows the calendar; in the southern hemisphere, judged from the time zone and the
/// region's latitude, the calendar is shifted by six months.
public sealed class SeasonWeather
{
    readonly AppSettings _settings;
    DispatcherTimer? _timer;

    public SeasonWeather(AppSettings settings)
    {
        _settings = settings;
        // Watch the setting itself rather than every control that flips it.
        settings.PropertyChanged += (_, e) =>
        {
            // Acting only when the setting and the timer state disagree keeps repeated
            // notifications from restarting the timer.
            if (e.PropertyName == nameof(AppSettings.MatchSeason) && settings.MatchSeason != (_timer != null))
                Run(settings.MatchSeason);
        };
        // After a resume the month may have turned.
        SystemEvents.PowerModeChanged += (_, e) =>
        {
            if (e.Mode == PowerModes.Resume)
                System.Windows.Application.Current?.Dispatcher.BeginInvoke(new Action(() => Run(_settings.MatchSeason)));
        };
        Run(settings.MatchSeason);
    }

    /// Every three hours is plenty for a season.
    static readonly TimeSpan Every = TimeSpan.FromHours(3);

    /// Northern January (0) first; southern months are shifted by six.
    static readonly ScreenWeather[] Months =
    [
        ScreenWeather.Snow, ScreenWeather.Snow, ScreenWeather.Sakura, ScreenWeather.Sakura,
        ScreenWeather.Sakura, ScreenWeather.Rain, ScreenWeather.Fireflies, ScreenWeather.Starfall,
        ScreenWeather.Leaves, ScreenWeather.Leaves, ScreenWeather.Leaves, ScreenWeather.Snow,
    ];

    /// <summary>
    /// The latitude delegate is passed uncalled, so the region lookup runs only for split zones.
    /// </summary>
    public static ScreenWeather Now =>
        For(DateTime.Now.Month, South(TimeZoneInfo.Local.Id, RegionLatitude));

    /// <summary>
    /// Month must be 1 to 12. Southern months shift by six: January (1) gives index 6, Fireflies,
    /// and July (7) gives index 0, Snow.
    /// </summary>
    public static ScreenWeather For(int month, bool south) =>
        Months[south ? (month + 5) % 12 : month - 1];

    /// Southern-only zones, then zones spanning the equator where the sign of the
    /// user's region latitude decides.
    static readonly HashSet<string> SouthZones = new(StringComparer.OrdinalIgnoreCase)
    {
        "Easter Island Standard Time", "Central Brazilian Standard Time", "Pacific SA Standard Time",
        "Tocantins Standard Time", "Paraguay Standard Time", "E. South America Standard Time",
        "Argentina Standard Time", "Montevideo Standard Time", "Magallanes Standard Time",
        "Bahia Standard Time", "South Africa Standard Time", "Namibia Standard Time",
        "Mauritius Standard Time", "W. Australia Standard Time", "Aus Central W. Standard Time",
        "Cen. Australia Standard Time", "AUS Central Standard Time", "E. Australia Standard Time",
        "AUS Eastern Standard Time", "Tasmania Standard Time", "Lord Howe Standard Time",
        "Bougainville Standard Time", "Norfolk Standard Time", "New Zealand Standard Time",
        "Fiji Standard Time", "Chatham Islands Standard Time", "Tonga Standard Time",
        "Samoa Standard Time", "Marquesas Standard Time",
    };

    /// <summary>
    /// A null latitude, or exactly zero, fails the "is &lt; 0" test, so a split zone then counts as
    /// northern.
    /// </summary>
    static readonly HashSet<string> SplitZones = new(StringComparer.OrdinalIgnoreCase)
    {
        "SA Pacific Standard Time", "SA Western Standard Time", "SA Eastern Standard Time",
        "E. Africa Standard Time", "W. Central Africa Standard Time", "Sao Tome Standard Time",
        "SE Asia Standard Time", "Singapore Standard Time", "West Pacific Standard Time",
        "Central Pacific Standard Time", "Hawaiian Standard Time", "UTC-11", "UTC-09",
        "UTC+12", "UTC+13", "Line Islands Standard Time", "Dateline Standard Time",
    };

    /// The latitude is only looked up for zones that span the equator.
    public static bool South(string zone, Func<double?> latitude) =>
        SouthZones.Contains(zone) || (SplitZones.Contains(zone) && latitude() is < 0);

    /// The user's region from the Windows settings; its latitude decides the hemisphere
    /// in split zones. A region that cannot be read leaves the northern default.
    [DllImport("kernel32")] static extern int GetUserGeoID(int geoClass);
    [DllImport("kernel32", CharSet = CharSet.Unicode)]
    static extern int GetGeoInfoW(int location, int geoType, StringBuilder? data, int size, ushort language);
    const int GeoNation = 16, GeoLatitude = 2, GeoIdNone = -1;

    static double? RegionLatitude()
    {
        try
        {
            var id = GetUserGeoID(GeoNation);
            // With no region set, the lookup stops here and the northern default stands.
            if (id == GeoIdNone) return null;
            var name = new StringBuilder(32);
            // Zero from GetGeoInfoW means failure. The text is parsed with the invariant culture,
            // so the result does not depend on the user's number format.
            return GetGeoInfoW(id, GeoLatitude, name, name.Capacity, 0) == 0 ? null
                : double.TryParse(name.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var latitude) ? latitude
                : null;
        }
        catch { return null; } // default hemisphere stands
    }

    /// Starts or stops the periodic season check.
    void Run(bool on)
    {
        // The old timer is dropped first, so at most one periodic check ever runs.
        _timer?.Stop();
        _timer = null;
        if (!on) return;
        // Checking at once applies the season without waiting three hours for the first tick.
        Pick();
        _timer = new DispatcherTimer { Interval = Every };
        _timer.Tick += (_, _) => Pick();
        _timer.Start();
    }

    /// Updates the season pick when the current month calls for other weather.
    void Pick()
    {
        // A tick or a resume call queued before the setting was turned off can still arrive here.
        if (!_settings.MatchSeason) return;
        var season = Now;
        // The pick is written only when it differs, so an unchanged month leaves the setting
        // untouched.
        if (_settings.SeasonPick != season) _settings.SeasonPick = season;
    }
}
