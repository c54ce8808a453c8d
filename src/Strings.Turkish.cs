/*
 * Holds the Turkish text for every screen: one static readonly `Turkish` instance of each nested
 * text class in `Strings`, each built by an object initializer. Most properties take fixed Turkish
 * literals. Properties that must carry a number, name or date are assigned `Formats.Turkish…`
 * members instead of strings. Several strings quote the labels of other entries word for word,
 * such as setting names cited in help lines and menu items repeated in the news tour. Those copies
 * are separate literals, so changing a label in one place leaves the others as they are.
 */
namespace MeldaFen;

public sealed partial class Strings
{
    public sealed partial class OnboardingText
    {
        /// <summary>
        /// Onboarding text. Where the product name takes a Turkish case ending it is written after
        /// an apostrophe (MeldaFen'a, MeldaFen'ı, MeldaFen'tan), so each string spells its own
        /// ending rather than building it from the bare name. `WelcomeLine` and `DoneLine` hold the
        /// same sentence. `Clock` is the fixed literal "9:41", not a formatted time. The six
        /// `…Pitch` and six `…Try` entries give one line per weather effect, in the same order as
        /// the effects in `WeatherText`. `Step` and `OnScreen` are set from `Formats` members, not
        /// literals.
        /// </summary>
        public static readonly OnboardingText Turkish = new()
        {
            LanguageTitle = "Dil",
            LanguageNote = "Her şey bu dilde gösterilir. İstediğin zaman Ayarlar'dan değiştirebilirsin.",
            WelcomeTitle = "MeldaFen'a hoş geldin",
            WelcomeLine = "MeldaFen, kar gibi hava efektlerini yaptığın her şeyin üstüne ya da altına koyar.",
            WallpapersTitle = "Saate uyan duvar kâğıtları",
            WallpapersLine = "Gündüz, gece, her mevsim ve gökyüzünden geçen bir kayan yıldız.",
            WallpapersNote = "Kendi duvar kâğıdını mı kullanıyorsun? Onun üzerine yazmayız. Güvenle nasıl geri koyacağını gösterir, senin için bir kopyasını saklarız.",
            DoneTitle = "Her şey hazır",
            DoneLine = "MeldaFen, kar gibi hava efektlerini yaptığın her şeyin üstüne ya da altına koyar.",
            DoneNote = "MeldaFen saatin yanındaki kar tanesinde yaşar. Havayı değiştirmek ya da ziyaretçi göndermek için istediğin zaman ona tıkla.",
            Back = "Geri",
            Next = "İleri",
            ShowMe = "Göster →",
            OkGotIt = "Tamam, anladım",

            Clock = "9:41",
            SnowPitch = "Tüm ekranında Noel.",
            RainPitch = "Pencerelerine vuran bir sağanak.",
            SakuraPitch = "Yumuşacık, bahar kapıda.",
            LeavesPitch = "Rüzgârda kuru yapraklar.",
            FirefliesPitch = "Nefes alan küçük ışıklar.",
            StarfallPitch = "Her yere yıldız yağıyor.",

            SnowTry = "Kartopu yuvarlamak için farenin tuşunu karın üstünde basılı tut.",
            RainTry = "Koca bir sağanak zaten bekliyordu.",
            SakuraTry = "Parlak güneşte küçük, yumuşak taç yaprakları.",
            LeavesTry = "Yapraklar süzülüp pencerelerine konuyor.",
            FirefliesTry = "Karanlıkta yanıp sönüşlerini izle.",
            StarfallTry = "İyi bak: kayan yıldızlar güzel ve nadirdir.",

            Step = Formats.TurkishPosition,
            OnScreen = Formats.TurkishOnScreenNow
        };
    }

    public sealed partial class HomeText
    {
        /// <summary>
        /// Home screen text. The four section headings are stored already in capitals, including
        /// the Turkish letters in "DUVAR KÂĞITLARI", so no runtime upper-casing or culture rules
        /// are involved. `WallpapersTitle` ends with two spaces and a check mark, the same pattern
        /// as the checked entries in `MenuText`. `TurnOff` and `Close` are both "Kapat".
        /// `PickAnEffectLine` says one plays at a time and names six choices, matching the six
        /// effects listed in `WeatherText`. `WithWeather` and `Times` come from `Formats`.
        /// </summary>
        public static readonly HomeText Turkish = new()
        {
            Effects = "EFEKTLER",
            Wallpapers = "DUVAR KÂĞITLARI",
            HowTo = "NASIL OYNANIR",
            Settings = "AYARLAR",

            Snow = "Kar",
            HeavySnow = "Yoğun kar",
            WithWeather = Formats.TurkishWithWeather,
            DayAndNight = "Gece & gündüz",
            Winter = "Kış", Spring = "İlkbahar", WallpapersTitle = "Duvar kâğıtları  ✓",
            WallpaperSet = "Duvar kâğıdı ayarlandı", WallpaperFailed = "Duvar kâğıdı ayarlanamadı",
            PickAnEffect = "Bir efekt seç",
            PickAnEffectLine = "Aynı anda yalnızca biri oynar. Başlamak için altısından birine tıkla.",
            TurnOff = "Kapat",
            TurnOn = "Aç",
            TurnOffEffects = "Efektleri kapat",
            On = "Açık",
            Rain = "Yağmur", Autumn = "Sonbahar", Fireflies = "Ateş böcekleri", Stars = "Yıldızlar",

            Minimize = "Simge durumuna küçült",
            Close = "Kapat",

            DayAndNightHelp = "Duvar kâğıdın gün boyunca gökyüzüyle birlikte değişir, arada bir de üstünden bir kayan yıldız geçer.",
            ChangesWithTheDay = "Gün boyunca değişir.",
            Times = Formats.TurkishTimeOfDay,
            OrPickATime = "Ya da bir saat seç"
        };
    }

    public sealed partial class HowToText
    {
        /// <summary>
        /// How-to text. The six numbered headings carry their number inside the string ("1. " to
        /// "6. "), so reordering them means editing the text as well. The tips after them have no
        /// number. Several lines quote setting labels from `SettingsText` word for word:
        /// "Pencerelerin arkasında" (`BehindWindows`), "Kartopları" (`Snowballs`), "Pildeyken
        /// duraklat" (`PauseOnBattery`) and "Hava durumuma göre" (`MatchMyWeather`). Renaming one
        /// of those settings leaves these sentences quoting the old name. `JustSnowNoLine` is the
        /// same sentence as `NewsText.JustSnowIfLine`.
        /// </summary>
        public static readonly HowToText Turkish = new()
        {
            FindTheMenu = "1. Menüyü bul",
            FindTheMenuLine = "MeldaFen saatin hemen sağındaki kar tanesinde yaşar. Ziyaretçi göndermek, havayı değiştirmek ve daha fazlası için ona tıkla.",
            BuildASnowman = "2. Kardan adam yap",
            BuildASnowmanLine = "Kar yağarken farenin tuşunu karın üstünde basılı tutup bir kartopu yuvarla. Üç tanesini üst üste koy, işte sana kardan adam.",
            ThrowASnowball = "3. Kartopu at",
            ThrowASnowballLine = "Bir kartopunu sürükleyip bırakarak at. Yeti'yi vurursan düşer. Çok sert atarsan kartopu dağılır.",
            SaveYourSnowman = "4. Kardan adamını sakla",
            SaveYourSnowmanLine = "Kardan adamlar yeniden başlatınca da tam bıraktığın yerde kalır.",
            OpenSantasGift = "5. Noel Baba'nın hediyesini aç",
            OpenSantasGiftLine = "Kar yağarken Noel Baba günde bir kez görev çubuğuna ya da ekranının altına bir hediye bırakır. Açmak için tıkla: içinde güzel bir söz, bazen de kardan adamların ya da ağaçların için yeni bir şey var.",
            GrowATree = "6. Ağaç dik",
            GrowATreeLine = "Saatin yanındaki menüden bir yılbaşı ağacı dik, süsle ve istediğin yere sürükle.",
            ClearTheSnow = "Karı temizle",
            ClearTheSnowLine = "Görev çubuğunda kar birikince kar küreme aracı gelir. Onu menüden de gönderebilirsin.",
            MatchTheWeather = "Dışarısı gibi",
            MatchTheWeatherLine = "Hava durumuma göre açıkken ekranın dışarıdaki gökyüzünü taklit eder. Saatin yanındaki menüden aç.",
            KeepItBehind = "Arkada tut",
            KeepItBehindLine = "Ayarlar'da Pencerelerin arkasında'yı aç, hava duvar kâğıdında, tüm uygulamaların altında kalsın.",
            JustSnowNo = "Sadece kar mı?",
            JustSnowNoLine = "Ayarlar'da Kartopları'nı kapat, kar sadece yağsın.",
            SaveYourBattery = "Pilini koru",
            SaveYourBatteryLine = "Ayarlar'da Pildeyken duraklat'ı aç, bilgisayar şarjda değilken hava dursun.",

            ChooseYourScreens = "Ekranlarını seç",
            ChooseYourScreensLine = "Ayarlar'da havanın hangi ekranlara geleceğini ve hangisinin ana ekran olduğunu seç. Noel Baba'nın hediyesi ana ekrana gelir.",
            StartHere = "Buradan başla",
            PlayInThe = "Karda oyna",
            PlayNote = "Kar yağarken",
            MakeItYours = "Kendine göre ayarla",
            TrayHidden = "Göremiyor musun? Saatin yanındaki ^ işaretine tıkla: MeldaFen orada gizlenmiş olabilir.",
            ShowMe = "Göster →"
        };
    }

    public sealed partial class SettingsText
    {
        /// <summary>
        /// Settings text. `RemoveConfirm` and `RemoveButton` are both "Kaldır". `QuitMeldafen`
        /// matches `MenuText.QuitMeldafen`. Some numbers are written straight into literals: "120
        /// fps" with the 120 Hz and 144 Hz examples, "48 saati" in `HelpSent`, "5 PC" in
        /// `UpgradeTitle` and "1 bilgisayarda" in `UpgradeNote`. Changing any of those figures
        /// means editing these strings. `UpToPcs`, `UpgradeDetail` and `Version` are the `Formats`
        /// entries. The four `SmoothMotionWarning…` and `SmoothMotionTurnOn` strings form a caution
        /// with a "turn on anyway" button.
        /// </summary>
        public static readonly SettingsText Turkish = new()
        {
            Preferences = "Tercihler",
            Screens = "Ekranlar",
            Account = "Hesap",
            MakeAWish = "Dilek tut",
            Help = "Yardım",

            ScreensDetail = "Havanın hangi ekranlara geleceğini ve hangisinin ana ekran olduğunu seç.",
            WishDetail = "MeldaFen'ın neler yapmasını istediğini anlat. Noel Baba her dileği Kuzey Kutbu'na götürür.",
            HelpDetail = "Bir sorun mu var? Bir şey mi eksik? Bize yaz, sana cevap verelim.",

            RemoveKeyQuestion = "Anahtar bu bilgisayardan kaldırılsın mı?",
            RemoveConfirm = "Kaldır",
            RemoveKeyMessage = "MeldaFen bu bilgisayarda çalışmayı bırakır ve yer başka bir bilgisayar için boşalır.",
            Cancel = "Vazgeç",
            Settings = "Ayarlar",
            YourWish = "Dileğin",
            WishPlaceholder = "MeldaFen'ın ne yapmasını isterdin?",
            SendMyWish = "Dileğimi gönder",
            WishSent = "Dileğin Kuzey Kutbu'na doğru yola çıktı.",
            Snowballs = "Kartopları",
            SnowballsDetail = "Ekrandaki kardan kartopu yuvarla ve onlarla kardan adam yap.",
            OpenAtLogin = "Windows ile başlat",
            OpenAtLoginDetail = "Windows açılınca MeldaFen de açılır.",
            MatchMyWeather = "Hava durumuma göre",
            MatchMyWeatherDetail = "Ekranın dışarıdaki gökyüzünü taklit eder.",
            WeatherAttribution = "Hava: Apple Weather",
            DataSources = "Diğer veri kaynakları",
            BehindWindows = "Pencerelerin arkasında",
            BehindWindowsDetail = "Hava duvar kâğıdında, tüm uygulamaların altında kalır.",
            PauseOnBattery = "Pildeyken duraklat",
            PauseOnBatteryDetail = "Güç tasarrufu için bilgisayar şarjda değilken hava durur.",
            KeepClear = "Pencereleri temiz tut",
            KeepClearDetail = "Kar pencerelerinde ve görev çubuğunda birikmez.",
            DeeperSnow = "Daha derin kar",
            DeeperSnowDetail = "Kar pencerelerinde, görev çubuğunda ve ekranın altında yaklaşık iki kat daha yükseğe birikir.",
            SmoothMotion = "120 fps",
            SmoothMotionDetail = "Hava, 120 Hz veya 144 Hz monitör gibi hızlı ekranlarda daha akıcı hareket eder.",
            SmoothMotionWarning = "Bu bilgisayar zorlanabilir",
            SmoothMotionWarningDetail = "120 fps bilgisayarından daha fazla güç ister. Bu bilgisayarda hava takılabilir, diğer uygulamalar yavaşlayabilir.",
            SmoothMotionTurnOn = "Yine de aç",
            PauseWhileGaming = "Oyun oynarken duraklat",
            PauseWhileGamingDetail = "DirectX ile çalışan bir oyun oynarken efektler bir saniye sonra kaybolur, oyun bitince birkaç saniye içinde geri gelir. Oyun sırasında birini yeniden açarsan o oyun için açık kalır.",

            Main = "Ana ekran",
            MakeMain = "Ana ekran yap",
            Email = "E-posta",
            EmailPlaceholder = "Sana cevap verebilmemiz için e-postan",
            NotKnownYet = "henüz bilinmiyor",
            LicenseKey = "Anahtar",
            None = "Yok",
            CopyKey = "Anahtarı kopyala",
            RemoveKeyFrom = "Anahtarı bu bilgisayardan kaldır",
            RemoveKeyDetail = "Anahtarın başka bir bilgisayarda kullanılabilmesi için bu bilgisayarın yerini boşaltır.",
            RemoveButton = "Kaldır",
            HelpLabel = "Nasıl yardımcı olabiliriz?",
            HelpPlaceholder = "Ne olduğunu ve o sırada MeldaFen'ın ne yaptığını anlat.",
            Send = "Gönder",
            HelpSent = "Gönderildi. E-postana cevap vereceğiz, bu 48 saati bulabilir.",

            QuitMeldafen = "MeldaFen'tan çık",
            QuitDetail = "Havayı, ziyaretçileri ve saatin yanındaki menüyü durdurur. Geri getirmek için MeldaFen'ı yeniden aç.",
            Quit = "Çık",

            OnePc = "1 PC",
            UpToPcs = Formats.TurkishUpToComputers,
            UpgradeTitle = "5 PC'ye yükselt",
            UpgradeDetail = Formats.TurkishUpgradePitch,
            UpgradeNote = "Bu anahtar şu an 1 bilgisayarda çalışıyor.",
            Opening = "Açılıyor…",
            Upgrade = "Yükselt",

            CheckForUpdates = "Güncellemeleri denetle",
            Version = Formats.TurkishVersion,
            UpToDate = "En yeni sürüm zaten sende.",
            UpgradeOpened = "Tarayıcında açıldı",
            Sending = "Gönderiliyor…"
        };
    }

    public sealed partial class PricingText
    {
        /// <summary>
        /// Pricing and unlock text. `SupportBody` is three prompt lines joined by "\n": the reply
        /// address, the computer the key is wanted on, and what is not working. The line breaks are
        /// part of the literal. The 5-computer limit is written into `FivePcs` and `UpToFivePcs`.
        /// `BuyFor` comes from `Formats`. `AlreadyHaveKeyDev` is the wording for a developer build,
        /// separate from `AlreadyHaveKey`.
        /// </summary>
        public static readonly PricingText Turkish = new()
        {
            Title = "MeldaFen'ın kilidini aç",
            Subtitle = "Bir kez öde. Abonelik yok, hesap yok.",
            OnePc = "1 PC",
            FivePcs = "En fazla 5 PC",
            UpToFivePcs = "Aynı anahtar, en fazla 5 PC",
            BuyFor = Formats.TurkishBuyFor,
            FinishInBrowser = "Satın almayı tarayıcında tamamla. Anahtarını e-postayla göndereceğiz, buraya yapıştır.",
            AlreadyHaveKeyDev = "Bu bir geliştirici sürümü. MeldaFen'ın tam sürümleri bir anahtar ister.",
            AlreadyHaveKey = "Zaten anahtarın var mı?",
            Checking = "Kontrol ediliyor…",
            Unlock = "Kilidi aç",
            LostYourKey = "Anahtarını mı kaybettin?",
            ContactSupport = "Destekle iletişime geç",
            SupportSubject = "MeldaFen anahtarıma ihtiyacım var",
            WeUsuallyReply = "Genellikle bir gün içinde cevap veririz.",
            SupportBody = "E-posta adresin — bu adrese cevap vereceğiz\nAnahtarın olmasını istediğin bilgisayar\nNeyin çalışmadığı, sorunu bulabilmemiz için",
            Once = "Tek seferlik ödeme",
            AllFeaturesIncluded = "Tüm hava efektleri dahil",
            EveryFutureUpdate = "Tüm güncellemeler, ömür boyu ücretsiz",
            BestValue = "En avantajlı"
        };
    }

    public sealed partial class MenuText
    {
        /// <summary>
        /// Tray menu text. Each toggle has a plain form and a checked form, and the checked form is
        /// the plain text followed by two spaces and "✓" (for example "Kar" and "Kar  ✓"). Edit
        /// both members of a pair together. Items not given a fixed pair, through `Checked`, and
        /// `OtherWeatherChecked` get their checked wording from `Formats` instead.
        /// </summary>
        public static readonly MenuText Turkish = new()
        {
            SnowChecked = "Kar  ✓",
            Snow = "Kar",
            HeavySnowChecked = "Yoğun kar  ✓",
            HeavySnow = "Yoğun kar",
            SendSnowplough = "Kar küreme aracı gönder",
            AddChristmasTree = "Yılbaşı ağacı ekle",
            SendSnowmen = "Kardan adam gönder",
            SendYeti = "Yeti'yi gönder",
            SendSanta = "Noel Baba'yı gönder",
            ShowWhatsNew = "Yenilikler",
            OtherWeather = "Diğer hava",
            OtherWeatherChecked = Formats.TurkishOtherWeatherChecked,
            MatchMyWeatherChecked = "Hava durumuma göre  ✓",
            MatchMyWeather = "Hava durumuma göre",
            RandomWeatherChecked = "Rastgele hava  ✓",
            RandomWeather = "Rastgele hava",
            Off = "Kapalı",
            OpenMeldafen = "MeldaFen'ı aç",
            QuitMeldafen = "MeldaFen'tan çık",

            Checked = Formats.TurkishTitleChecked
        };
    }

    public sealed partial class WeatherText
    {
        /// <summary>
        /// Names and one-line descriptions of the six weather effects, one `…Detail` per name.
        /// "Sakura" is kept as the same word rather than translated.
        /// </summary>
        public static readonly WeatherText Turkish = new()
        {
            Snow = "Kar",
            Rain = "Yağmur",
            Sakura = "Sakura",
            Leaves = "Yapraklar",
            Fireflies = "Ateş böcekleri",
            Starfall = "Yıldız yağmuru",

            SnowDetail = "Bir kış masalı.",
            RainDetail = "Pencerende yağmur.",
            SakuraDetail = "Bahçende tatlı bir bahar.",
            LeavesDetail = "Kuru, çıtır yapraklar.",
            FirefliesDetail = "Minik, yumuşak ışıklar.",
            StarfallDetail = "Kayan yıldızlar."
        };
    }

    public sealed partial class NewsText
    {
        /// <summary>
        /// What's-new text. Each feature has a heading and a matching `…Line`. `Ask`, `Refused`,
        /// `Yes` and `No` form the opening question and its answers. The `Menu…` and `Switch…`
        /// entries repeat existing labels exactly: `MenuAddTree`, `MenuSendSnowmen`,
        /// `MenuSendYeti`, `MenuMatchChecked` and `MenuOff` equal their `MenuText` counterparts,
        /// and `SwitchSnowballs` and `SwitchPauseOnBattery` equal the `SettingsText` labels. They
        /// are separate literals, so they must be kept equal by hand. `Next` carries an arrow,
        /// unlike `OnboardingText.Next`.
        /// </summary>
        public static readonly NewsText Turkish = new()
        {
            DayAndNight = "Gece & gündüz",
            DayAndNightLine = "Duvar kâğıdın gün boyunca gökyüzüyle birlikte değişir, arada bir de üstünden bir kayan yıldız geçer.",
            NewPaintings = "Yeni tablolar",
            NewPaintingsLine = "Yıldız yağmuru için Yıldızlar, Sakura için İlkbahar ve korkuluklu yeni bir Sonbahar.",
            NewShootingStars = "Yeni kayan yıldızlar",
            NewShootingStarsLine = "Kayan yıldızlar artık boyanmış olanlara benziyor ve Yıldız yağmuru'nda daha çok var.",
            NowYoureIn = "Artık sen karar veriyorsun",
            NowYoureInLine = "Kardan adamları ya da Yeti'yi istediğin zaman doğrudan saatin yanındaki menüden gönder.",
            LookOutside = "Dışarı bak",
            LookOutsideLine = "Hava durumuma göre açıkken ekranın dışarıdaki gökyüzünü taklit eder: kar yağınca kar, yağmur yağınca yağmur.",
            JustSnowIf = "İstersen sadece kar",
            JustSnowIfLine = "Ayarlar'da Kartopları'nı kapat, kar sadece yağsın.",
            EasyOnYour = "Pile dost",
            EasyOnYourLine = "Pildeyken duraklat'ı aç, bilgisayar şarjda değilken hava dursun.",
            GrowYourOwn = "Kendi ağacını dik",
            GrowYourOwnLine = "Menüden yılbaşı ağaçları dik, süsle ve istediğin yere sürükle. Yeniden başlatınca da yerinde kalırlar.",
            ItsByTheClock = "Hepsi saatin yanında",
            ItsByTheClockLine = "Ağaç eklemek, kardan adam ya da Yeti göndermek için saatin yanındaki kar tanesine tıkla.",
            BuildASnowman = "Kardan adam yap",
            BuildASnowmanLine = "Kartopu yuvarla, üç tanesini üst üste koyup kardan adam yap. Sert atarsan dağılırlar.",
            SantaStopsBy = "Noel Baba uğruyor",
            SantaStopsByLine = "Noel Baba ve ren geyikleri günde bir kez, içinde güzel bir söz olan bir hediye bırakır. Açmak için tıkla.",
            TheSnowplough = "Kar küreme aracı",
            TheSnowploughLine = "Görev çubuğundaki kar derinleşince kar küreme aracı onu temizler. Onu menüden de gönderebilirsin.",
            SnowmenFightNow = "Kardan adamlar kavga ediyor",
            SnowmenFightNowLine = "Arada bir kardan adamlar gelip birbirine kartopu atıyor.",
            BewareTheYeti = "Yeti'ye dikkat",
            BewareTheYetiLine = "Yeti'yi menüden gönder ve kardan adamlarına göz kulak ol.",
            TheyStay = "Yerlerinde kalıyorlar",
            TheyStayLine = "Kar küreme aracı ve kardan adamlar artık her seferinde aynı tarafa yürüyüp gitmek yerine onları koyduğun yerde kalıyor.",
            MerryChristmas = "Mutlu Noeller!",

            Ask = "Tekrar hoş geldin! Yenilikleri görmek ister misin?",
            Refused = "Peki. Başka sefere artık.",
            Yes = "Evet",
            No = "Hayır",
            MenuMatchChecked = "Hava durumuma göre  ✓",
            MenuOff = "Kapalı",
            SwitchSnowballs = "Kartopları",
            SwitchPauseOnBattery = "Pildeyken duraklat",
            MerryChristmasDone = "Sana ve ailene mutlu Noeller!",
            Next = "İleri →",
            MenuAddTree = "Yılbaşı ağacı ekle",
            MenuSendSnowmen = "Kardan adam gönder",
            MenuSendYeti = "Yeti'yi gönder"
        };
    }

    public sealed partial class TreeText
    {
        /// <summary>
        /// Christmas tree text. The limit of three trees is written into `ThreesPlenty`,
        /// `StillThree`, `LimitTitle` and `LimitLine` as fixed text, so a different limit means
        /// changing all four. The ornament names come in singular forms (`Star`, `Bell`, `Heart`)
        /// and plural forms (`Stars`, `Bells`, `Hearts`) as separate entries. `Bonsai`, `Shrub`,
        /// `Tree`, `BigTree` and `TooBig` name sizes. The four `Quip…` lines are short remarks kept
        /// apart from the labels.
        /// </summary>
        public static readonly TreeText Turkish = new()
        {
            ThreesPlenty = "3 tane yeter",
            StillThree = "Hâlâ 3 ağaç",
            Star = "Yıldız",
            Snowflake = "Kar tanesi",
            Bow = "Fiyonk",
            Bell = "Çan",
            Heart = "Kalp",
            Spire = "Tepe süsü",
            Baubles = "Süs topları",
            Lights = "Işıklar",
            Garland = "Sim",
            CandyCanes = "Baston şekerler",
            Bells = "Çanlar",
            Gingerbread = "Zencefilli kurabiyeler",
            Bows = "Fiyonklar",
            Stars = "Yıldızlar",
            Angel = "Melek",
            Moon = "Ay",
            SantaHat = "Noel Baba şapkası",
            Bird = "Kuş",
            Snowflakes = "Kar taneleri",
            Icicles = "Buz sarkıtları",
            Pinecones = "Çam kozalakları",
            Hearts = "Kalpler",
            Bonsai = "Bonsai",
            Shrub = "Çalı",
            Tree = "Ağaç",
            BigTree = "Büyük ağaç",
            TooBig = "Fazla büyük",
            CallSomeone = "Yardım çağır",
            QuipProblem = "Hiç sorun değil.",
            QuipNobody = "Kimse kablolara takılmaz.",
            QuipResponsibly = "Süslerken ölçüyü kaçırma.",
            QuipStop = "Önemli olan nerede duracağını bilmek.",
            HowTall = "Boy",
            OnTop = "Tepede",
            HangingOffIt = "Dallarda",
            SurpriseMe = "Beni şaşırt",
            ChopItDown = "Kes",
            LimitTitle = "En fazla 3 ağaç",
            LimitLine = "Üç ağaç yeter. Yenisini dikmek için birini kes."
        };
    }

    public sealed partial class GiftText
    {
        /// <summary>
        /// Four short exclamations for the gift scene, each a complete phrase with its own
        /// punctuation.
        /// </summary>
        public static readonly GiftText Turkish = new()
        {
            HoHoHo = "Ho ho ho!",
            ThanksSanta = "Teşekkürler Noel Baba!",
            JingleOn = "Çanlar çalıyor!",
            SleighOn = "Kızak yolda!"
        };
    }

    public sealed partial class HelpersText
    {
        /// <summary>
        /// `ScreenNumber` is built by `Formats`. `Pointer` keeps the product name followed by two
        /// spaces and an arrow.
        /// </summary>
        public static readonly HelpersText Turkish = new()
        {
            ScreenNumber = Formats.TurkishScreen,
            Pointer = "MeldaFen  ↗"
        };
    }

    public sealed partial class UpdatesText
    {
        /// <summary>
        /// Update text. `Ready` and `PromptVersion` come from `Formats`. The rest are fixed status
        /// messages (checking, latest, offline, download failed) and the wording of the update
        /// prompt with its "later" and "update now" buttons.
        /// </summary>
        public static readonly UpdatesText Turkish = new()
        {
            Line = "Güncellemeler",
            Checking = "Güncellemeler denetleniyor…",
            Ready = Formats.TurkishVersionReady,
            Latest = "En son sürümü kullanıyorsun.",
            Offline = "Bakılamadı — internet bağlantını kontrol et.",
            DownloadFailed = "İndirme başarısız oldu.",

            PromptVersion = Formats.TurkishVersionLabel,
            PromptTitle = "Yeni bir şey var",
            PromptHeading = "Bir güncelleme var.",
            PromptLine = "Sadece hızlı bir kurulum ve yeniden başlatma.",
            Later = "Sonra",
            UpdateNow = "Şimdi güncelle",
            Getting = "Güncelleme alınıyor…",
            TryAgain = "Daha sonra tekrar dene."
        };
    }

    public sealed partial class ErrorsText
    {
        /// <summary>
        /// Three general error messages: a key is needed, check the connection, and a catch-all for
        /// anything else.
        /// </summary>
        public static readonly ErrorsText Turkish = new()
        {
            NeedsKey = "Bunun için bir anahtar gerekiyor.",
            Offline = "Bağlantını kontrol et.",
            Generic = "Bir şeyler ters gitti."
        };
    }

    public sealed partial class TransferText
    {
        /// <summary>
        /// Text for moving a key's place to this computer. It covers choosing which computer to
        /// free, sending a code by email, typing that code, and confirming the move, with resend
        /// and cancel along the way. `EmailNote`, `CodeLine`, `Unnamed` and `LastUsed` come from
        /// `Formats`. `Mac` and `PC` are short labels naming the kind of computer, kept
        /// untranslated.
        /// </summary>
        public static readonly TransferText Turkish = new()
        {
            PickTitle = "MeldaFen'ı bu bilgisayara taşı",
            PickLine = "Anahtar zaten tüm bilgisayarlarında kullanılıyor. Birini boşalt: MeldaFen orada çalışmayı bırakır, burada çalışmaya başlar.",
            EmailNote = Formats.TurkishSendCode,
            SendCode = "Kod gönder",
            Sending = "Gönderiliyor…",
            Cancel = "Vazgeç",
            Back = "Geri",
            CodeTitle = "Kodu yaz",
            CodeLine = Formats.TurkishEnterCode,
            Confirm = "Buraya taşı",
            Confirming = "Onaylanıyor…",
            SendAgain = "Kodu tekrar gönder",
            SentAgain = "Gönderildi. E-postanı kontrol et.",
            Mac = "Mac",
            Pc = "PC",
            Unnamed = Formats.TurkishAddedOn,
            LastUsed = Formats.TurkishLastUsed
        };
    }
}
