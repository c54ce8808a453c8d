/*
 * Holds the strings for the option that changes the wallpaper along with the current effect, as
 * twelve static, immutable instances, one per language. Each instance pairs a short FollowWeather
 * label with a one-sentence FollowWeatherHelp and adds the Rainbow name. The class has no lookup
 * method, so callers read the properties of whichever instance they hold.
 */
namespace MeldaFen;

/// <summary>Texts for the follow-the-weather wallpaper option, one instance per supported language.</summary>
public sealed class WeatherWallpaperText
{
    /// <summary>
    /// All three properties are required and init-only. A language added below must set each of
    /// them in its initializer or it will not compile, and the values cannot change after
    /// construction.
    /// </summary>
    public required string FollowWeather { get; init; }
    public required string FollowWeatherHelp { get; init; }
    /// <summary>
    /// Rainbow is a single noun in every language, unlike the two sentence-length texts above it.
    /// </summary>
    public required string Rainbow { get; init; }

    /// <summary>
    /// Each static readonly instance is built once, on first use of the type, and shared by
    /// reference with all callers.
    /// </summary>
    public static readonly WeatherWallpaperText English = new()
    {
        FollowWeather = "Change with the weather",
        FollowWeatherHelp = "When the effect changes, the wallpaper changes to match it.",
        Rainbow = "Rainbow",
    };

    public static readonly WeatherWallpaperText Japanese = new()
    {
        FollowWeather = "天気に合わせて変える",
        FollowWeatherHelp = "エフェクトが変わると、壁紙も合わせて変わります。",
        Rainbow = "虹",
    };

    public static readonly WeatherWallpaperText Spanish = new()
    {
        FollowWeather = "Cambiar con el clima",
        FollowWeatherHelp = "Cuando cambia el efecto, el fondo cambia con él.",
        Rainbow = "Arcoíris",
    };

    public static readonly WeatherWallpaperText German = new()
    {
        FollowWeather = "Mit dem Wetter wechseln",
        FollowWeatherHelp = "Wenn sich der Effekt ändert, wechselt das Hintergrundbild mit.",
        Rainbow = "Regenbogen",
    };

    public static readonly WeatherWallpaperText French = new()
    {
        FollowWeather = "Changer avec la météo",
        FollowWeatherHelp = "Quand l'effet change, le fond d'écran change avec lui.",
        Rainbow = "Arc-en-ciel",
    };

    public static readonly WeatherWallpaperText Korean = new()
    {
        FollowWeather = "날씨에 따라 바꾸기",
        FollowWeatherHelp = "효과가 바뀌면 배경화면도 함께 바뀌어요.",
        Rainbow = "무지개",
    };

    public static readonly WeatherWallpaperText Russian = new()
    {
        FollowWeather = "Менять вместе с погодой",
        FollowWeatherHelp = "Когда меняется эффект, обои меняются вместе с ним.",
        Rainbow = "Радуга",
    };

    public static readonly WeatherWallpaperText Portuguese = new()
    {
        FollowWeather = "Mudar com o efeito",
        FollowWeatherHelp = "Quando o efeito muda, o fundo muda também.",
        Rainbow = "Arco-íris",
    };

    public static readonly WeatherWallpaperText Italian = new()
    {
        FollowWeather = "Cambia con il meteo",
        FollowWeatherHelp = "Quando cambia l'effetto, lo sfondo cambia con lui.",
        Rainbow = "Arcobaleno",
    };

    public static readonly WeatherWallpaperText Turkish = new()
    {
        FollowWeather = "Havaya göre değiştir",
        FollowWeatherHelp = "Efekt değişince duvar kâğıdı da ona uyar.",
        Rainbow = "Gökkuşağı",
    };

    public static readonly WeatherWallpaperText Dutch = new()
    {
        FollowWeather = "Wissel mee met het weer",
        FollowWeatherHelp = "Als het effect verandert, verandert de achtergrond mee.",
        Rainbow = "Regenboog",
    };

    public static readonly WeatherWallpaperText Polish = new()
    {
        FollowWeather = "Zmieniaj razem z pogodą",
        FollowWeatherHelp = "Gdy zmienia się efekt, tapeta zmienia się razem z nim.",
        Rainbow = "Tęcza",
    };
}
