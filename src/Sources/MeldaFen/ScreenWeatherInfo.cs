namespace MeldaFen;

// The effects: the strings each is stored as, its name, and the wallpaper that goes with it.
public static class ScreenWeatherInfo
{
    // Every effect, in the order they are offered.
    public static readonly ScreenWeather[] All = Enum.GetValues<ScreenWeather>();

    // The string it is stored as; also its icon and what it is counted as.
    public static string RawValue(this ScreenWeather weather) => weather switch
    {
        ScreenWeather.Rain => "rain",
        ScreenWeather.Sakura => "sakura",
        ScreenWeather.Leaves => "leaves",
        ScreenWeather.Fireflies => "fireflies",
        ScreenWeather.Starfall => "starfall",
        _ => "snow"
    };

    // The effect stored as this string; "none", or anything unknown, is no effect.
    public static ScreenWeather? Parse(string? raw)
    {
        foreach (var weather in All)
            if (weather.RawValue() == raw) return weather;
        return null;
    }

    public static string Title(this ScreenWeather weather) => weather switch
    {
        ScreenWeather.Rain => Localized.L.Weather.Rain,
        ScreenWeather.Sakura => Localized.L.Weather.Sakura,
        ScreenWeather.Leaves => Localized.L.Weather.Leaves,
        ScreenWeather.Fireflies => Localized.L.Weather.Fireflies,
        ScreenWeather.Starfall => Localized.L.Weather.Starfall,
        _ => Localized.L.Weather.Snow
    };

    public static string Detail(ScreenWeather weather) => weather switch
    {
        ScreenWeather.Rain => Localized.L.Weather.RainDetail,
        ScreenWeather.Sakura => Localized.L.Weather.SakuraDetail,
        ScreenWeather.Leaves => Localized.L.Weather.LeavesDetail,
        ScreenWeather.Fireflies => Localized.L.Weather.FirefliesDetail,
        ScreenWeather.Starfall => Localized.L.Weather.StarfallDetail,
        _ => Localized.L.Weather.SnowDetail
    };

    // The wallpaper that matches the effect.
    public static string Wallpaper(ScreenWeather weather) => weather switch
    {
        ScreenWeather.Rain => "rain",
        ScreenWeather.Sakura => "stars",
        ScreenWeather.Leaves => "autumn",
        ScreenWeather.Fireflies => "fireflies",
        ScreenWeather.Starfall => "sky",
        _ => "snow"
    };
}

// The icon each wind setting shows in the menu.
public static class WindIcons
{
    public static string Icon(Wind wind) => wind == Wind.None ? "minus-circle" : "wind";
}
