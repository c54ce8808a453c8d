/*
 * Supplies the Korean text for the app's screens, menus and dialogs. It uses the same nested text
 * classes as the Japanese set, each getting one static readonly Korean instance built through an
 * object initializer. Fixed strings are written inline here. Every member whose text depends on a
 * runtime value is bound to a Formats.Korean* method group instead of a lambda, so those sentence
 * shapes are kept in Formats. Callers read the Korean field of a text class and then read its
 * members.
 */
namespace MeldaFen;

public sealed partial class Strings
{
    public sealed partial class OnboardingText
    {
        /// <summary>
        /// Korean onboarding texts, built once when OnboardingText is first used. Step and OnScreen
        /// are assigned method groups from Formats. Each method's signature must match the delegate
        /// type of its member, or this initializer stops compiling. DoneLine repeats WelcomeLine
        /// exactly. Clock is a fixed literal, not the current time.
        /// </summary>
        public static readonly OnboardingText Korean = new()
        {
            LanguageTitle = "언어",
            LanguageNote = "모든 것이 이 언어로 표시돼요. 설정에서 언제든 바꿀 수 있어요.",
            WelcomeTitle = "환영해요",
            WelcomeLine = "KoiArt는 눈 같은 날씨를 내가 하는 모든 것의 위나 아래에 내려 줘요.",
            WallpapersTitle = "시간에 맞춰 바뀌는 배경화면",
            WallpapersLine = "낮과 밤, 모든 계절, 그리고 하늘을 가로지르는 별똥별.",
            WallpapersNote = "직접 고른 배경화면을 쓰고 있나요? 덮어쓰지 않아요. 안전하게 되돌리는 방법을 알려 드리고, 사본도 보관해 둘게요.",
            DoneTitle = "이제 보여요",
            DoneLine = "KoiArt는 눈 같은 날씨를 내가 하는 모든 것의 위나 아래에 내려 줘요.",
            DoneNote = "시계 옆 KoiArt 눈송이에서 날씨를 바꾸거나, 바로 눈덩이를 굴려 보세요.",
            Back = "뒤로",
            Next = "다음",
            ShowMe = "보여 주세요 →",
            OkGotIt = "네, 알겠어요",

            Clock = "9:41",
            SnowPitch = "한 번의 눈으로 찾아오는 크리스마스.",
            RainPitch = "창문을 두드리는 소나기.",
            SakuraPitch = "부드럽게, 봄이 바로 코앞에.",
            LeavesPitch = "바람에 날리는 마른 낙엽.",
            FirefliesPitch = "숨 쉬듯 깜빡이는 작은 불빛.",
            StarfallPitch = "사방에 쏟아지는 별똥별.",

            SnowTry = "눈 위를 드래그해서 눈덩이를 굴려 보세요.",
            RainTry = "소나기가 벌써 기다리고 있었어요.",
            SakuraTry = "밝은 햇살 속 작고 부드러운 꽃잎.",
            LeavesTry = "낙엽이 살랑살랑 내려와 윈도우 위에 쌓여요.",
            FirefliesTry = "어둠 속에서 불빛이 떠올랐다가 천천히 사라져요.",
            StarfallTry = "별똥별은 아름답고 드물어요. 하늘을 계속 지켜보세요.",

            Step = Formats.KoreanPosition,
            OnScreen = Formats.KoreanOnScreenNow
        };
    }

    public sealed partial class HomeText
    {
        /// <summary>
        /// Korean labels for the home window. WithWeather and Times are bound to
        /// Formats.KoreanWithWeather and Formats.KoreanTimeOfDay. The time-of-day key mapping is
        /// done by that method rather than by a switch written here. WallpapersTitle carries the
        /// same two-space ✓ as the menu's checked entries.
        /// </summary>
        public static readonly HomeText Korean = new()
        {
            Effects = "효과",
            Wallpapers = "배경화면",
            HowTo = "놀이 방법",
            Settings = "설정",

            Snow = "눈",
            HeavySnow = "폭설",
            WithWeather = Formats.KoreanWithWeather,
            DayAndNight = "낮과 밤",
            Winter = "겨울", Spring = "봄", WallpapersTitle = "배경화면  ✓",
            WallpaperSet = "배경화면을 설정했어요", WallpaperFailed = "배경화면을 설정하지 못했어요",
            PickAnEffect = "효과 고르기",
            PickAnEffectLine = "여섯 개 중 하나를 클릭하면 시작돼요. 한 번에 하나만 나와요.",
            TurnOff = "끄기",
            TurnOn = "켜기",
            TurnOffEffects = "효과 끄기",
            On = "켜짐",
            Rain = "비", Autumn = "가을", Fireflies = "반딧불이", Stars = "별",

            Minimize = "최소화",
            Close = "닫기",

            DayAndNightHelp = "배경화면이 하늘을 따라 바뀌고, 별똥별이 스쳐 지나가요.",
            ChangesWithTheDay = "하루에 따라 바뀌어요.",
            Times = Formats.KoreanTimeOfDay,
            OrPickATime = "또는 시간 고르기"
        };
    }

    public sealed partial class HowToText
    {
        /// <summary>
        /// Korean how-to tips. The first six titles include their "1." to "6." numbers as text, so
        /// reordering steps means renumbering them by hand. Unlike the Japanese set, setting names
        /// such as 우리 동네 날씨, 윈도우 뒤에 and 배터리 사용 시 멈춤 appear without quotation marks. They must still
        /// match the labels in SettingsText.Korean. TrayHidden splits into two lines at its "\n".
        /// </summary>
        public static readonly HowToText Korean = new()
        {
            FindTheMenu = "1. 메뉴 찾기",
            FindTheMenuLine = "KoiArt 눈송이는 시계 옆에 있어요. 클릭하면 날씨, 손님, 그 밖의 모든 메뉴가 나와요.",
            BuildASnowman = "2. 눈사람 만들기",
            BuildASnowmanLine = "눈이 오면 쌓인 눈이 눈덩이가 돼요. 눈덩이를 다른 눈덩이 위로 끌어 쌓아 보세요. 세 개면 눈사람이 돼요.",
            ThrowASnowball = "3. 눈덩이 던지기",
            ThrowASnowballLine = "눈덩이를 드래그하다가 빠르게 놓으면 던져져요. 맞힌 것과 함께 부서져요.",
            SaveYourSnowman = "4. 눈사람 지키기",
            SaveYourSnowmanLine = "눈사람은 그대로 남아요. 다시 시작해도 놓아둔 자리에 정확히 돌아와요.",
            OpenSantasGift = "5. 산타 선물 열기",
            OpenSantasGiftLine = "하루에 한 번 산타가 작업 표시줄이나 화면 아래쪽에 선물을 두고 가요. 클릭해서 열어 보세요.",
            GrowATree = "6. 트리 키우기",
            GrowATreeLine = "메뉴에서 크리스마스트리를 키우고, 꾸미고, 원하는 곳으로 끌어 옮길 수 있어요.",
            ClearTheSnow = "눈 치우기",
            ClearTheSnowLine = "눈이 많이 쌓이면 제설차가 와요. 메뉴에서 직접 보낼 수도 있어요.",
            MatchTheWeather = "바깥 날씨 그대로",
            MatchTheWeatherLine = "우리 동네 날씨를 켜면 화면이 바깥 하늘을 따라 해요.",
            KeepItBehind = "뒤에 두기",
            KeepItBehindLine = "설정에서 윈도우 뒤에를 켜면 날씨가 모든 앱 아래, 배경화면 위에 머물러요.",
            JustSnowNo = "눈만, 눈덩이 없이",
            JustSnowNoLine = "눈 내리는 것만 보고 싶다면 설정에서 눈덩이를 끄세요.",
            SaveYourBattery = "배터리 아끼기",
            SaveYourBatteryLine = "설정에서 배터리 사용 시 멈춤을 켜면 전원이 연결되지 않았을 때 전기를 아껴요.",

            ChooseYourScreens = "화면 고르기",
            ChooseYourScreensLine = "설정에서 날씨를 보여 줄 화면과 주 화면을 고를 수 있어요.",
            StartHere = "여기서 시작하세요",
            PlayInThe = "눈 속에서 놀기",
            PlayNote = "눈이 올 때",
            MakeItYours = "나만의 스타일로",
            TrayHidden = "시계 옆에서\nKoiArt를 찾아보세요.",
            ShowMe = "보여 주세요 →"
        };
    }

    public sealed partial class SettingsText
    {
        /// <summary>
        /// Korean settings texts. MatchMyWeather, BehindWindows, Snowballs and PauseOnBattery are
        /// quoted by HowToText and NewsText, so a rename here leaves those sentences showing the
        /// old name. UpToPcs, UpgradeDetail and Version are bound to Formats methods, and any
        /// change of their delegate types must be matched there. RemoveConfirm and RemoveButton
        /// hold the same word.
        /// </summary>
        public static readonly SettingsText Korean = new()
        {
            Preferences = "기본 설정",
            Screens = "화면",
            Account = "계정",
            MakeAWish = "소원 빌기",
            Help = "도움말",

            ScreensDetail = "효과를 보여 줄 화면과 주 화면을 고르세요.",
            WishDetail = "KoiArt가 해 줬으면 하는 걸 알려 주세요. 모든 소원을 읽어요.",
            HelpDetail = "문제가 있거나 뭔가 부족한가요? 알려 주시면 도와 드릴게요.",

            RemoveKeyQuestion = "이 PC에서 키를 뺄까요?",
            RemoveConfirm = "빼기",
            RemoveKeyMessage = "이 PC에서는 KoiArt가 더 이상 작동하지 않고, 키의 자리가 다른 컴퓨터를 위해 비워져요.",
            Cancel = "취소",
            Settings = "설정",
            YourWish = "내 소원",
            WishPlaceholder = "KoiArt가 무엇을 해 주면 좋겠어요?",
            SendMyWish = "소원 보내기",
            WishSent = "소원을 보냈어요.",
            Snowballs = "눈덩이",
            SnowballsDetail = "눈덩이를 굴리고, 쌓고, 던질 수 있어요. 눈만 보고 싶다면 끄세요.",
            OpenAtLogin = "로그인할 때 열기",
            OpenAtLoginDetail = "Windows가 시작될 때 KoiArt를 열어요.",
            MatchMyWeather = "우리 동네 날씨",
            MatchMyWeatherDetail = "메뉴에서 우리 동네 날씨를 고르면 화면이 바깥 하늘을 따라 해요.",
            WeatherAttribution = "날씨 제공: Open-Meteo · 조석 제공: NOAA",
            DataSources = "데이터 제공: OpenWeatherMap",
            BehindWindows = "윈도우 뒤에",
            BehindWindowsDetail = "날씨가 모든 앱 아래, 배경화면 위에 머물러요.",
            PauseOnBattery = "배터리 사용 시 멈춤",
            PauseOnBatteryDetail = "PC에 전원이 연결되지 않았을 때 날씨를 멈춰 전기를 아껴요.",
            KeepClear = "윈도우 깨끗하게",
            KeepClearDetail = "윈도우와 작업 표시줄에 눈이 쌓이지 않아요.",
            DeeperSnow = "눈 더 높이 쌓기",
            DeeperSnowDetail = "윈도우와 작업 표시줄, 화면 맨 아래에 눈이 두 배쯤 높이 쌓여요.",
            SmoothMotion = "120fps",
            SmoothMotionDetail = "120Hz나 144Hz 모니터처럼 빠른 화면에서 날씨가 더 부드럽게 움직여요.",
            SmoothMotionWarning = "이 PC에는 120fps가 무리일 수 있어요",
            SmoothMotionWarningDetail = "120fps에서는 그래픽 카드가 두 배로 일해요. 이 PC에서는 날씨가 끊기거나, 팬 소리가 커지거나, 배터리가 빨리 닳을 수 있어요.",
            SmoothMotionTurnOn = "그래도 켜기",
            PauseWhileGaming = "게임 중에는 숨기기",
            PauseWhileGamingDetail = "DirectX 게임을 하는 동안에는 1초쯤 지나 효과가 사라지고, 끝나고 몇 초 뒤에 다시 나타나요. 게임 중에 다시 켜면 그 게임에서는 계속 나와요.",

            Main = "주 화면",
            MakeMain = "주 화면으로",
            Email = "이메일",
            EmailPlaceholder = "답장을 보내 드릴 주소예요",
            NotKnownYet = "아직 몰라요",
            LicenseKey = "라이선스 키",
            None = "없음",
            CopyKey = "키 복사",
            RemoveKeyFrom = "이 PC에서 키 빼기",
            RemoveKeyDetail = "이 컴퓨터의 자리를 비워서 다른 컴퓨터에서 키를 쓸 수 있게 해요.",
            RemoveButton = "빼기",
            HelpLabel = "무엇을 도와 드릴까요?",
            HelpPlaceholder = "무슨 일이 있었는지, 그때 KoiArt가 무엇을 하고 있었는지 알려 주세요.",
            Send = "보내기",
            HelpSent = "도움이 가고 있어요. 보통 48시간 안에 이메일로 답장해요.",

            QuitMeldafen = "KoiArt 종료",
            QuitDetail = "날씨와 손님을 멈추고 시계 옆 메뉴를 닫아요. KoiArt를 다시 열면 돌아와요.",
            Quit = "종료",

            OnePc = "PC 1대",
            UpToPcs = Formats.KoreanUpToComputers,
            UpgradeTitle = "PC 5대로 업그레이드",
            UpgradeDetail = Formats.KoreanUpgradePitch,
            UpgradeNote = "이 키는 지금 컴퓨터 1대에서 쓸 수 있어요.",
            Opening = "여는 중…",
            Upgrade = "업그레이드",

            CheckForUpdates = "업데이트 확인",
            Version = Formats.KoreanVersion,
            UpToDate = "이미 최신 버전이에요.",
            UpgradeOpened = "브라우저에서 열었어요. 거기서 마무리해 주세요.",
            Sending = "보내는 중…"
        };
    }

    public sealed partial class PricingText
    {
        /// <summary>
        /// Korean purchase-screen texts. BuyFor is bound to Formats.KoreanBuyFor, so the way the
        /// price sits in the sentence is decided there. SupportBody is three prompt lines separated
        /// by "\n", for the reader to fill in.
        /// </summary>
        public static readonly PricingText Korean = new()
        {
            Title = "KoiArt 잠금 해제",
            Subtitle = "한 번만 결제하세요. 구독도, 계정도 필요 없어요.",
            OnePc = "PC 1대",
            FivePcs = "PC 5대",
            UpToFivePcs = "같은 키로 PC 최대 5대",
            BuyFor = Formats.KoreanBuyFor,
            FinishInBrowser = "브라우저에서 구매를 마무리하세요. 키를 이메일로 보내 드리면 여기에 붙여 넣으세요.",
            AlreadyHaveKeyDev = "이미 키가 있나요? 이건 개발용 버전이라 잠금을 해제하려면 KoiArt 키가 필요해요.",
            AlreadyHaveKey = "이미 키가 있나요?",
            Checking = "확인 중…",
            Unlock = "잠금 해제",
            LostYourKey = "키를 잃어버렸나요?",
            ContactSupport = "고객 지원에 문의",
            SupportSubject = "키가 필요해요",
            WeUsuallyReply = "보통 하루 안에 답장해요.",
            SupportBody = "내 이메일 주소 (이 주소로 답장해요)\n키를 쓰고 싶은 컴퓨터\n원인을 찾을 수 있도록, 잘 안 된 점",
            Once = "한 번만 결제",
            AllFeaturesIncluded = "모든 날씨 효과 포함",
            EveryFutureUpdate = "앞으로의 모든 업데이트 평생 무료",
            BestValue = "최고의 가치"
        };
    }

    public sealed partial class MenuText
    {
        /// <summary>
        /// Korean tray-menu labels. Checked and OtherWeatherChecked are bound to Formats methods.
        /// The literal SnowChecked, HeavySnowChecked, MatchMyWeatherChecked and
        /// RandomWeatherChecked entries write the mark themselves, as two spaces followed by ✓.
        /// </summary>
        public static readonly MenuText Korean = new()
        {
            SnowChecked = "눈  ✓",
            Snow = "눈",
            HeavySnowChecked = "폭설  ✓",
            HeavySnow = "폭설",
            SendSnowplough = "제설차 보내기",
            AddChristmasTree = "크리스마스트리 추가",
            SendSnowmen = "눈사람 보내기",
            SendYeti = "예티 보내기",
            SendSanta = "산타 보내기",
            ShowWhatsNew = "새 소식",
            OtherWeather = "다른 날씨",
            OtherWeatherChecked = Formats.KoreanOtherWeatherChecked,
            MatchMyWeatherChecked = "우리 동네 날씨  ✓",
            MatchMyWeather = "우리 동네 날씨",
            RandomWeatherChecked = "랜덤 날씨  ✓",
            RandomWeather = "랜덤 날씨",
            Off = "끄기",
            OpenMeldafen = "KoiArt 열기",
            QuitMeldafen = "KoiArt 종료",

            Checked = Formats.KoreanTitleChecked
        };
    }

    public sealed partial class WeatherText
    {
        /// <summary>
        /// Korean names for the six weather effects, each with a one-line detail, all as fixed
        /// strings.
        /// </summary>
        public static readonly WeatherText Korean = new()
        {
            Snow = "눈",
            Rain = "비",
            Sakura = "벚꽃",
            Leaves = "낙엽",
            Fireflies = "반딧불이",
            Starfall = "별똥별",

            SnowDetail = "겨울 왕국.",
            RainDetail = "창문에 내리는 비.",
            SakuraDetail = "정원에 찾아온 달콤한 봄.",
            LeavesDetail = "바스락거리는 마른 낙엽.",
            FirefliesDetail = "작고 부드러운 불빛.",
            StarfallDetail = "별똥별."
        };
    }

    public sealed partial class NewsText
    {
        /// <summary>
        /// Korean what's-new entries. MenuMatchChecked, MenuOff, MenuAddTree, MenuSendSnowmen,
        /// MenuSendYeti and the Switch* members copy labels from MenuText.Korean and
        /// SettingsText.Korean word for word. Editing a label there without editing it here leaves
        /// the two out of step.
        /// </summary>
        public static readonly NewsText Korean = new()
        {
            DayAndNight = "낮과 밤",
            DayAndNightLine = "이제 모든 배경화면이 새벽부터 밤까지 시간에 따라 바뀌어요.",
            NewPaintings = "새 배경화면",
            NewPaintingsLine = "별똥별에는 별, 벚꽃에는 봄, 그리고 허수아비가 있는 새 가을.",
            NewShootingStars = "별똥별이 더 많아졌어요",
            NewShootingStarsLine = "별똥별이 더 많이 떨어지고, 이제 그림 속 별처럼 보여요.",
            NowYoureIn = "이제 내가 불러요",
            NowYoureInLine = "눈사람이 없을 때 예티를 보내면 가장 최근 트리를 베어 버려요.",
            LookOutside = "밖을 보세요",
            LookOutsideLine = "우리 동네 날씨를 켜면 화면이 바깥 하늘을 따라 해요.",
            JustSnowIf = "원하면 눈만",
            JustSnowIfLine = "눈만 보고 싶다면 설정에서 눈덩이를 끄세요.",
            EasyOnYour = "배터리에 부담 없이",
            EasyOnYourLine = "배터리 사용 시 멈춤을 켜면 전원이 연결되지 않았을 때 전기를 아껴요.",
            GrowYourOwn = "나만의 트리 키우기",
            GrowYourOwnLine = "메뉴에서 크리스마스트리를 키우고, 꾸미고, 끌어서 옮길 수 있어요. 다시 시작해도 그대로 있어요.",
            ItsByTheClock = "시계 옆에 있어요",
            ItsByTheClockLine = "누구나 시계 옆 눈송이 메뉴에서 눈사람이나 예티를 보낼 수 있어요.",
            BuildASnowman = "눈사람 만들기",
            BuildASnowmanLine = "눈덩이를 굴려 쌓으면 눈사람이 돼요. 세게 던지면 부서져요.",
            SantaStopsBy = "산타가 들러요",
            SantaStopsByLine = "하루에 한 번 산타와 순록이 문구가 담긴 선물을 두고 가요.",
            TheSnowplough = "제설차",
            TheSnowploughLine = "눈이 많이 쌓이면 제설차가 치워 줘요. 메뉴에서 직접 보낼 수도 있어요.",
            SnowmenFightNow = "이제 눈사람끼리 싸워요",
            SnowmenFightNowLine = "가끔 눈사람 둘이 화면에서 눈싸움을 해요.",
            BewareTheYeti = "예티를 조심하세요",
            BewareTheYetiLine = "메뉴에서 예티를 보내고, 눈사람에게서 눈을 떼지 마세요.",
            TheyStay = "그대로 있어요",
            TheyStayLine = "이제 제설차와 눈사람이 매번 같은 쪽으로 돌아가지 않고, 놓아둔 자리에 그대로 있어요.",
            MerryChristmas = "메리 크리스마스!",

            Ask = "다시 와서 반가워요! 새 소식을 볼래요?",
            Refused = "알겠어요, 다음에 봐요!",
            Yes = "네",
            No = "아니요",
            MenuMatchChecked = "우리 동네 날씨  ✓",
            MenuOff = "끄기",
            SwitchSnowballs = "눈덩이",
            SwitchPauseOnBattery = "배터리 사용 시 멈춤",
            MerryChristmasDone = "당신과 가족 모두 메리 크리스마스!",
            Next = "다음 →",
            MenuAddTree = "크리스마스트리 추가",
            MenuSendSnowmen = "눈사람 보내기",
            MenuSendYeti = "예티 보내기"
        };
    }

    public sealed partial class TreeText
    {
        /// <summary>
        /// Korean tree-editor texts. The limit of three appears as text, as "3그루" in some entries
        /// and spelled out as "세 그루" in LimitLine. Neither form is computed from a value.
        /// </summary>
        public static readonly TreeText Korean = new()
        {
            ThreesPlenty = "3그루면 충분해요",
            StillThree = "아직 3그루가 있어요",
            Star = "별",
            Snowflake = "눈송이",
            Bow = "리본",
            Bell = "종",
            Heart = "하트",
            Spire = "뾰족 장식",
            Baubles = "오너먼트",
            Lights = "전구",
            Garland = "반짝이 줄",
            CandyCanes = "캔디케인",
            Bells = "작은 종",
            Gingerbread = "간식",
            Bows = "작은 리본",
            Stars = "작은 별",
            Angel = "천사",
            Moon = "달",
            SantaHat = "산타 모자",
            Bird = "작은 새",
            Snowflakes = "눈꽃",
            Icicles = "고드름",
            Pinecones = "솔방울",
            Hearts = "작은 하트",
            Bonsai = "분재",
            Shrub = "관목",
            Tree = "트리",
            BigTree = "큰 트리",
            TooBig = "너무 커요",
            CallSomeone = "누구 좀 불러요",
            QuipProblem = "전혀 문제없어요.",
            QuipNobody = "전선에 걸려 넘어질 사람은 없어요",
            QuipResponsibly = "장식은 적당히",
            QuipStop = "여기서 멈추지 마세요",
            HowTall = "높이",
            OnTop = "꼭대기",
            HangingOffIt = "가지 장식",
            SurpriseMe = "아무거나",
            ChopItDown = "베어 내기",
            LimitTitle = "트리는 3그루까지",
            LimitLine = "세 그루면 충분해요. 정말로요. 새로 키우려면 하나를 베어 주세요."
        };
    }

    public sealed partial class GiftText
    {
        /// <summary>
        /// Four fixed Korean exclamations for the gift scene.
        /// </summary>
        public static readonly GiftText Korean = new()
        {
            HoHoHo = "호호호!",
            ThanksSanta = "고마워요, 산타!",
            JingleOn = "징글벨!",
            SleighOn = "썰매 타고 출발!"
        };
    }

    public sealed partial class HelpersText
    {
        /// <summary>
        /// ScreenNumber is bound to Formats.KoreanScreen. Pointer is the same literal as in the
        /// Japanese set.
        /// </summary>
        public static readonly HelpersText Korean = new()
        {
            ScreenNumber = Formats.KoreanScreen,
            Pointer = "KoiArt  ↗"
        };
    }

    public sealed partial class UpdatesText
    {
        /// <summary>
        /// Korean update texts. Ready and PromptVersion are bound to two separate Formats methods,
        /// so the full sentence and the bare version label can be changed independently.
        /// </summary>
        public static readonly UpdatesText Korean = new()
        {
            Line = "업데이트",
            Checking = "업데이트 확인 중…",
            Ready = Formats.KoreanVersionReady,
            Latest = "최신 버전을 쓰고 있어요.",
            Offline = "확인하지 못했어요. 인터넷 연결을 확인해 주세요.",
            DownloadFailed = "다운로드하지 못했어요.",

            PromptVersion = Formats.KoreanVersionLabel,
            PromptTitle = "새 버전이 나왔어요",
            PromptHeading = "업데이트가 있어요.",
            PromptLine = "금방 설치되고 KoiArt가 다시 시작돼요.",
            Later = "나중에",
            UpdateNow = "지금 업데이트",
            Getting = "업데이트를 받는 중…",
            TryAgain = "나중에 다시 시도해 주세요."
        };
    }

    public sealed partial class ErrorsText
    {
        /// <summary>
        /// Three short Korean error messages: a missing key, a lost connection and a general
        /// failure.
        /// </summary>
        public static readonly ErrorsText Korean = new()
        {
            NeedsKey = "키가 필요해요.",
            Offline = "연결을 확인해 주세요.",
            Generic = "문제가 생겼어요."
        };
    }

    public sealed partial class TransferText
    {
        /// <summary>
        /// Korean texts for moving a key to this computer. EmailNote, CodeLine, Unnamed and
        /// LastUsed are bound to Formats methods, so the placement of the email, the device kind,
        /// the day and the time is decided there. Mac and Pc stay as Latin-script literals.
        /// </summary>
        public static readonly TransferText Korean = new()
        {
            PickTitle = "KoiArt를 이 PC로 옮기기",
            PickLine = "키가 이미 모든 자리에서 쓰이고 있어요. 비울 컴퓨터를 하나 고르세요. 그 컴퓨터에서는 KoiArt가 더 이상 작동하지 않아요.",
            EmailNote = Formats.KoreanSendCode,
            SendCode = "코드 보내기",
            Sending = "보내는 중…",
            Cancel = "취소",
            Back = "뒤로",
            CodeTitle = "코드 입력",
            CodeLine = Formats.KoreanEnterCode,
            Confirm = "여기로 옮기기",
            Confirming = "확인 중…",
            SendAgain = "코드 다시 보내기",
            SentAgain = "새 코드를 보냈어요.",
            Mac = "Mac",
            Pc = "PC",
            Unnamed = Formats.KoreanAddedOn,
            LastUsed = Formats.KoreanLastUsed
        };
    }
}
