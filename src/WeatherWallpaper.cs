/*
 * Keeps the wallpaper in step with the shown weather. Start applies it once, then again whenever
 * either relevant setting changes. Nothing happens while following is off or no weather is shown.
 */
namespace MeldaFen;

public static class WeatherWallpaper
{
    public static void Start(AppSettings settings)
    {
        settings.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName is nameof(AppSettings.ShownWeather)
                               or nameof(AppSettings.WallpaperFollowsWeather))
                Follow(settings);
        };
        // The handler fires only on later changes, so the current settings are applied here right
        // away.
        Follow(settings);
    }

    static void Follow(AppSettings settings)
    {
        if (settings.WallpaperFollowsWeather && settings.ShownWeather is { } weather)
            Wallpapers.Follow(weather);
    }
}
