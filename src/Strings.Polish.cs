/*
 * Supplies Polish wording for each text group nested in Strings. Each group gets one static
 * readonly Polish instance, built with an object initializer. Because the classes are declared
 * partial, each Polish field is simply another static member of its class. It is assigned once,
 * when that class is statically initialized, and cannot be reassigned afterwards. Any property an
 * initializer leaves out keeps whatever value its class definition gives it. Many strings repeat
 * or quote the exact wording of other entries, so a wording change in one group often has to be
 * copied by hand into the others.
 */
namespace MeldaFen;

public sealed partial class Strings
{
    public sealed partial class OnboardingText
    {
        /// <summary>
        /// WelcomeLine and DoneLine hold the identical sentence, so an edit to one leaves them
        /// differing unless both are changed. Clock is a fixed literal and is not formatted from
        /// the current time. The Pitch and Try entries come in six pairs, one per effect, in the
        /// same Snow, Rain, Sakura, Leaves, Fireflies, Starfall order that WeatherText uses. Step
        /// and OnScreen are not literals here. They take the Formats members named beside them, so
        /// changing that wording means editing Formats, not this initializer.
        /// </summary>
        public static readonly OnboardingText Polish = new()
        {
            LanguageTitle = "Język",
            LanguageNote = "Wszystko będzie w tym języku. Możesz go zmienić w każdej chwili w Ustawieniach.",
            WelcomeTitle = "Witaj w MeldaFen",
            WelcomeLine = "MeldaFen kładzie pogodę, na przykład śnieg, nad albo pod wszystkim, co robisz.",
            WallpapersTitle = "Tapety, które pasują do pory dnia",
            WallpapersLine = "Dzień, noc, każda pora roku i spadająca gwiazda na niebie.",
            WallpapersNote = "Masz własną tapetę? Nie nadpiszemy jej. Pokażemy ci, jak bezpiecznie ją przywrócić, i zachowamy dla ciebie jej kopię.",
            DoneTitle = "Wszystko gotowe",
            DoneLine = "MeldaFen kładzie pogodę, na przykład śnieg, nad albo pod wszystkim, co robisz.",
            DoneNote = "MeldaFen mieszka w śnieżynce obok zegara. Kliknij ją w każdej chwili, żeby zmienić pogodę albo wysłać gości.",
            Back = "Wstecz",
            Next = "Dalej",
            ShowMe = "Pokaż →",
            OkGotIt = "OK, rozumiem",

            Clock = "9:41",
            SnowPitch = "Święta na całym ekranie.",
            RainPitch = "Ulewa za twoimi oknami.",
            SakuraPitch = "Delikatna wiosna tuż za rogiem.",
            LeavesPitch = "Suche liście na wietrze.",
            FirefliesPitch = "Małe światełka, które oddychają.",
            StarfallPitch = "Gwiazdy spadają zewsząd.",

            SnowTry = "Przytrzymaj przycisk myszy na śniegu, żeby ulepić śnieżkę.",
            RainTry = "Cała ulewa już czekała.",
            SakuraTry = "Małe, miękkie płatki w jasnym słońcu.",
            LeavesTry = "Liście wirują i osiadają na twoich oknach.",
            FirefliesTry = "Patrz, jak rozbłyskują i gasną w ciemności.",
            StarfallTry = "Patrz uważnie: spadające gwiazdy są piękne i rzadkie.",

            Step = Formats.PolishPosition,
            OnScreen = Formats.PolishOnScreenNow
        };
    }

    public sealed partial class HomeText
    {
        /// <summary>
        /// The section headings EFEKTY, TAPETY, JAK GRAĆ and USTAWIENIA are typed in capitals
        /// inside the literals, so their case comes from this text. PickAnEffectLine says "one of
        /// six", which matches the six effect names in WeatherText. If an effect is added or
        /// removed, that sentence must be edited too. WallpapersTitle ends in two spaces and a
        /// check mark, the same suffix MenuText uses for its checked entries. WithWeather and Times
        /// come from Formats. DayAndNightHelp is word for word the same as
        /// NewsText.DayAndNightLine.
        /// </summary>
        public static readonly HomeText Polish = new()
        {
            Effects = "EFEKTY",
            Wallpapers = "TAPETY",
            HowTo = "JAK GRAĆ",
            Settings = "USTAWIENIA",

            Snow = "Śnieg",
            HeavySnow = "Śnieżyca",
            WithWeather = Formats.PolishWithWeather,
            DayAndNight = "Dzień i noc",
            Winter = "Zima", Spring = "Wiosna", WallpapersTitle = "Tapety  ✓",
            WallpaperSet = "Tapeta ustawiona", WallpaperFailed = "Nie udało się ustawić tapety",
            PickAnEffect = "Wybierz efekt",
            PickAnEffectLine = "Naraz działa tylko jeden. Kliknij jeden z sześciu, żeby zacząć.",
            TurnOff = "Wyłącz",
            TurnOn = "Włącz",
            TurnOffEffects = "Wyłącz efekty",
            On = "Wł.",
            Rain = "Deszcz", Autumn = "Jesień", Fireflies = "Świetliki", Stars = "Gwiazdy",

            Minimize = "Minimalizuj",
            Close = "Zamknij",

            DayAndNightHelp = "Tapeta zmienia się razem z niebem przez cały dzień, a od czasu do czasu przelatuje po niej spadająca gwiazda.",
            ChangesWithTheDay = "Zmienia się w ciągu dnia.",
            Times = Formats.PolishTimeOfDay,
            OrPickATime = "Albo wybierz porę"
        };
    }

    public sealed partial class HowToText
    {
        /// <summary>
        /// The first six titles carry their numbers "1." to "6." inside the literals, so reordering
        /// the steps means renumbering them by hand. Several lines quote setting labels, and each
        /// quote must match the label exactly. "Tylko na tapecie" matches
        /// SettingsText.BehindWindows, "Śnieżki" matches Snowballs, "Pauza na baterii" matches
        /// PauseOnBattery, and "Pogoda jak u mnie" matches MatchMyWeather. The Polish quote marks „
        /// and ” are ordinary characters, not C# delimiters. Replacing the closing ” with a
        /// straight double quote would end the literal early. JustSnowNoLine repeats
        /// NewsText.JustSnowIfLine exactly.
        /// </summary>
        public static readonly HowToText Polish = new()
        {
            FindTheMenu = "1. Znajdź menu",
            FindTheMenuLine = "MeldaFen mieszka w śnieżynce tuż na prawo od zegara. Kliknij ją, żeby wysłać gości, zmienić pogodę i nie tylko.",
            BuildASnowman = "2. Ulep bałwana",
            BuildASnowmanLine = "Kiedy pada śnieg, przytrzymaj przycisk myszy na śniegu i ulep śnieżkę. Postaw trzy jedna na drugiej i masz bałwana.",
            ThrowASnowball = "3. Rzuć śnieżką",
            ThrowASnowballLine = "Przeciągnij śnieżkę i puść, żeby nią rzucić. Traf Yeti, a się przewróci. Rzucisz za mocno, a śnieżka się rozpadnie.",
            SaveYourSnowman = "4. Zachowaj bałwana",
            SaveYourSnowmanLine = "Bałwany zostają po ponownym uruchomieniu, dokładnie tam, gdzie stały.",
            OpenSantasGift = "5. Otwórz prezent od Mikołaja",
            OpenSantasGiftLine = "Raz dziennie, gdy pada śnieg, Mikołaj zrzuca prezent na pasek zadań albo na dół ekranu. Kliknij, żeby go otworzyć: w środku jest cytat, a czasem coś nowego dla bałwanów albo choinek.",
            GrowATree = "6. Postaw choinkę",
            GrowATreeLine = "Postaw choinkę z menu obok zegara, ubierz ją i przeciągnij, gdzie chcesz.",
            ClearTheSnow = "Odgarnij śnieg",
            ClearTheSnowLine = "Gdy na pasku zadań zbierze się dużo śniegu, przyjeżdża pług śnieżny. Możesz go też wysłać z menu.",
            MatchTheWeather = "Jak za oknem",
            MatchTheWeatherLine = "„Pogoda jak u mnie” sprawia, że ekran pokazuje takie samo niebo jak za oknem. Włącz ją w menu obok zegara.",
            KeepItBehind = "Trzymaj z tyłu",
            KeepItBehindLine = "Włącz „Tylko na tapecie” w Ustawieniach, a pogoda zostanie na tapecie, pod wszystkimi aplikacjami.",
            JustSnowNo = "Tylko śnieg?",
            JustSnowNoLine = "Wyłącz „Śnieżki” w Ustawieniach, a śnieg będzie po prostu padał.",
            SaveYourBattery = "Oszczędzaj baterię",
            SaveYourBatteryLine = "Włącz „Pauza na baterii” w Ustawieniach, a pogoda zatrzyma się, gdy komputer nie jest podłączony do zasilania.",

            ChooseYourScreens = "Wybierz ekrany",
            ChooseYourScreensLine = "W Ustawieniach wybierz, na których ekranach ma być pogoda i który jest główny. Prezent od Mikołaja trafia na główny.",
            StartHere = "Zacznij tutaj",
            PlayInThe = "Baw się w śniegu",
            PlayNote = "Kiedy pada śnieg",
            MakeItYours = "Po swojemu",
            TrayHidden = "Nie widać go? Kliknij ^ obok zegara: MeldaFen może się tam chować.",
            ShowMe = "Pokaż →"
        };
    }

    public sealed partial class SettingsText
    {
        /// <summary>
        /// These labels are the names that HowToText and NewsText quote, so renaming a setting here
        /// calls for matching edits there. "120 kl./s" appears both in SmoothMotion and inside
        /// SmoothMotionWarningDetail, so both change together. OnePc is the same text as
        /// PricingText.OnePc. UpgradeTitle writes the count 5 as a literal, while UpToPcs and
        /// UpgradeDetail come from Formats, so those two can disagree with it. HelpSent states a
        /// 48-hour figure as plain text; nothing here ties it to any value.
        /// </summary>
        public static readonly SettingsText Polish = new()
        {
            Preferences = "Ogólne",
            Screens = "Ekrany",
            Account = "Konto",
            MakeAWish = "Wypowiedz życzenie",
            Help = "Pomoc",

            ScreensDetail = "Wybierz, na których ekranach ma być pogoda i który jest główny.",
            WishDetail = "Napisz, co chcesz, żeby MeldaFen umiał. Mikołaj zaniesie każde życzenie na biegun północny.",
            HelpDetail = "Coś nie działa? Czegoś brakuje? Napisz do nas, a odpowiemy.",

            RemoveKeyQuestion = "Usunąć klucz z tego komputera?",
            RemoveConfirm = "Usuń",
            RemoveKeyMessage = "MeldaFen przestanie działać na tym komputerze, a miejsce zwolni się dla innego komputera.",
            Cancel = "Anuluj",
            Settings = "Ustawienia",
            YourWish = "Twoje życzenie",
            WishPlaceholder = "Co chcesz, żeby MeldaFen umiał?",
            SendMyWish = "Wyślij życzenie",
            WishSent = "Twoje życzenie leci na biegun północny.",
            Snowballs = "Śnieżki",
            SnowballsDetail = "Lep śnieżki ze śniegu na ekranie i stawiaj z nich bałwany.",
            OpenAtLogin = "Uruchamiaj z Windows",
            OpenAtLoginDetail = "MeldaFen otwiera się, gdy uruchamia się Windows.",
            MatchMyWeather = "Pogoda jak u mnie",
            MatchMyWeatherDetail = "Ekran pokazuje takie samo niebo jak za oknem.",
            WeatherAttribution = "Pogoda: Apple Weather",
            DataSources = "Inne źródła danych",
            BehindWindows = "Tylko na tapecie",
            BehindWindowsDetail = "Pogoda zostaje na tapecie, pod wszystkimi aplikacjami.",
            PauseOnBattery = "Pauza na baterii",
            PauseOnBatteryDetail = "Pogoda zatrzymuje się, gdy komputer nie jest podłączony do zasilania, żeby oszczędzać energię.",
            KeepClear = "Czyste okna",
            KeepClearDetail = "Śnieg nie zbiera się na oknach ani na pasku zadań.",
            DeeperSnow = "Głębszy śnieg",
            DeeperSnowDetail = "Śnieg piętrzy się mniej więcej dwa razy wyżej na oknach, na pasku zadań i na dole ekranu.",
            SmoothMotion = "120 kl./s",
            SmoothMotionDetail = "Pogoda porusza się płynniej na szybkich ekranach, takich jak monitor 120 Hz czy 144 Hz.",
            SmoothMotionWarning = "Ten komputer może nie nadążać",
            SmoothMotionWarningDetail = "120 kl./s wymaga więcej mocy. Na tym komputerze pogoda może się zacinać, a inne aplikacje mogą zwolnić.",
            SmoothMotionTurnOn = "Włącz mimo to",
            PauseWhileGaming = "Pauza podczas gry",
            PauseWhileGamingDetail = "Gdy grasz w grę na DirectX, efekty po sekundzie znikają i wracają kilka sekund po jej zakończeniu. Jeśli włączysz któryś ponownie w trakcie gry, zostanie włączony w tej grze.",

            Main = "Główny",
            MakeMain = "Ustaw jako główny",
            Email = "E-mail",
            EmailPlaceholder = "Twój e-mail, żebyśmy mogli odpowiedzieć",
            NotKnownYet = "jeszcze nieznany",
            LicenseKey = "Klucz",
            None = "Brak",
            CopyKey = "Kopiuj klucz",
            RemoveKeyFrom = "Usuń klucz z tego komputera",
            RemoveKeyDetail = "Zwalnia miejsce tego komputera, żeby klucz mógł działać na innym.",
            RemoveButton = "Usuń",
            HelpLabel = "Jak możemy pomóc?",
            HelpPlaceholder = "Napisz, co się stało i co wtedy robił MeldaFen.",
            Send = "Wyślij",
            HelpSent = "Wysłane. Odpowiemy na twój e-mail, czasem trwa to do 48 godzin.",

            QuitMeldafen = "Zamknij MeldaFen",
            QuitDetail = "Zatrzymuje pogodę, gości i menu obok zegara. Otwórz MeldaFen ponownie, żeby je przywrócić.",
            Quit = "Zamknij",

            OnePc = "1 komputer",
            UpToPcs = Formats.PolishUpToComputers,
            UpgradeTitle = "Rozszerz do 5 komputerów",
            UpgradeDetail = Formats.PolishUpgradePitch,
            UpgradeNote = "Ten klucz działa teraz na 1 komputerze.",
            Opening = "Otwieranie…",
            Upgrade = "Rozszerz",

            CheckForUpdates = "Sprawdź aktualizacje",
            Version = Formats.PolishVersion,
            UpToDate = "Masz już najnowszą wersję.",
            UpgradeOpened = "Otwarto w przeglądarce",
            Sending = "Wysyłanie…"
        };
    }

    public sealed partial class PricingText
    {
        /// <summary>
        /// In SupportBody, each \n is the C# newline escape. The string therefore holds three
        /// lines: the e-mail prompt, the computer prompt and the problem prompt. FivePcs and
        /// UpToFivePcs write the number 5 directly, while the price wording in BuyFor comes from
        /// Formats. AlreadyHaveKeyDev and AlreadyHaveKey are separate entries with different
        /// wording. Checking uses the single ellipsis character, like the other in-progress labels
        /// in this file.
        /// </summary>
        public static readonly PricingText Polish = new()
        {
            Title = "Odblokuj MeldaFen",
            Subtitle = "Płacisz raz. Bez subskrypcji, bez konta.",
            OnePc = "1 komputer",
            FivePcs = "Do 5 komputerów",
            UpToFivePcs = "Ten sam klucz, do 5 komputerów",
            BuyFor = Formats.PolishBuyFor,
            FinishInBrowser = "Dokończ zakup w przeglądarce. Wyślemy ci klucz e-mailem, wklej go tutaj.",
            AlreadyHaveKeyDev = "To wersja deweloperska. Pełne wersje MeldaFen wymagają klucza.",
            AlreadyHaveKey = "Masz już klucz?",
            Checking = "Sprawdzanie…",
            Unlock = "Odblokuj",
            LostYourKey = "Zgubiony klucz?",
            ContactSupport = "Napisz do pomocy",
            SupportSubject = "Potrzebuję mojego klucza MeldaFen",
            WeUsuallyReply = "Zwykle odpowiadamy w ciągu jednego dnia.",
            SupportBody = "Twój e-mail — odpowiemy na ten adres\nKomputer, na którym chcesz mieć klucz\nCo nie zadziałało, żebyśmy mogli to sprawdzić",
            Once = "Jednorazowa płatność",
            AllFeaturesIncluded = "Wszystkie efekty pogodowe",
            EveryFutureUpdate = "Wszystkie aktualizacje, za darmo na zawsze",
            BestValue = "Najlepsza cena"
        };
    }

    public sealed partial class MenuText
    {
        /// <summary>
        /// Toggle items come in pairs: a plain label and a Checked label that adds two spaces and
        /// "✓". The pairs are Snow, HeavySnow, MatchMyWeather and RandomWeather. The plain and
        /// checked forms must keep identical text before the suffix. OtherWeatherChecked and
        /// Checked come from Formats instead. NewsText repeats several of these strings exactly.
        /// MenuMatchChecked, MenuOff, MenuAddTree, MenuSendSnowmen and MenuSendYeti equal
        /// MatchMyWeatherChecked, Off, AddChristmasTree, SendSnowmen and SendYeti.
        /// </summary>
        public static readonly MenuText Polish = new()
        {
            SnowChecked = "Śnieg  ✓",
            Snow = "Śnieg",
            HeavySnowChecked = "Śnieżyca  ✓",
            HeavySnow = "Śnieżyca",
            SendSnowplough = "Wyślij pług śnieżny",
            AddChristmasTree = "Postaw choinkę",
            SendSnowmen = "Wyślij bałwany",
            SendYeti = "Wyślij Yeti",
            SendSanta = "Wyślij Mikołaja",
            ShowWhatsNew = "Nowości",
            OtherWeather = "Inna pogoda",
            OtherWeatherChecked = Formats.PolishOtherWeatherChecked,
            MatchMyWeatherChecked = "Pogoda jak u mnie  ✓",
            MatchMyWeather = "Pogoda jak u mnie",
            RandomWeatherChecked = "Losowa pogoda  ✓",
            RandomWeather = "Losowa pogoda",
            Off = "Wyłącz",
            OpenMeldafen = "Otwórz MeldaFen",
            QuitMeldafen = "Zamknij MeldaFen",

            Checked = Formats.PolishTitleChecked
        };
    }

    public sealed partial class WeatherText
    {
        /// <summary>
        /// The six names here are the effects counted in HomeText.PickAnEffectLine. They are also
        /// the names NewsText.NewPaintingsLine quotes: „Spadające gwiazdy” for Starfall and
        /// „Sakura” for Sakura. Sakura stays as the same word as its property name. StarfallDetail
        /// is nearly the Starfall name again, differing only by the final full stop. Changing a
        /// name here means changing those quotes to match.
        /// </summary>
        public static readonly WeatherText Polish = new()
        {
            Snow = "Śnieg",
            Rain = "Deszcz",
            Sakura = "Sakura",
            Leaves = "Liście",
            Fireflies = "Świetliki",
            Starfall = "Spadające gwiazdy",

            SnowDetail = "Zimowa kraina czarów.",
            RainDetail = "Deszcz na szybie.",
            SakuraDetail = "Słodka wiosna w ogrodzie.",
            LeavesDetail = "Suche, szeleszczące liście.",
            FirefliesDetail = "Maleńkie, miękkie światełka.",
            StarfallDetail = "Spadające gwiazdy."
        };
    }

    public sealed partial class NewsText
    {
        /// <summary>
        /// Most entries pair a title with a Line property that gives the text under it. Many
        /// strings repeat others exactly, so edits must be mirrored by hand. DayAndNightLine equals
        /// HomeText.DayAndNightHelp. JustSnowIfLine equals HowToText.JustSnowNoLine.
        /// SwitchSnowballs and SwitchPauseOnBattery equal the SettingsText labels. The Menu entries
        /// equal their MenuText counterparts. Next includes an arrow, unlike OnboardingText.Next,
        /// so the two are not interchangeable. The quoted feature names inside the Line texts use „
        /// and ”, which need no escaping.
        /// </summary>
        public static readonly NewsText Polish = new()
        {
            DayAndNight = "Dzień i noc",
            DayAndNightLine = "Tapeta zmienia się razem z niebem przez cały dzień, a od czasu do czasu przelatuje po niej spadająca gwiazda.",
            NewPaintings = "Nowe obrazy",
            NewPaintingsLine = "„Gwiazdy” do efektu „Spadające gwiazdy”, „Wiosna” do efektu „Sakura” i nowa „Jesień” ze strachem na wróble.",
            NewShootingStars = "Nowe spadające gwiazdy",
            NewShootingStarsLine = "Spadające gwiazdy wyglądają teraz jak te namalowane i jest ich więcej.",
            NowYoureIn = "Teraz ty decydujesz",
            NowYoureInLine = "Wysyłaj bałwany albo Yeti, kiedy chcesz, prosto z menu obok zegara.",
            LookOutside = "Wyjrzyj przez okno",
            LookOutsideLine = "„Pogoda jak u mnie” sprawia, że ekran pokazuje takie samo niebo jak za oknem: śnieg, gdy pada śnieg, i deszcz, gdy pada deszcz.",
            JustSnowIf = "Sam śnieg, jeśli wolisz",
            JustSnowIfLine = "Wyłącz „Śnieżki” w Ustawieniach, a śnieg będzie po prostu padał.",
            EasyOnYour = "Oszczędza baterię",
            EasyOnYourLine = "Włącz „Pauza na baterii”, a pogoda zatrzyma się, gdy komputer nie jest podłączony do zasilania.",
            GrowYourOwn = "Postaw własną choinkę",
            GrowYourOwnLine = "Stawiaj choinki z menu, ubieraj je i przeciągaj, gdzie chcesz. Zostają po ponownym uruchomieniu.",
            ItsByTheClock = "Wszystko obok zegara",
            ItsByTheClockLine = "Kliknij śnieżynkę obok zegara, żeby postawić choinkę, wysłać bałwany albo Yeti.",
            BuildASnowman = "Ulep bałwana",
            BuildASnowmanLine = "Lep śnieżki i postaw trzy jedna na drugiej, a wyjdzie bałwan. Rzuć nimi mocno, a się rozpadną.",
            SantaStopsBy = "Mikołaj wpada",
            SantaStopsByLine = "Raz dziennie Mikołaj i jego renifery zostawiają prezent z cytatem w środku. Kliknij, żeby go otworzyć.",
            TheSnowplough = "Pług śnieżny",
            TheSnowploughLine = "Gdy na pasku zadań zbierze się dużo śniegu, pług śnieżny go odgarnia. Możesz go też wysłać z menu.",
            SnowmenFightNow = "Bałwany walczą",
            SnowmenFightNowLine = "Od czasu do czasu przychodzą bałwany i obrzucają się śnieżkami.",
            BewareTheYeti = "Uwaga na Yeti",
            BewareTheYetiLine = "Wyślij Yeti z menu i pilnuj swoich bałwanów.",
            TheyStay = "Zostają na miejscu",
            TheyStayLine = "Pług śnieżny i bałwany zostają teraz tam, gdzie je postawisz, zamiast za każdym razem wracać na tę samą stronę.",
            MerryChristmas = "Wesołych Świąt!",

            Ask = "Witaj z powrotem! Pokazać ci nowości?",
            Refused = "No trudno. Może następnym razem.",
            Yes = "Tak",
            No = "Nie",
            MenuMatchChecked = "Pogoda jak u mnie  ✓",
            MenuOff = "Wyłącz",
            SwitchSnowballs = "Śnieżki",
            SwitchPauseOnBattery = "Pauza na baterii",
            MerryChristmasDone = "Wesołych Świąt dla ciebie i twojej rodziny!",
            Next = "Dalej →",
            MenuAddTree = "Postaw choinkę",
            MenuSendSnowmen = "Wyślij bałwany",
            MenuSendYeti = "Wyślij Yeti"
        };
    }

    public sealed partial class TreeText
    {
        /// <summary>
        /// The count of three is written into four strings: as the digit 3 in ThreesPlenty,
        /// StillThree and LimitTitle, and as the word "Trzy" in LimitLine. A different limit means
        /// editing all four, in both forms. The ornament names split into single items such as Star
        /// and Bell, and plural sets such as Stars and Bells. The singular and plural Polish forms
        /// are kept as separate entries. The four Quip entries are standalone sentences with no
        /// values filled in.
        /// </summary>
        public static readonly TreeText Polish = new()
        {
            ThreesPlenty = "3 wystarczą",
            StillThree = "Nadal 3 choinki",
            Star = "Gwiazda",
            Snowflake = "Śnieżynka",
            Bow = "Kokarda",
            Bell = "Dzwonek",
            Heart = "Serce",
            Spire = "Szpic",
            Baubles = "Bombki",
            Lights = "Lampki",
            Garland = "Łańcuch",
            CandyCanes = "Cukrowe laski",
            Bells = "Dzwonki",
            Gingerbread = "Pierniki",
            Bows = "Kokardy",
            Stars = "Gwiazdki",
            Angel = "Anioł",
            Moon = "Księżyc",
            SantaHat = "Czapka Mikołaja",
            Bird = "Ptaszek",
            Snowflakes = "Śnieżynki",
            Icicles = "Sople",
            Pinecones = "Szyszki",
            Hearts = "Serduszka",
            Bonsai = "Bonsai",
            Shrub = "Krzaczek",
            Tree = "Choinka",
            BigTree = "Duża choinka",
            TooBig = "Za duża",
            CallSomeone = "Wołaj pomoc",
            QuipProblem = "Żaden problem.",
            QuipNobody = "Nikt się nie potknie o kabel.",
            QuipResponsibly = "Ubieraj z głową.",
            QuipStop = "Sztuka to wiedzieć, kiedy przestać.",
            HowTall = "Wysokość",
            OnTop = "Na czubku",
            HangingOffIt = "Na gałązkach",
            SurpriseMe = "Zaskocz mnie",
            ChopItDown = "Zetnij",
            LimitTitle = "Najwyżej 3 choinki",
            LimitLine = "Trzy choinki wystarczą. Zetnij jedną, żeby postawić nową."
        };
    }

    public sealed partial class GiftText
    {
        /// <summary>
        /// All four entries are fixed exclamations with no Formats member involved. Each one is a
        /// complete phrase of its own.
        /// </summary>
        public static readonly GiftText Polish = new()
        {
            HoHoHo = "Ho ho ho!",
            ThanksSanta = "Dziękuję, Mikołaju!",
            JingleOn = "Dzyń, dzyń, dzwoneczki!",
            SleighOn = "Sanie już jadą!"
        };
    }

    public sealed partial class HelpersText
    {
        /// <summary>
        /// ScreenNumber comes from Formats, not from a literal here, so the screen wording lives
        /// there. Pointer puts two spaces before its arrow, the same spacing MenuText uses before
        /// its check marks.
        /// </summary>
        public static readonly HelpersText Polish = new()
        {
            ScreenNumber = Formats.PolishScreen,
            Pointer = "MeldaFen  ↗"
        };
    }

    public sealed partial class UpdatesText
    {
        /// <summary>
        /// Checking here reads "Sprawdzanie aktualizacji…". It is a different string from
        /// PricingText.Checking, so the two can be changed independently. Offline uses an em dash,
        /// and Checking and Getting end in the single ellipsis character, not three full stops.
        /// Ready and PromptVersion come from Formats, so any version text inside them is produced
        /// there.
        /// </summary>
        public static readonly UpdatesText Polish = new()
        {
            Line = "Aktualizacje",
            Checking = "Sprawdzanie aktualizacji…",
            Ready = Formats.PolishVersionReady,
            Latest = "Masz najnowszą wersję.",
            Offline = "Nie udało się sprawdzić — sprawdź połączenie z internetem.",
            DownloadFailed = "Nie udało się pobrać.",

            PromptVersion = Formats.PolishVersionLabel,
            PromptTitle = "Jest coś nowego",
            PromptHeading = "Dostępna jest aktualizacja.",
            PromptLine = "Tylko szybka instalacja i ponowne uruchomienie.",
            Later = "Później",
            UpdateNow = "Aktualizuj teraz",
            Getting = "Pobieranie aktualizacji…",
            TryAgain = "Spróbuj ponownie później."
        };
    }

    public sealed partial class ErrorsText
    {
        /// <summary>
        /// These three messages are plain literals and take no Formats member. Whatever they
        /// describe, they can therefore carry no specific details.
        /// </summary>
        public static readonly ErrorsText Polish = new()
        {
            NeedsKey = "Do tego potrzebny jest klucz.",
            Offline = "Sprawdź połączenie.",
            Generic = "Coś poszło nie tak."
        };
    }

    public sealed partial class TransferText
    {
        /// <summary>
        /// EmailNote, CodeLine, Unnamed and LastUsed come from Formats, so any address, code
        /// length, date or device text in them is produced there. Sending, Cancel and Back repeat
        /// SettingsText.Sending, SettingsText.Cancel and OnboardingText.Back word for word. Mac is
        /// left as the platform name, while Pc becomes the generic "Komputer". Confirm and
        /// Confirming differ only as an action and its in-progress form.
        /// </summary>
        public static readonly TransferText Polish = new()
        {
            PickTitle = "Przenieś MeldaFen na ten komputer",
            PickLine = "Klucz jest już na wszystkich swoich komputerach. Wybierz jeden do zwolnienia: tam MeldaFen przestanie działać, a zacznie działać tutaj.",
            EmailNote = Formats.PolishSendCode,
            SendCode = "Wyślij kod",
            Sending = "Wysyłanie…",
            Cancel = "Anuluj",
            Back = "Wstecz",
            CodeTitle = "Wpisz kod",
            CodeLine = Formats.PolishEnterCode,
            Confirm = "Przenieś tutaj",
            Confirming = "Potwierdzanie…",
            SendAgain = "Wyślij kod ponownie",
            SentAgain = "Wysłane. Sprawdź e-mail.",
            Mac = "Mac",
            Pc = "Komputer",
            Unnamed = Formats.PolishAddedOn,
            LastUsed = Formats.PolishLastUsed
        };
    }
}
