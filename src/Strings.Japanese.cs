/*
 * Supplies the Japanese text for the app's screens, menus and dialogs. Each nested text class gets
 * one static readonly Japanese instance, filled through an object initializer with fixed strings.
 * Where the text depends on a runtime value, a small lambda builds it. The instances are created
 * once, when their class is first touched, and they hold no other state. Callers choose the
 * language by reading the Japanese field and then read its members. The lambdas do not check their
 * arguments; they splice them into fixed Japanese sentences.
 */
namespace MeldaFen;

public sealed partial class Strings
{
    public sealed partial class OnboardingText
    {
        /// <summary>
        /// Builds the Japanese onboarding texts once, when OnboardingText is first used. The
        /// readonly field keeps the reference from being reassigned, and every member named here
        /// must be settable during object initialization. DoneLine repeats WelcomeLine word for
        /// word, so a change to one leaves the other showing the old wording. Clock is a fixed
        /// literal, not the current time. Step(2, 4) yields "2 / 4". OnScreen puts its argument
        /// after a fixed sentence, so OnScreen(SnowTry) gives "いま画面に出ています。" followed by the SnowTry
        /// line.
        /// </summary>
        public static readonly OnboardingText Japanese = new()
        {
            LanguageTitle = "言語",
            LanguageNote = "すべてこの言語で表示されます。設定でいつでも変えられます。",
            WelcomeTitle = "ようこそ",
            WelcomeLine = "KoiArtは、雪などの天気を、あなたが使っているすべてのものの上や下に降らせます。",
            WallpapersTitle = "時間に合わせて変わる壁紙",
            WallpapersLine = "昼も夜も、どの季節も。そして空を横切る流れ星。",
            WallpapersNote = "自分の壁紙を使っていますか？上書きはしません。安全に元に戻す方法をお見せし、コピーも保管しておきます。",
            DoneTitle = "もう見えています",
            DoneLine = "KoiArtは、雪などの天気を、あなたが使っているすべてのものの上や下に降らせます。",
            DoneNote = "時計の横にあるKoiArtの雪の結晶から天気を変えたり、雪玉を転がしたりできます。",
            Back = "戻る",
            Next = "次へ",
            ShowMe = "見てみる →",
            OkGotIt = "OK、わかりました",

            Clock = "9:41",
            SnowPitch = "クリスマスを、ひと降りで。",
            RainPitch = "窓をたたく、ひと雨。",
            SakuraPitch = "やわらかな春が、すぐそこに。",
            LeavesPitch = "風に舞う枯れ葉。",
            FirefliesPitch = "息をするように光る、小さな灯り。",
            StarfallPitch = "どこにでも降りそそぐ流れ星。",

            SnowTry = "雪の中をドラッグして、雪玉を転がしてみてください。",
            RainTry = "ひと雨が、もう待っていました。",
            SakuraTry = "明るい日差しの中の、小さくやわらかな花びら。",
            LeavesTry = "葉がひらひらと舞い落ちて、ウインドウの上に積もります。",
            FirefliesTry = "暗がりから光がふわりと浮かび、やがて消えていきます。",
            StarfallTry = "流れ星は美しく、めったに見られません。空を見ていてください。",

            Step = (number, count) => $"{number} / {count}",
            OnScreen = tryIt => $"いま画面に出ています。{tryIt}"
        };
    }

    public sealed partial class HomeText
    {
        /// <summary>
        /// Japanese labels for the home window. WithWeather appends "も一緒に" to the name it is given,
        /// so WithWeather("雪") yields "雪も一緒に". Times maps eight English time-of-day keys, from
        /// "dawn" to "night", to Japanese labels through a switch. Any other key falls to the
        /// discard arm and comes back unchanged, so "noon" stays "noon" and a null key returns
        /// null. WallpapersTitle writes its check mark the same way as the menu's checked entries,
        /// with two spaces and then ✓.
        /// </summary>
        public static readonly HomeText Japanese = new()
        {
            Effects = "エフェクト",
            Wallpapers = "壁紙",
            HowTo = "遊び方",
            Settings = "設定",

            Snow = "雪",
            HeavySnow = "大雪",
            WithWeather = name => name + "も一緒に",
            DayAndNight = "昼と夜",
            Winter = "冬", Spring = "春", WallpapersTitle = "壁紙  ✓",
            WallpaperSet = "壁紙を設定しました", WallpaperFailed = "壁紙を設定できませんでした",
            PickAnEffect = "エフェクトを選ぶ",
            PickAnEffectLine = "6つのうち1つをクリックすると始まります。一度に出るのは1つだけです。",
            TurnOff = "オフにする",
            TurnOn = "オンにする",
            TurnOffEffects = "エフェクトをオフ",
            On = "オン",
            Rain = "雨", Autumn = "秋", Fireflies = "ホタル", Stars = "星空",

            Minimize = "最小化",
            Close = "閉じる",

            DayAndNightHelp = "壁紙が空の移り変わりに合わせて変わり、流れ星がすっと横切ります。",
            ChangesWithTheDay = "一日に合わせて変わります。",
            Times = name => name switch
            {
                "dawn" => "夜明け",
                "sunrise" => "日の出",
                "morning" => "朝",
                "midday" => "昼",
                "golden" => "ゴールデンアワー",
                "sunset" => "日の入り",
                "dusk" => "夕暮れ",
                "night" => "夜",
                _ => name
            },
            OrPickATime = "または時間を選ぶ"
        };
    }

    public sealed partial class HowToText
    {
        /// <summary>
        /// Japanese how-to tips. The first six titles carry their "1." to "6." numbers inside the
        /// strings themselves, so adding or reordering a step means editing those numbers by hand.
        /// The later tips have no numbers. Several lines quote setting names in 「」 brackets, such
        /// as 「ウインドウの後ろ」 and 「雪玉」. These must match the labels in SettingsText.Japanese to point at
        /// the right switch. TrayHidden contains a "\n", so it is shown as two lines wherever line
        /// breaks are honored.
        /// </summary>
        public static readonly HowToText Japanese = new()
        {
            FindTheMenu = "1. メニューを見つける",
            FindTheMenuLine = "KoiArtの雪の結晶は時計の横にあります。クリックすると、天気や訪問者など、すべてのメニューが出ます。",
            BuildASnowman = "2. 雪だるまを作る",
            BuildASnowmanLine = "雪が降っていると、積もった雪が雪玉になります。雪玉をドラッグしてほかの雪玉に重ねましょう。3つ重ねると雪だるまになります。",
            ThrowASnowball = "3. 雪玉を投げる",
            ThrowASnowballLine = "雪玉をドラッグして、すばやく放すと投げられます。当たったものと一緒に割れます。",
            SaveYourSnowman = "4. 雪だるまを残す",
            SaveYourSnowmanLine = "雪だるまは消えません。再起動しても、置いた場所にそのまま戻ってきます。",
            OpenSantasGift = "5. サンタのプレゼントを開ける",
            OpenSantasGiftLine = "1日に1回、サンタがタスクバーか画面の下にプレゼントを置いていきます。クリックして開けてください。",
            GrowATree = "6. ツリーを育てる",
            GrowATreeLine = "メニューからクリスマスツリーを育てて、飾りつけたり、好きな場所へドラッグしたりできます。",
            ClearTheSnow = "雪をかく",
            ClearTheSnowLine = "雪が深く積もると除雪車がやってきます。メニューから呼ぶこともできます。",
            MatchTheWeather = "外と同じ天気に",
            MatchTheWeatherLine = "「外の天気に合わせる」で、画面が外の空と同じ天気になります。",
            KeepItBehind = "後ろに置く",
            KeepItBehindLine = "設定で「ウインドウの後ろ」をオンにすると、天気は壁紙の上、すべてのアプリの下にとどまります。",
            JustSnowNo = "雪だけ、雪玉なし",
            JustSnowNoLine = "雪をながめるだけでいいなら、設定で「雪玉」をオフにしてください。",
            SaveYourBattery = "バッテリーを節約する",
            SaveYourBatteryLine = "設定で「バッテリー駆動時は停止」をオンにすると、電源につないでいないときに節電できます。",

            ChooseYourScreens = "画面を選ぶ",
            ChooseYourScreensLine = "設定で、天気を出す画面と、メインの画面を選べます。",
            StartHere = "まずはここから",
            PlayInThe = "雪で遊ぶ",
            PlayNote = "雪が降っているときに",
            MakeItYours = "自分好みに",
            TrayHidden = "時計の横で\nKoiArtを探してください。",
            ShowMe = "場所を見る →"
        };
    }

    public sealed partial class SettingsText
    {
        /// <summary>
        /// Japanese settings texts. BehindWindows, Snowballs, PauseOnBattery and MatchMyWeather are
        /// the labels that HowToText and NewsText quote, so renaming one here leaves those
        /// sentences out of step. UpToPcs places its argument between "PC " and "台まで", so
        /// UpToPcs(5) yields "PC 5台まで". UpgradeDetail inserts the price exactly as given, with no
        /// currency formatting. Version joins "バージョン " and the version string with a single space.
        /// RemoveConfirm and RemoveButton hold the same word.
        /// </summary>
        public static readonly SettingsText Japanese = new()
        {
            Preferences = "基本設定",
            Screens = "画面",
            Account = "アカウント",
            MakeAWish = "願いごと",
            Help = "ヘルプ",

            ScreensDetail = "エフェクトを出す画面と、メインの画面を選べます。",
            WishDetail = "KoiArtにしてほしいことを教えてください。願いごとはすべて読んでいます。",
            HelpDetail = "うまく動かない、何か足りない？教えてください。お手伝いします。",

            RemoveKeyQuestion = "このPCからキーを外しますか？",
            RemoveConfirm = "外す",
            RemoveKeyMessage = "このPCではKoiArtが使えなくなり、キーの枠が別のパソコン用に空きます。",
            Cancel = "キャンセル",
            Settings = "設定",
            YourWish = "あなたの願いごと",
            WishPlaceholder = "KoiArtにしてほしいことは？",
            SendMyWish = "願いごとを送る",
            WishSent = "願いごとを送りました。",
            Snowballs = "雪玉",
            SnowballsDetail = "雪玉を転がして、重ねて、投げられます。雪だけでいいならオフに。",
            OpenAtLogin = "ログイン時に開く",
            OpenAtLoginDetail = "Windowsの起動時にKoiArtを開きます。",
            MatchMyWeather = "外の天気に合わせる",
            MatchMyWeatherDetail = "メニューで「外の天気に合わせる」を選ぶと、画面が外の空と同じ天気になります。",
            WeatherAttribution = "天気：Open-Meteo · 潮汐：NOAA",
            DataSources = "データ提供：OpenWeatherMap",
            BehindWindows = "ウインドウの後ろ",
            BehindWindowsDetail = "天気を壁紙の上、すべてのアプリの下に置きます。",
            PauseOnBattery = "バッテリー駆動時は停止",
            PauseOnBatteryDetail = "PCが電源につながっていないときは天気を止めて節電します。",
            KeepClear = "ウインドウに積もらせない",
            KeepClearDetail = "ウインドウやタスクバーに雪が積もりません。",
            DeeperSnow = "雪を深く積もらせる",
            DeeperSnowDetail = "ウインドウやタスクバー、画面の下に、雪がいつもの2倍くらいの高さまで積もります。",
            SmoothMotion = "120fps",
            SmoothMotionDetail = "120Hzや144Hzのモニターのような速い画面で、天気がよりなめらかに動きます。",
            SmoothMotionWarning = "このPCには120fpsは重すぎるかもしれません",
            SmoothMotionWarningDetail = "120fpsではグラフィックカードの仕事が2倍になります。このPCでは天気がカクついたり、ファンの音が大きくなったり、バッテリーの減りが早くなったりするかもしれません。",
            SmoothMotionTurnOn = "それでもオンにする",
            PauseWhileGaming = "ゲーム中は消す",
            PauseWhileGamingDetail = "DirectXのゲームをしている間は、1秒ほどでエフェクトが消え、終わって数秒すると戻ります。ゲーム中にもう一度オンにすると、そのゲームでは出たままになります。",

            Main = "メイン",
            MakeMain = "メインにする",
            Email = "メールアドレス",
            EmailPlaceholder = "お返事を送るために使います",
            NotKnownYet = "まだわかりません",
            LicenseKey = "ライセンスキー",
            None = "なし",
            CopyKey = "キーをコピー",
            RemoveKeyFrom = "このPCからキーを外す",
            RemoveKeyDetail = "このPCの枠を空けて、キーを別のパソコンで使えるようにします。",
            RemoveButton = "外す",
            HelpLabel = "どうしましたか？",
            HelpPlaceholder = "何が起きたか、そのときKoiArtが何をしていたかを教えてください。",
            Send = "送信",
            HelpSent = "受け取りました。ふつうは48時間以内にメールでお返事します。",

            QuitMeldafen = "KoiArtを終了",
            QuitDetail = "天気と訪問者を止め、時計の横のメニューを閉じます。もう一度KoiArtを開くと戻ります。",
            Quit = "終了",

            OnePc = "PC 1台",
            UpToPcs = cap => $"PC {cap}台まで",
            UpgradeTitle = "PC 5台用にアップグレード",
            UpgradeDetail = price => $"同じキーでPC 5台まで。追加は{price}、1回だけ。",
            UpgradeNote = "このキーは今、パソコン1台で使えます。",
            Opening = "開いています…",
            Upgrade = "アップグレード",

            CheckForUpdates = "アップデートを確認",
            Version = version => "バージョン " + version,
            UpToDate = "最新のバージョンです。",
            UpgradeOpened = "ブラウザで開きました。そちらで手続きを済ませてください。",
            Sending = "送信中…"
        };
    }

    public sealed partial class PricingText
    {
        /// <summary>
        /// Japanese purchase-screen texts. BuyFor puts the price before "で購入", so BuyFor(p) yields
        /// p followed by "で購入". The price is used as passed in. SupportBody is three prompt lines
        /// separated by "\n", meant as a template for the reader to fill in.
        /// </summary>
        public static readonly PricingText Japanese = new()
        {
            Title = "KoiArtのロックを解除",
            Subtitle = "お支払いは1回だけ。サブスクリプションもアカウントもいりません。",
            OnePc = "PC 1台",
            FivePcs = "PC 5台",
            UpToFivePcs = "同じキーでPC 5台まで",
            BuyFor = price => $"{price}で購入",
            FinishInBrowser = "ブラウザで購入を済ませてください。キーをメールでお送りするので、ここに貼りつけてください。",
            AlreadyHaveKeyDev = "キーをお持ちですか？これは開発版です。ロック解除にはKoiArtのキーが必要です。",
            AlreadyHaveKey = "キーをお持ちですか？",
            Checking = "確認中…",
            Unlock = "ロック解除",
            LostYourKey = "キーをなくしましたか？",
            ContactSupport = "サポートに連絡",
            SupportSubject = "キーが必要です",
            WeUsuallyReply = "ふつうは1日以内にお返事します。",
            SupportBody = "あなたのメールアドレス（こちらにお返事します）\nキーを使いたいパソコン\nうまくいかなかったこと（原因を調べるために）",
            Once = "買い切り",
            AllFeaturesIncluded = "すべての天気エフェクト入り",
            EveryFutureUpdate = "今後のアップデートもずっと無料",
            BestValue = "いちばんお得"
        };
    }

    public sealed partial class MenuText
    {
        /// <summary>
        /// Japanese tray-menu labels. Checked appends two spaces and ✓, so Checked(Snow) yields "雪
        /// ✓", the same text as the literal SnowChecked. OtherWeatherChecked wraps the weather name
        /// between "ほかの天気：", which uses a full-width colon, and the same two-space check mark. For
        /// example, OtherWeatherChecked("雨") gives "ほかの天気：雨  ✓".
        /// </summary>
        public static readonly MenuText Japanese = new()
        {
            SnowChecked = "雪  ✓",
            Snow = "雪",
            HeavySnowChecked = "大雪  ✓",
            HeavySnow = "大雪",
            SendSnowplough = "除雪車を呼ぶ",
            AddChristmasTree = "クリスマスツリーを追加",
            SendSnowmen = "雪だるまを呼ぶ",
            SendYeti = "イエティを呼ぶ",
            SendSanta = "サンタを呼ぶ",
            ShowWhatsNew = "新着情報",
            OtherWeather = "ほかの天気",
            OtherWeatherChecked = weather => "ほかの天気：" + weather + "  ✓",
            MatchMyWeatherChecked = "外の天気に合わせる  ✓",
            MatchMyWeather = "外の天気に合わせる",
            RandomWeatherChecked = "おまかせ天気  ✓",
            RandomWeather = "おまかせ天気",
            Off = "オフ",
            OpenMeldafen = "KoiArtを開く",
            QuitMeldafen = "KoiArtを終了",

            Checked = title => title + "  ✓"
        };
    }

    public sealed partial class WeatherText
    {
        /// <summary>
        /// Japanese names for the six weather effects, each paired with a one-line detail. All of
        /// them are fixed strings, with no formatting.
        /// </summary>
        public static readonly WeatherText Japanese = new()
        {
            Snow = "雪",
            Rain = "雨",
            Sakura = "桜",
            Leaves = "落ち葉",
            Fireflies = "ホタル",
            Starfall = "流れ星",

            SnowDetail = "冬のワンダーランド。",
            RainDetail = "窓に降る雨。",
            SakuraDetail = "庭にやさしい春。",
            LeavesDetail = "カサカサの枯れ葉。",
            FirefliesDetail = "小さくやわらかな光。",
            StarfallDetail = "流れ星。"
        };
    }

    public sealed partial class NewsText
    {
        /// <summary>
        /// Japanese what's-new entries. The Menu* and Switch* members repeat labels from
        /// MenuText.Japanese and SettingsText.Japanese word for word. For example, MenuMatchChecked
        /// equals MatchMyWeatherChecked and MenuOff equals Off. If a menu or setting label changes,
        /// these copies keep the old wording until they are edited too.
        /// </summary>
        public static readonly NewsText Japanese = new()
        {
            DayAndNight = "昼と夜",
            DayAndNightLine = "どの壁紙も、夜明けから夜まで時間に合わせて変わるようになりました。",
            NewPaintings = "新しい壁紙",
            NewPaintingsLine = "流れ星には星空、桜には春、そして、かかしのいる新しい秋。",
            NewShootingStars = "流れ星が増えました",
            NewShootingStarsLine = "流れ星の数が増えて、絵と同じ見た目になりました。",
            NowYoureIn = "呼ぶのはあなた",
            NowYoureInLine = "雪だるまがいないときにイエティを呼ぶと、いちばん新しいツリーを切り倒します。",
            LookOutside = "外を見て",
            LookOutsideLine = "「外の天気に合わせる」で、画面が外の空と同じ天気になります。",
            JustSnowIf = "雪だけでもOK",
            JustSnowIfLine = "雪だけでいいなら、設定で「雪玉」をオフにしてください。",
            EasyOnYour = "バッテリーにやさしく",
            EasyOnYourLine = "「バッテリー駆動時は停止」をオンにすると、電源につないでいないときに節電できます。",
            GrowYourOwn = "ツリーを育てよう",
            GrowYourOwnLine = "メニューからクリスマスツリーを育てて、飾りつけたり動かしたりできます。再起動しても残ります。",
            ItsByTheClock = "時計の横にあります",
            ItsByTheClockLine = "時計の横の雪の結晶のメニューから、だれでも雪だるまやイエティを呼べます。",
            BuildASnowman = "雪だるまを作ろう",
            BuildASnowmanLine = "雪玉を転がして重ねれば雪だるまに。強く投げると割れます。",
            SantaStopsBy = "サンタがやってくる",
            SantaStopsByLine = "1日に1回、サンタとトナカイが言葉入りのプレゼントを置いていきます。",
            TheSnowplough = "除雪車",
            TheSnowploughLine = "雪が深く積もると除雪車がかいてくれます。メニューから呼ぶこともできます。",
            SnowmenFightNow = "雪だるまがケンカします",
            SnowmenFightNowLine = "ときどき、2つの雪だるまが画面で雪合戦をします。",
            BewareTheYeti = "イエティに気をつけて",
            BewareTheYetiLine = "メニューからイエティを呼んだら、雪だるまから目を離さないで。",
            TheyStay = "そのまま残ります",
            TheyStayLine = "除雪車と雪だるまは、毎回同じ側へ戻らず、置いた場所にとどまるようになりました。",
            MerryChristmas = "メリークリスマス！",

            Ask = "おかえりなさい！新しいことを見てみますか？",
            Refused = "わかりました。また今度ね！",
            Yes = "はい",
            No = "いいえ",
            MenuMatchChecked = "外の天気に合わせる  ✓",
            MenuOff = "オフ",
            SwitchSnowballs = "雪玉",
            SwitchPauseOnBattery = "バッテリー駆動時は停止",
            MerryChristmasDone = "あなたとご家族に、メリークリスマス！",
            Next = "次へ →",
            MenuAddTree = "クリスマスツリーを追加",
            MenuSendSnowmen = "雪だるまを呼ぶ",
            MenuSendYeti = "イエティを呼ぶ"
        };
    }

    public sealed partial class TreeText
    {
        /// <summary>
        /// Japanese texts for the tree editor. The count of three is written as text into
        /// ThreesPlenty, StillThree, LimitTitle and LimitLine; it is not formatted from a value.
        /// The ornament names are plain strings.
        /// </summary>
        public static readonly TreeText Japanese = new()
        {
            ThreesPlenty = "3本で十分",
            StillThree = "まだ3本あります",
            Star = "星",
            Snowflake = "雪の結晶",
            Bow = "リボン",
            Bell = "ベル",
            Heart = "ハート",
            Spire = "とんがり飾り",
            Baubles = "オーナメント",
            Lights = "ライト",
            Garland = "モール",
            CandyCanes = "キャンディケイン",
            Bells = "小さなベル",
            Gingerbread = "お菓子",
            Bows = "小さなリボン",
            Stars = "小さな星",
            Angel = "天使",
            Moon = "月",
            SantaHat = "サンタ帽",
            Bird = "小鳥",
            Snowflakes = "スノーフレーク",
            Icicles = "つらら",
            Pinecones = "松ぼっくり",
            Hearts = "小さなハート",
            Bonsai = "盆栽",
            Shrub = "低木",
            Tree = "ツリー",
            BigTree = "大きなツリー",
            TooBig = "大きすぎ",
            CallSomeone = "だれか呼んで",
            QuipProblem = "おやすいご用。",
            QuipNobody = "コードにつまずく人はいません",
            QuipResponsibly = "飾りはほどほどに",
            QuipStop = "まだまだ飾れます",
            HowTall = "高さ",
            OnTop = "てっぺん",
            HangingOffIt = "枝の飾り",
            SurpriseMe = "おまかせ",
            ChopItDown = "切り倒す",
            LimitTitle = "ツリーは3本まで",
            LimitLine = "3本で十分。ほんとうに。新しく育てるなら、1本切り倒してください。"
        };
    }

    public sealed partial class GiftText
    {
        /// <summary>
        /// Four fixed Japanese exclamations for the gift scene.
        /// </summary>
        public static readonly GiftText Japanese = new()
        {
            HoHoHo = "ホッホッホー！",
            ThanksSanta = "サンタさん、ありがとう！",
            JingleOn = "ジングルベル！",
            SleighOn = "そりで出発！"
        };
    }

    public sealed partial class HelpersText
    {
        /// <summary>
        /// ScreenNumber puts the number after "画面 ", so ScreenNumber(2) yields "画面 2". Pointer is a
        /// fixed label that ends in an arrow.
        /// </summary>
        public static readonly HelpersText Japanese = new()
        {
            ScreenNumber = number => $"画面 {number}",
            Pointer = "KoiArt  ↗"
        };
    }

    public sealed partial class UpdatesText
    {
        /// <summary>
        /// Japanese update texts. Ready and PromptVersion each wrap the version string they
        /// receive. Ready adds a full sentence, while PromptVersion gives only "バージョン " plus the
        /// version. Latest has the same wording as SettingsText.Japanese.UpToDate.
        /// </summary>
        public static readonly UpdatesText Japanese = new()
        {
            Line = "アップデート",
            Checking = "アップデートを確認中…",
            Ready = version => $"バージョン {version} の準備ができました。",
            Latest = "最新のバージョンです。",
            Offline = "確認できませんでした。インターネット接続を確認してください。",
            DownloadFailed = "ダウンロードできませんでした。",

            PromptVersion = version => $"バージョン {version}",
            PromptTitle = "新しいバージョンが出ました",
            PromptHeading = "アップデートがあります。",
            PromptLine = "インストールはすぐに終わり、KoiArtが再起動します。",
            Later = "あとで",
            UpdateNow = "今すぐアップデート",
            Getting = "アップデートを取得中…",
            TryAgain = "あとでもう一度お試しください。"
        };
    }

    public sealed partial class ErrorsText
    {
        /// <summary>
        /// Three short Japanese error messages: a missing key, a lost connection and a general
        /// failure.
        /// </summary>
        public static readonly ErrorsText Japanese = new()
        {
            NeedsKey = "キーが必要です。",
            Offline = "接続を確認してください。",
            Generic = "問題が起きました。"
        };
    }

    public sealed partial class TransferText
    {
        /// <summary>
        /// Japanese texts for moving a key to this computer. EmailNote and CodeLine each put the
        /// email address where it is passed in. Unnamed takes (kind, day) but writes day first,
        /// then "に追加した", then kind, because that is the Japanese word order. So Unnamed(Pc, d)
        /// reads d + "に追加したPC". LastUsed prefixes its argument with "最終使用：".
        /// </summary>
        public static readonly TransferText Japanese = new()
        {
            PickTitle = "KoiArtをこのPCに移す",
            PickLine = "キーはすべての枠で使用中です。外すパソコンを1台選んでください。そのパソコンではKoiArtが使えなくなります。",
            EmailNote = email => $"ご本人確認のため、{email} にコードをお送りします。",
            SendCode = "コードをメールで送る",
            Sending = "送信中…",
            Cancel = "キャンセル",
            Back = "戻る",
            CodeTitle = "コードを入力",
            CodeLine = email => $"{email} に送った6桁のコードを入力してください。",
            Confirm = "このPCに移す",
            Confirming = "確認中…",
            SendAgain = "コードをもう一度送る",
            SentAgain = "新しいコードを送りました。",
            Mac = "Mac",
            Pc = "PC",
            Unnamed = (kind, day) => $"{day}に追加した{kind}",
            LastUsed = time => $"最終使用：{time}"
        };
    }
}
