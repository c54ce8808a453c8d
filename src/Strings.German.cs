/*
 * Builds one German instance of each nested text class inside Strings, and stores each in a static
 * readonly field named German that callers read in place of building text themselves. Most entries
 * are fixed strings. Entries that need a value at runtime are lambdas that place their arguments
 * into a German sentence, such as a step counter, a version, a price, an e-mail address or a
 * screen number. The instances share no state. No call order is needed beyond the type
 * initialization that assigns the fields. Strings.Italian.cs fills the same classes in the same
 * way under the name Italian.
 */
namespace MeldaFen;

public sealed partial class Strings
{
    public sealed partial class OnboardingText
    {
        /// <summary>
        /// German onboarding text. The target-typed new() with an object initializer sets each
        /// property once, and the readonly field keeps that reference for good. Step splices both
        /// numbers into a fixed phrase, so Step(2, 4) yields "2 von 4". OnScreen puts a fixed lead
        /// sentence before its argument; passing the SnowTry text would give "Es ist gerade auf
        /// deinem Bildschirm. Zieh durch den Schnee, …". WelcomeLine and DoneLine hold identical
        /// text. Clock is the literal "9:41" and does not come from the system time.
        /// </summary>
        public static readonly OnboardingText German = new()
        {
            LanguageTitle = "Sprache",
            LanguageNote = "Alles wird in dieser Sprache angezeigt. Du kannst sie jederzeit in den Einstellungen ändern.",
            WelcomeTitle = "Willkommen",
            WelcomeLine = "MeldaFen legt Wetter wie Schnee über oder unter alles, was du tust.",
            WallpapersTitle = "Hintergründe, die zur Stunde passen",
            WallpapersLine = "Tag, Nacht, jede Jahreszeit und eine Sternschnuppe quer über den Himmel.",
            WallpapersNote = "Du nutzt deinen eigenen Hintergrund? Wir überschreiben ihn nicht. Wir zeigen dir, wie du ihn sicher zurückholst, und heben eine Kopie für dich auf.",
            DoneTitle = "Jetzt siehst du es",
            DoneLine = "MeldaFen legt Wetter wie Schnee über oder unter alles, was du tust.",
            DoneNote = "Über die Schneeflocke von MeldaFen neben der Uhr wechselst du das Wetter, oder du fängst gleich an, Schneebälle zu rollen.",
            Back = "Zurück",
            Next = "Weiter",
            ShowMe = "Zeig mal →",
            OkGotIt = "OK, verstanden",

            Clock = "9:41",
            SnowPitch = "Weihnachten in einem einzigen Schneefall.",
            RainPitch = "Ein Schauer an deinen Fenstern.",
            SakuraPitch = "Sanft, der Frühling gleich um die Ecke.",
            LeavesPitch = "Trockenes Laub im Wind.",
            FirefliesPitch = "Kleine Lichter, die atmen.",
            StarfallPitch = "Sternschnuppen überall.",

            SnowTry = "Zieh durch den Schnee, um einen Schneeball zu rollen.",
            RainTry = "Ein ganzer Schauer hat schon auf dich gewartet.",
            SakuraTry = "Kleine, zarte Blütenblätter in der hellen Sonne.",
            LeavesTry = "Die Blätter schweben herab und bleiben auf deinen Fenstern liegen.",
            FirefliesTry = "Lichter steigen aus dem Dunkel auf und verglimmen langsam.",
            StarfallTry = "Sternschnuppen sind schön und selten. Behalte den Himmel im Blick.",

            Step = (number, count) => $"{number} von {count}",
            OnScreen = tryIt => $"Es ist gerade auf deinem Bildschirm. {tryIt}"
        };
    }

    public sealed partial class HomeText
    {
        /// <summary>
        /// German home-screen text. WithWeather adds "Mit " in front of the name and keeps its
        /// case, so WithWeather("Regen") yields "Mit Regen". The Italian version lowercases the
        /// name instead. Times maps eight fixed keys, from "dawn" to "night", to German labels. Any
        /// other key falls to the discard arm and comes back unchanged, so Times("noon") returns
        /// "noon". A null key matches none of the constants and also comes back as null.
        /// WallpapersTitle carries the same two spaces and check mark that MenuText.Checked
        /// appends.
        /// </summary>
        public static readonly HomeText German = new()
        {
            Effects = "EFFEKTE",
            Wallpapers = "HINTERGRÜNDE",
            HowTo = "SO GEHT'S",
            Settings = "EINSTELLUNGEN",

            Snow = "SCHNEE",
            HeavySnow = "Viel Schnee",
            WithWeather = name => "Mit " + name,
            DayAndNight = "Tag & Nacht",
            Winter = "Winter", Spring = "Frühling", WallpapersTitle = "Hintergründe  ✓",
            WallpaperSet = "Hintergrund gesetzt", WallpaperFailed = "Hintergrund konnte nicht gesetzt werden",
            PickAnEffect = "Wähl einen Effekt",
            PickAnEffectLine = "Klick auf einen der sechs, um zu starten. Es läuft immer nur einer.",
            TurnOff = "Ausschalten",
            TurnOn = "Einschalten",
            TurnOffEffects = "Effekte ausschalten",
            On = "An",
            Rain = "Regen", Autumn = "Herbst", Fireflies = "Glühwürmchen", Stars = "Sterne",

            Minimize = "Minimieren",
            Close = "Schließen",

            DayAndNightHelp = "Dein Hintergrund folgt dem Himmel, und eine Sternschnuppe zieht vorbei.",
            ChangesWithTheDay = "Ändert sich mit dem Tag.",
            Times = name => name switch
            {
                "dawn" => "Morgendämmerung",
                "sunrise" => "Sonnenaufgang",
                "morning" => "Morgen",
                "midday" => "Mittag",
                "golden" => "Goldene Stunde",
                "sunset" => "Sonnenuntergang",
                "dusk" => "Abenddämmerung",
                "night" => "Nacht",
                _ => name
            },
            OrPickATime = "Oder wähl eine Tageszeit"
        };
    }

    public sealed partial class HowToText
    {
        /// <summary>
        /// German how-to text. The first six headings have their number written into the string
        /// ("1." to "6."), and the later tips have none. Reordering the steps therefore means
        /// editing these literals by hand. TrayHidden contains a "\n", so wherever it is shown
        /// as-is it breaks into two lines. ShowMe repeats OnboardingText's "Zeig mal →" as a
        /// separate literal, so a change to one does not reach the other.
        /// </summary>
        public static readonly HowToText German = new()
        {
            FindTheMenu = "1. Finde das Menü",
            FindTheMenuLine = "Die Schneeflocke von MeldaFen sitzt neben der Uhr. Klick drauf für das Wetter, den Besuch und alles andere.",
            BuildASnowman = "2. Bau einen Schneemann",
            BuildASnowmanLine = "Wenn es schneit, sammelt sich der Schnee zu Schneebällen. Zieh einen auf einen anderen, um sie zu stapeln: Drei ergeben einen Schneemann.",
            ThrowASnowball = "3. Wirf einen Schneeball",
            ThrowASnowballLine = "Zieh einen Schneeball und lass ihn schnell los, um ihn zu werfen. Er zerbricht an allem, was er trifft.",
            SaveYourSnowman = "4. Behalte deinen Schneemann",
            SaveYourSnowmanLine = "Er bleibt. Nach einem Neustart steht er genau da, wo du ihn gelassen hast.",
            OpenSantasGift = "5. Öffne das Geschenk vom Weihnachtsmann",
            OpenSantasGiftLine = "Einmal am Tag lässt der Weihnachtsmann ein Geschenk auf der Taskleiste oder unten auf deinem Bildschirm da. Klick drauf, um es zu öffnen.",
            GrowATree = "6. Lass einen Baum wachsen",
            GrowATreeLine = "Lass über das Menü einen Weihnachtsbaum wachsen, schmück ihn und zieh ihn, wohin du willst.",
            ClearTheSnow = "Räum den Schnee weg",
            ClearTheSnowLine = "Liegt der Schnee hoch, kommt der Schneepflug vorbei. Du kannst ihn auch über das Menü schicken.",
            MatchTheWeather = "Wetter wie draußen",
            MatchTheWeatherLine = "Wetter wie draußen lässt deinen Bildschirm den Himmel vor deinem Fenster zeigen.",
            KeepItBehind = "Ab nach hinten",
            KeepItBehindLine = "Schalte Hinter Fenstern in den Einstellungen ein, dann bleibt das Wetter auf deinem Hintergrund, unter allen Apps.",
            JustSnowNo = "Nur Schnee, keine Schneebälle",
            JustSnowNoLine = "Schalte Schneebälle in den Einstellungen aus, wenn du dem Schnee nur zusehen willst.",
            SaveYourBattery = "Spar Akku",
            SaveYourBatteryLine = "Schalte Pause im Akkubetrieb in den Einstellungen ein, um Strom zu sparen, wenn dein PC nicht am Strom hängt.",

            ChooseYourScreens = "Wähl deine Bildschirme",
            ChooseYourScreensLine = "Wähl in den Einstellungen, welche Bildschirme Wetter bekommen und welcher der Hauptbildschirm ist.",
            StartHere = "Fang hier an",
            PlayInThe = "Spiel im Schnee",
            PlayNote = "Wenn es schneit",
            MakeItYours = "Mach es zu deinem",
            TrayHidden = "Du findest\nMeldaFen neben der Uhr.",
            ShowMe = "Zeig mal →"
        };
    }

    public sealed partial class SettingsText
    {
        /// <summary>
        /// German settings text. UpToPcs puts its argument into the phrase, so UpToPcs(5) yields
        /// "Bis zu 5 PCs". UpgradeTitle and UpgradeNote hard-code 5 and 1 in the text and ignore
        /// that argument. UpgradeDetail and Version use plain concatenation. A null price becomes
        /// an empty string, which leaves "Nur  mehr" with two spaces, and Version(null) yields
        /// "Version ". Opening and Sending put a space before the ellipsis character. The Italian
        /// versions put none.
        /// </summary>
        public static readonly SettingsText German = new()
        {
            Preferences = "Allgemein",
            Screens = "Bildschirme",
            Account = "Konto",
            MakeAWish = "Wünsch dir was",
            Help = "Hilfe",

            ScreensDetail = "Wähl, auf welchen Bildschirmen Effekte laufen und welcher der Hauptbildschirm ist.",
            WishDetail = "Erzähl uns, was MeldaFen unbedingt können sollte. Wir lesen jeden Wunsch.",
            HelpDetail = "Läuft etwas schief oder fehlt dir etwas? Sag es uns, wir helfen dir.",

            RemoveKeyQuestion = "Schlüssel von diesem PC entfernen?",
            RemoveConfirm = "Entfernen",
            RemoveKeyMessage = "MeldaFen läuft dann auf diesem PC nicht mehr, und sein Platz auf deinem Schlüssel wird für einen anderen Computer frei.",
            Cancel = "Abbrechen",
            Settings = "Einstellungen",
            YourWish = "Dein Wunsch",
            WishPlaceholder = "Was sollte MeldaFen unbedingt können?",
            SendMyWish = "Wunsch abschicken",
            WishSent = "Dein Wunsch ist unterwegs.",
            Snowballs = "Schneebälle",
            SnowballsDetail = "Schneebälle rollen, stapeln und werfen. Schalt es aus, wenn du nur Schnee willst.",
            OpenAtLogin = "Beim Anmelden öffnen",
            OpenAtLoginDetail = "Öffnet MeldaFen, wenn Windows startet.",
            MatchMyWeather = "Wetter wie draußen",
            MatchMyWeatherDetail = "Wähl Wetter wie draußen im Menü, dann zeigt dein Bildschirm den Himmel vor deinem Fenster.",
            WeatherAttribution = "Wetter von Open-Meteo · Gezeiten von NOAA",
            DataSources = "Daten von OpenWeatherMap",
            BehindWindows = "Hinter Fenstern",
            BehindWindowsDetail = "Lässt das Wetter auf deinem Hintergrund, unter allen Apps.",
            PauseOnBattery = "Pause im Akkubetrieb",
            PauseOnBatteryDetail = "Hält das Wetter an und spart Strom, wenn dein PC nicht am Strom hängt.",
            KeepClear = "Fenster frei halten",
            KeepClearDetail = "Auf deinen Fenstern und der Taskleiste bleibt kein Schnee liegen.",
            DeeperSnow = "Tieferer Schnee",
            DeeperSnowDetail = "Schnee türmt sich auf deinen Fenstern, auf der Taskleiste und unten am Bildschirm etwa doppelt so hoch.",
            SmoothMotion = "120 fps",
            SmoothMotionDetail = "Das Wetter bewegt sich flüssiger auf schnellen Bildschirmen wie einem 120‑ oder 144‑Hz‑Monitor.",
            SmoothMotionWarning = "120 fps könnten für diesen PC zu viel sein",
            SmoothMotionWarningDetail = "Bei 120 fps arbeitet die Grafikkarte doppelt so viel. Auf diesem PC kann das Wetter ruckeln, der Lüfter lauter werden und der Akku schneller leer sein.",
            SmoothMotionTurnOn = "Trotzdem einschalten",
            PauseWhileGaming = "Beim Spielen ausblenden",
            PauseWhileGamingDetail = "Während du ein DirectX-Spiel spielst, blenden die Effekte nach einer Sekunde aus und kommen ein paar Sekunden später zurück. Schaltest du einen wieder ein, bleibt er bei diesem Spiel an.",

            Main = "Hauptbildschirm",
            MakeMain = "Zum Hauptbildschirm machen",
            Email = "E-Mail",
            EmailPlaceholder = "Damit wir dir antworten können",
            NotKnownYet = "noch nicht bekannt",
            LicenseKey = "Lizenzschlüssel",
            None = "Keiner",
            CopyKey = "Schlüssel kopieren",
            RemoveKeyFrom = "Schlüssel von diesem PC entfernen",
            RemoveKeyDetail = "Macht den Platz dieses Computers frei, damit du deinen Schlüssel auf einem anderen nutzen kannst.",
            RemoveButton = "Entfernen",
            HelpLabel = "Wie können wir helfen?",
            HelpPlaceholder = "Erzähl uns, was passiert ist und was MeldaFen gerade gemacht hat.",
            Send = "Senden",
            HelpSent = "Hilfe ist unterwegs. Wir antworten per E-Mail, meist innerhalb von 48 Stunden.",

            QuitMeldafen = "MeldaFen beenden",
            QuitDetail = "Hält das Wetter und den Besuch an und schließt das Menü neben der Uhr. Öffne MeldaFen wieder, um sie zurückzuholen.",
            Quit = "Beenden",

            OnePc = "1 PC",
            UpToPcs = cap => $"Bis zu {cap} PCs",
            UpgradeTitle = "Auf 5 PCs erweitern",
            UpgradeDetail = price => "Gleicher Schlüssel, bis zu 5 PCs. Nur " + price + " mehr, einmalig.",
            UpgradeNote = "Dieser Schlüssel gilt gerade für 1 Computer.",
            Opening = "Wird geöffnet …",
            Upgrade = "Erweitern",

            CheckForUpdates = "Nach Updates suchen",
            Version = version => "Version " + version,
            UpToDate = "Du hast schon die neueste Version.",
            UpgradeOpened = "Im Browser geöffnet. Schließ es dort ab.",
            Sending = "Wird gesendet …"
        };
    }

    public sealed partial class PricingText
    {
        /// <summary>
        /// German pricing text. BuyFor wraps the price, already formatted by the caller, between
        /// fixed words: BuyFor(p) yields "Für " + p + " kaufen". SupportBody holds three prompts
        /// joined by "\n", giving three lines when shown as-is. There are two variants of the key
        /// prompt: AlreadyHaveKeyDev adds an explanation, and AlreadyHaveKey is the short form.
        /// </summary>
        public static readonly PricingText German = new()
        {
            Title = "Schalte MeldaFen frei",
            Subtitle = "Einmal zahlen. Kein Abo, kein Konto.",
            OnePc = "1 PC",
            FivePcs = "5 PCs",
            UpToFivePcs = "Gleicher Schlüssel, bis zu 5 PCs",
            BuyFor = price => "Für " + price + " kaufen",
            FinishInBrowser = "Schließ den Kauf im Browser ab. Wir schicken dir den Schlüssel per E-Mail: Füg ihn hier ein.",
            AlreadyHaveKeyDev = "Schon einen Schlüssel? Das ist eine Entwicklerversion: Sie braucht einen MeldaFen-Schlüssel zum Entsperren.",
            AlreadyHaveKey = "Schon einen Schlüssel?",
            Checking = "Wird geprüft …",
            Unlock = "Entsperren",
            LostYourKey = "Schlüssel verloren?",
            ContactSupport = "Support kontaktieren",
            SupportSubject = "Ich brauche meinen Schlüssel",
            WeUsuallyReply = "Wir antworten meist innerhalb eines Tages.",
            SupportBody = "Deine E-Mail-Adresse (wir antworten dorthin)\nDer Computer, auf dem du den Schlüssel willst\nWas nicht geklappt hat, damit wir es finden",
            Once = "Einmalig",
            AllFeaturesIncluded = "Alle Wettereffekte inklusive",
            EveryFutureUpdate = "Jedes Update, für immer gratis",
            BestValue = "Bester Preis"
        };
    }

    public sealed partial class MenuText
    {
        /// <summary>
        /// German tray-menu text. Checked appends two spaces and "✓" to any title. Checked(Snow)
        /// gives "Schnee  ✓", the same text as the literal SnowChecked, so both paths produce one
        /// look. OtherWeatherChecked follows the same pattern after a colon:
        /// OtherWeatherChecked("Regen") yields "Anderes Wetter: Regen  ✓". Changing the spacing in
        /// the lambda without changing the literals would make checked items look different from
        /// one another.
        /// </summary>
        public static readonly MenuText German = new()
        {
            SnowChecked = "Schnee  ✓",
            Snow = "Schnee",
            HeavySnowChecked = "Viel Schnee  ✓",
            HeavySnow = "Viel Schnee",
            SendSnowplough = "Schneepflug schicken",
            AddChristmasTree = "Weihnachtsbaum hinzufügen",
            SendSnowmen = "Schneemänner schicken",
            SendYeti = "Yeti schicken",
            SendSanta = "Weihnachtsmann schicken",
            ShowWhatsNew = "Neuigkeiten",
            OtherWeather = "Anderes Wetter",
            OtherWeatherChecked = weather => "Anderes Wetter: " + weather + "  ✓",
            MatchMyWeatherChecked = "Wetter wie draußen  ✓",
            MatchMyWeather = "Wetter wie draußen",
            RandomWeatherChecked = "Zufallswetter  ✓",
            RandomWeather = "Zufallswetter",
            Off = "Aus",
            OpenMeldafen = "MeldaFen öffnen",
            QuitMeldafen = "MeldaFen beenden",

            Checked = title => title + "  ✓"
        };
    }

    public sealed partial class WeatherText
    {
        /// <summary>
        /// German names for the six weather effects, each paired with a short line in a matching
        /// …Detail property. Sakura keeps the same word as the Italian set.
        /// </summary>
        public static readonly WeatherText German = new()
        {
            Snow = "Schnee",
            Rain = "Regen",
            Sakura = "Sakura",
            Leaves = "Laub",
            Fireflies = "Glühwürmchen",
            Starfall = "Sternschnuppen",

            SnowDetail = "Winterwunderland.",
            RainDetail = "Regen an deinem Fenster.",
            SakuraDetail = "Süßer Frühling in deinem Garten.",
            LeavesDetail = "Trockenes, raschelndes Laub.",
            FirefliesDetail = "Kleine, sanfte Lichter.",
            StarfallDetail = "Sternschnuppen."
        };
    }

    public sealed partial class NewsText
    {
        /// <summary>
        /// German what's-new text. Each headline property is paired with a …Line property, followed
        /// by the prompt text (Ask, Yes, No, Refused) and menu and switch labels. MenuMatchChecked,
        /// MenuOff, MenuAddTree, MenuSendSnowmen and MenuSendYeti repeat MenuText wording as
        /// separate literals. Editing MenuText does not update them, and they must be kept equal by
        /// hand so they match the real menu.
        /// </summary>
        public static readonly NewsText German = new()
        {
            DayAndNight = "Tag & Nacht",
            DayAndNightLine = "Jeder Hintergrund ändert sich jetzt mit der Tageszeit, von der Morgendämmerung bis in die Nacht.",
            NewPaintings = "Neue Hintergründe",
            NewPaintingsLine = "Sterne für Sternschnuppen, Frühling für Sakura und ein neuer Herbst mit Vogelscheuche.",
            NewShootingStars = "Mehr Sternschnuppen",
            NewShootingStarsLine = "Sternschnuppen hat mehr Sternschnuppen, und sie sehen jetzt aus wie die gemalten.",
            NowYoureIn = "Jetzt bestimmst du",
            NowYoureInLine = "Schickst du den Yeti ohne Schneemann los, fällt er deinen neuesten Baum.",
            LookOutside = "Schau nach draußen",
            LookOutsideLine = "Wetter wie draußen lässt deinen Bildschirm den Himmel vor deinem Fenster zeigen.",
            JustSnowIf = "Nur Schnee, wenn du magst",
            JustSnowIfLine = "Schalte Schneebälle in den Einstellungen aus, wenn du nur Schnee willst.",
            EasyOnYour = "Schont deinen Akku",
            EasyOnYourLine = "Schalte Pause im Akkubetrieb ein, um Strom zu sparen, wenn dein PC nicht am Strom hängt.",
            GrowYourOwn = "Dein eigener Baum",
            GrowYourOwnLine = "Lass Weihnachtsbäume über das Menü wachsen, schmück sie und zieh sie herum. Sie bleiben nach einem Neustart.",
            ItsByTheClock = "Es ist neben der Uhr",
            ItsByTheClockLine = "Jeder kann Schneemänner oder den Yeti über das Menü der Schneeflocke neben der Uhr schicken.",
            BuildASnowman = "Bau einen Schneemann",
            BuildASnowmanLine = "Roll Schneebälle und stapel sie zu Schneemännern. Wirf sie fest, dann zerbrechen sie.",
            SantaStopsBy = "Der Weihnachtsmann kommt vorbei",
            SantaStopsByLine = "Einmal am Tag lassen der Weihnachtsmann und seine Rentiere ein Geschenk mit einem Spruch da.",
            TheSnowplough = "Der Schneepflug",
            TheSnowploughLine = "Liegt der Schnee hoch, räumt ihn ein Schneepflug weg. Du kannst ihn auch über das Menü schicken.",
            SnowmenFightNow = "Schneemänner kämpfen jetzt",
            SnowmenFightNowLine = "Ab und zu liefern sich zwei Schneemänner auf deinem Bildschirm eine Schneeballschlacht.",
            BewareTheYeti = "Achtung, der Yeti",
            BewareTheYetiLine = "Schick den Yeti über das Menü und behalte deine Schneemänner im Auge.",
            TheyStay = "Sie bleiben",
            TheyStayLine = "Der Schneepflug und die Schneemänner bleiben jetzt da, wo du sie hinstellst, statt jedes Mal zur selben Seite zurückzulaufen.",
            MerryChristmas = "Frohe Weihnachten!",

            Ask = "Schön, dass du wieder da bist! Willst du sehen, was neu ist?",
            Refused = "Okay, vielleicht nächstes Mal!",
            Yes = "Ja",
            No = "Nein",
            MenuMatchChecked = "Wetter wie draußen  ✓",
            MenuOff = "Aus",
            SwitchSnowballs = "Schneebälle",
            SwitchPauseOnBattery = "Pause im Akkubetrieb",
            MerryChristmasDone = "Frohe Weihnachten dir und deiner Familie!",
            Next = "Weiter →",
            MenuAddTree = "Weihnachtsbaum hinzufügen",
            MenuSendSnowmen = "Schneemänner schicken",
            MenuSendYeti = "Yeti schicken"
        };
    }

    public sealed partial class TreeText
    {
        /// <summary>
        /// German Christmas-tree text: decoration names, size labels, short quips and the limit
        /// message. ThreesPlenty, StillThree, LimitTitle and LimitLine all state the count of three
        /// inside the literal text. No value feeds them, so a different limit would need these
        /// strings edited as well.
        /// </summary>
        public static readonly TreeText German = new()
        {
            ThreesPlenty = "3 reichen",
            StillThree = "Es sind noch 3 Bäume",
            Star = "Stern",
            Snowflake = "Schneeflocke",
            Bow = "Schleife",
            Bell = "Glocke",
            Heart = "Herz",
            Spire = "Spitze",
            Baubles = "Kugeln",
            Lights = "Lichterkette",
            Garland = "Lametta",
            CandyCanes = "Zuckerstangen",
            Bells = "Glöckchen",
            Gingerbread = "Naschereien",
            Bows = "Schleifen",
            Stars = "Sterne",
            Angel = "Engel",
            Moon = "Mond",
            SantaHat = "Weihnachtsmütze",
            Bird = "Vögelchen",
            Snowflakes = "Schneeflocken",
            Icicles = "Eiszapfen",
            Pinecones = "Tannenzapfen",
            Hearts = "Herzen",
            Bonsai = "Bonsai",
            Shrub = "Strauch",
            Tree = "Baum",
            BigTree = "Großer Baum",
            TooBig = "Zu groß",
            CallSomeone = "Hilfe holen",
            QuipProblem = "Überhaupt kein Problem.",
            QuipNobody = "Niemand stolpert übers Kabel",
            QuipResponsibly = "Schmück mit Verstand",
            QuipStop = "Jetzt nicht aufhören",
            HowTall = "Wie hoch",
            OnTop = "Oben drauf",
            HangingOffIt = "Dran hängen",
            SurpriseMe = "Überrasch mich",
            ChopItDown = "Fällen",
            LimitTitle = "Höchstens 3 Bäume",
            LimitLine = "Drei reichen. Wirklich. Fäll einen, um einen neuen wachsen zu lassen."
        };
    }

    public sealed partial class GiftText
    {
        /// <summary>
        /// Four fixed German exclamations for the gift, with no parameters.
        /// </summary>
        public static readonly GiftText German = new()
        {
            HoHoHo = "Ho, ho, ho!",
            ThanksSanta = "Danke, Weihnachtsmann!",
            JingleOn = "Jingle Bells!",
            SleighOn = "Ab in den Schlitten!"
        };
    }

    public sealed partial class HelpersText
    {
        /// <summary>
        /// German helper labels. ScreenNumber puts its argument into the text, so ScreenNumber(2)
        /// yields "Bildschirm 2". Pointer is a fixed label ending in two spaces and an arrow.
        /// </summary>
        public static readonly HelpersText German = new()
        {
            ScreenNumber = number => $"Bildschirm {number}",
            Pointer = "MeldaFen  ↗"
        };
    }

    public sealed partial class UpdatesText
    {
        /// <summary>
        /// German update text. Ready places the version into a sentence, so Ready("x") yields
        /// "Version x ist bereit.". PromptVersion produces the same "Version x" as
        /// SettingsText.Version, but through interpolation instead of concatenation. A null version
        /// gives "Version " in both. Checking and Getting end with a spaced ellipsis, like the
        /// other German progress texts.
        /// </summary>
        public static readonly UpdatesText German = new()
        {
            Line = "Updates",
            Checking = "Suche nach Updates …",
            Ready = version => $"Version {version} ist bereit.",
            Latest = "Du hast die neueste Version.",
            Offline = "Suche nicht möglich: Prüf deine Internetverbindung.",
            DownloadFailed = "Download fehlgeschlagen.",

            PromptVersion = version => $"Version {version}",
            PromptTitle = "Es gibt eine neue Version",
            PromptHeading = "Ein Update ist verfügbar.",
            PromptLine = "Es ist gleich installiert, dann startet MeldaFen neu.",
            Later = "Später",
            UpdateNow = "Jetzt updaten",
            Getting = "Update wird geladen …",
            TryAgain = "Versuch es später noch mal."
        };
    }

    public sealed partial class ErrorsText
    {
        /// <summary>
        /// Three short German error messages with no parameters: one for a missing key, one for no
        /// connection, and a general fallback.
        /// </summary>
        public static readonly ErrorsText German = new()
        {
            NeedsKey = "Braucht einen Schlüssel.",
            Offline = "Prüf deine Verbindung.",
            Generic = "Etwas ist schiefgegangen."
        };
    }

    public sealed partial class TransferText
    {
        /// <summary>
        /// German text for moving a key to this computer. EmailNote and CodeLine place the address
        /// between fixed words, ending with a period. The "6-stelligen" count is part of the
        /// literal. Unnamed joins kind and day around ", hinzugefügt am ", so Unnamed("PC", d)
        /// yields "PC, hinzugefügt am " followed by d. LastUsed puts "Zuletzt benutzt " in front of
        /// the time it is given. Sending, Cancel and Back repeat wording from other classes as
        /// separate literals.
        /// </summary>
        public static readonly TransferText German = new()
        {
            PickTitle = "MeldaFen auf diesen PC umziehen",
            PickLine = "Dein Schlüssel ist schon auf all seinen Computern. Wähl einen zum Freigeben: Dort läuft MeldaFen dann nicht mehr.",
            EmailNote = email => "Damit wir wissen, dass du es bist, schicken wir einen Code an " + email + ".",
            SendCode = "Code per E-Mail schicken",
            Sending = "Wird gesendet …",
            Cancel = "Abbrechen",
            Back = "Zurück",
            CodeTitle = "Code eingeben",
            CodeLine = email => "Gib den 6-stelligen Code ein, den wir an " + email + " geschickt haben.",
            Confirm = "Hierher umziehen",
            Confirming = "Wird geprüft …",
            SendAgain = "Code noch mal schicken",
            SentAgain = "Wir haben dir einen neuen Code geschickt.",
            Mac = "Mac",
            Pc = "PC",
            Unnamed = (kind, day) => kind + ", hinzugefügt am " + day,
            LastUsed = time => "Zuletzt benutzt " + time
        };
    }
}
