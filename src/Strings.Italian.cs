/*
 * Builds one Italian instance of each nested text class inside Strings, and stores each in a
 * static readonly field named Italian next to the German ones. Most entries are fixed strings.
 * Entries that take arguments are lambdas that build Italian sentences by interpolation or
 * concatenation, and one of them, WithWeather, also lowercases its input. The instances are
 * independent and share no state. They are ready once type initialization has assigned the fields.
 */
namespace MeldaFen;

public sealed partial class Strings
{
    public sealed partial class OnboardingText
    {
        /// <summary>
        /// Italian onboarding text, assigned once through a target-typed object initializer. Step
        /// yields "2 di 4" for Step(2, 4). OnScreen puts "È sul tuo schermo proprio ora. " before
        /// its argument. WelcomeLine and DoneLine are identical literals. Clock is the fixed text
        /// "9:41" and does not read the system clock.
        /// </summary>
        public static readonly OnboardingText Italian = new()
        {
            LanguageTitle = "Lingua",
            LanguageNote = "Tutto viene mostrato in questa lingua. Puoi cambiarla quando vuoi nelle Impostazioni.",
            WelcomeTitle = "Benvenuto in MeldaFen",
            WelcomeLine = "MeldaFen mette il meteo, come la neve, sopra o sotto tutto quello che fai.",
            WallpapersTitle = "Sfondi che seguono l'ora",
            WallpapersLine = "Giorno, notte, ogni stagione e una stella cadente nel cielo.",
            WallpapersNote = "Usi uno sfondo tuo? Non lo sovrascriviamo. Ti mostriamo come rimetterlo senza rischi e ne teniamo una copia per te.",
            DoneTitle = "È tutto pronto",
            DoneLine = "MeldaFen mette il meteo, come la neve, sopra o sotto tutto quello che fai.",
            DoneNote = "MeldaFen vive nel fiocco di neve accanto all'orologio. Cliccalo quando vuoi per cambiare il meteo o mandare i visitatori.",
            Back = "Indietro",
            Next = "Avanti",
            ShowMe = "Fammi vedere →",
            OkGotIt = "OK, ho capito",

            Clock = "9:41",
            SnowPitch = "Il Natale su tutto lo schermo.",
            RainPitch = "Un acquazzone contro le tue finestre.",
            SakuraPitch = "Dolce, la primavera dietro l'angolo.",
            LeavesPitch = "Foglie secche nella brezza.",
            FirefliesPitch = "Piccole luci che respirano.",
            StarfallPitch = "Stelle che piovono ovunque.",

            SnowTry = "Tieni premuto il mouse sulla neve per far rotolare una palla di neve.",
            RainTry = "C'era già un acquazzone intero che aspettava.",
            SakuraTry = "Piccoli petali morbidi sotto il sole.",
            LeavesTry = "Le foglie volteggiano e si posano sulle tue finestre.",
            FirefliesTry = "Guardale accendersi e spegnersi nel buio.",
            StarfallTry = "Guarda bene: le stelle cadenti sono belle e rare.",

            Step = (number, count) => $"{number} di {count}",
            OnScreen = tryIt => $"È sul tuo schermo proprio ora. {tryIt}"
        };
    }

    public sealed partial class HomeText
    {
        /// <summary>
        /// Italian home-screen text. WithWeather calls ToLowerInvariant on the name before adding
        /// "Con ", so WithWeather("Neve") yields "Con neve". Because of that call, a null name
        /// throws a NullReferenceException instead of producing text. Times maps the same eight
        /// keys as the German set. Unknown keys are returned unchanged, so Times("noon") gives
        /// "noon", and null gives null. WallpapersTitle ends in two spaces and "✓", matching
        /// MenuText.Checked.
        /// </summary>
        public static readonly HomeText Italian = new()
        {
            Effects = "EFFETTI",
            Wallpapers = "SFONDI",
            HowTo = "COME SI GIOCA",
            Settings = "IMPOSTAZIONI",

            Snow = "Neve",
            HeavySnow = "Neve fitta",
            WithWeather = name => "Con " + name.ToLowerInvariant(),
            DayAndNight = "Giorno e notte",
            Winter = "Inverno", Spring = "Primavera", WallpapersTitle = "Sfondi  ✓",
            WallpaperSet = "Sfondo impostato", WallpaperFailed = "Impossibile impostare lo sfondo",
            PickAnEffect = "Scegli un effetto",
            PickAnEffectLine = "Ne va uno alla volta. Clicca uno dei sei per iniziare.",
            TurnOff = "Spegni",
            TurnOn = "Accendi",
            TurnOffEffects = "Spegni gli effetti",
            On = "Attivo",
            Rain = "Pioggia", Autumn = "Autunno", Fireflies = "Lucciole", Stars = "Stelle",

            Minimize = "Riduci a icona",
            Close = "Chiudi",

            DayAndNightHelp = "Il tuo sfondo cambia con il cielo durante il giorno, e ogni tanto passa una stella cadente.",
            ChangesWithTheDay = "Cambia durante il giorno.",
            Times = name => name switch
            {
                "dawn" => "Alba",
                "sunrise" => "Sorgere del sole",
                "morning" => "Mattina",
                "midday" => "Mezzogiorno",
                "golden" => "Ora d'oro",
                "sunset" => "Tramonto",
                "dusk" => "Crepuscolo",
                "night" => "Notte",
                _ => name
            },
            OrPickATime = "Oppure scegli un'ora"
        };
    }

    public sealed partial class HowToText
    {
        /// <summary>
        /// Italian how-to text. The numbers 1 to 6 are written into the first six headings, and the
        /// later tips have none. FindTheMenuLine, MatchTheWeatherLine and KeepItBehindLine name
        /// other settings and menu entries by their Italian labels, for example "Dietro le
        /// finestre". Renaming one of those labels leaves these sentences naming the old one.
        /// TrayHidden has no line break, unlike the German text.
        /// </summary>
        public static readonly HowToText Italian = new()
        {
            FindTheMenu = "1. Trova il menu",
            FindTheMenuLine = "MeldaFen vive nel fiocco di neve a destra dell'orologio. Cliccalo per mandare i visitatori, cambiare il meteo e altro ancora.",
            BuildASnowman = "2. Fai un pupazzo di neve",
            BuildASnowmanLine = "Mentre nevica, tieni premuto il mouse sulla neve per far rotolare una palla di neve. Impilane tre ed ecco un pupazzo di neve.",
            ThrowASnowball = "3. Lancia una palla di neve",
            ThrowASnowballLine = "Trascina una palla di neve e lasciala andare per lanciarla. Colpisci lo Yeti e cade. Se la lanci troppo forte, si rompe.",
            SaveYourSnowman = "4. Tieni il tuo pupazzo",
            SaveYourSnowmanLine = "I pupazzi di neve restano anche dopo un riavvio, proprio dove li hai lasciati.",
            OpenSantasGift = "5. Apri il regalo di Babbo Natale",
            OpenSantasGiftLine = "Una volta al giorno, mentre nevica, Babbo Natale lascia cadere un regalo sulla barra delle applicazioni o in fondo allo schermo. Cliccalo per aprirlo: dentro c'è una frase e a volte qualcosa di nuovo per i tuoi pupazzi o alberi.",
            GrowATree = "6. Fai crescere un albero",
            GrowATreeLine = "Fai crescere un albero di Natale dal menu accanto all'orologio, addobbalo e trascinalo dove vuoi.",
            ClearTheSnow = "Togli la neve",
            ClearTheSnowLine = "Quando la neve si accumula sulla barra delle applicazioni, passa lo spazzaneve. Puoi anche mandarlo tu dal menu.",
            MatchTheWeather = "Come fuori",
            MatchTheWeatherLine = "Meteo di casa mia fa copiare al tuo schermo il cielo là fuori. Attivalo nel menu accanto all'orologio.",
            KeepItBehind = "Tienilo dietro",
            KeepItBehindLine = "Attiva Dietro le finestre nelle Impostazioni e il meteo resta sul tuo sfondo, sotto tutte le app.",
            JustSnowNo = "Solo neve?",
            JustSnowNoLine = "Disattiva Palle di neve nelle Impostazioni e la neve si limita a cadere.",
            SaveYourBattery = "Risparmia la batteria",
            SaveYourBatteryLine = "Attiva Pausa a batteria nelle Impostazioni e il meteo si ferma quando il PC non è collegato alla corrente.",

            ChooseYourScreens = "Scegli i tuoi schermi",
            ChooseYourScreensLine = "Nelle Impostazioni, scegli quali schermi hanno il meteo e qual è quello principale. Il regalo di Babbo Natale arriva su quello principale.",
            StartHere = "Inizia da qui",
            PlayInThe = "Gioca nella neve",
            PlayNote = "Mentre nevica",
            MakeItYours = "Fallo tuo",
            TrayHidden = "Non lo vedi? Clicca ^ accanto all'orologio: MeldaFen potrebbe essere nascosto lì.",
            ShowMe = "Fammi vedere →"
        };
    }

    public sealed partial class SettingsText
    {
        /// <summary>
        /// Italian settings text. UpToPcs takes a parameter named count and yields "Fino a 5 PC"
        /// for UpToPcs(5). UpgradeTitle and UpgradeNote hard-code 5 and 1 and do not use it.
        /// UpgradeDetail concatenates the price, and a null price leaves two spaces in "Solo  in
        /// più". Opening and Sending end in "…" with no space before it. Upgrade and UpgradeTitle
        /// hold the same text.
        /// </summary>
        public static readonly SettingsText Italian = new()
        {
            Preferences = "Preferenze",
            Screens = "Schermi",
            Account = "Account",
            MakeAWish = "Esprimi un desiderio",
            Help = "Aiuto",

            ScreensDetail = "Scegli quali schermi hanno il meteo e qual è quello principale.",
            WishDetail = "Dicci cosa ti piacerebbe che facesse MeldaFen. Babbo Natale porta ogni desiderio al Polo Nord.",
            HelpDetail = "Qualcosa non va? Ti manca qualcosa? Scrivici e ti rispondiamo.",

            RemoveKeyQuestion = "Togliere la chiave da questo PC?",
            RemoveConfirm = "Togli",
            RemoveKeyMessage = "MeldaFen smette di funzionare su questo PC e il posto si libera per un altro computer.",
            Cancel = "Annulla",
            Settings = "Impostazioni",
            YourWish = "Il tuo desiderio",
            WishPlaceholder = "Cosa ti piacerebbe che facesse MeldaFen?",
            SendMyWish = "Invia il mio desiderio",
            WishSent = "Il tuo desiderio sta volando al Polo Nord.",
            Snowballs = "Palle di neve",
            SnowballsDetail = "Fai rotolare palle di neve con la neve sullo schermo e costruisci pupazzi di neve.",
            OpenAtLogin = "Avvia con Windows",
            OpenAtLoginDetail = "MeldaFen si apre quando si avvia Windows.",
            MatchMyWeather = "Meteo di casa mia",
            MatchMyWeatherDetail = "Il tuo schermo copia il cielo là fuori.",
            WeatherAttribution = "Meteo: Apple Weather",
            DataSources = "Altre fonti di dati",
            BehindWindows = "Dietro le finestre",
            BehindWindowsDetail = "Il meteo resta sul tuo sfondo, sotto tutte le app.",
            PauseOnBattery = "Pausa a batteria",
            PauseOnBatteryDetail = "Il meteo si ferma quando il PC non è collegato alla corrente, per risparmiare energia.",
            KeepClear = "Finestre pulite",
            KeepClearDetail = "La neve non si accumula sulle finestre e sulla barra delle applicazioni.",
            DeeperSnow = "Neve più alta",
            DeeperSnowDetail = "La neve si accumula fino a circa il doppio dell'altezza sulle finestre, sulla barra delle applicazioni e in fondo allo schermo.",
            SmoothMotion = "120 fps",
            SmoothMotionDetail = "Il meteo si muove in modo più fluido sugli schermi veloci, come un monitor a 120 Hz o 144 Hz.",
            SmoothMotionWarning = "Questo PC potrebbe faticare",
            SmoothMotionWarningDetail = "120 fps chiedono di più al tuo PC. Su questo PC il meteo potrebbe scattare e le altre app rallentare.",
            SmoothMotionTurnOn = "Attiva comunque",
            PauseWhileGaming = "Pausa mentre giochi",
            PauseWhileGamingDetail = "Mentre giochi a un gioco DirectX, gli effetti svaniscono dopo un secondo e tornano qualche secondo dopo che hai finito. Se ne riaccendi uno durante il gioco, resta acceso per quel gioco.",

            Main = "Principale",
            MakeMain = "Rendi principale",
            Email = "Email",
            EmailPlaceholder = "La tua email, così possiamo risponderti",
            NotKnownYet = "non ancora noto",
            LicenseKey = "Chiave",
            None = "Nessuna",
            CopyKey = "Copia chiave",
            RemoveKeyFrom = "Togli la chiave da questo PC",
            RemoveKeyDetail = "Libera il posto di questo PC, così la chiave si può usare su un altro computer.",
            RemoveButton = "Togli",
            HelpLabel = "Come possiamo aiutarti?",
            HelpPlaceholder = "Raccontaci cosa è successo e cosa stava facendo MeldaFen.",
            Send = "Invia",
            HelpSent = "Inviato. Ti rispondiamo via email, a volte ci vogliono fino a 48 ore.",

            QuitMeldafen = "Esci da MeldaFen",
            QuitDetail = "Ferma il meteo, i visitatori e il menu accanto all'orologio. Riapri MeldaFen per riaverli.",
            Quit = "Esci",

            OnePc = "1 PC",
            UpToPcs = count => $"Fino a {count} PC",
            UpgradeTitle = "Passa a 5 PC",
            UpgradeDetail = price => "Stessa chiave, fino a 5 PC. Solo " + price + " in più, una volta sola.",
            UpgradeNote = "Per ora questa chiave funziona su 1 computer.",
            Opening = "Apertura…",
            Upgrade = "Passa a 5 PC",

            CheckForUpdates = "Cerca aggiornamenti",
            Version = version => "Versione " + version,
            UpToDate = "Hai già la versione più recente.",
            UpgradeOpened = "Si è aperto nel browser",
            Sending = "Invio…"
        };
    }

    public sealed partial class PricingText
    {
        /// <summary>
        /// Italian pricing text. BuyFor puts "Compra a " in front of the price, so BuyFor(p) yields
        /// "Compra a " + p. SupportBody holds three lines joined by "\n". Its first line uses an em
        /// dash, where the German text uses parentheses. FivePcs reads "Fino a 5 PC", which is
        /// longer than the German "5 PCs", so any layout that shows it needs to allow for that
        /// width.
        /// </summary>
        public static readonly PricingText Italian = new()
        {
            Title = "Sblocca MeldaFen",
            Subtitle = "Paghi una volta sola. Niente abbonamento, niente account.",
            OnePc = "1 PC",
            FivePcs = "Fino a 5 PC",
            UpToFivePcs = "Stessa chiave, fino a 5 PC",
            BuyFor = price => "Compra a " + price,
            FinishInBrowser = "Completa l'acquisto nel browser. Ti mandiamo la chiave via email: incollala qui.",
            AlreadyHaveKeyDev = "Questa è una versione per sviluppatori. Le versioni complete di MeldaFen hanno bisogno di una chiave.",
            AlreadyHaveKey = "Hai già una chiave?",
            Checking = "Controllo…",
            Unlock = "Sblocca",
            LostYourKey = "Hai perso la chiave?",
            ContactSupport = "Contatta l'assistenza",
            SupportSubject = "Mi serve la mia chiave MeldaFen",
            WeUsuallyReply = "Di solito rispondiamo entro un giorno.",
            SupportBody = "La tua email — rispondiamo a questo indirizzo\nIl computer su cui vuoi la chiave\nCosa non ha funzionato, così capiamo il problema",
            Once = "Paghi una volta",
            AllFeaturesIncluded = "Tutti gli effetti meteo inclusi",
            EveryFutureUpdate = "Tutti gli aggiornamenti, gratis per sempre",
            BestValue = "Più conveniente"
        };
    }

    public sealed partial class MenuText
    {
        /// <summary>
        /// Italian tray-menu text. Checked appends two spaces and "✓", so Checked(Snow) equals the
        /// literal SnowChecked, "Neve  ✓". OtherWeatherChecked("Pioggia") yields "Altro meteo:
        /// Pioggia  ✓". Off and NewsText.MenuOff both read "Spento", but they are separate literals
        /// and do not change together.
        /// </summary>
        public static readonly MenuText Italian = new()
        {
            SnowChecked = "Neve  ✓",
            Snow = "Neve",
            HeavySnowChecked = "Neve fitta  ✓",
            HeavySnow = "Neve fitta",
            SendSnowplough = "Manda lo spazzaneve",
            AddChristmasTree = "Aggiungi un albero di Natale",
            SendSnowmen = "Manda i pupazzi di neve",
            SendYeti = "Manda lo Yeti",
            SendSanta = "Manda Babbo Natale",
            ShowWhatsNew = "Novità",
            OtherWeather = "Altro meteo",
            OtherWeatherChecked = weather => "Altro meteo: " + weather + "  ✓",
            MatchMyWeatherChecked = "Meteo di casa mia  ✓",
            MatchMyWeather = "Meteo di casa mia",
            RandomWeatherChecked = "Meteo a caso  ✓",
            RandomWeather = "Meteo a caso",
            Off = "Spento",
            OpenMeldafen = "Apri MeldaFen",
            QuitMeldafen = "Esci da MeldaFen",

            Checked = title => title + "  ✓"
        };
    }

    public sealed partial class WeatherText
    {
        /// <summary>
        /// Italian names for the six weather effects, each paired with a short …Detail line.
        /// Starfall is two words, "Stelle cadenti", and the NewsText lines quote it as a proper
        /// name.
        /// </summary>
        public static readonly WeatherText Italian = new()
        {
            Snow = "Neve",
            Rain = "Pioggia",
            Sakura = "Sakura",
            Leaves = "Foglie",
            Fireflies = "Lucciole",
            Starfall = "Stelle cadenti",

            SnowDetail = "Un paese delle meraviglie d'inverno.",
            RainDetail = "Pioggia sulla tua finestra.",
            SakuraDetail = "Dolce primavera nel tuo giardino.",
            LeavesDetail = "Foglie secche e croccanti.",
            FirefliesDetail = "Piccole luci morbide.",
            StarfallDetail = "Stelle cadenti."
        };
    }

    public sealed partial class NewsText
    {
        /// <summary>
        /// Italian what's-new text. Headlines are paired with …Line properties, followed by the
        /// prompt text (Ask, Yes, No, Refused) and menu and switch labels. MenuMatchChecked,
        /// MenuAddTree, MenuSendSnowmen and MenuSendYeti copy MenuText wording as independent
        /// literals, so both must be edited together to stay equal. JustSnowIfLine repeats
        /// HowToText.JustSnowNoLine word for word.
        /// </summary>
        public static readonly NewsText Italian = new()
        {
            DayAndNight = "Giorno e notte",
            DayAndNightLine = "Il tuo sfondo cambia con il cielo durante il giorno, e ogni tanto passa una stella cadente.",
            NewPaintings = "Nuovi dipinti",
            NewPaintingsLine = "Stelle per Stelle cadenti, Primavera per Sakura e un nuovo Autunno con uno spaventapasseri.",
            NewShootingStars = "Nuove stelle cadenti",
            NewShootingStarsLine = "Ora le stelle cadenti somigliano a quelle dipinte, e in Stelle cadenti ce ne sono di più.",
            NowYoureIn = "Ora decidi tu",
            NowYoureInLine = "Manda i pupazzi di neve o lo Yeti quando vuoi, direttamente dal menu accanto all'orologio.",
            LookOutside = "Guarda fuori",
            LookOutsideLine = "Meteo di casa mia fa copiare al tuo schermo il cielo là fuori: neve quando nevica, pioggia quando piove.",
            JustSnowIf = "Solo neve, se vuoi",
            JustSnowIfLine = "Disattiva Palle di neve nelle Impostazioni e la neve si limita a cadere.",
            EasyOnYour = "Leggero sulla batteria",
            EasyOnYourLine = "Attiva Pausa a batteria e il meteo si ferma quando il PC non è collegato alla corrente.",
            GrowYourOwn = "Fai crescere il tuo albero",
            GrowYourOwnLine = "Fai crescere alberi di Natale dal menu, addobbali e trascinali dove vuoi. Restano anche dopo un riavvio.",
            ItsByTheClock = "È tutto accanto all'orologio",
            ItsByTheClockLine = "Clicca il fiocco di neve accanto all'orologio per aggiungere un albero, mandare i pupazzi di neve o lo Yeti.",
            BuildASnowman = "Fai un pupazzo di neve",
            BuildASnowmanLine = "Fai rotolare le palle di neve e impilane tre per fare un pupazzo. Se le lanci forte si rompono.",
            SantaStopsBy = "Passa Babbo Natale",
            SantaStopsByLine = "Una volta al giorno, Babbo Natale e le sue renne lasciano un regalo con una frase dentro. Cliccalo per aprirlo.",
            TheSnowplough = "Lo spazzaneve",
            TheSnowploughLine = "Quando la neve sulla barra delle applicazioni diventa alta, lo spazzaneve la toglie. Puoi anche mandarlo tu dal menu.",
            SnowmenFightNow = "I pupazzi si sfidano",
            SnowmenFightNowLine = "Ogni tanto arrivano dei pupazzi di neve e si tirano palle di neve.",
            BewareTheYeti = "Attento allo Yeti",
            BewareTheYetiLine = "Manda lo Yeti dal menu e tieni d'occhio i tuoi pupazzi di neve.",
            TheyStay = "Restano lì",
            TheyStayLine = "Lo spazzaneve e i pupazzi di neve ora restano dove li metti, invece di tornare ogni volta dallo stesso lato.",
            MerryChristmas = "Buon Natale!",

            Ask = "Bentornato! Vuoi vedere le novità?",
            Refused = "Va bene. Sarà per la prossima volta.",
            Yes = "Sì",
            No = "No",
            MenuMatchChecked = "Meteo di casa mia  ✓",
            MenuOff = "Spento",
            SwitchSnowballs = "Palle di neve",
            SwitchPauseOnBattery = "Pausa a batteria",
            MerryChristmasDone = "Buon Natale a te e alla tua famiglia!",
            Next = "Avanti →",
            MenuAddTree = "Aggiungi un albero di Natale",
            MenuSendSnowmen = "Manda i pupazzi di neve",
            MenuSendYeti = "Manda lo Yeti"
        };
    }

    public sealed partial class TreeText
    {
        /// <summary>
        /// Italian Christmas-tree text. Bow and Snowflake both start with "Fiocco", so the two read
        /// alike when shown side by side. The limit of three is written into ThreesPlenty,
        /// StillThree, LimitTitle and LimitLine as literal text, not supplied by any value.
        /// </summary>
        public static readonly TreeText Italian = new()
        {
            ThreesPlenty = "3 bastano",
            StillThree = "Sempre 3 alberi",
            Star = "Stella",
            Snowflake = "Fiocco di neve",
            Bow = "Fiocco",
            Bell = "Campanella",
            Heart = "Cuore",
            Spire = "Puntale",
            Baubles = "Palline",
            Lights = "Lucine",
            Garland = "Festone",
            CandyCanes = "Bastoncini di zucchero",
            Bells = "Campanelle",
            Gingerbread = "Pan di zenzero",
            Bows = "Fiocchi",
            Stars = "Stelle",
            Angel = "Angelo",
            Moon = "Luna",
            SantaHat = "Cappello di Babbo Natale",
            Bird = "Uccellino",
            Snowflakes = "Fiocchi di neve",
            Icicles = "Ghiaccioli",
            Pinecones = "Pigne",
            Hearts = "Cuori",
            Bonsai = "Bonsai",
            Shrub = "Cespuglio",
            Tree = "Albero",
            BigTree = "Albero grande",
            TooBig = "Troppo grande",
            CallSomeone = "Chiama aiuto",
            QuipProblem = "Nessun problema.",
            QuipNobody = "Nessuno inciampa nei fili.",
            QuipResponsibly = "Addobba con giudizio.",
            QuipStop = "Il segreto è sapersi fermare.",
            HowTall = "Altezza",
            OnTop = "In cima",
            HangingOffIt = "Appesi",
            SurpriseMe = "Sorprendimi",
            ChopItDown = "Abbatti",
            LimitTitle = "Al massimo 3 alberi",
            LimitLine = "Tre alberi bastano. Abbattine uno per piantarne un altro."
        };
    }

    public sealed partial class GiftText
    {
        /// <summary>
        /// Four fixed Italian exclamations for the gift, with no parameters.
        /// </summary>
        public static readonly GiftText Italian = new()
        {
            HoHoHo = "Oh oh oh!",
            ThanksSanta = "Grazie, Babbo Natale!",
            JingleOn = "Din don dan!",
            SleighOn = "Arriva la slitta!"
        };
    }

    public sealed partial class HelpersText
    {
        /// <summary>
        /// Italian helper labels. ScreenNumber(2) yields "Schermo 2", and Pointer is the same fixed
        /// label as in the German set.
        /// </summary>
        public static readonly HelpersText Italian = new()
        {
            ScreenNumber = number => $"Schermo {number}",
            Pointer = "MeldaFen  ↗"
        };
    }

    public sealed partial class UpdatesText
    {
        /// <summary>
        /// Italian update text. Ready places the version into "La versione … è pronta.", and
        /// PromptVersion yields "Versione x". Offline separates its two parts with an em dash,
        /// where the German text uses a colon. Checking and Getting end with an unspaced ellipsis.
        /// </summary>
        public static readonly UpdatesText Italian = new()
        {
            Line = "Aggiornamenti",
            Checking = "Cerco aggiornamenti…",
            Ready = version => $"La versione {version} è pronta.",
            Latest = "Hai l'ultima versione.",
            Offline = "Impossibile controllare — verifica la connessione a internet.",
            DownloadFailed = "Download non riuscito.",

            PromptVersion = version => $"Versione {version}",
            PromptTitle = "C'è qualcosa di nuovo",
            PromptHeading = "È disponibile un aggiornamento.",
            PromptLine = "Solo un'installazione veloce e un riavvio.",
            Later = "Più tardi",
            UpdateNow = "Aggiorna ora",
            Getting = "Scarico l'aggiornamento…",
            TryAgain = "Riprova più tardi."
        };
    }

    public sealed partial class ErrorsText
    {
        /// <summary>
        /// Three short Italian error messages with no parameters: one for a missing key, one for no
        /// connection, and a general fallback.
        /// </summary>
        public static readonly ErrorsText Italian = new()
        {
            NeedsKey = "Serve una chiave.",
            Offline = "Controlla la connessione.",
            Generic = "Qualcosa è andato storto."
        };
    }

    public sealed partial class TransferText
    {
        /// <summary>
        /// Italian text for moving a key to this computer. EmailNote and CodeLine place the address
        /// before a final period. Unnamed joins kind and day around " aggiunto il " with no comma,
        /// so Unnamed("PC", d) yields "PC aggiunto il " followed by d. LastUsed puts "Ultimo uso: "
        /// in front of the time it is given. Sending and Cancel repeat wording from SettingsText as
        /// separate literals.
        /// </summary>
        public static readonly TransferText Italian = new()
        {
            PickTitle = "Sposta MeldaFen su questo computer",
            PickLine = "La chiave è già su tutti i suoi computer. Scegline uno da liberare: lì MeldaFen smette di funzionare e qui inizia.",
            EmailNote = email => "Per essere sicuri che sei tu, mandiamo un codice a " + email + ".",
            SendCode = "Invia codice",
            Sending = "Invio…",
            Cancel = "Annulla",
            Back = "Indietro",
            CodeTitle = "Scrivi il codice",
            CodeLine = email => "Scrivi il codice di 6 cifre che abbiamo mandato a " + email + ".",
            Confirm = "Spostalo qui",
            Confirming = "Conferma…",
            SendAgain = "Invia di nuovo il codice",
            SentAgain = "Inviato. Controlla la tua email.",
            Mac = "Mac",
            Pc = "PC",
            Unnamed = (kind, day) => kind + " aggiunto il " + day,
            LastUsed = time => "Ultimo uso: " + time
        };
    }
}
