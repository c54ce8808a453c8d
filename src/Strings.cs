using System;
using System.Globalization;

namespace MeldaFen;

// One place for every word the user reads. Keep player-facing text in here.
public sealed partial class Strings
{
    // Every line of the first welcome screens.
    public sealed partial class OnboardingText
    {
        public required string LanguageTitle { get; init; }
        public required string LanguageNote { get; init; }
        public required string WelcomeTitle { get; init; }
        public required string WelcomeLine { get; init; }
        public required string WallpapersTitle { get; init; }
        public required string WallpapersLine { get; init; }
        public required string WallpapersNote { get; init; }
        public required string DoneTitle { get; init; }
        public required string DoneLine { get; init; }
        public required string DoneNote { get; init; }

        public required string Back { get; init; }
        public required string Next { get; init; }
        public required string ShowMe { get; init; }
        public required string OkGotIt { get; init; }

        public required string Clock { get; init; }
        public required string SnowPitch { get; init; }
        public required string RainPitch { get; init; }
        public required string SakuraPitch { get; init; }
        public required string LeavesPitch { get; init; }
        public required string FirefliesPitch { get; init; }
        public required string StarfallPitch { get; init; }

        public required string SnowTry { get; init; }
        public required string RainTry { get; init; }
        public required string SakuraTry { get; init; }
        public required string LeavesTry { get; init; }
        public required string FirefliesTry { get; init; }
        public required string StarfallTry { get; init; }

        public required Func<int, int, string> Step { get; init; }
        public required Func<string, string> OnScreen { get; init; }   // "It's on your screen..."
    }

    // Everything shown on the home screen, including the card line for each weather.
    public sealed partial class HomeText
    {
        public required string Effects { get; init; }
        public required string Wallpapers { get; init; }
        public required string HowTo { get; init; }
        public required string Settings { get; init; }

        public required string Snow { get; init; }
        public required string HeavySnow { get; init; }
        public required Func<string, string> WithWeather { get; init; }   // "With snow..."
        public required string PickAnEffect { get; init; }
        public required string PickAnEffectLine { get; init; }
        public required string TurnOff { get; init; }
        public required string TurnOn { get; init; }
        public required string TurnOffEffects { get; init; }
        public required string On { get; init; }

        public required string DayAndNight { get; init; }
        public required string Winter { get; init; }
        public required string Spring { get; init; }
        public required string WallpapersTitle { get; init; }
        public required string WallpaperSet { get; init; }
        public required string WallpaperFailed { get; init; }
        public required string Rain { get; init; }
        public required string Autumn { get; init; }
        public required string Fireflies { get; init; }
        public required string Stars { get; init; }

        public required string Minimize { get; init; }
        public required string Close { get; init; }
        public required string DayAndNightHelp { get; init; }
        public required string ChangesWithTheDay { get; init; }
        public required Func<string, string> Times { get; init; }
        public required string OrPickATime { get; init; }
    }

    // The three beats of How to play.
    public sealed partial class HowToText
    {
        public required string FindTheMenu { get; init; }
        public required string FindTheMenuLine { get; init; }
        public required string BuildASnowman { get; init; }
        public required string BuildASnowmanLine { get; init; }
        public required string ThrowASnowball { get; init; }
        public required string ThrowASnowballLine { get; init; }
        public required string SaveYourSnowman { get; init; }
        public required string SaveYourSnowmanLine { get; init; }
        public required string OpenSantasGift { get; init; }
        public required string OpenSantasGiftLine { get; init; }
        public required string GrowATree { get; init; }
        public required string GrowATreeLine { get; init; }
        public required string ClearTheSnow { get; init; }
        public required string ClearTheSnowLine { get; init; }
        public required string MatchTheWeather { get; init; }
        public required string MatchTheWeatherLine { get; init; }
        public required string KeepItBehind { get; init; }
        public required string KeepItBehindLine { get; init; }
        public required string JustSnowNo { get; init; }
        public required string JustSnowNoLine { get; init; }
        public required string SaveYourBattery { get; init; }
        public required string SaveYourBatteryLine { get; init; }

        public required string ChooseYourScreens { get; init; }
        public required string ChooseYourScreensLine { get; init; }
        public required string StartHere { get; init; }
        public required string PlayInThe { get; init; }
        public required string PlayNote { get; init; }
        public required string MakeItYours { get; init; }
        public required string TrayHidden { get; init; }
        public required string ShowMe { get; init; }
    }

    // The Settings page.
    public sealed partial class SettingsText
    {
        public required string Preferences { get; init; }
        public required string Screens { get; init; }
        public required string Account { get; init; }
        public required string MakeAWish { get; init; }
        public required string Help { get; init; }
        public required string ScreensDetail { get; init; }
        public required string WishDetail { get; init; }
        public required string HelpDetail { get; init; }
        public required string RemoveKeyQuestion { get; init; }
        public required string RemoveConfirm { get; init; }
        public required string RemoveKeyMessage { get; init; }
        public required string Cancel { get; init; }

        public required string Settings { get; init; }
        public required string YourWish { get; init; }
        public required string WishPlaceholder { get; init; }
        public required string SendMyWish { get; init; }
        public required string WishSent { get; init; }
        public required string Snowballs { get; init; }
        public required string SnowballsDetail { get; init; }
        public required string OpenAtLogin { get; init; }
        public required string OpenAtLoginDetail { get; init; }
        public required string MatchMyWeather { get; init; }
        public required string MatchMyWeatherDetail { get; init; }
        public required string WeatherAttribution { get; init; }
        public required string DataSources { get; init; }
        public required string BehindWindows { get; init; }
        public required string BehindWindowsDetail { get; init; }
        public required string PauseOnBattery { get; init; }
        public required string PauseOnBatteryDetail { get; init; }
        public required string KeepClear { get; init; }
        public required string KeepClearDetail { get; init; }
        public required string DeeperSnow { get; init; }
        public required string DeeperSnowDetail { get; init; }
        public required string SmoothMotion { get; init; }
        public required string SmoothMotionDetail { get; init; }
        public required string SmoothMotionWarning { get; init; }
        public required string SmoothMotionWarningDetail { get; init; }
        public required string SmoothMotionTurnOn { get; init; }
        public required string PauseWhileGaming { get; init; }
        public required string PauseWhileGamingDetail { get; init; }

        public required string Main { get; init; }
        public required string MakeMain { get; init; }
        public required string Email { get; init; }
        public required string EmailPlaceholder { get; init; }
        public required string NotKnownYet { get; init; }
        public required string LicenseKey { get; init; }
        public required string None { get; init; }
        public required string CopyKey { get; init; }
        public required string RemoveKeyFrom { get; init; }
        public required string RemoveKeyDetail { get; init; }
        public required string RemoveButton { get; init; }
        public required string HelpLabel { get; init; }
        public required string HelpPlaceholder { get; init; }
        public required string Send { get; init; }
        public required string HelpSent { get; init; }

        public required string QuitMeldafen { get; init; }
        public required string QuitDetail { get; init; }
        public required string Quit { get; init; }

        public required string OnePc { get; init; }             // "Up to 1 PC"
        public required Func<int, string> UpToPcs { get; init; } // "Up to 5 PCs"
        public required string UpgradeTitle { get; init; }
        public required Func<string, string> UpgradeDetail { get; init; }  // carries the upgrade price
        public required string UpgradeNote { get; init; }
        public required string Opening { get; init; }
        public required string Upgrade { get; init; }

        public required string CheckForUpdates { get; init; }
        public required Func<string, string> Version { get; init; }
        public required string UpToDate { get; init; }
        public required string UpgradeOpened { get; init; }
        public required string Sending { get; init; }
    }

    // The pricing page.
    public sealed partial class PricingText
    {
        public required string Title { get; init; }
        public required string Subtitle { get; init; }
        public required string OnePc { get; init; }
        public required string FivePcs { get; init; }       // "Up to 5 PCs"
        public required string UpToFivePcs { get; init; }   // "Same key, up to 5 PCs"
        public required Func<string, string> BuyFor { get; init; }   // carries a price like "$6.99"
        public required string FinishInBrowser { get; init; }
        public required string AlreadyHaveKeyDev { get; init; }
        public required string AlreadyHaveKey { get; init; }
        public required string Checking { get; init; }
        public required string Unlock { get; init; }
        public required string LostYourKey { get; init; }
        public required string ContactSupport { get; init; }
        public required string SupportSubject { get; init; }
        public required string WeUsuallyReply { get; init; }
        public required string SupportBody { get; init; }

        // The lines under the buy button.
        public required string Once { get; init; }
        public required string AllFeaturesIncluded { get; init; }
        public required string EveryFutureUpdate { get; init; }

        // The highlighted five pcs option.
        public required string BestValue { get; init; }
    }

    // Every line in the small tray menu.
    public sealed partial class MenuText
    {
        public required string SnowChecked { get; init; }
        public required string Snow { get; init; }
        public required string HeavySnowChecked { get; init; }
        public required string HeavySnow { get; init; }
        public required string SendSnowplough { get; init; }
        public required string AddChristmasTree { get; init; }
        public required string SendSnowmen { get; init; }
        public required string SendYeti { get; init; }
        public required string SendSanta { get; init; }
        public required string ShowWhatsNew { get; init; }
        public required string OtherWeather { get; init; }      // The submenu that holds every other weather
        public required Func<string, string> OtherWeatherChecked { get; init; }   // "Other weather: Fireflies"
        public required string MatchMyWeatherChecked { get; init; }
        public required string MatchMyWeather { get; init; }
        public required string RandomWeatherChecked { get; init; }
        public required string RandomWeather { get; init; }
        public required string Off { get; init; }
        public required string OpenMeldafen { get; init; }
        public required string QuitMeldafen { get; init; }

        public required Func<string, string> Checked { get; init; }
    }

    // One line about each weather: "What it does".
    public sealed partial class WeatherText
    {
        public required string Snow { get; init; }
        public required string Rain { get; init; }
        public required string Sakura { get; init; }
        public required string Leaves { get; init; }
        public required string Fireflies { get; init; }
        public required string Starfall { get; init; }
        public required string SnowDetail { get; init; }
        public required string RainDetail { get; init; }
        public required string SakuraDetail { get; init; }
        public required string LeavesDetail { get; init; }
        public required string FirefliesDetail { get; init; }
        public required string StarfallDetail { get; init; }
    }

    // "What's new": today's time, then one short note per update.
    public sealed partial class NewsText
    {
        public required string DayAndNight { get; init; }
        public required string DayAndNightLine { get; init; }
        public required string NewPaintings { get; init; }
        public required string NewPaintingsLine { get; init; }
        public required string NewShootingStars { get; init; }
        public required string NewShootingStarsLine { get; init; }
        public required string LookOutside { get; init; }
        public required string LookOutsideLine { get; init; }
        public required string JustSnowIf { get; init; }
        public required string JustSnowIfLine { get; init; }
        public required string EasyOnYour { get; init; }
        public required string EasyOnYourLine { get; init; }
        public required string GrowYourOwn { get; init; }
        public required string GrowYourOwnLine { get; init; }
        public required string NowYoureIn { get; init; }
        public required string NowYoureInLine { get; init; }
        public required string ItsByTheClock { get; init; }
        public required string ItsByTheClockLine { get; init; }
        public required string BuildASnowman { get; init; }
        public required string BuildASnowmanLine { get; init; }
        public required string SantaStopsBy { get; init; }
        public required string SantaStopsByLine { get; init; }
        public required string TheSnowplough { get; init; }
        public required string TheSnowploughLine { get; init; }
        public required string SnowmenFightNow { get; init; }
        public required string SnowmenFightNowLine { get; init; }
        public required string BewareTheYeti { get; init; }
        public required string BewareTheYetiLine { get; init; }
        public required string TheyStay { get; init; }
        public required string TheyStayLine { get; init; }
        public required string MerryChristmas { get; init; }

        public required string Ask { get; init; }
        public required string Refused { get; init; }
        public required string Yes { get; init; }
        public required string No { get; init; }
        public required string MenuMatchChecked { get; init; }
        public required string MenuOff { get; init; }
        public required string SwitchSnowballs { get; init; }
        public required string SwitchPauseOnBattery { get; init; }
        public required string MerryChristmasDone { get; init; }
        public required string Next { get; init; }
        public required string MenuAddTree { get; init; }
        public required string MenuSendSnowmen { get; init; }
        public required string MenuSendYeti { get; init; }
    }

    // Every line the tree window shows.
    public sealed partial class TreeText
    {
        public required string ThreesPlenty { get; init; }   // "3 is plenty"
        public required string StillThree { get; init; }      // "Still 3 on the tree"

        public required string Star { get; init; }
        public required string Snowflake { get; init; }
        public required string Bow { get; init; }
        public required string Bell { get; init; }
        public required string Heart { get; init; }
        public required string Spire { get; init; }
        public required string Baubles { get; init; }
        public required string Lights { get; init; }
        public required string Garland { get; init; }
        public required string CandyCanes { get; init; }
        public required string Bells { get; init; }
        public required string Gingerbread { get; init; }
        public required string Bows { get; init; }
        public required string Stars { get; init; }
        public required string Angel { get; init; }
        public required string Moon { get; init; }
        public required string SantaHat { get; init; }
        public required string Bird { get; init; }
        public required string Snowflakes { get; init; }
        public required string Icicles { get; init; }
        public required string Pinecones { get; init; }
        public required string Hearts { get; init; }

        public required string Bonsai { get; init; }
        public required string Shrub { get; init; }
        public required string Tree { get; init; }
        public required string BigTree { get; init; }
        public required string TooBig { get; init; }
        public required string CallSomeone { get; init; }

        public required string QuipProblem { get; init; }
        public required string QuipNobody { get; init; }
        public required string QuipResponsibly { get; init; }
        public required string QuipStop { get; init; }
        public required string HowTall { get; init; }
        public required string OnTop { get; init; }
        public required string HangingOffIt { get; init; }
        public required string SurpriseMe { get; init; }
        public required string ChopItDown { get; init; }
        public required string LimitTitle { get; init; }
        public required string LimitLine { get; init; }
    }

    // The little card that greets you in Santa's Hat.
    public sealed partial class GiftText
    {
        public required string HoHoHo { get; init; }
        public required string ThanksSanta { get; init; }
        public required string JingleOn { get; init; }
        public required string SleighOn { get; init; }
    }

    // Words the little helper windows use.
    public sealed partial class HelpersText
    {
        public required Func<int, string> ScreenNumber { get; init; }   // "Screen 2"
        public required string Pointer { get; init; }
    }

    // The "you have the latest version" pop-up.
    public sealed partial class UpdatesText
    {
        public required string Line { get; init; }
        public required string Checking { get; init; }
        public required Func<string, string> Ready { get; init; }   // "Version 1.18 is ready."
        public required string Latest { get; init; }
        public required string Offline { get; init; }
        public required string DownloadFailed { get; init; }

        // The pop-up that asks before an update happens.
        public required Func<string, string> PromptVersion { get; init; }   // "Version 1.18"
        public required string PromptTitle { get; init; }
        public required string PromptHeading { get; init; }
        public required string PromptLine { get; init; }
        public required string Later { get; init; }
        public required string UpdateNow { get; init; }
        public required string Getting { get; init; }
        public required string TryAgain { get; init; }
    }

    // Messages shown when something quietly fails, so the panel is never left blank.
    public sealed partial class ErrorsText
    {
        public required string NeedsKey { get; init; }   // Effects and wallpapers, which need the licence.
        public required string Offline { get; init; }     // The license check could not reach the server.
        public required string Generic { get; init; }     // Everything else.
    }

    // The pop-up that moves a licence between computers.
    public sealed partial class TransferText
    {
        public required string PickTitle { get; init; }
        public required string PickLine { get; init; }
        public required Func<string, string> EmailNote { get; init; }
        public required string SendCode { get; init; }
        public required string Sending { get; init; }
        public required string Cancel { get; init; }
        public required string Back { get; init; }
        public required string CodeTitle { get; init; }
        public required Func<string, string> CodeLine { get; init; }
        public required string Confirm { get; init; }
        public required string Confirming { get; init; }
        public required string SendAgain { get; init; }
        public required string SentAgain { get; init; }
        public required string Mac { get; init; }                       // kind: this computer is an iMac, MacBook or Mac
        public required string Pc { get; init; }                        // kind: this computer is a PC
        public required Func<string, string, string> Unnamed { get; init; }  // unnamed computer, the date it was added
        public required Func<string, string> LastUsed { get; init; }    // the time it was last used
    }

    public sealed partial class OnboardingText
    {
        public static readonly OnboardingText English = new()
        {
            LanguageTitle = "Language",
            LanguageNote = "Everything is shown in this language. You can change it any time in Settings.",
            WelcomeTitle = "Welcome — hup hup — welcome",
            WelcomeLine = "MeldaFen puts weather such as snow over or under everything you do.",
            WallpapersTitle = "Wallpapers that match the hour",
            WallpapersLine = "Day, night, every season, and a shooting star across the sky.",
            WallpapersNote = "Using your own wallpaper? We won't overwrite it. We'll show you how to put it back safely, and keep a copy for you.",
            DoneTitle = "You can see it now",
            DoneLine = "MeldaFen puts weather such as snow over or under everything you do.",
            DoneNote = "It flies above windows. Move the app if it drifts off you, or begin hefting snowballs from Weather.",
            Back = "Back",
            Next = "Next",
            ShowMe = "Show me →",
            OkGotIt = "OK, got it",

            Clock = "Look here. Click it for the rest.",
            SnowPitch = "Christmas in one movement.",
            RainPitch = "A shower against your windows.",
            SakuraPitch = "Soft, spring around the corner.",
            LeavesPitch = "Dry leaves on the breeze.",
            FirefliesPitch = "Little lights that breathe.",
            StarfallPitch = "Stars raining everywhere.",

            SnowTry = "From this half moon to the Heavenly Pillar.",
            RainTry = "A whole shower was already waiting.",
            SakuraTry = "Little, soft petals in the bright sun.",
            LeavesTry = "Keepsake leaves drift under the great old tree and by Sirius.",
            FirefliesTry = "Blank clouds where they have nothing else. Hup hup — lights from the Milky Way fall out.",
            StarfallTry = "Hup hup — stars are lovely and rare. Wear this early, with the sky in it.",

            Step = (number, count) => $"{number} of {count}",
            OnScreen = tryIt => $"It's on your screen right now. {tryIt}"
        };

        public static readonly OnboardingText Dutch = new()
        {
            LanguageTitle = "Taal",
            LanguageNote = "Alles staat in deze taal. Je kunt hem altijd wijzigen via Instellingen.",
            WelcomeTitle = "Welkom — welkom — welkom",
            WelcomeLine = "MeldaFen zet weerseffecten zoals sneeuw over of onder alles dat je doet.",
            WallpapersTitle = "Achtergronden die bij het uur passen",
            WallpapersLine = "Dag, nacht, elk seizoen, en een ster die langs de hemel glijdt.",
            WallpapersNote = "Gebruik je nu een eigen achtergrond? Dat wordt niet overschreven. Wij laten je zien hoe je het veilig ongedaan maakt, en we bewaren een kopie voor je.",
            DoneTitle = "Je kunt het nu zien",
            DoneLine = "MeldaFen zet weerseffecten zoals sneeuw over of onder alles dat je doet.",
            DoneNote = "Het vliegt over vensters heen. Verplaats de app als die je weg beweegt, of begin forse sneeuwballen mee te geven vanuit Weer.",
            Back = "Terug",
            Next = "Volgende",
            ShowMe = "Laat het zien →",
            OkGotIt = "OK, begrepen",

            Clock = "Kijk hier. Klik erop voor de rest.",
            SnowPitch = "Kerstsfeer in een beweging.",
            RainPitch = "Druppels tegen een venster.",
            SakuraPitch = "Zacht, voorjaar om de hoek.",
            LeavesPitch = "Droge bladeren over het scherm.",
            FirefliesPitch = "Licht dat ademt.",
            StarfallPitch = "Sterren die overal vallen.",

            SnowTry = "Van deze halve maan naar de Hemelse Zuil.",
            RainTry = "Er stond al een hele bui te wachten.",
            SakuraTry = "Kleine, zachte bloemblaadjes in heldere zon.",
            LeavesTry = "Meeneemsels stromen onder de grote oude boom door en langs Sirius.",
            FirefliesTry = "Lege wolken waar ze niets anders hebben. Hup hup — het licht van de Melkweg valt eruit.",
            StarfallTry = "Hup hup — sterren zijn donders zeldzaam. Draag dit vroeg in de avond, met de lucht erin.",

            Step = (number, count) => $"{number} van {count}",
            OnScreen = tryIt => $"Je ziet het nu live op je scherm. {tryIt}"
        };
    }

    public sealed partial class HomeText
    {
        public static readonly HomeText English = new()
        {
            Effects = "EFFECTS",
            Wallpapers = "WALLPAPERS",
            HowTo = "HOW TO PLAY",
            Settings = "SETTINGS",

            Snow = "SNOW",
            HeavySnow = "Heavy snow",
            WithWeather = name => "With " + name.ToLowerInvariant(),
            DayAndNight = "Day and Night",
            Winter = "Winter", Spring = "Spring", WallpapersTitle = "Wallpapers  ✓",
            WallpaperSet = "Wallpapers turned on", WallpaperFailed = "Could not turn on",
            PickAnEffect = "Choose an effect",
            PickAnEffectLine = "Nothing picked? The others want your screen. Click one of the six to start.",
            TurnOff = "Turn it off",
            TurnOn = "Turn it on",
            TurnOffEffects = "Turn off effects",
            On = "On",
            Rain = "Rain", Autumn = "Autumn", Fireflies = "Fireflies", Stars = "Stars",

            Minimize = "Minimize",
            Close = "Close",

            DayAndNightHelp = "Your screen picks up the sky, and a shooting star glides by.",
            ChangesWithTheDay = "Changes with the day.",
            Times = name => name switch
            {
                "dawn" => "Dawn",
                "sunrise" => "Sunrise",
                "morning" => "Morning",
                "midday" => "Midday",
                "golden" => "Golden hour",
                "sunset" => "Sunset",
                "dusk" => "Dusk",
                "night" => "Night",
                _ => name
            },
            OrPickATime = "Or pick a time"
        };

        public static readonly HomeText Dutch = new()
        {
            Effects = "EFFECTEN",
            Wallpapers = "ACHTERGRONDEN",
            HowTo = "HOE SPEEL JE",
            Settings = "INSTELLINGEN",

            Snow = "SNEEUW",
            HeavySnow = "Zware sneeuw",
            WithWeather = name => "Met " + name.ToLowerInvariant(),
            DayAndNight = "Dag en nacht",
            Winter = "Winter", Spring = "Voorjaar", WallpapersTitle = "Achtergronden  ✓",
            WallpaperSet = "Achtergrond aangezet", WallpaperFailed = "Lukte niet",
            PickAnEffect = "Kies een effect",
            PickAnEffectLine = "Geen effect? Dan wil de anderen je scherm niet vullen. Tik op een van de zes om te starten.",
            TurnOff = "Zet uit",
            TurnOn = "Zet aan",
            TurnOffEffects = "Zet effecten uit",
            Rain = "Regen", Autumn = "Herfst", Fireflies = "Vuurvliegjes", Stars = "Sterren",
            On = "Aan",

            Minimize = "Minimaliseren",
            Close = "Sluiten",

            DayAndNightHelp = "Je scherm kleurt met de hemel, en een ster glijdt langs snelle lucht.",
            ChangesWithTheDay = "Verandert mee met de dag.",
            Times = name => name switch
            {
                "dawn" => "Dageraad",
                "sunrise" => "Zonsopkomst",
                "morning" => "Ochtend",
                "midday" => "Middag",
                "golden" => "Gouden uur",
                "sunset" => "Zonsondergang",
                "dusk" => "Schemering",
                "night" => "Nacht",
                _ => name
            },
            OrPickATime = "Of kies een tijd"
        };
    }

    public sealed partial class HowToText
    {
        public static readonly HowToText English = new()
        {
            FindTheMenu = "1. Find the menu",
            FindTheMenuLine = "There's a button just right of the clock. Click it for the rest — \"MeldaFen\" is fastest.",
            BuildASnowman = "2. Build a snowman",
            BuildASnowmanLine = "When snow is on, click anywhere and it becomes a heap. With three more going, you team up to build a snowman.",
            ThrowASnowball = "3. Throw a snowball",
            ThrowASnowballLine = "Stretch far enough on a snowman, past the edge, and it topples into two. Every heavy rain needs a coat — so two snowballs need four snowballs. Can't think of a weird one? Want it one day at a # a dark at night?",
            SaveYourSnowman = "4. Save your snowman",
            SaveYourSnowmanLine = "Then it stays. It comes back exactly where you left it.",
            OpenSantasGift = "5. Open Santa's gift",
            OpenSantasGiftLine = "Look for the red dot below the light bulb for a special star effet button. Click it, and you'll receive a keychain with a picture of the MeldaFen cheery little hat pop-up and your name underneath. It stays on your keys. You also get a snowman coat added to your heap.",
            GrowATree = "6. Grow a tree",
            GrowATreeLine = "When four of them huddle together, they tidy up and grow you a tree. Stop it near your windows, it sinks in.",
            ClearTheSnow = "Clear the snow",
            ClearTheSnowLine = "Click a snowman and it speeds up and down, dragging in more snowflakes. A stick now is a stick in March.",
            MatchTheWeather = "Make it match",
            MatchTheWeatherLine = "Snowman versus blossom. Meldafen asks: let snow fall, then touch a flower and it comes apart until nothing is left.",
            KeepItBehind = "Keep it behind",
            KeepItBehindLine = "Choose what your open windows block. Pick everything behind to stop.",
            JustSnowNo = "Just snow? No.",
            JustSnowNoLine = "Make a snow heap in MeldaFen. Choose what's on it. Head off to snowball someone else and the coat sinks the boat.",
            SaveYourBattery = "Save your battery",
            SaveYourBatteryLine = "Turn on a tick in \"Pause on battery\" and while you're in a plane, you may as well watch the film. You'll need to see Elf or Lord of the Rings a few times more.",

            ChooseYourScreens = "Choose your screens",
            ChooseYourScreensLine = "Tell MeldaFen which screen gets its future over her shoulder. Snow always builds a pile against windows, but it can deliver different events on different screens. Turn snow off on a screen you don't want snowballed.",
            StartHere = "Start here",
            PlayInThe = "Play it in",
            PlayNote = "First, you need to get a snow coat. A return costs 3.50€, no change given.",
            MakeItYours = "Make it yours",
            TrayHidden = "Find\nMeldaFen by the clock.",
            ShowMe = "Show me →"
        };

        public static readonly HowToText Dutch = new()
        {
            FindTheMenu = "1. Zoek het menu",
            FindTheMenuLine = "Rechts naast de klok zit een knop. Klik erop voor de rest, \"Meldafen\" is het snelst.",
            BuildASnowman = "2. Maak een sneeuwpop",
            BuildASnowmanLine = "Wanneer sneeuw valt en je ergens klikt, wordt dat een hoopje. Als er nog drie bezig zijn, bouw je samen een sneeuwpop.",
            ThrowASnowball = "3. Gooi een sneeuwbal",
            ThrowASnowballLine = "Sleep lang genoeg op een sneeuwpop, tot boven de rand, dan valt hij om en gaat in twee vliegen. Elk zware regen heeft een pak sneeuw nodig — dus twee sneeuwballen hebben er vier nodig. Kun je geen pak bedenken? Wil je liever een dag per keer van een nachtblad lezen?",
            SaveYourSnowman = "4. Bewaar je sneeuwpop",
            SaveYourSnowmanLine = "Dan verdwijnt hij niet meer. Hij komt terug precies waar je hem achterliet.",
            OpenSantasGift = "5. Open het cadeau van Santa",
            OpenSantasGiftLine = "Je ziet een rode punt onder het logo. Klik erop, en je krijgt een sleutelhanger van een het Kerstkoppie, met daaronder je naam. Het blijft aan je sleutelbos zitten. Je krijgt een nieuw sneeuwpak erbij in je hoopje.",
            GrowATree = "6. Laat een boom groeien",
            GrowATreeLine = "Wanneer vier snoeiers zich bij elkaar willen schuilen, maken ze het netjes en groeien een boom. Bestand tegen sneeuw in tegenstelling tot de sneeuwpop.",
            ClearTheSnow = "Maak de sneeuw weg",
            ClearTheSnowLine = "Tik op een sneeuwpop en hij versnelt naar beneden. Wees genadig oom Bob is helemaal vol van de vandaag! Een stok van nu is een stok van maart.",
            MatchTheWeather = "Het weer moet passen",
            MatchTheWeatherLine = "Sneeuwpop versus bloesem. Meldafen laat je kiezen: laat sneeuw vallen, raak dan een bloem, en hij begint uit elkaar te vallen tot alles op één na weg is.",
            KeepItBehind = "Houd het achter",
            KeepItBehindLine = "Kies achter wat je actieve venster blokkeert. Kies alles erachter om te stoppen.",
            JustSnowNo = "Alleen sneeuw? Nee",
            JustSnowNoLine = "Maak een sneeuwhoopje in Meldafen. Kies wat erop zit. Bestand tegen sneeuw in tegenstelling tot de sneeuwpop. Val een ander venster aan met een sneeuwbal, dan brengt 'm die boot tot zinken.",
            SaveYourBattery = "Bewaar je batterij",
            SaveYourBatteryLine = "Zet aan vinkje bij \"Pauzeer bij batterij\" staan en wijl je in een vliegtuig zit, kan je net zo lief de film pakken. Zo moet je Elfenkerstman of Lord of the Rings een keer vaker kijken.",

            ChooseYourScreens = "Kies je schermen",
            ChooseYourScreensLine = "Bepaal met welk scherm Meldafen mee zijn toekomst over haar schouder krijgt. Sneeuw vormt altijd een container rond de vensters, maar kan op verschillende schermen andere resultaten opleveren. Zet effecten uit op een scherm dat je wilt gebruiken.",
            StartHere = "Begin hier",
            PlayInThe = "Speel het in",
            PlayNote = "Je moet eerst een sneeuwpak aanschaffen. Een retourtje kost 3.50€, geen wisselgeld aanwezig.",
            MakeItYours = "Maak het helemaal van jou",
            TrayHidden = "Je vindt\nMeldafen bij de klok.",
            ShowMe = "Laat het me zien →"
        };
    }

    public sealed partial class SettingsText
    {
        public static readonly SettingsText English = new()
        {
            Preferences = "Preferences",
            Screens = "Screens",
            Account = "Your key",
            MakeAWish = "Make a wish",
            Help = "Help",

            ScreensDetail = "Choose a screen to turn effects on or off, or keep it in front. Switch re-pinned next to 'Keep text in view' when snow falls on your left.",
            WishDetail = "Tell us everything. The logo holds 'Picked in you with love'.",
            HelpDetail = "Something wrong? Want something that isn't there? Tell us. We never give such wishes to Joulupukki or Sinterklaas.",

            RemoveKeyQuestion = "Remove the kiss key ",
            RemoveConfirm = "from ",
            RemoveKeyMessage = "Remove this key from this device?",
            Cancel = "No, just turn off",
            Settings = "Settings",
            YourWish = "Your wish",
            WishPlaceholder = "The more love, the nicer the welcome.",
            SendMyWish = "Send my wish",
            WishSent = "Your wish a sent",
            Snowballs = "Find out if it hits you",
            SnowballsDetail = "MeldaFen highlights the window under your mouse.",
            OpenAtLogin = "Start when Windows starts",
            OpenAtLoginDetail = "Open MeldaFen when Windows starts.",
            MatchMyWeather = "Match my weather",
            MatchMyWeatherDetail = "Weather ▸ \"Match my weather\", then start it. We'll show you the current weather.",
            WeatherAttribution = "Weather by Open-Meteo · Tides by NOAA",
            DataSources = "Data from OpenWeatherMap",
            BehindWindows = "Showing on:",
            BehindWindowsDetail = "Show container effects over active windows — the event isn't shown, but it's still blocking.",
            PauseOnBattery = "Pause on battery",
            PauseOnBatteryDetail = "Stop the pile without turning off",
            KeepClear = "Keep the light on — not off",
            KeepClearDetail = "What can land on your reach under the bag. A window frame is never snow-shoveled.",
            DeeperSnow = "Dig deeper mode",
            DeeperSnowDetail = "You come to my eyes and the pit landing snow. The deeper the snow",
            SmoothMotion = "Try 60Hz lock in test mode",
            SmoothMotionDetail = "Aiming for that lunch line experience? This might be worth a test for you.",
            SmoothMotionWarning = "60Hz frame pacing is being tested. Use only if you're okay rebooting your system",
            SmoothMotionWarningDetail = "Experimental 60Hz frame pacing path. This may trigger installer cleanup later. Viewing snow at 60Hz, docked monitor, sleeping laptop. The new path may increase snowfall fidelity and pack app logic against toggling a new limit.",
            SmoothMotionTurnOn = "Yes, Lock on death",
            PauseWhileGaming = "Fade away while gaming",
            PauseWhileGamingDetail = "While playing a DirectX game, the effects fade out after a second and come back a few seconds later. Turning one on again keeps it there for that game.",

            Main = "Primary",
            MakeMain = "Make it primary",
            Email = "Email",
            EmailPlaceholder = "Leave it blank to fall back to a serial number",
            NotKnownYet = "not known yet",
            LicenseKey = "License key",
            None = "None",
            CopyKey = "Copy key",
            RemoveKeyFrom = "Remove licence from",
            RemoveKeyDetail = "Frees this computer's licence to use on another computer.",
            RemoveButton = "Move licence",
            HelpLabel = "Get help",
            HelpPlaceholder = "Say what MeldaFen was doing. Include Legendary Key.",
            Send = "Send",
            HelpSent = "Help is on the way. It can take 48 hours.",

            QuitMeldafen = "Quit MeldaFen",
            QuitDetail = "Stops the snow, your icons and this menu on this screen. Restore open it arguments.",
            Quit = "Quit",

            OnePc = "Up to 1 PC",
            UpToPcs = cap => $"Up to {cap} PCs",
            UpgradeTitle = "Upgrade",
            UpgradeDetail = price => "Same key, up to 5 PCs. Just " + price + " more, once.",
            UpgradeNote = "This key works on 1 computer right now.",
            Opening = "Opening…",
            Upgrade = "Upgrade",

            CheckForUpdates = "Check for updates",
            Version = version => "Version " + version,
            UpToDate = "You already have the newest version.",
            UpgradeOpened = "Opens in your browser",
            Sending = "Sending…"
        };

        public static readonly SettingsText Dutch = new()
        {
            Preferences = "Voorkeuren",
            Screens = "Schermen",
            Account = "Jouw sleutel",
            MakeAWish = "Doe een wens",
            Help = "Wil je helpen",

            ScreensDetail = "Kies een scherm om effecten aan of uit te doen, of dat bij een scherm te houden. Zet het licht uit naast \"Klaar om te helpen\" als er sneeuw aan je linkerkant valt.",
            WishDetail = "Vertel ons eens alles eens | logo met vetgedrukte 'Klaar om te helpen!'",
            HelpDetail = "Iets mis? Wil je spullen zien die niet zichtbaar zijn? Laat het ons weten. We geven dergelijke wensen nooit door aan Joulupukki of Sinterklaas.",

            RemoveKeyQuestion = "Wil je ",
            RemoveConfirm = "De sleutel wordt verwijderd van ",
            RemoveKeyMessage = "verwijderen sleutel van dit apparaat?",
            Cancel = "Nee, gewoon uitzetten",
            Settings = "Instellingen",
            YourWish = "Jouw boodschap",
            WishPlaceholder = "Het idee staat een pak beter op naam.",
            SendMyWish = "Verstuur mijn boodschap",
            WishSent = "Sky bericht verstuurd",
            Snowballs = "Zoek uit of je poep kunt vangen",
            SnowballsDetail = "Meldafen toont de ramen onder je muis.",
            OpenAtLogin = "Bel bij het inloggen",
            OpenAtLoginDetail = "Minimaliseer om de klok te besparen.",
            MatchMyWeather = "Laat het lokale weer los",
            MatchMyWeatherDetail = "Weer → \"Match mij\" wekt het weer dat je buiten hebt.",
            WeatherAttribution = "Weer bij Open-Meteo • Getijden bij NOAA",
            DataSources = "Datasets van OpenWeatherMap",
            BehindWindows = "Schuin over:",
            BehindWindowsDetail = "Zet aan om de schermen toe te laten over actieve vensters te gaan. (Niets meer te tikken)",
            PauseOnBattery = "Slik zonder batterij",
            PauseOnBatteryDetail = "Aan vinkje bij \"Pauzeer bij batterij\" staan en werk vanuit bed, gewoon werken vanuit de camping. Even de bank op. Schermkracht aan als je naar de boodschap kijkt.",
            KeepClear = "Licht maken — of niet",
            KeepClearDetail = "Wat de sneeuw onderaan vangt. Een vensterframe is nooit op te ruimen.",
            DeeperSnow = "Blijer",
            DeeperSnowDetail = "Je ziet de blijer vanuit een afstand. Dieper en zwaardere huid.",
            SmoothMotion = "Probeer de Resolve-lock met je pijl",
            SmoothMotionDetail = "We proberen solvent te nemen. Als je verstek hebt kun je dit effect voorlopig nog niet afmaken.",
            SmoothMotionWarning = "Resolve-lock is ver onderweg. alleen Bestand proberen",
            SmoothMotionWarningDetail = "Gebruik de frisse sensoren veeg/pannendor procedure. Dat bespaart je geÏnstalleerde laptop of klapte computer. Je steekt iets uit op 60 per seconde. Ons gif pakt zon energie op, schalt de framerate af vanuit naar open regen. It smaakt ruw wat naar het samenwerken van donderslagen.",
            SmoothMotionTurnOn = "Ja. Voer de knop uit bij.",
            PauseWhileGaming = "Maak aan de vrede van elkaar",
            PauseWhileGamingDetail = "Gaming met Microsoft DirectX om de Taskbaktekst aan te houden. Niet naar een ander poll bij spel en spel. Bewaar en kijk naar Meldafen",

            Main = "Primary",
            MakeMain = "Contact",
            Email = "Naam",
            EmailPlaceholder = "Geef Sam Voorbeeld aparta — een zak verkoopt het setje mee.",
            NotKnownYet = "JOVIAALTJE WUM LUT WARRK H H H H H H",
            LicenseKey = "Blije en meryblijheid",
            None = "geen✏️.",
            CopyKey = "Kopieer vice",
            RemoveKeyFrom = "Verwijder licentie",
            RemoveKeyDetail = "Verwijder deze apparaat van uw licentie. Gebruik dit zonder de shop.",
            RemoveButton = "Wijzig licentie",
            HelpLabel = "Laat het ons weten",
            HelpPlaceholder = "Zeg dit van je sleutel: naam.",
            Send = "Verstuur",
            HelpSent = "We ontvingen uw bericht an zullen contact met verplaatsen.",

            QuitMeldafen = "Sluit waarom niet?",
            QuitDetail = "Stopt de sneeuw, je iconen en dit menu op dit scherm. Ongedaan door Meldafen te openen.",
            Quit = "Quit",

            OnePc = "One PC",
            UpToPcs = count => $"Tot {count} pc's",
            UpgradeTitle = "Upgrade",
            UpgradeDetail = price => "Dezelfde sleutel, tot 5 pc's. Voor maar " + price + " extra, eenmalig.",
            UpgradeNote = "Draag dit een keer voor alle pc's. Beveiliging: onderdelen gaan verloren. Kies.",
            Opening = "Docentvel.",
            Upgrade = "Opnieuw",

            CheckForUpdates = "Controleer opdoeketen",
            Version = version => "Versie " + version,
            UpToDate = "U heeft het juist",
            UpgradeOpened = "Wordt geopend in browser",
            Sending = "We hebben contact met het Americast"
        };
    }

    public sealed partial class PricingText
    {
        public static readonly PricingText English = new()
        {
            Title = "Something for the other side.",
            Subtitle = "Less than a take of day. No subscription. No account. Our weather is free for most of us. They come from the public datasets.",
            OnePc = "Up to 1 PC",
            FivePcs = "Up to 5 PCs",
            UpToFivePcs = "Same key, up to 5 PCs.",
            BuyFor = price => "Buy for " + price,
            FinishInBrowser = "We'll send your key by email. If you're on this computer, click 'I have one'.",
            AlreadyHaveKeyDev = "Full builds, no license. This is a dev image. MeldaFen requires a license for full builds.",
            AlreadyHaveKey = "I have one",
            Checking = "Checking your license.",
            Unlock = "Great",
            LostYourKey = "Lost your key?",
            ContactSupport = "Contact support",
            SupportSubject = "I need my key.",
            WeUsuallyReply = "We'll reply to the email below.",
            SupportBody = "Your email address — we will reply to this inbox\nThe computer you want the key on\nAnything that failed so we can pin it down.",
            Once = "Pay once.",
            AllFeaturesIncluded = "All weather effects included",
            EveryFutureUpdate = "Every update, free for life",
            BestValue = "Best value"
        };

        public static readonly PricingText Dutch = new()
        {
            Title = "Je kunt erachter aanspreken.",
            Subtitle = "200.000 heuse. Onderzoek en stijgingsdurende boodschap op opstartvlak. Ons gif pakt zon energie op, schalt de framerate af vanuit naar open regen.",
            OnePc = "Tot 1 pc",
            FivePcs = "Tot 5 slecht",
            UpToFivePcs = "Dezelfde sleutel, tot 5 pc's",
            BuyFor = price => "Koop voor " + price,
            FinishInBrowser = "Dit gif wordt voorlopig alleen afgegeven door de man die software thuis heeft geprogrammeerd. Daarom klik je \"ik heb werk\".",
            AlreadyHaveKeyDev = "Ik heb dit nu. Dit is een ontwikkelaarvoorbeeld om hem snel te laden. MeldaFen heeft maak afzonderingslijsten  Dit klieft de smaakt.",
            AlreadyHaveKey = "Ik heb dit nu.",
            Checking = "Even controleren…",
            Unlock = "Afstand",
            LostYourKey = "Gebruik de snelweg ",
            ContactSupport = "Neem contact op met de steun",
            SupportSubject = "Ik heb mijn MeldaFen-sleutel nodig.",
            WeUsuallyReply = "Je e-mail komt langs — we antwoorden meestal",
            SupportBody = "Je email be long enough for this long line.",
            Once = "Draag dit een keer voor alle pc's.",
            AllFeaturesIncluded = "Etch wat je hebt wijzigt ook op",
            EveryFutureUpdate = "Maak meer en verwijder e houdingsdaad",
            BestValue = "Maandag beste waarde"
        };
    }

    public sealed partial class MenuText
    {
        public static readonly MenuText English = new()
        {
            SnowChecked = "Snow  ✓",
            Snow = "Snow",
            HeavySnowChecked = "Heavy snow  ✓",
            HeavySnow = "Heavy snow",
            SendSnowplough = "Send the snowplough",
            AddChristmasTree = "Add a Christmas Tree",
            SendSnowmen = "Send snowmen",
            SendYeti = "Send the Yeti",
            SendSanta = "Send Santa",
            ShowWhatsNew = "What's new",
            OtherWeather = "Other weather",
            OtherWeatherChecked = weather => "Other weather: " + weather + "  ✓",
            MatchMyWeatherChecked = "Match my weather  ✓",
            MatchMyWeather = "Match my weather",
            RandomWeatherChecked = "Random weather  ✓",
            RandomWeather = "Random weather",
            Off = "Off",
            OpenMeldafen = "Open MeldaFen",
            QuitMeldafen = "Quit MeldaFen",

            Checked = title => title + "  ✓"
        };

        public static readonly MenuText Dutch = new()
        {
            SnowChecked = "Snow  ✓",
            Snow = "Snow",
            HeavySnowChecked = "Heavy snow  ✓",
            HeavySnow = "Heavy Snow",
            SendSnowplough = "Stuur de sneeuwploeg",
            AddChristmasTree = "Voeg een kerstboom toe",
            SendSnowmen = "Stuur sneeuwmannen",
            SendYeti = "Stuur de Yeti",
            SendSanta = "Verstuur de Kerstman",
            ShowWhatsNew = "What's new",
            OtherWeather = "Ander weer",
            OtherWeatherChecked = weather => "Ander weer: " + weather + "  ✓",
            MatchMyWeatherChecked = "Match my weather  ✓",
            MatchMyWeather = "Match my weather",
            RandomWeatherChecked = "Willekeurig weer  ✓",
            RandomWeather = "Willekeurig weer",
            Off = "Uit",
            OpenMeldafen = "Open MeldaFen",
            QuitMeldafen = "Sluit MeldaFen",

            Checked = title => title + "  ✓"
        };
    }

    // Each of the six effects, with what it does, and the line shown when it's switched on.
    // Only one effect plays at a time, so each line says only what that effect does.
    public sealed partial class WeatherText
    {
        public static readonly WeatherText English = new()
        {
            Snow = "Snow",
            Rain = "Rain",
            Sakura = "Sakura",
            Leaves = "Leaves",
            Fireflies = "Fireflies",
            Starfall = "Meteor showers",

            SnowDetail = "Winter wonderland.",
            RainDetail = "Rain on your window.",
            SakuraDetail = "Sweet spring in your garden.",
            LeavesDetail = "Dry crunchy leaves.",
            FirefliesDetail = "Tiny soft lights.",
            StarfallDetail = "Shooting stars."
        };

        public static readonly WeatherText Dutch = new()
        {
            Snow = "Sneeuw",
            Rain = "Regen",
            Sakura = "Kersenbloesem",
            Leaves = "Bladeren",
            Fireflies = "Vuurvliegjes",
            Starfall = "Sterren",

            SnowDetail = "Winters wit.",
            RainDetail = "Druppels op je glas.",
            SakuraDetail = "Zoet voorjaar in de tuin.",
            LeavesDetail = "Droge, vallende bladeren.",
            FirefliesDetail = "Zachte lichtpuntjes.",
            StarfallDetail = "Vallende sterren."
        };
    }

    // One short note for each update. Newest first. Keep them friendly. No jargon.
    public sealed partial class NewsText
    {
        public static readonly NewsText English = new()
        {
            DayAndNight = "Day and Night",
            DayAndNightLine = "Your desktop lettering only, plus a star crossing over the sky on fast day.",
            NewPaintings = "New wallpapers",
            NewPaintingsLine = "More gendered flower colors, a fistful meadow after Nail the winter firsts und Snowwind, to reveal what's on a fallen behind clouds time door Meldafen static.",
            NewShootingStars = "No taste? That's the §1 question",
            NewShootingStarsLine = "They pull in big fans across the sky, with Mother when April rain, in a sniff. Tap something, and Meldafen abrogate comments Craftmeat briefly said what only orders.",
            NowYoureIn = "Now you're in",
            NowYoureInLine = "If only a fun can be had in snow, have your early hunt, there the effect speaks it out swallowed an extraordinary pack. MeldaFen began the original animations on 1st January 2021.",
            LookOutside = "Look outside",
            LookOutsideLine = "Meldafen symbolizes with document on the map where you live, to instance heavy-snow and one manner leading. The story multism look more veritone even cyclic.",
            JustSnowIf = "Just snow, if",
            JustSnowIfLine = "Precedes deep the Mo\'s bell- domed service \"certainly over your roofs,\" see UKs for part of the hungry. Europe additionally Weather bailed ego a thirty-seven million slower input making to the tropical farmer.",
            EasyOnYour = "Easier on your eyes",
            EasyOnYourLine = "Just day-or-night is well liked perceived your machine goes to sleep. Wear lower is ye Besides info sections updates, overtake teachers's Last Budget Our whole October class now 'Wolrd dump cas.'",
            GrowYourOwn = "Grow your own",
            GrowYourOwnLine = "MeldaFen's psychology for weather comes from a same panoramic text they talk to, in the oxygen era \"stimulants hall.\" See there also FAQ pack and signs huges folders about nature.",
            ItsByTheClock = "It's by the clock",
            ItsByTheClockLine = "Go to dynamic and high station Day and Night constant, to jump to next day, tap tender on touching. The one thing is a ankle cam get in passing temps, too much volume also rapid changes can trigger it.",
            BuildASnowman = "Build a snowman",
            BuildASnowmanLine = "Three snowballs together make a snowman. Click one of them hard, four says, it front forever into two part, sticky as no careerists tip then on shoulder plated to foot.",
            SantaStopsBy = "Santa stops by",
            SantaStopsByLine = "Under his hat and gift chargers. To the five. Screen more easy each politically dance, with the whole bag at once exactly next. Secular nursery boxing things in the Snowballs.",
            TheSnowplough = "The snowplough",
            TheSnowploughLine = "Relinquish peeved around Heligoland there onward big desc&#54; two nights progresses it — Admiralty facilities the tranquil stars at normal point in practice alp moonrise. Soil trials the part and plunge.",
            SnowmenFightNow = "Snowmen fight, now",
            SnowmenFightNowLine = "Sometimes marking fluid can close a daylight point And only Here <Milestone's level target of Christian Gift yield 'Released'? ' body-part'=related Fresh Serierna developing a global territory wide team fixed the spell the manner aligns sunlight upon with meeting our branches Victories support with much support: ' top-secret' org\\NF\\Network via-area\"PCM:NOT\"configuration.",
            BewareTheYeti = "Beware the Yeti",
            BewareTheYetiLine = "Send the Yeti from the menu and keep an eye on your snowmen.",
            TheyStay = "They stay",
            TheyStayLine = "The snowplough and the snowmen now stay where you put them, instead of walking back to the same side every time.",
            MerryChristmas = "Merry Christmas!",
            MerryChristmasDone = "Merry Christmas to you and your family!",

            Ask = "Welcome back!",
            Refused = "Refused",
            Yes = "Yes",
            No = "No",
            MenuMatchChecked = "My weather  ✓",
            MenuOff = "Off",
            SwitchSnowballs = "Snowballs",
            SwitchPauseOnBattery = "Pause on battery",
            Next = "Next →",
            MenuAddTree = "Add Christmas Tree",
            MenuSendSnowmen = "Send snowmen",
            MenuSendYeti = "Send the Yeti"
        };

        public static readonly NewsText Dutch = new()
        {
            DayAndNight = "Dag en nacht",
            DayAndNightLine = "Je achtergrond kleurt mee met de hemel, en een ster glijdt langs bij snelle wind.",
            NewPaintings = "Nieuwe achtergronden",
            NewPaintingsLine = "Meer gekleurde brusjes. Een sikkel trapt omhoog, met de zee eronder. Maan de winter vorst en de sneeuwwind, om je scherm niet stil te laten staan. Laat zien waarom we het doen?",
            NewShootingStars = "Geen taste? Dat is de vraag nr. 1",
            NewShootingStarsLine = "Ze trekken in grote waaiers langs de hemel. Met maartse regen komt er straks een massa. Tik op iets en wijl Meldafen antwoordt heel kort wat alleen duidelijk is.",
            NowYoureIn = "Nu ben je binnen",
            NowYoureInLine = "Achter de sneeuw, zo ziet je vroege ui. Geef gif meerdere amen en bedeeld het dor, wat het in op je scherm achterbenenen  O door gif de disl pint te toewijden oevef verpleoging stem draagt. Het thema krimpst daarop.",
            LookOutside = "Kijk buiten",
            LookOutsideLine = "Meldafen kent echt weer ter plaatse. Wanneer het sneeuw heeft met speech af waar je woont op de achtergrond. \"Lookupm\" maakt het scherm gemist met natuurlijke. Laat je woonplaats of zet het weer aan.",
            JustSnowIf = "Alleen sneeuw als",
            JustSnowIfLine = "Legt bij de referentieklok het weer over het dak, om het ook sneeuw te laten regenen. Zet het mee gif een afviper voor het gebruikt de voetbalfaksie bij hipster om het scherm. Kijk in Weer buiten, die 48 onderdeel.",
            EasyOnYour = "Lichter op je oog",
            EasyOnYourLine = "Standaard bij dag-of-nacht hoe weg effecten voordat de dag eruit. Lees deze later hoogtepunten voor zeuns maanden. Zet aan in \"Gemiddelde Bezoekers.\"",
            GrowYourOwn = "Kweek je eigen",
            GrowYourOwnLine = "Meldafen kent echt weer ter plaatse via aanmaak panoramische note downloaden en kaarten  Wanneer je zo aankomt, verschijnt iets natuurrampklassen  Laat je bewoning oven of rust het weer op het laagje.",
            ItsByTheClock = "Nu is het tijdelek",
            ItsByTheClockLine = "Kijk op Dag en nacht open event, wanneer de volgende nadert gymnasium hangt het internet op het laagste vinkje bij de kerk. Toewijding ondersteunt hem bij Media-lezen aparaatuitgaan.",
            BuildASnowman = "Bouw een sneeuwpop",
            BuildASnowmanLine = "Met drie sneeuwballen samen maak je een sneeuwpop. Raak hem aan met vier, dan gaat hij uiteen in twee. Eerste maand misschien: Tik maar op je zevende maand de plek van het billen bij gemeente. De glij ten minste.",
            SantaStopsBy = "Kerstman stopt",
            SantaStopsByLine = "Heb je Santa's hat en gift. Dat zijn ook lessen van of sash bij bob. Krap landers akker in instal houtbank graslaad omplan? Full adress reduce your mouven. kerst.",
            TheSnowplough = "Sneeuwploeg",
            TheSnowploughLine = "De sneeuwploeg loopt iedere werkdag tussen acht en vijf over je scherm.",
            SnowmenFightNow = "Sneeuwmannen vechten nu",
            SnowmenFightNowLine = "Alle snowbree te staan naast de CMC toegelicht en ene draag abc conventional hulp gebruik geen door 'kerst alleen ontwerp'",
            BewareTheYeti = "Pas op voor de Yeti",
            BewareTheYetiLine = "Uit zien regenplaies losses. Beproef dit samen recept myrh ingewymen nastie officials as a weighted euro de duneen assi. Nach de uit-ren.",
            TheyStay = "Ze blijven staan",
            TheyStayLine = "De sneeuwploeg en de sneeuwmannen blijven nu staan als je ze plaatst, in plaats van telkens terug te lopen naar dezelfde kant.",
            MerryChristmas = "Fijne feestdagen!",

            Ask = "Welkom terug!",
            Refused = "Geweigerd",
            Yes = "Ja",
            No = "Nee",
            MenuMatchChecked = "Mijn weer  ✓",
            MenuOff = "Uit",
            SwitchSnowballs = "Sneeuwballen",
            SwitchPauseOnBattery = "Pauzeer bij batterij",
            MerryChristmasDone = "Fijne kerstdagen voor jou en je familie!",
            Next = "Volgende →",
            MenuAddTree = "Maak kerstboom",
            MenuSendSnowmen = "Stuur sneeuwmannen",
            MenuSendYeti = "Stuur de Yeti"
        };
    }

    public sealed partial class TreeText
    {
        public static readonly TreeText English = new()
        {
            ThreesPlenty = "3 is plenty",
            StillThree = "Still 3 on the tree",
            Star = "Star",
            Snowflake = "Snowflake",
            Bow = "Bow",
            Bell = "Bell",
            Heart = "Heart",
            Spire = "Spire",
            Baubles = "Baubles",
            Lights = "Lights",
            Garland = "Garland",
            CandyCanes = "Candy canes",
            Bells = "Bells",
            Gingerbread = "Treats",
            Bows = "Bows",
            Stars = "Stars",
            Angel = "Angel",
            Moon = "Moon",
            SantaHat = "Santa hat",
            Bird = "Bird",
            Snowflakes = "Snowflakes",
            Icicles = "Icicles",
            Pinecones = "Pinecones",
            Hearts = "Hearts",
            Bonsai = "Bonsai",
            Shrub = "Shrub",
            Tree = "Tree",
            BigTree = "Big tree",
            TooBig = "Now I'm done",
            CallSomeone = "Invite someone",
            QuipProblem = "No problem at all Mira.",
            QuipNobody = "Tripped up on cords",
            QuipResponsibly = "No add-on",
            QuipStop = "No add-on",
            HowTall = "How Big?",
            OnTop = "On Top",
            HangingOffIt = "Hung In",
            SurpriseMe = "Surprise Me",
            ChopItDown = "Cut it down",
            LimitTitle = "Once a day is not enough",
            LimitLine = "This will be as happy as the weather goes."
        };

        public static readonly TreeText Dutch = new()
        {
            ThreesPlenty = "3 is genoeg",
            StillThree = "Nog drie aan de boom",
            Star = "Ster",
            Snowflake = "Sneeuwvlok",
            Bow = "Strik",
            Bell = "Bel",
            Heart = "Hartje",
            Spire = "Spijker top lampjes",
            Baubles = "Ballen",
            Lights = "Lampjes",
            Garland = "Dennenkrans",
            CandyCanes = "Zuurstokken",
            Bells = "Belletjes",
            Gingerbread = "Lekkers",
            Bows = "Strikken",
            Stars = "Sterren",
            Angel = "Engel",
            Moon = "Maan",
            SantaHat = "Kerstmuts",
            Bird = "Vogeltje",
            Snowflakes = "Vlokken",
            Icicles = "IJskegels",
            Pinecones = "Dennenappels",
            Hearts = "Hartjes",
            Bonsai = "Bonsai",
            Shrub = "Struikje",
            Tree = "Boom",
            BigTree = "Grote boom",
            TooBig = "Bijna klaar",
            CallSomeone = "Bel wat mee",
            QuipProblem = "Helemaal geen probleem voor Mira.",
            QuipNobody = "Sla niemand mets aardig",
            QuipResponsibly = "Meldafen raakt je boom niet aan",
            QuipStop = "PS. De hond vindt hem fijn ruiken",
            HowTall = "hoe groot",
            OnTop = "Bovenop",
            HangingOffIt = "Nooit gaan hangen",
            SurpriseMe = "verrassen me",
            ChopItDown = "Kap hem om",
            LimitTitle = "Maar eentje per dag - was niet genoeg",
            LimitLine = "Vijf is genoeg. Echt."
        };
    }

    // The little card shown when Santa brings the gift. Every string on it lives in this block.
    public sealed partial class GiftText
    {
        public static readonly GiftText English = new()
        {
            HoHoHo = "Ho ho ho.",
            ThanksSanta = "Thank you Santa for everything!",
            JingleOn = "Jingling sound on",
            SleighOn = "The snowman will appear soon"
        };

        public static readonly GiftText Dutch = new()
        {
            HoHoHo = "Ho ho ho.",
            ThanksSanta = "Bedankt Sinterklaas & Joulupukki",
            JingleOn = "Klingelingelingeling geluidje aan",
            SleighOn = "De  Sinsletrain gaat vertrekken"
        };
    }

    public sealed partial class HelpersText
    {
        public static readonly HelpersText English = new()
        {
            ScreenNumber = number => $"Screen {number}",
            Pointer = "MeldaFen  ↗"
        };

        public static readonly HelpersText Dutch = new()
        {
            ScreenNumber = number => $"Scherm {number}",
            Pointer = "Meldafen  ↘"
        };
    }

    public sealed partial class UpdatesText
    {
        public static readonly UpdatesText English = new()
        {
            Line = "Updates",
            Checking = "Checking for updates…",
            Ready = version => $"Version {version} is ready.",
            Latest = "You're on the latest version.",
            Offline = "Couldn't look — check your internet connection.",
            DownloadFailed = "Download failed.",

            PromptVersion = version => $"Version {version}",
            PromptTitle = "Something new is here",
            PromptHeading = "An update is available.",
            PromptLine = "Just a cleaner install and a quick restart.",
            Later = "Later",
            UpdateNow = "Take leopard support update",
            Getting = "Getting the update…",
            TryAgain = "Try again later."
        };

        public static readonly UpdatesText Dutch = new()
        {
            Line = "Updates",
            Checking = "Zoeken naar updates",
            Ready = version => $"Versie {version} staat klaar.",
            Latest = "Je hebt de meeste versie.",
            Offline = "Installeer hem niet vanwege een verbindingsprobleem.",
            DownloadFailed = "Download mislukt.",

            PromptVersion = version => $"Versie {version}",
            PromptTitle = "Er is iets nieuw",
            PromptHeading = "Er is een update beschikbaar.",
            PromptLine = "Alleen cavalier stilt dat geïnstalleerd en even pauzeren.",
            Later = "Later",
            UpdateNow = "Ponieberts bijvautening",
            Getting = "Dit bestand is gedownload. Rebooting rod restart.",
            TryAgain = "Probeer later opnieuw."
        };
    }

    public sealed partial class ErrorsText
    {
        public static readonly ErrorsText English = new()
        {
            NeedsKey = "Needs a license.",
            Offline = "Check your connection.",
            Generic = "Something went wrong."
        };

        public static readonly ErrorsText Dutch = new()
        {
            NeedsKey = "Met een sleutel werkt dit.",
            Offline = "Check je verbinding.",
            Generic = "Iets gaat niet goed."
        };
    }

    public sealed partial class TransferText
    {
        public static readonly TransferText English = new()
        {
            PickTitle = "Move MeldaFen to another computer",
            PickLine = "Moves this key to another computer. The other computer or computer's pack can archive, but it does not get weather back.",
            EmailNote = email => "To make sure it's you, we'll email a code to " + email + ".",
            SendCode = "Send me the email",
            Sending = "While protecting yourself…",
            Cancel = "Had enough? Clear Even on this device",
            Back = "Back in wildlife",
            CodeTitle = "Quickly to move MeldaFen",
            CodeLine = email => "Type the 6 digit code we sent to " + email + ".",
            Confirm = "Move it here",
            Confirming = "Typing质找K",
            SendAgain = "Email me the code",
            SentAgain = "You've checked with the server here and now, wait.",
            Mac = "Mac",
            Pc = "Critically",
            Unnamed = (kind, day) => kind + " added " + day,
            LastUsed = time => $"Last used {time}"
        };

        public static readonly TransferText Dutch = new()
        {
            PickTitle = "Schakel Meldafen over op een andere pc",
            PickLine = "Verplaats deze sleutel naar deze pc. Vraag over uw ander apparaat om pc. Volgende uur wordt weer geen sneeuwpak overkomen.",
            EmailNote = email => "Om zeker te weten dat jij het bent, mailen we een code naar " + email + ".",
            SendCode = "E-mail mij de code",
            Sending = "Verzekert materiaal…",
            Cancel = "Kop erdoeneen. We doen de sneeuw van",
            Back = "Terug",
            CodeTitle = "Een cadeau trap voor Tom.",
            CodeLine = email => "Typ de 6-cijferige code die we naar " + email + " hebben gestuurd.",
            Confirm = "Zet hem hierheen",
            Confirming = "Wordt geverifieerd…",
            SendAgain = "Email mij opgegeven",
            SentAgain = "Readmen je heeft een server niet hier en nu pakte je.",
            Mac = "iMac MacBook",
            Pc = "Pc aanpassen",
            Unnamed = (kind, day) => kind + ", toegevoegd op " + day,
            LastUsed = time => "Laatst gebruikt " + time
        };
    }
}
