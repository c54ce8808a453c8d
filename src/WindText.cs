/*
 * Holds the labels of the wind setting as twelve static, immutable WindText instances, one per
 * language. Wind names the setting itself. The other eight strings cover no wind, a breeze or a
 * strong wind toward each side, changing wind, thunderstorm and matching the season. No method
 * here maps a setting value to a label, so each caller chooses the property it needs.
 */
namespace MeldaFen;

/// <summary>Texts for the wind setting, one instance per supported language.</summary>
public sealed class WindText
{
    /// <summary>
    /// Every property is required and init-only. An initializer that leaves one out does not
    /// compile, so each language below sets all nine strings, and none can be reassigned after
    /// construction.
    /// </summary>
    public required string Wind { get; init; }
    public required string NoWind { get; init; }
    /// <summary>
    /// The four directional labels form a grid of two strengths by two sides. Every translation
    /// states both the strength and the side, which keeps the four options distinct when they are
    /// listed together.
    /// </summary>
    public required string BreezeLeft { get; init; }
    public required string StrongWindLeft { get; init; }
    public required string BreezeRight { get; init; }
    public required string StrongWindRight { get; init; }
    /// <summary>
    /// ChangingWind names no side, unlike the four directional labels above it.
    /// </summary>
    public required string ChangingWind { get; init; }
    public required string Thunderstorm { get; init; }
    /// <summary>
    /// MatchSeason describes following the season rather than a kind of wind, and each language
    /// phrases it as a short phrase, not a full sentence.
    /// </summary>
    public required string MatchSeason { get; init; }

    /// <summary>
    /// Built once when the type is first used and shared by reference. Because every property is
    /// init-only, code that holds this instance cannot alter its texts.
    /// </summary>
    public static readonly WindText English = new()
    {
        Wind = "Wind",
        NoWind = "No wind",
        BreezeLeft = "Breeze to the left",
        StrongWindLeft = "Strong wind to the left",
        BreezeRight = "Breeze to the right",
        StrongWindRight = "Strong wind to the right",
        ChangingWind = "Changing wind",
        Thunderstorm = "Thunderstorm",
        MatchSeason = "Match the season",
    };

    public static readonly WindText Japanese = new()
    {
        Wind = "風",
        NoWind = "風なし",
        BreezeLeft = "左へそよ風",
        StrongWindLeft = "左へ強い風",
        BreezeRight = "右へそよ風",
        StrongWindRight = "右へ強い風",
        ChangingWind = "変わる風",
        Thunderstorm = "雷雨",
        MatchSeason = "季節に合わせる",
    };

    public static readonly WindText Spanish = new()
    {
        Wind = "Viento",
        NoWind = "Sin viento",
        BreezeLeft = "Brisa hacia la izquierda",
        StrongWindLeft = "Viento fuerte hacia la izquierda",
        BreezeRight = "Brisa hacia la derecha",
        StrongWindRight = "Viento fuerte hacia la derecha",
        ChangingWind = "Viento cambiante",
        Thunderstorm = "Tormenta",
        MatchSeason = "Según la estación",
    };

    public static readonly WindText German = new()
    {
        Wind = "Wind",
        NoWind = "Kein Wind",
        BreezeLeft = "Brise nach links",
        StrongWindLeft = "Starker Wind nach links",
        BreezeRight = "Brise nach rechts",
        StrongWindRight = "Starker Wind nach rechts",
        ChangingWind = "Wechselnder Wind",
        Thunderstorm = "Gewitter",
        MatchSeason = "Passend zur Jahreszeit",
    };

    public static readonly WindText French = new()
    {
        Wind = "Vent",
        NoWind = "Pas de vent",
        BreezeLeft = "Brise vers la gauche",
        StrongWindLeft = "Vent fort vers la gauche",
        BreezeRight = "Brise vers la droite",
        StrongWindRight = "Vent fort vers la droite",
        ChangingWind = "Vent changeant",
        Thunderstorm = "Orage",
        MatchSeason = "Selon la saison",
    };

    public static readonly WindText Korean = new()
    {
        Wind = "바람",
        NoWind = "바람 없음",
        BreezeLeft = "왼쪽으로 산들바람",
        StrongWindLeft = "왼쪽으로 강한 바람",
        BreezeRight = "오른쪽으로 산들바람",
        StrongWindRight = "오른쪽으로 강한 바람",
        ChangingWind = "바뀌는 바람",
        Thunderstorm = "뇌우",
        MatchSeason = "계절 따라",
    };

    public static readonly WindText Russian = new()
    {
        Wind = "Ветер",
        NoWind = "Без ветра",
        BreezeLeft = "Лёгкий ветер влево",
        StrongWindLeft = "Сильный ветер влево",
        BreezeRight = "Лёгкий ветер вправо",
        StrongWindRight = "Сильный ветер вправо",
        ChangingWind = "Переменный ветер",
        Thunderstorm = "Гроза",
        MatchSeason = "По сезону",
    };

    public static readonly WindText Portuguese = new()
    {
        Wind = "Vento",
        NoWind = "Sem vento",
        BreezeLeft = "Brisa para a esquerda",
        StrongWindLeft = "Vento forte para a esquerda",
        BreezeRight = "Brisa para a direita",
        StrongWindRight = "Vento forte para a direita",
        ChangingWind = "Vento variável",
        Thunderstorm = "Trovoada",
        MatchSeason = "Seguir a estação",
    };

    public static readonly WindText Italian = new()
    {
        Wind = "Vento",
        NoWind = "Niente vento",
        BreezeLeft = "Brezza verso sinistra",
        StrongWindLeft = "Vento forte verso sinistra",
        BreezeRight = "Brezza verso destra",
        StrongWindRight = "Vento forte verso destra",
        ChangingWind = "Vento variabile",
        Thunderstorm = "Temporale",
        MatchSeason = "Segui la stagione",
    };

    /// <summary>
    /// Turkish, like the other languages, repeats its word for wind in each label that mentions
    /// wind, so Wind and NoWind read consistently.
    /// </summary>
    public static readonly WindText Turkish = new()
    {
        Wind = "Rüzgâr",
        NoWind = "Rüzgâr yok",
        BreezeLeft = "Sola esinti",
        StrongWindLeft = "Sola sert rüzgâr",
        BreezeRight = "Sağa esinti",
        StrongWindRight = "Sağa sert rüzgâr",
        ChangingWind = "Değişken rüzgâr",
        Thunderstorm = "Fırtına",
        MatchSeason = "Mevsime göre",
    };

    public static readonly WindText Dutch = new()
    {
        Wind = "Wind",
        NoWind = "Geen wind",
        BreezeLeft = "Briesje naar links",
        StrongWindLeft = "Harde wind naar links",
        BreezeRight = "Briesje naar rechts",
        StrongWindRight = "Harde wind naar rechts",
        ChangingWind = "Wisselende wind",
        Thunderstorm = "Onweer",
        MatchSeason = "Weer van het seizoen",
    };

    public static readonly WindText Polish = new()
    {
        Wind = "Wiatr",
        NoWind = "Bez wiatru",
        BreezeLeft = "Lekki wiatr w lewo",
        StrongWindLeft = "Silny wiatr w lewo",
        BreezeRight = "Lekki wiatr w prawo",
        StrongWindRight = "Silny wiatr w prawo",
        ChangingWind = "Zmienny wiatr",
        Thunderstorm = "Burza",
        MatchSeason = "Według pory roku",
    };
}
