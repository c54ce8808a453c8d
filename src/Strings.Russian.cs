/*
 * Supplies one ready-made instance of each nested text class of Strings, filled with Russian
 * interface text and stored in a static readonly field named Russian. The classes and property
 * names match the Portuguese set, so each screen reads the same members whichever set is chosen.
 * Entries that need a number, name or date are assigned from Formats members with a Russian prefix
 * rather than written as literals. There are no methods or shared state. Setting names quoted
 * inside help and news text use «» quotes and must match the labels they name.
 */
namespace MeldaFen;

public sealed partial class Strings
{
    public sealed partial class OnboardingText
    {
        /// <summary>
        /// First-run screen text. As in the Portuguese set, WelcomeLine and DoneLine hold the same
        /// sentence, and Clock stays "9:41" untranslated. The Pitch and Try entries follow the six
        /// effects in WeatherText order. Step and OnScreen are assigned from Formats. SnowTry tells
        /// the user to hold the mouse button, the same action that HowToText.BuildASnowmanLine
        /// describes.
        /// </summary>
        public static readonly OnboardingText Russian = new()
        {
            LanguageTitle = "Язык",
            LanguageNote = "Всё будет на этом языке. Его можно сменить в любой момент в настройках.",
            WelcomeTitle = "Добро пожаловать в MeldaFen",
            WelcomeLine = "MeldaFen добавляет погоду, например снег, поверх или под всем, что ты делаешь.",
            WallpapersTitle = "Обои под время суток",
            WallpapersLine = "День, ночь, любое время года и падающая звезда в небе.",
            WallpapersNote = "У тебя свои обои? Мы их не затрём. Мы покажем, как спокойно вернуть их обратно, и сохраним для тебя копию.",
            DoneTitle = "Всё готово",
            DoneLine = "MeldaFen добавляет погоду, например снег, поверх или под всем, что ты делаешь.",
            DoneNote = "MeldaFen живёт в снежинке возле часов. Нажми на неё в любой момент, чтобы сменить погоду или позвать гостей.",
            Back = "Назад",
            Next = "Далее",
            ShowMe = "Покажи →",
            OkGotIt = "Понятно",

            Clock = "9:41",
            SnowPitch = "Рождество на всём экране.",
            RainPitch = "Ливень за твоими окнами.",
            SakuraPitch = "Нежная весна уже за углом.",
            LeavesPitch = "Сухие листья на ветру.",
            FirefliesPitch = "Маленькие огоньки, которые дышат.",
            StarfallPitch = "Звёзды сыплются отовсюду.",

            SnowTry = "Зажми кнопку мыши на снегу, чтобы скатать снежок.",
            RainTry = "Целый ливень уже ждал своего часа.",
            SakuraTry = "Маленькие нежные лепестки в ярком солнце.",
            LeavesTry = "Листья кружатся и ложатся на твои окна.",
            FirefliesTry = "Смотри, как они загораются и гаснут в темноте.",
            StarfallTry = "Смотри внимательно: падающие звёзды красивы и редки.",

            Step = Formats.RussianPosition,
            OnScreen = Formats.RussianOnScreenNow
        };
    }

    public sealed partial class HomeText
    {
        /// <summary>
        /// Main window text. The headings are written in capitals in the strings themselves. On is
        /// the abbreviation "Вкл." with a period, which pairs with MenuText.Off "Выкл.".
        /// WallpapersTitle ends in two spaces and a check mark, the same form the menu's checked
        /// labels use. WithWeather and Times come from Formats. PickAnEffectLine names the count of
        /// six effects as a word.
        /// </summary>
        public static readonly HomeText Russian = new()
        {
            Effects = "ЭФФЕКТЫ",
            Wallpapers = "ОБОИ",
            HowTo = "КАК ИГРАТЬ",
            Settings = "НАСТРОЙКИ",

            Snow = "Снег",
            HeavySnow = "Метель",
            WithWeather = Formats.RussianWithWeather,
            DayAndNight = "День и ночь",
            Winter = "Зима", Spring = "Весна", WallpapersTitle = "Обои  ✓",
            WallpaperSet = "Обои установлены", WallpaperFailed = "Не удалось установить обои",
            PickAnEffect = "Выбери эффект",
            PickAnEffectLine = "Одновременно идёт только один. Нажми на любой из шести, чтобы начать.",
            TurnOff = "Выключить",
            TurnOn = "Включить",
            TurnOffEffects = "Выключить эффекты",
            On = "Вкл.",
            Rain = "Дождь", Autumn = "Осень", Fireflies = "Светлячки", Stars = "Звёзды",

            Minimize = "Свернуть",
            Close = "Закрыть",

            DayAndNightHelp = "Обои меняются вместе с небом в течение дня, а по ним иногда пролетает падающая звезда.",
            ChangesWithTheDay = "Меняется в течение дня.",
            Times = Formats.RussianTimeOfDay,
            OrPickATime = "Или выбери время"
        };
    }

    public sealed partial class HowToText
    {
        /// <summary>
        /// How-to text. The first six titles embed "1." to "6.", and the remaining tips are
        /// unnumbered. The lines quote settings in «» exactly as SettingsText labels them: «За
        /// окнами», «Снежки», «Пауза от батареи» and «Как за окном». MatchTheWeather itself reuses
        /// the label «Как за окном». Renaming any of those settings therefore means editing these
        /// lines too.
        /// </summary>
        public static readonly HowToText Russian = new()
        {
            FindTheMenu = "1. Найди меню",
            FindTheMenuLine = "MeldaFen живёт в снежинке справа от часов. Нажми на неё, чтобы позвать гостей, сменить погоду и не только.",
            BuildASnowman = "2. Слепи снеговика",
            BuildASnowmanLine = "Пока идёт снег, зажми кнопку мыши на снегу и скатай снежок. Поставь три друг на друга, и получится снеговик.",
            ThrowASnowball = "3. Брось снежок",
            ThrowASnowballLine = "Потяни снежок и отпусти, чтобы бросить. Попади в йети, и он упадёт. Если бросить слишком сильно, снежок разобьётся.",
            SaveYourSnowman = "4. Сохрани снеговика",
            SaveYourSnowmanLine = "Снеговики остаются после перезапуска, ровно там, где ты их оставил.",
            OpenSantasGift = "5. Открой подарок Санты",
            OpenSantasGiftLine = "Раз в день, пока идёт снег, Санта роняет подарок на панель задач или вниз экрана. Нажми, чтобы открыть: внутри цитата, а иногда и что-то новое для снеговиков или ёлок.",
            GrowATree = "6. Вырасти ёлку",
            GrowATreeLine = "Вырасти ёлку из меню возле часов, наряди её и перетащи куда хочешь.",
            ClearTheSnow = "Убери снег",
            ClearTheSnowLine = "Когда на панели задач много снега, приезжает снегоуборщик. Его можно позвать и из меню.",
            MatchTheWeather = "Как за окном",
            MatchTheWeatherLine = "«Как за окном» повторяет на экране небо на улице. Включи это в меню возле часов.",
            KeepItBehind = "Оставь позади",
            KeepItBehindLine = "Включи «За окнами» в настройках, и погода останется на обоях, под всеми приложениями.",
            JustSnowNo = "Только снег?",
            JustSnowNoLine = "Выключи «Снежки» в настройках, и снег будет просто падать.",
            SaveYourBattery = "Береги батарею",
            SaveYourBatteryLine = "Включи «Пауза от батареи» в настройках, и погода остановится, пока ПК не на зарядке.",

            ChooseYourScreens = "Выбери экраны",
            ChooseYourScreensLine = "В настройках выбери, на каких экранах будет погода и какой из них главный. Подарок Санты появляется на главном.",
            StartHere = "Начни здесь",
            PlayInThe = "Играй в снегу",
            PlayNote = "Пока идёт снег",
            MakeItYours = "Настрой под себя",
            TrayHidden = "Не видно? Нажми ^ возле часов: MeldaFen может прятаться там.",
            ShowMe = "Покажи →"
        };
    }

    public sealed partial class SettingsText
    {
        /// <summary>
        /// Settings window text, grouped the same way as the Portuguese set. SmoothMotion writes
        /// the rate as "120 к/с" directly. UpgradeTitle, UpgradeNote and HelpSent also hold fixed
        /// numbers. UpToPcs, UpgradeDetail and Version come from Formats. Upgrade is a shorter
        /// label ("Расширить") than UpgradeTitle, while the Portuguese set spells out the PC count
        /// in both. RemoveConfirm and RemoveButton share the word "Убрать" but are separate
        /// entries.
        /// </summary>
        public static readonly SettingsText Russian = new()
        {
            Preferences = "Основные",
            Screens = "Экраны",
            Account = "Аккаунт",
            MakeAWish = "Загадать желание",
            Help = "Помощь",

            ScreensDetail = "Выбери, на каких экранах будет погода и какой из них главный.",
            WishDetail = "Расскажи, чего тебе хочется от MeldaFen. Санта отнесёт каждое желание на Северный полюс.",
            HelpDetail = "Что-то не так? Чего-то не хватает? Напиши нам, и мы ответим.",

            RemoveKeyQuestion = "Убрать ключ с этого ПК?",
            RemoveConfirm = "Убрать",
            RemoveKeyMessage = "MeldaFen перестанет работать на этом ПК, а место освободится для другого компьютера.",
            Cancel = "Отмена",
            Settings = "Настройки",
            YourWish = "Твоё желание",
            WishPlaceholder = "Чего бы тебе хотелось от MeldaFen?",
            SendMyWish = "Отправить желание",
            WishSent = "Твоё желание летит на Северный полюс.",
            Snowballs = "Снежки",
            SnowballsDetail = "Скатывай снежки из снега на экране и лепи из них снеговиков.",
            OpenAtLogin = "Запускать вместе с Windows",
            OpenAtLoginDetail = "MeldaFen открывается, когда запускается Windows.",
            MatchMyWeather = "Как за окном",
            MatchMyWeatherDetail = "Экран повторяет небо на улице.",
            WeatherAttribution = "Погода: Apple Weather",
            DataSources = "Другие источники данных",
            BehindWindows = "За окнами",
            BehindWindowsDetail = "Погода остаётся на обоях, под всеми приложениями.",
            PauseOnBattery = "Пауза от батареи",
            PauseOnBatteryDetail = "Погода останавливается, пока ПК не на зарядке, чтобы экономить заряд.",
            KeepClear = "Не засыпать окна",
            KeepClearDetail = "Снег не скапливается на окнах и панели задач.",
            DeeperSnow = "Глубокий снег",
            DeeperSnowDetail = "Снег лежит примерно вдвое выше на окнах, панели задач и внизу экрана.",
            SmoothMotion = "120 к/с",
            SmoothMotionDetail = "Погода движется плавнее на быстрых экранах, например на мониторе 120 или 144 Гц.",
            SmoothMotionWarning = "Этому ПК может быть тяжело",
            SmoothMotionWarningDetail = "120 к/с требуют больше мощности. На этом ПК погода может подтормаживать, а другие приложения — работать медленнее.",
            SmoothMotionTurnOn = "Всё равно включить",
            PauseWhileGaming = "Пауза во время игры",
            PauseWhileGamingDetail = "Когда идёт игра на DirectX, эффекты через секунду плавно исчезают и возвращаются через несколько секунд после неё. Если снова включить эффект во время игры, он останется для этой игры.",

            Main = "Главный",
            MakeMain = "Сделать главным",
            Email = "Почта",
            EmailPlaceholder = "Твоя почта, чтобы мы могли ответить",
            NotKnownYet = "пока неизвестно",
            LicenseKey = "Ключ",
            None = "Нет",
            CopyKey = "Скопировать ключ",
            RemoveKeyFrom = "Убрать ключ с этого ПК",
            RemoveKeyDetail = "Освобождает место этого ПК, чтобы ключ можно было использовать на другом компьютере.",
            RemoveButton = "Убрать",
            HelpLabel = "Чем помочь?",
            HelpPlaceholder = "Расскажи, что случилось и что в этот момент делал MeldaFen.",
            Send = "Отправить",
            HelpSent = "Отправлено. Мы ответим на твою почту, иногда это занимает до 48 часов.",

            QuitMeldafen = "Выйти из MeldaFen",
            QuitDetail = "Останавливает погоду, гостей и меню возле часов. Открой MeldaFen снова, чтобы всё вернуть.",
            Quit = "Выйти",

            OnePc = "1 ПК",
            UpToPcs = Formats.RussianUpToComputers,
            UpgradeTitle = "Расширить до 5 ПК",
            UpgradeDetail = Formats.RussianUpgradePitch,
            UpgradeNote = "Сейчас этот ключ работает на 1 компьютере.",
            Opening = "Открываем…",
            Upgrade = "Расширить",

            CheckForUpdates = "Проверить обновления",
            Version = Formats.RussianVersion,
            UpToDate = "У тебя самая новая версия.",
            UpgradeOpened = "Открылось в браузере",
            Sending = "Отправляем…"
        };
    }

    public sealed partial class PricingText
    {
        /// <summary>
        /// Purchase screen text. SupportBody splits into three prompt lines with "\n" line feeds,
        /// the same structure as the Portuguese set, so code that splits it gets three parts in
        /// either language. BuyFor is the only entry taken from Formats. The limit of five PCs is
        /// written into FivePcs and UpToFivePcs.
        /// </summary>
        public static readonly PricingText Russian = new()
        {
            Title = "Активируй MeldaFen",
            Subtitle = "Платишь один раз. Без подписки и без аккаунта.",
            OnePc = "1 ПК",
            FivePcs = "До 5 ПК",
            UpToFivePcs = "Один ключ, до 5 ПК",
            BuyFor = Formats.RussianBuyFor,
            FinishInBrowser = "Заверши покупку в браузере. Мы пришлём ключ на почту, вставь его сюда.",
            AlreadyHaveKeyDev = "Это сборка для разработчиков. Полным сборкам MeldaFen нужен ключ.",
            AlreadyHaveKey = "Уже есть ключ?",
            Checking = "Проверяем…",
            Unlock = "Активировать",
            LostYourKey = "Потерял ключ?",
            ContactSupport = "Написать в поддержку",
            SupportSubject = "Мне нужен мой ключ MeldaFen",
            WeUsuallyReply = "Обычно мы отвечаем в течение дня.",
            SupportBody = "Твоя почта — мы ответим на неё\nКомпьютер, на котором нужен ключ\nЧто не сработало, чтобы мы могли разобраться",
            Once = "Один платёж",
            AllFeaturesIncluded = "Все погодные эффекты",
            EveryFutureUpdate = "Все обновления бесплатно навсегда",
            BestValue = "Выгоднее всего"
        };
    }

    public sealed partial class MenuText
    {
        /// <summary>
        /// Menu labels. Each checked label is its plain label followed by two spaces and "✓". For
        /// example, "Метель" becomes "Метель  ✓". The pairs have to be edited together.
        /// OtherWeatherChecked and Checked come from Formats. Off is the abbreviated "Выкл.", which
        /// NewsText.MenuOff repeats exactly.
        /// </summary>
        public static readonly MenuText Russian = new()
        {
            SnowChecked = "Снег  ✓",
            Snow = "Снег",
            HeavySnowChecked = "Метель  ✓",
            HeavySnow = "Метель",
            SendSnowplough = "Позвать снегоуборщик",
            AddChristmasTree = "Добавить ёлку",
            SendSnowmen = "Позвать снеговиков",
            SendYeti = "Позвать йети",
            SendSanta = "Позвать Санту",
            ShowWhatsNew = "Что нового",
            OtherWeather = "Другая погода",
            OtherWeatherChecked = Formats.RussianOtherWeatherChecked,
            MatchMyWeatherChecked = "Как за окном  ✓",
            MatchMyWeather = "Как за окном",
            RandomWeatherChecked = "Случайная погода  ✓",
            RandomWeather = "Случайная погода",
            Off = "Выкл.",
            OpenMeldafen = "Открыть MeldaFen",
            QuitMeldafen = "Выйти из MeldaFen",

            Checked = Formats.RussianTitleChecked
        };
    }

    public sealed partial class WeatherText
    {
        /// <summary>
        /// Names and short descriptions for the six effects. Sakura is transliterated as "Сакура"
        /// here, while the Portuguese set keeps the Latin word. NewsText.NewPaintingsLine refers to
        /// the star-fall and sakura effects by name, so it needs editing if these names change.
        /// </summary>
        public static readonly WeatherText Russian = new()
        {
            Snow = "Снег",
            Rain = "Дождь",
            Sakura = "Сакура",
            Leaves = "Листья",
            Fireflies = "Светлячки",
            Starfall = "Звездопад",

            SnowDetail = "Зимняя сказка.",
            RainDetail = "Дождь по стеклу.",
            SakuraDetail = "Нежная весна в саду.",
            LeavesDetail = "Сухие хрустящие листья.",
            FirefliesDetail = "Крошечные мягкие огоньки.",
            StarfallDetail = "Падающие звёзды."
        };
    }

    public sealed partial class NewsText
    {
        /// <summary>
        /// What's-new tour text. The second block repeats labels from other classes so the tour can
        /// show them. MenuMatchChecked equals MenuText.MatchMyWeatherChecked including the two
        /// spaces, MenuOff equals MenuText.Off, and SwitchSnowballs and SwitchPauseOnBattery equal
        /// the matching SettingsText labels. MenuAddTree, MenuSendSnowmen and MenuSendYeti equal
        /// the MenuText items. DayAndNightLine repeats HomeText.DayAndNightHelp word for word.
        /// </summary>
        public static readonly NewsText Russian = new()
        {
            DayAndNight = "День и ночь",
            DayAndNightLine = "Обои меняются вместе с небом в течение дня, а по ним иногда пролетает падающая звезда.",
            NewPaintings = "Новые картины",
            NewPaintingsLine = "«Звёзды» для звездопада, «Весна» для сакуры и новая «Осень» с пугалом.",
            NewShootingStars = "Новые падающие звёзды",
            NewShootingStarsLine = "Падающие звёзды теперь выглядят как нарисованные, и в звездопаде их стало больше.",
            NowYoureIn = "Теперь решаешь ты",
            NowYoureInLine = "Зови снеговиков или йети, когда захочешь, прямо из меню возле часов.",
            LookOutside = "Выгляни в окно",
            LookOutsideLine = "«Как за окном» повторяет на экране небо на улице: снег, когда идёт снег, и дождь, когда идёт дождь.",
            JustSnowIf = "Только снег, если хочешь",
            JustSnowIfLine = "Выключи «Снежки» в настройках, и снег будет просто падать.",
            EasyOnYour = "Бережёт батарею",
            EasyOnYourLine = "Включи «Пауза от батареи», и погода остановится, пока ПК не на зарядке.",
            GrowYourOwn = "Вырасти свою ёлку",
            GrowYourOwnLine = "Выращивай ёлки из меню, наряжай их и перетаскивай. Они остаются после перезапуска.",
            ItsByTheClock = "Всё возле часов",
            ItsByTheClockLine = "Нажми на снежинку возле часов, чтобы добавить ёлку, позвать снеговиков или йети.",
            BuildASnowman = "Слепи снеговика",
            BuildASnowmanLine = "Скатывай снежки и ставь три друг на друга, чтобы получился снеговик. Брось сильно, и они разобьются.",
            SantaStopsBy = "Санта заглядывает",
            SantaStopsByLine = "Раз в день Санта и его олени оставляют подарок с цитатой внутри. Нажми, чтобы открыть.",
            TheSnowplough = "Снегоуборщик",
            TheSnowploughLine = "Когда на панели задач много снега, снегоуборщик его убирает. Его можно позвать и из меню.",
            SnowmenFightNow = "Снеговики дерутся",
            SnowmenFightNowLine = "Время от времени снеговики приходят и бросаются друг в друга снежками.",
            BewareTheYeti = "Осторожно, йети",
            BewareTheYetiLine = "Позови йети из меню и присматривай за своими снеговиками.",
            TheyStay = "Они остаются",
            TheyStayLine = "Снегоуборщик и снеговики теперь остаются там, где ты их поставил, а не уходят каждый раз на одну и ту же сторону.",
            MerryChristmas = "С Рождеством!",

            Ask = "С возвращением! Показать, что нового?",
            Refused = "Ну ладно. Тогда в другой раз.",
            Yes = "Да",
            No = "Нет",
            MenuMatchChecked = "Как за окном  ✓",
            MenuOff = "Выкл.",
            SwitchSnowballs = "Снежки",
            SwitchPauseOnBattery = "Пауза от батареи",
            MerryChristmasDone = "С Рождеством тебя и твою семью!",
            Next = "Далее →",
            MenuAddTree = "Добавить ёлку",
            MenuSendSnowmen = "Позвать снеговиков",
            MenuSendYeti = "Позвать йети"
        };
    }

    public sealed partial class TreeText
    {
        /// <summary>
        /// Tree editor text. Lights ("Гирлянда") and Garland ("Мишура") are distinct entries with
        /// different words. The singular and plural ornament names come in pairs such as Star/Stars
        /// and Bell/Bells. The limit of three trees is written in words into ThreesPlenty,
        /// StillThree, LimitTitle and LimitLine, with no placeholder for the count.
        /// </summary>
        public static readonly TreeText Russian = new()
        {
            ThreesPlenty = "Трёх хватит",
            StillThree = "Всё ещё три ёлки",
            Star = "Звезда",
            Snowflake = "Снежинка",
            Bow = "Бант",
            Bell = "Колокольчик",
            Heart = "Сердце",
            Spire = "Пика",
            Baubles = "Шары",
            Lights = "Гирлянда",
            Garland = "Мишура",
            CandyCanes = "Леденцы",
            Bells = "Колокольчики",
            Gingerbread = "Пряники",
            Bows = "Банты",
            Stars = "Звёзды",
            Angel = "Ангел",
            Moon = "Луна",
            SantaHat = "Шапка Санты",
            Bird = "Птичка",
            Snowflakes = "Снежинки",
            Icicles = "Сосульки",
            Pinecones = "Шишки",
            Hearts = "Сердечки",
            Bonsai = "Бонсай",
            Shrub = "Кустик",
            Tree = "Ёлка",
            BigTree = "Большая ёлка",
            TooBig = "Слишком большая",
            CallSomeone = "Зови на помощь",
            QuipProblem = "Вообще не проблема.",
            QuipNobody = "Никто не споткнётся о провод.",
            QuipResponsibly = "Наряжай с умом.",
            QuipStop = "Главное — вовремя остановиться.",
            HowTall = "Высота",
            OnTop = "На верхушке",
            HangingOffIt = "На ветках",
            SurpriseMe = "Удиви меня",
            ChopItDown = "Срубить",
            LimitTitle = "Не больше трёх ёлок",
            LimitLine = "Трёх ёлок хватит. Сруби одну, чтобы посадить новую."
        };
    }

    public sealed partial class GiftText
    {
        /// <summary>
        /// Four fixed exclamations for the gift, with no values inserted.
        /// </summary>
        public static readonly GiftText Russian = new()
        {
            HoHoHo = "Хо-хо-хо!",
            ThanksSanta = "Спасибо, Санта!",
            JingleOn = "Звените, бубенцы!",
            SleighOn = "Сани уже в пути!"
        };
    }

    public sealed partial class HelpersText
    {
        /// <summary>
        /// ScreenNumber comes from Formats. Pointer is left identical to the Portuguese set, the
        /// program name with an arrow.
        /// </summary>
        public static readonly HelpersText Russian = new()
        {
            ScreenNumber = Formats.RussianScreen,
            Pointer = "MeldaFen  ↗"
        };
    }

    public sealed partial class UpdatesText
    {
        /// <summary>
        /// Update check and prompt text. Ready and PromptVersion are assigned from Formats. Unlike
        /// the Portuguese set, Latest here is word for word the same as SettingsText.UpToDate.
        /// Offline is longer than ErrorsText.Offline and also mentions that the check failed.
        /// </summary>
        public static readonly UpdatesText Russian = new()
        {
            Line = "Обновления",
            Checking = "Проверяем обновления…",
            Ready = Formats.RussianVersionReady,
            Latest = "У тебя самая новая версия.",
            Offline = "Не удалось проверить — проверь подключение к интернету.",
            DownloadFailed = "Не удалось скачать.",

            PromptVersion = Formats.RussianVersionLabel,
            PromptTitle = "Появилось что-то новое",
            PromptHeading = "Доступно обновление.",
            PromptLine = "Быстрая установка и перезапуск, вот и всё.",
            Later = "Позже",
            UpdateNow = "Обновить сейчас",
            Getting = "Загружаем обновление…",
            TryAgain = "Попробуй позже."
        };
    }

    public sealed partial class ErrorsText
    {
        /// <summary>
        /// Three general error messages, all literal. Offline asks the user to check the internet
        /// connection.
        /// </summary>
        public static readonly ErrorsText Russian = new()
        {
            NeedsKey = "Для этого нужен ключ.",
            Offline = "Проверь подключение к интернету.",
            Generic = "Что-то пошло не так."
        };
    }

    public sealed partial class TransferText
    {
        /// <summary>
        /// Text for moving the key to this computer: pick a computer to free, get an emailed code,
        /// type it in and confirm. EmailNote, CodeLine, Unnamed and LastUsed come from Formats. Mac
        /// stays in Latin letters while Pc is "ПК", matching the "ПК" used in SettingsText and
        /// PricingText.
        /// </summary>
        public static readonly TransferText Russian = new()
        {
            PickTitle = "Перенести MeldaFen на этот компьютер",
            PickLine = "Ключ уже на всех своих компьютерах. Выбери, откуда его убрать: там MeldaFen перестанет работать, а здесь заработает.",
            EmailNote = Formats.RussianSendCode,
            SendCode = "Отправить код",
            Sending = "Отправляем…",
            Cancel = "Отмена",
            Back = "Назад",
            CodeTitle = "Введи код",
            CodeLine = Formats.RussianEnterCode,
            Confirm = "Перенести сюда",
            Confirming = "Подтверждаем…",
            SendAgain = "Отправить код ещё раз",
            SentAgain = "Отправили. Проверь почту.",
            Mac = "Mac",
            Pc = "ПК",
            Unnamed = Formats.RussianAddedOn,
            LastUsed = Formats.RussianLastUsed
        };
    }
}
