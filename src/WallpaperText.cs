/*
 * Holds the wallpaper viewer's user-facing strings as twelve static, immutable WallpaperText
 * instances, each a complete set filled by an object initializer. Callers pick one instance and
 * read its properties directly. Choice turns a Wallpapers.Resolution value into the matching label
 * from that same instance, so the resolution labels a caller gets come from the language it
 * already holds.
 */
namespace MeldaFen;

/// <summary>Texts for the wallpaper viewer, one instance per supported language.</summary>
public sealed class WallpaperText
{
    /// <summary>
    /// Every property is required and init-only. An object initializer that omits one fails to
    /// compile, and no value can change after construction, so a new language must set all nine
    /// strings.
    /// </summary>
    public required string Lake { get; init; }
    public required string Christmas { get; init; }
    public required string Santa { get; init; }
    public required string Resolution { get; init; }
    /// <summary>
    /// In every instance below, ResolutionHelp quotes that instance's own Auto, Normal and
    /// Ultrawide labels word for word. Renaming one of those labels means editing this sentence
    /// too, or the help will name an option the list no longer shows.
    /// </summary>
    public required string ResolutionHelp { get; init; }
    public required string Auto { get; init; }
    public required string Normal { get; init; }
    public required string Ultrawide { get; init; }
    /// <summary>
    /// Unlike the short labels above, Downloading is a whole sentence with no placeholder to fill
    /// in.
    /// </summary>
    public required string Downloading { get; init; }

    /// <summary>
    /// Only Normal and Ultrawide have their own arms. The discard arm sends every other value to
    /// the Auto label, including any number cast to the enum without a defined member, so the
    /// method never throws. For example, German.Choice(Wallpapers.Resolution.Ultrawide) returns
    /// "Ultrabreit", while an out-of-range value on English returns "Auto".
    /// </summary>
    public string Choice(Wallpapers.Resolution resolution) => resolution switch
    {
        Wallpapers.Resolution.Normal => Normal,
        Wallpapers.Resolution.Ultrawide => Ultrawide,
        _ => Auto,
    };

    /// <summary>
    /// Each static readonly field is created once, when the type is first used, and the same object
    /// is handed to every caller. The field fixes only the reference; the init-only properties keep
    /// the texts fixed as well.
    /// </summary>
    public static readonly WallpaperText English = new()
    {
        Lake = "Lake",
        Christmas = "Christmas",
        Santa = "Santa",
        Resolution = "Resolution",
        ResolutionHelp = "Auto picks the best fit for each screen: Normal for most PCs, Ultrawide for extra-wide monitors.",
        Auto = "Auto",
        Normal = "Normal",
        Ultrawide = "Ultrawide",
        Downloading = "Downloading this wallpaper, it goes up in a moment",
    };

    public static readonly WallpaperText Japanese = new()
    {
        Lake = "湖",
        Christmas = "クリスマス",
        Santa = "サンタ",
        Resolution = "解像度",
        ResolutionHelp = "自動にすると、画面ごとに合うものを選びます。ふつうの PC には標準、横に広いモニターにはウルトラワイド。",
        Auto = "自動",
        Normal = "標準",
        Ultrawide = "ウルトラワイド",
        Downloading = "この壁紙をダウンロード中です。まもなく設定されます",
    };

    public static readonly WallpaperText Spanish = new()
    {
        Lake = "Lago",
        Christmas = "Navidad",
        Santa = "Papá Noel",
        Resolution = "Resolución",
        ResolutionHelp = "Auto elige lo que mejor queda en cada pantalla: Normal para la mayoría de los PC, Ultrapanorámica para monitores muy anchos.",
        Auto = "Auto",
        Normal = "Normal",
        Ultrawide = "Ultrapanorámica",
        Downloading = "Descargando este fondo, se pone en un momento",
    };

    public static readonly WallpaperText German = new()
    {
        Lake = "See",
        Christmas = "Weihnachten",
        Santa = "Weihnachtsmann",
        Resolution = "Auflösung",
        ResolutionHelp = "Auto wählt für jeden Bildschirm das Passende: Normal für die meisten PCs, Ultrabreit für extra breite Monitore.",
        Auto = "Auto",
        Normal = "Normal",
        Ultrawide = "Ultrabreit",
        Downloading = "Dieser Hintergrund wird geladen, gleich ist er da",
    };

    public static readonly WallpaperText French = new()
    {
        Lake = "Lac",
        Christmas = "Noël",
        Santa = "Père Noël",
        Resolution = "Résolution",
        ResolutionHelp = "Auto choisit ce qui va le mieux sur chaque écran : Normal pour la plupart des PC, Ultra-large pour les écrans très larges.",
        Auto = "Auto",
        Normal = "Normal",
        Ultrawide = "Ultra-large",
        Downloading = "Ce fond d'écran se télécharge, il arrive dans un instant",
    };

    public static readonly WallpaperText Korean = new()
    {
        Lake = "호수",
        Christmas = "크리스마스",
        Santa = "산타",
        Resolution = "해상도",
        ResolutionHelp = "자동은 화면마다 알맞은 걸 골라요. 대부분의 PC에는 일반, 아주 넓은 모니터에는 울트라와이드예요.",
        Auto = "자동",
        Normal = "일반",
        Ultrawide = "울트라와이드",
        Downloading = "이 배경화면을 내려받는 중이에요. 곧 설정돼요",
    };

    public static readonly WallpaperText Russian = new()
    {
        Lake = "Озеро",
        Christmas = "Рождество",
        Santa = "Санта",
        Resolution = "Разрешение",
        ResolutionHelp = "Авто подбирает картинку под каждый экран: Обычное для большинства ПК, Ультраширокое для очень широких мониторов.",
        Auto = "Авто",
        Normal = "Обычное",
        Ultrawide = "Ультраширокое",
        Downloading = "Загружаем эти обои, через минутку они появятся",
    };

    /// <summary>
    /// Portuguese and Italian both keep the English word Ultrawide as their label. Their
    /// ResolutionHelp uses the same word, so the help and the label still match.
    /// </summary>
    public static readonly WallpaperText Portuguese = new()
    {
        Lake = "Lago",
        Christmas = "Natal",
        Santa = "Pai Natal",
        Resolution = "Resolução",
        ResolutionHelp = "Auto escolhe o que fica melhor em cada ecrã: Normal para a maioria dos PC, Ultrawide para monitores extralargos.",
        Auto = "Auto",
        Normal = "Normal",
        Ultrawide = "Ultrawide",
        Downloading = "A transferir este fundo, fica pronto num instante",
    };

    public static readonly WallpaperText Italian = new()
    {
        Lake = "Lago",
        Christmas = "Natale",
        Santa = "Babbo Natale",
        Resolution = "Risoluzione",
        ResolutionHelp = "Auto sceglie la versione giusta per ogni schermo: Normale per quasi tutti i PC, Ultrawide per i monitor extra larghi.",
        Auto = "Auto",
        Normal = "Normale",
        Ultrawide = "Ultrawide",
        Downloading = "Sto scaricando questo sfondo, arriva tra un attimo",
    };

    public static readonly WallpaperText Turkish = new()
    {
        Lake = "Göl",
        Christmas = "Noel",
        Santa = "Noel Baba",
        Resolution = "Çözünürlük",
        ResolutionHelp = "Otomatik, her ekran için uygun olanı seçer: çoğu bilgisayar için Normal, çok geniş monitörler için Ultra geniş.",
        Auto = "Otomatik",
        Normal = "Normal",
        Ultrawide = "Ultra geniş",
        Downloading = "Bu duvar kâğıdı indiriliyor, birazdan ayarlanacak",
    };

    public static readonly WallpaperText Dutch = new()
    {
        Lake = "Meer",
        Christmas = "Kerst",
        Santa = "Kerstman",
        Resolution = "Resolutie",
        ResolutionHelp = "Auto kiest per scherm wat het beste past: Normaal voor de meeste pc's, Ultrabreed voor extra brede schermen.",
        Auto = "Auto",
        Normal = "Normaal",
        Ultrawide = "Ultrabreed",
        Downloading = "Deze achtergrond wordt gedownload, zo staat hij erop",
    };

    public static readonly WallpaperText Polish = new()
    {
        Lake = "Jezioro",
        Christmas = "Boże Narodzenie",
        Santa = "Mikołaj",
        Resolution = "Rozdzielczość",
        ResolutionHelp = "Auto wybiera to, co pasuje do każdego ekranu: Zwykła dla większości komputerów, Ultraszeroka dla bardzo szerokich monitorów.",
        Auto = "Auto",
        Normal = "Zwykła",
        Ultrawide = "Ultraszeroka",
        Downloading = "Pobieram tę tapetę, za chwilę się pojawi",
    };
}
