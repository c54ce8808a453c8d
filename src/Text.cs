/*
 * Holds the app's user-facing text in twelve languages and picks which set to use. Languages lists
 * the supported languages and maps each one, through switch extensions, to its code, its
 * own-language name and its Strings set. Parse turns a code back into a language by searching All.
 * System and Saved use Parse to read the OS display language and a stored choice. Localized.L
 * reads Languages.Current on every access, so setting Current changes what later reads return. The
 * other classes each hold one group of texts as one static instance per language, and texts that
 * need a value are stored as functions.
 */
namespace MeldaFen;

// Text the app shows, in every language it ships. Adding a language means adding its line in each
// block below.

/// <summary>The languages, and the class behind each one.</summary>
public static class Languages
{
    /// <summary>
    /// Parse searches this array in order, so a language missing here can never come back from
    /// Parse, System or Saved, even if the switches below handle it. En comes first, so it wins any
    /// tie on a shared code.
    /// </summary>
    public static readonly Language[] All =
    [
        Language.En, Language.Ja, Language.Es, Language.De, Language.Fr, Language.Ko,
        Language.Ru, Language.Pt, Language.It, Language.Tr, Language.Nl, Language.Pl,
    ];

    /// <summary>The language everything is written in right now. Change it to switch.</summary>
    public static Language Current { get; set; }

    /// <summary>
    /// Language.En has no arm of its own and reaches the default arm, as does any enum value with
    /// no listed arm. Each language needs a distinct arm here, because Parse matches on this code.
    /// For example, if Language.Sv were added to All but not to this switch, Code would return
    /// "en", and Parse("en") would still return Language.En, which is found first. Parse("sv")
    /// would then match nothing.
    /// </summary>
    public static string Code(this Language language) => language switch
    {
        Language.Ja => "ja",
        Language.Es => "es",
        Language.De => "de",
        Language.Fr => "fr",
        Language.Ko => "ko",
        Language.Ru => "ru",
        Language.Pt => "pt",
        Language.It => "it",
        Language.Tr => "tr",
        Language.Nl => "nl",
        Language.Pl => "pl",
        _ => "en",
    };

    /// <summary>
    /// Each name is written in its own language, so a language list reads the same whatever Current
    /// is. Missing arms fall back to English, as in Code.
    /// </summary>
    public static string Name(this Language language) => language switch
    {
        Language.Ja => "日本語",
        Language.Es => "Español",
        Language.De => "Deutsch",
        Language.Fr => "Français",
        Language.Ko => "한국어",
        Language.Ru => "Русский",
        Language.Pt => "Português",
        Language.It => "Italiano",
        Language.Tr => "Türkçe",
        Language.Nl => "Nederlands",
        Language.Pl => "Polski",
        _ => "English",
    };

    /// <summary>
    /// The type is written as MeldaFen.Strings because inside this class the bare name Strings
    /// means this method. Any value without an arm gets the English set, so a missing arm shows
    /// English text rather than failing.
    /// </summary>
    public static Strings Strings(this Language language) => language switch
    {
        Language.Ja => MeldaFen.Strings.Japanese,
        Language.Es => MeldaFen.Strings.Spanish,
        Language.De => MeldaFen.Strings.German,
        Language.Fr => MeldaFen.Strings.French,
        Language.Ko => MeldaFen.Strings.Korean,
        Language.Ru => MeldaFen.Strings.Russian,
        Language.Pt => MeldaFen.Strings.Portuguese,
        Language.It => MeldaFen.Strings.Italian,
        Language.Tr => MeldaFen.Strings.Turkish,
        Language.Nl => MeldaFen.Strings.Dutch,
        Language.Pl => MeldaFen.Strings.Polish,
        _ => MeldaFen.Strings.English,
    };

    /// <summary>
    /// The comparison is ordinal and case-sensitive, so "EN" or "en-US" returns null. A null code
    /// also returns null, because Code never returns null.
    /// </summary>
    public static Language? Parse(string? code)
    {
        // Linear scan over the twelve entries. Each call to Code runs its switch, which is cheap
        // at this size.
        foreach (var language in All)
            if (language.Code() == code) return language;
        // A null result is what lets System fall back to English. System must write
        // global::System.Globalization, because inside this class the plain name System means that
        // property. For example, a UI culture of de-AT gives "de" and Language.De, while "zh"
        // gives null and then Language.En. Saved likewise gives null for any stored value that is
        // not one of the codes.
        return null;
    }

    /// <summary>The language the OS is set to, or English once it isn't one of ours.</summary>
    public static Language System => Parse(global::System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName) ?? Language.En;

    /// <summary>The language saved from a pick before this one, if any.</summary>
    public static Language? Saved => Parse(Prefs.String("language"));
}

/// <summary>The language everything is being written in right now.</summary>
public static class Localized
{
    /// <summary>
    /// L is recomputed on every read rather than stored, so a change to Languages.Current shows up
    /// on the next read. A caller that keeps the returned Strings keeps the old language. Until
    /// Current is set, it holds default(Language), the enum's zero value.
    /// </summary>
    public static Strings L => Languages.Strings(Languages.Current);
}

// Shown when the graphics card can't draw the effect.
public sealed class GraphicsText
{
    /// <summary>
    /// Because the property is required, every object initializer must set it or the build fails.
    /// That applies to the twelve instances below, so a new text property has to be filled in for
    /// every language.
    /// </summary>
    public required string CantDraw { get; init; }

    /// <summary>
    /// Each instance is created once and shared through a static readonly field. Init-only
    /// properties stop anyone from changing the text after construction.
    /// </summary>
    public static readonly GraphicsText English = new() { CantDraw = "This PC's graphics card can't draw MeldaFen's effects." };
    public static readonly GraphicsText Japanese = new() { CantDraw = "このPCのグラフィックカードでは、KoiArtのエフェクトを表示できません。" };
    public static readonly GraphicsText Spanish = new() { CantDraw = "La tarjeta gráfica de esta PC no puede mostrar los efectos de MeldaFen." };
    public static readonly GraphicsText German = new() { CantDraw = "Die Grafikkarte dieses PCs kann die Effekte von MeldaFen nicht darstellen." };
    public static readonly GraphicsText French = new() { CantDraw = "La carte graphique de ce PC ne peut pas afficher les effets de MeldaFen." };
    public static readonly GraphicsText Korean = new() { CantDraw = "이 PC의 그래픽 카드로는 MeldaFen 효과를 표시할 수 없어요." };
    public static readonly GraphicsText Russian = new() { CantDraw = "Видеокарта этого ПК не может показать эффекты MeldaFen." };
    public static readonly GraphicsText Portuguese = new() { CantDraw = "A placa gráfica deste PC não consegue mostrar os efeitos do MeldaFen." };
    public static readonly GraphicsText Italian = new() { CantDraw = "La scheda grafica di questo PC non riesce a mostrare gli effetti di MeldaFen." };
    public static readonly GraphicsText Turkish = new() { CantDraw = "Bu bilgisayarın ekran kartı MeldaFen efektlerini gösteremiyor." };
    public static readonly GraphicsText Dutch = new() { CantDraw = "De videokaart van deze pc kan de effecten van MeldaFen niet tonen." };
    public static readonly GraphicsText Polish = new() { CantDraw = "Karta graficzna tego komputera nie może wyświetlić efektów MeldaFen." };
}

// Adding screenshots. The file keeps its own name in the "too big" message, e.g. shot.png.
public sealed class HelpText
{
    /// <summary>
    /// All four members are required, so each language instance must set every one of them for the
    /// code to compile.
    /// </summary>
    public required string AddScreenshots { get; init; }
    public required string ScreenshotsHint { get; init; }
    /// <summary>
    /// A function, not a format string, so each language can place the file name where its grammar
    /// needs it. For example, with "photo.jpg", English gives "photo.jpg is over 5 MB." and
    /// Japanese wraps the name in 「」 corner brackets.
    /// </summary>
    public required System.Func<string, string> ScreenshotTooBig { get; init; }
    /// <summary>
    /// The count and size limits appear only as literal text, once per language. If the limits
    /// change, all twelve instances need new wording.
    /// </summary>
    public required string ScreenshotsFull { get; init; }

    /// <summary>
    /// Order of properties within each initializer does not matter, but each language keeps the
    /// same order to make missing entries easy to spot.
    /// </summary>
    public static readonly HelpText English = new()
    {
        AddScreenshots = "Add screenshots",
        ScreenshotsHint = "Up to 5, 5 MB each.",
        ScreenshotTooBig = name => $"{name} is over 5 MB.",
        ScreenshotsFull = "You can add up to 5 screenshots."
    };

    /// <summary>
    /// The Japanese lambda adds corner brackets around the name; the English one uses the name
    /// bare.
    /// </summary>
    public static readonly HelpText Japanese = new()
    {
        AddScreenshots = "スクリーンショットを追加",
        ScreenshotsHint = "5枚まで、1枚5MBまで。",
        ScreenshotTooBig = name => $"「{name}」は5MBを超えています。",
        ScreenshotsFull = "スクリーンショットは5枚まで追加できます。"
    };

    public static readonly HelpText Spanish = new()
    {
        AddScreenshots = "Añadir capturas",
        ScreenshotsHint = "Hasta 5, de 5 MB cada una.",
        ScreenshotTooBig = name => $"{name} pesa más de 5 MB.",
        ScreenshotsFull = "Puedes añadir hasta 5 capturas."
    };

    public static readonly HelpText German = new()
    {
        AddScreenshots = "Screenshots hinzufügen",
        ScreenshotsHint = "Bis zu 5, je 5 MB.",
        ScreenshotTooBig = name => $"{name} ist größer als 5 MB.",
        ScreenshotsFull = "Du kannst bis zu 5 Screenshots hinzufügen."
    };

    public static readonly HelpText French = new()
    {
        AddScreenshots = "Ajouter des captures",
        ScreenshotsHint = "Jusqu’à 5, 5 Mo chacune.",
        ScreenshotTooBig = name => $"{name} dépasse 5 Mo.",
        ScreenshotsFull = "Tu peux ajouter jusqu’à 5 captures."
    };

    public static readonly HelpText Korean = new()
    {
        AddScreenshots = "스크린샷 추가",
        ScreenshotsHint = "최대 5장, 장당 5MB까지.",
        ScreenshotTooBig = name => $"{name} 파일이 5MB를 넘어요.",
        ScreenshotsFull = "스크린샷은 최대 5장까지 추가할 수 있어요."
    };

    public static readonly HelpText Russian = new()
    {
        AddScreenshots = "Добавить скриншоты",
        ScreenshotsHint = "До 5 штук, до 5 МБ каждый.",
        ScreenshotTooBig = name => $"{name} больше 5 МБ.",
        ScreenshotsFull = "Можно добавить до 5 скриншотов."
    };

    public static readonly HelpText Portuguese = new()
    {
        AddScreenshots = "Adicionar capturas de ecrã",
        ScreenshotsHint = "Até 5, com 5 MB cada.",
        ScreenshotTooBig = name => $"{name} tem mais de 5 MB.",
        ScreenshotsFull = "Podes adicionar até 5 capturas de ecrã."
    };

    public static readonly HelpText Italian = new()
    {
        AddScreenshots = "Aggiungi screenshot",
        ScreenshotsHint = "Fino a 5, 5 MB ciascuno.",
        ScreenshotTooBig = name => $"{name} supera i 5 MB.",
        ScreenshotsFull = "Puoi aggiungere fino a 5 screenshot."
    };

    public static readonly HelpText Turkish = new()
    {
        AddScreenshots = "Ekran görüntüsü ekle",
        ScreenshotsHint = "En fazla 5 tane, her biri 5 MB.",
        ScreenshotTooBig = name => $"{name} 5 MB'tan büyük.",
        ScreenshotsFull = "En fazla 5 ekran görüntüsü ekleyebilirsin."
    };

    public static readonly HelpText Dutch = new()
    {
        AddScreenshots = "Screenshots toevoegen",
        ScreenshotsHint = "Tot 5, elk tot 5 MB.",
        ScreenshotTooBig = name => $"{name} is groter dan 5 MB.",
        ScreenshotsFull = "Je kunt tot 5 screenshots toevoegen."
    };

    public static readonly HelpText Polish = new()
    {
        AddScreenshots = "Dodaj zrzuty ekranu",
        ScreenshotsHint = "Do 5, każdy do 5 MB.",
        ScreenshotTooBig = name => $"{name} ma ponad 5 MB.",
        ScreenshotsFull = "Możesz dodać do 5 zrzutów ekranu."
    };
}

// The screen saver settings.
public sealed class ScreenSaverText
{
    public required string Tab { get; init; }            // the tab: Screen Saver
    public required string Title { get; init; }          // Christmas screen saver
    public required string Line { get; init; }           // the paragraph under the title
    public required string TryIt { get; init; }          // the panel: Try it
    public required string UseIt { get; init; }          // the panel: Use as screen saver
    public required string UseItLine { get; init; }      // the paragraph under it
    public required string StartAfter { get; init; }     // Start after
    /// <summary>
    /// Takes the minute count and returns the label with that language's unit. For example,
    /// Minutes(10) gives "10 min" in English, "10分" in Japanese and "10 Min." in German. The number
    /// is placed by string interpolation, so the function controls only the unit and its position.
    /// </summary>
    public required System.Func<int, string> Minutes { get; init; } // the number, for example 5 min
    /// <summary>
    /// Tells the user to shorten the time here or lengthen it in Windows Settings. The wording in
    /// every language assumes the OS would act before this timeout.
    /// </summary>
    public required string PcFirst { get; init; }        // the note on a PC's own, earlier timeout
    public required string Shuffle { get; init; }        // A different picture each time
    /// <summary>
    /// The sentence under the Shuffle option, describing how the pictures rotate from one start to
    /// the next.
    /// </summary>
    public required string ShuffleLine { get; init; }
    public required string OpenSettings { get; init; }   // the button: Open Settings

    /// <summary>
    /// Every ScreenSaverText property is required, so each of the twelve initializers sets all
    /// twelve values. Adding a property means adding it to each of them.
    /// </summary>
    public static readonly ScreenSaverText English = new()
    {
        Tab = "Screen Saver",
        Title = "Christmas screen saver",
        Line = "Pick a picture. Heavy snow falls over it on every screen while it runs.",
        TryIt = "Try it",
        UseIt = "Use as screen saver",
        UseItLine = "Starts when your PC sits idle. Move the mouse or press any key to come back.",
        StartAfter = "Start after",
        Minutes = minutes => $"{minutes} min",
        PcFirst = "Your PC turns off the screen or goes to sleep before this, so you won't see it. Pick a shorter time here, or a longer one in Windows Settings.",
        Shuffle = "A different picture each time",
        ShuffleLine = "Goes through all the pictures, one each time the screen saver starts.",
        OpenSettings = "Open Settings"
    };

    /// <summary>
    /// Minutes here puts 分 straight after the number, with no space, as Korean does with 분.
    /// </summary>
    public static readonly ScreenSaverText Japanese = new()
    {
        Tab = "スクリーンセーバ",
        Title = "クリスマスのスクリーンセーバ",
        Line = "絵を選んでください。表示中は、すべての画面に大雪が降りつづけます。",
        TryIt = "試してみる",
        UseIt = "スクリーンセーバとして使う",
        UseItLine = "PCをしばらく操作しないと始まります。マウスを動かすか、どれかのキーを押すと元に戻ります。",
        StartAfter = "開始までの時間",
        Minutes = minutes => $"{minutes}分",
        PcFirst = "PCの画面オフかスリープのほうが先に始まるため、表示されません。ここで時間を短くするか、Windowsの設定で長くしてください。",
        Shuffle = "毎回ちがう絵にする",
        ShuffleLine = "スクリーンセーバが始まるたびに、絵を順番に表示します。",
        OpenSettings = "設定を開く"
    };

    public static readonly ScreenSaverText Spanish = new()
    {
        Tab = "Salvapantallas",
        Title = "Salvapantallas de Navidad",
        Line = "Elige una imagen. Mientras está activo, cae mucha nieve sobre ella en todas tus pantallas.",
        TryIt = "Probar",
        UseIt = "Usar como salvapantallas",
        UseItLine = "Empieza cuando tu PC lleva un rato sin usarse. Mueve el ratón o pulsa cualquier tecla para volver.",
        StartAfter = "Empezar tras",
        Minutes = minutes => $"{minutes} min",
        PcFirst = "Tu PC apaga la pantalla o entra en suspensión antes, así que no lo verás. Elige menos tiempo aquí o más en Configuración de Windows.",
        Shuffle = "Una imagen distinta cada vez",
        ShuffleLine = "Pasa por todas las imágenes, una cada vez que empieza el salvapantallas.",
        OpenSettings = "Abrir Configuración"
    };

    public static readonly ScreenSaverText German = new()
    {
        Tab = "Bildschirmschoner",
        Title = "Weihnachts-Bildschirmschoner",
        Line = "Wähl ein Bild. Solange er läuft, fällt dichter Schnee darüber, auf jedem Bildschirm.",
        TryIt = "Ausprobieren",
        UseIt = "Als Bildschirmschoner nutzen",
        UseItLine = "Startet, wenn dein PC eine Weile nicht benutzt wird. Beweg die Maus oder drück eine Taste, um zurückzukommen.",
        StartAfter = "Starten nach",
        Minutes = minutes => $"{minutes} Min.",
        PcFirst = "Dein PC schaltet vorher den Bildschirm aus oder geht in den Energiesparmodus, deshalb siehst du ihn nicht. Wähl hier eine kürzere Zeit oder in den Windows-Einstellungen eine längere.",
        Shuffle = "Jedes Mal ein anderes Bild",
        ShuffleLine = "Wechselt bei jedem Start zum nächsten Bild.",
        OpenSettings = "Einstellungen öffnen"
    };

    public static readonly ScreenSaverText French = new()
    {
        Tab = "Économiseur",
        Title = "Économiseur d'écran de Noël",
        Line = "Choisis une image. Pendant qu'il tourne, une neige abondante tombe dessus, sur chaque écran.",
        TryIt = "Essayer",
        UseIt = "Utiliser comme économiseur d'écran",
        UseItLine = "Démarre quand ton PC reste inactif un moment. Bouge la souris ou appuie sur une touche pour revenir.",
        StartAfter = "Démarrer après",
        Minutes = minutes => $"{minutes} min",
        PcFirst = "Ton PC éteint l'écran ou se met en veille avant, donc tu ne le verras pas. Choisis un délai plus court ici, ou plus long dans les Paramètres Windows.",
        Shuffle = "Une image différente à chaque fois",
        ShuffleLine = "Passe à l'image suivante à chaque démarrage de l'économiseur.",
        OpenSettings = "Ouvrir les Paramètres"
    };

    public static readonly ScreenSaverText Korean = new()
    {
        Tab = "화면 보호기",
        Title = "크리스마스 화면 보호기",
        Line = "그림을 골라 주세요. 화면 보호기가 켜져 있는 동안 모든 화면에 함박눈이 내려요.",
        TryIt = "체험하기",
        UseIt = "화면 보호기로 사용",
        UseItLine = "PC를 한동안 사용하지 않으면 시작돼요. 마우스를 움직이거나 아무 키나 누르면 돌아와요.",
        StartAfter = "시작까지",
        Minutes = minutes => $"{minutes}분",
        PcFirst = "PC가 먼저 화면을 끄거나 절전 모드로 들어가서 이 화면이 보이지 않아요. 여기서 시간을 줄이거나 Windows 설정에서 늘려 주세요.",
        Shuffle = "매번 다른 그림",
        ShuffleLine = "화면 보호기가 시작될 때마다 그림을 차례로 보여 줘요.",
        OpenSettings = "설정 열기"
    };

    public static readonly ScreenSaverText Russian = new()
    {
        Tab = "Заставка",
        Title = "Рождественская заставка",
        Line = "Выбери картинку. Пока идёт заставка, на неё падает сильный снег, на каждом экране.",
        TryIt = "Попробовать",
        UseIt = "Использовать как заставку",
        UseItLine = "Включается, когда ПК какое-то время не используется. Подвигай мышью или нажми любую клавишу, чтобы вернуться.",
        StartAfter = "Запуск через",
        Minutes = minutes => $"{minutes} мин",
        PcFirst = "ПК раньше выключает экран или уходит в спящий режим, поэтому ты её не увидишь. Выбери время покороче здесь или подлиннее в Параметрах Windows.",
        Shuffle = "Каждый раз новая картинка",
        ShuffleLine = "При каждом запуске заставки показывает следующую картинку.",
        OpenSettings = "Открыть параметры"
    };

    public static readonly ScreenSaverText Portuguese = new()
    {
        Tab = "Proteção de ecrã",
        Title = "Proteção de ecrã de Natal",
        Line = "Escolhe uma imagem. Enquanto está ligada, cai muita neve sobre ela em todos os ecrãs.",
        TryIt = "Experimentar",
        UseIt = "Usar como proteção de ecrã",
        UseItLine = "Começa quando o PC fica algum tempo sem ser usado. Mexe o rato ou carrega numa tecla para voltar.",
        StartAfter = "Começar após",
        Minutes = minutes => $"{minutes} min",
        PcFirst = "O PC desliga o ecrã ou entra em suspensão antes, por isso não a vais ver. Escolhe menos tempo aqui ou mais nas Definições do Windows.",
        Shuffle = "Uma imagem diferente de cada vez",
        ShuffleLine = "Passa por todas as imagens, uma de cada vez que a proteção de ecrã começa.",
        OpenSettings = "Abrir Definições"
    };

    public static readonly ScreenSaverText Italian = new()
    {
        Tab = "Salvaschermo",
        Title = "Salvaschermo di Natale",
        Line = "Scegli un'immagine. Mentre è attivo, una fitta nevicata ci cade sopra, su ogni schermo.",
        TryIt = "Prova",
        UseIt = "Usa come salvaschermo",
        UseItLine = "Parte quando il PC resta inattivo per un po'. Muovi il mouse o premi un tasto qualsiasi per tornare.",
        StartAfter = "Avvia dopo",
        Minutes = minutes => $"{minutes} min",
        PcFirst = "Il PC spegne lo schermo o va in sospensione prima, quindi non lo vedrai. Scegli un tempo più breve qui o più lungo nelle Impostazioni di Windows.",
        Shuffle = "Un'immagine diversa ogni volta",
        ShuffleLine = "Passa all'immagine successiva ogni volta che il salvaschermo parte.",
        OpenSettings = "Apri Impostazioni"
    };

    public static readonly ScreenSaverText Turkish = new()
    {
        Tab = "Ekran Koruyucu",
        Title = "Noel ekran koruyucusu",
        Line = "Bir resim seç. Ekran koruyucu açıkken her ekranda üzerine yoğun kar yağar.",
        TryIt = "Dene",
        UseIt = "Ekran koruyucu olarak kullan",
        UseItLine = "Bilgisayar bir süre kullanılmayınca başlar. Geri dönmek için fareyi oynat ya da herhangi bir tuşa bas.",
        StartAfter = "Başlama süresi",
        Minutes = minutes => $"{minutes} dk",
        PcFirst = "Bilgisayar bundan önce ekranı kapatıyor ya da uyku moduna geçiyor, bu yüzden bunu göremezsin. Burada daha kısa bir süre seç ya da Windows Ayarları'nda daha uzun bir süre ayarla.",
        Shuffle = "Her seferinde farklı bir resim",
        ShuffleLine = "Ekran koruyucu her başladığında sıradaki resmi gösterir.",
        OpenSettings = "Ayarları Aç"
    };

    public static readonly ScreenSaverText Dutch = new()
    {
        Tab = "Schermbeveiliging",
        Title = "Kerstschermbeveiliging",
        Line = "Kies een afbeelding. Zolang hij draait, valt er op elk scherm flink wat sneeuw overheen.",
        TryIt = "Probeer het",
        UseIt = "Gebruik als schermbeveiliging",
        UseItLine = "Start als je pc een tijdje niet gebruikt wordt. Beweeg de muis of druk op een toets om terug te gaan.",
        StartAfter = "Starten na",
        Minutes = minutes => $"{minutes} min",
        PcFirst = "Je pc zet het scherm eerder uit of gaat eerder in de slaapstand, dus je ziet deze niet. Kies hier een kortere tijd, of een langere in Windows-instellingen.",
        Shuffle = "Elke keer een andere afbeelding",
        ShuffleLine = "Toont bij elke start van de schermbeveiliging de volgende afbeelding.",
        OpenSettings = "Open Instellingen"
    };

    public static readonly ScreenSaverText Polish = new()
    {
        Tab = "Wygaszacz",
        Title = "Świąteczny wygaszacz ekranu",
        Line = "Wybierz obrazek. Gdy wygaszacz działa, na każdym ekranie pada na niego gęsty śnieg.",
        TryIt = "Wypróbuj",
        UseIt = "Używaj jako wygaszacza ekranu",
        UseItLine = "Włącza się, gdy komputer przez chwilę jest nieużywany. Rusz myszą lub naciśnij dowolny klawisz, aby wrócić.",
        StartAfter = "Włącz po",
        Minutes = minutes => $"{minutes} min",
        PcFirst = "Komputer wcześniej wyłącza ekran albo przechodzi w uśpienie, więc tego nie zobaczysz. Wybierz tu krótszy czas albo dłuższy w Ustawieniach systemu Windows.",
        Shuffle = "Za każdym razem inny obrazek",
        ShuffleLine = "Przy każdym włączeniu wygaszacza pokazuje kolejny obrazek.",
        OpenSettings = "Otwórz Ustawienia"
    };
}

/// <summary>
/// Both texts belong together: Failed is the message and Download labels the button beside it. Both
/// are required, so every language sets both.
/// </summary>
public sealed class InstallText
{
    // Shown when an update could not be installed.
    public required string Failed { get; init; }

    // The download button shown with it.
    public required string Download { get; init; }

    /// <summary>
    /// One line per language, in the same order as Languages.All. The Dutch instance reuses the
    /// English button word "Download".
    /// </summary>
    public static readonly InstallText English = new() { Failed = "MeldaFen couldn't install the update.", Download = "Download" };
    public static readonly InstallText Japanese = new() { Failed = "KoiArtはアップデートをインストールできませんでした。", Download = "ダウンロード" };
    public static readonly InstallText Spanish = new() { Failed = "MeldaFen no pudo instalar la actualización.", Download = "Descargar" };
    public static readonly InstallText German = new() { Failed = "MeldaFen konnte das Update nicht installieren.", Download = "Herunterladen" };
    public static readonly InstallText French = new() { Failed = "MeldaFen n'a pas pu installer la mise à jour.", Download = "Télécharger" };
    public static readonly InstallText Korean = new() { Failed = "KoiArt가 업데이트를 설치하지 못했어요.", Download = "다운로드" };
    public static readonly InstallText Russian = new() { Failed = "MeldaFen не смог установить обновление.", Download = "Скачать" };
    public static readonly InstallText Portuguese = new() { Failed = "O MeldaFen não conseguiu instalar a atualização.", Download = "Descarregar" };
    public static readonly InstallText Italian = new() { Failed = "MeldaFen non è riuscito a installare l'aggiornamento.", Download = "Scarica" };
    public static readonly InstallText Turkish = new() { Failed = "MeldaFen güncellemeyi yükleyemedi.", Download = "İndir" };
    public static readonly InstallText Dutch = new() { Failed = "MeldaFen kon de update niet installeren.", Download = "Download" };
    public static readonly InstallText Polish = new() { Failed = "Nie udało się zainstalować aktualizacji MeldaFen.", Download = "Pobierz" };
}
