/*
 * Holds all the player-facing text shown here as immutable objects, one nested class per screen,
 * window or menu. Each of the fourteen nested classes is split into two partial parts: one
 * declares its members, and the other builds its English and Dutch instances. Every member is a
 * required init-only property, so each object initializer must set all of them, and no value can
 * be changed afterwards. Most members are plain strings. The Func members build a line from a
 * value known only at run time, such as a page number, a price, a version or an email address. The
 * two instances of each class are static readonly fields, created the first time that class's
 * static fields are read and then shared by every reader.
 */
using System;
using System.Globalization;

namespace MeldaFen;

// One place for every word the user reads. Keep player-facing text in here.
public sealed partial class Strings
{
    // Every line of the first welcome screens.
    public sealed partial class OnboardingText
    {
        /// <summary>
        /// These ten title, line and note strings belong to the onboarding pages. Because each one
        /// is required, a member added here must also be set in both the English and the Dutch
        /// initializer further down, or the build stops with a missing-required-member error.
        /// </summary>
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

        /// <summary>
        /// These are the button captions for moving between pages. The arrow in ShowMe is part of
        /// the string itself in both languages.
        /// </summary>
        public required string Back { get; init; }
        public required string Next { get; init; }
        public required string ShowMe { get; init; }
        public required string OkGotIt { get; init; }

        /// <summary>
        /// Clock is fixed text, set to the same value in both languages. Nothing here fills it from
        /// the current time.
        /// </summary>
        public required string Clock { get; init; }
        /// <summary>
        /// There is one pitch per effect, six in all, and they match the six Try lines below member
        /// for member. Adding an effect means adding to both sets, and to both languages.
        /// </summary>
        public required string SnowPitch { get; init; }
        public required string RainPitch { get; init; }
        public required string SakuraPitch { get; init; }
        public required string LeavesPitch { get; init; }
        public required string FirefliesPitch { get; init; }
        public required string StarfallPitch { get; init; }

        /// <summary>
        /// Each Try line is a complete sentence, so it can be passed to OnScreen. OnScreen places
        /// its argument after its own fixed sentence and a single space.
        /// </summary>
        public required string SnowTry { get; init; }
        public required string RainTry { get; init; }
        public required string SakuraTry { get; init; }
        public required string LeavesTry { get; init; }
        public required string FirefliesTry { get; init; }
        public required string StarfallTry { get; init; }

        /// <summary>
        /// Step builds a page counter from two ints, taken in the order (number, count). English
        /// Step(2, 4) gives "2 of 4" and Dutch gives "2 van 4". Neither version checks that number
        /// lies between 1 and count, so any pair is printed as given.
        /// </summary>
        public required Func<int, int, string> Step { get; init; }
        /// <summary>
        /// OnScreen puts a fixed sentence and one space in front of its argument and returns the
        /// joined string. With an empty argument the result ends in that trailing space.
        /// </summary>
        public required Func<string, string> OnScreen { get; init; }   // "It's on your screen..."
    }

    // Everything shown on the home screen, including the card line for each weather.
    public sealed partial class HomeText
    {
        /// <summary>
        /// These are the section captions. The capitals are written into the strings themselves,
        /// and no code here upper-cases them.
        /// </summary>
        public required string Effects { get; init; }
        public required string Wallpapers { get; init; }
        public required string HowTo { get; init; }
        public required string Settings { get; init; }

        /// <summary>
        /// Snow is written in capitals like the captions above, while HeavySnow is in sentence
        /// case. Both are fixed text, unlike WithWeather, which builds its line from a name passed
        /// in.
        /// </summary>
        public required string Snow { get; init; }
        public required string HeavySnow { get; init; }
        /// <summary>
        /// WithWeather lower-cases its argument with invariant culture rules, so the result does
        /// not depend on the machine's culture settings. English WithWeather("Fireflies") gives
        /// "With fireflies". A null argument throws, because ToLowerInvariant is called on it
        /// directly.
        /// </summary>
        public required Func<string, string> WithWeather { get; init; }   // "With snow..."
        /// <summary>
        /// PickAnEffect is a heading, and PickAnEffectLine is the sentence under it. The line
        /// writes the count of six effects into the text rather than taking it as an argument.
        /// </summary>
        public required string PickAnEffect { get; init; }
        public required string PickAnEffectLine { get; init; }
        /// <summary>
        /// There are three separate turn-off or turn-on captions plus On. Each is its own member,
        /// so changing one wording leaves the others as they are.
        /// </summary>
        public required string TurnOff { get; init; }
        public required string TurnOn { get; init; }
        public required string TurnOffEffects { get; init; }
        public required string On { get; init; }

        /// <summary>
        /// These are the wallpaper names and status texts. WallpapersTitle carries its check mark
        /// inside the string, with two spaces before it.
        /// </summary>
        public required string DayAndNight { get; init; }
        public required string Winter { get; init; }
        public required string Spring { get; init; }
        public required string WallpapersTitle { get; init; }
        /// <summary>
        /// WallpaperSet and WallpaperFailed are the two outcome messages for turning wallpapers on.
        /// </summary>
        public required string WallpaperSet { get; init; }
        public required string WallpaperFailed { get; init; }
        /// <summary>
        /// These are the remaining card labels. Several are set on one line in the instances below,
        /// which the object initializer allows in any order.
        /// </summary>
        public required string Rain { get; init; }
        public required string Autumn { get; init; }
        public required string Fireflies { get; init; }
        public required string Stars { get; init; }

        /// <summary>
        /// These are the captions for the window's minimize and close buttons.
        /// </summary>
        public required string Minimize { get; init; }
        public required string Close { get; init; }
        /// <summary>
        /// DayAndNightHelp and ChangesWithTheDay are fixed sentences. Times supplies the label for
        /// one named time of day.
        /// </summary>
        public required string DayAndNightHelp { get; init; }
        public required string ChangesWithTheDay { get; init; }
        /// <summary>
        /// Times maps a time-of-day key to its display label. Matching is exact and case-sensitive,
        /// so "dusk" gives "Dusk", but "Dusk" or any unknown key falls through to the default arm
        /// and comes back unchanged.
        /// </summary>
        public required Func<string, string> Times { get; init; }
        /// <summary>
        /// OrPickATime is the plain caption offered beside the automatic day cycle. It has no
        /// formatter.
        /// </summary>
        public required string OrPickATime { get; init; }
    }

    // The three beats of How to play.
    public sealed partial class HowToText
    {
        /// <summary>
        /// Each beat is a heading followed by a sentence in the member with the same name plus
        /// Line. The first six headings carry their number, 1 to 6, inside the string, while the
        /// headings from ClearTheSnow onward have none.
        /// </summary>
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
        /// <summary>
        /// The Line sentences name settings by their shown captions, such as Behind windows or
        /// Pause on battery. The wording here has to be kept in step with SettingsText by hand.
        /// </summary>
        public required string KeepItBehind { get; init; }
        public required string KeepItBehindLine { get; init; }
        public required string JustSnowNo { get; init; }
        public required string JustSnowNoLine { get; init; }
        public required string SaveYourBattery { get; init; }
        public required string SaveYourBatteryLine { get; init; }

        /// <summary>
        /// ChooseYourScreens and its Line point to the screen choices in Settings. The remaining
        /// members are short captions with no Line partner.
        /// </summary>
        public required string ChooseYourScreens { get; init; }
        public required string ChooseYourScreensLine { get; init; }
        public required string StartHere { get; init; }
        public required string PlayInThe { get; init; }
        public required string PlayNote { get; init; }
        public required string MakeItYours { get; init; }
        /// <summary>
        /// TrayHidden contains a newline character, so it is two lines of text wherever the control
        /// shows line breaks.
        /// </summary>
        public required string TrayHidden { get; init; }
        public required string ShowMe { get; init; }
    }

    // The Settings page.
    public sealed partial class SettingsText
    {
        /// <summary>
        /// These are the top-level section names of the Settings page. Screens, Make a wish and
        /// Help also have a Detail sentence below.
        /// </summary>
        public required string Preferences { get; init; }
        public required string Screens { get; init; }
        public required string Account { get; init; }
        public required string MakeAWish { get; init; }
        public required string Help { get; init; }
        public required string ScreensDetail { get; init; }
        public required string WishDetail { get; init; }
        public required string HelpDetail { get; init; }
        /// <summary>
        /// RemoveKeyQuestion, RemoveKeyMessage, RemoveConfirm and Cancel together make up the
        /// confirmation shown before a key is removed. Cancel is the choice that does not remove
        /// it.
        /// </summary>
        public required string RemoveKeyQuestion { get; init; }
        public required string RemoveConfirm { get; init; }
        public required string RemoveKeyMessage { get; init; }
        public required string Cancel { get; init; }

        /// <summary>
        /// These are the wish form texts: the label, the placeholder, the send button, and WishSent
        /// for after sending.
        /// </summary>
        public required string Settings { get; init; }
        public required string YourWish { get; init; }
        public required string WishPlaceholder { get; init; }
        public required string SendMyWish { get; init; }
        public required string WishSent { get; init; }
        /// <summary>
        /// Each toggle is a name followed by a Detail sentence for the same toggle. The pairs are
        /// matched by name, with the name alone and then the name plus Detail.
        /// </summary>
        public required string Snowballs { get; init; }
        public required string SnowballsDetail { get; init; }
        public required string OpenAtLogin { get; init; }
        public required string OpenAtLoginDetail { get; init; }
        public required string MatchMyWeather { get; init; }
        public required string MatchMyWeatherDetail { get; init; }
        /// <summary>
        /// WeatherAttribution and DataSources are fixed credit lines, not formatted from any data.
        /// </summary>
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
        /// <summary>
        /// The three SmoothMotionWarning strings and SmoothMotionTurnOn make up a warning shown
        /// before the higher frame rate is turned on. SmoothMotionTurnOn is the accept button.
        /// </summary>
        public required string SmoothMotion { get; init; }
        public required string SmoothMotionDetail { get; init; }
        public required string SmoothMotionWarning { get; init; }
        public required string SmoothMotionWarningDetail { get; init; }
        public required string SmoothMotionTurnOn { get; init; }
        public required string PauseWhileGaming { get; init; }
        public required string PauseWhileGamingDetail { get; init; }

        /// <summary>
        /// Main and MakeMain label a screen as the primary one. Email, EmailPlaceholder and
        /// NotKnownYet belong to the account fields.
        /// </summary>
        public required string Main { get; init; }
        public required string MakeMain { get; init; }
        public required string Email { get; init; }
        public required string EmailPlaceholder { get; init; }
        public required string NotKnownYet { get; init; }
        /// <summary>
        /// LicenseKey is the field label. None is the text for when no key is set, and CopyKey is
        /// its copy button.
        /// </summary>
        public required string LicenseKey { get; init; }
        public required string None { get; init; }
        public required string CopyKey { get; init; }
        /// <summary>
        /// These are the texts for freeing this computer's licence. RemoveButton's caption can
        /// differ from RemoveKeyFrom, since each is set separately.
        /// </summary>
        public required string RemoveKeyFrom { get; init; }
        public required string RemoveKeyDetail { get; init; }
        public required string RemoveButton { get; init; }
        public required string HelpLabel { get; init; }
        public required string HelpPlaceholder { get; init; }
        public required string Send { get; init; }
        /// <summary>
        /// HelpSent writes a reply time into the text. Change it in both languages together.
        /// </summary>
        public required string HelpSent { get; init; }

        /// <summary>
        /// QuitMeldafen, QuitDetail and Quit are the heading, explanation and button for quitting
        /// the app.
        /// </summary>
        public required string QuitMeldafen { get; init; }
        public required string QuitDetail { get; init; }
        public required string Quit { get; init; }

        /// <summary>
        /// OnePc carries the singular wording. UpToPcs accepts any int and always writes the
        /// plural, so UpToPcs(1) would read "Up to 1 PCs", which is why the one-PC case has its own
        /// string.
        /// </summary>
        public required string OnePc { get; init; }             // "Up to 1 PC"
        public required Func<int, string> UpToPcs { get; init; } // "Up to 5 PCs"
        public required string UpgradeTitle { get; init; }
        /// <summary>
        /// The price string is inserted exactly as given, so the currency symbol and decimals must
        /// already be in it. English UpgradeDetail("€2.00") gives "Same key, up to 5 PCs. Just
        /// €2.00 more, once.".
        /// </summary>
        public required Func<string, string> UpgradeDetail { get; init; }  // carries the upgrade price
        public required string UpgradeNote { get; init; }
        public required string Opening { get; init; }
        public required string Upgrade { get; init; }

        /// <summary>
        /// Version joins its argument after a fixed word. A null version gives just "Version " in
        /// English, because string concatenation treats null as empty.
        /// </summary>
        public required string CheckForUpdates { get; init; }
        public required Func<string, string> Version { get; init; }
        /// <summary>
        /// UpToDate, UpgradeOpened and Sending are status lines shown after an action. None of them
        /// takes an argument.
        /// </summary>
        public required string UpToDate { get; init; }
        public required string UpgradeOpened { get; init; }
        public required string Sending { get; init; }
    }

    // The pricing page.
    public sealed partial class PricingText
    {
        /// <summary>
        /// Title and Subtitle head the pricing page. OnePc and FivePcs label the two options, and
        /// BestValue marks the five-PC one.
        /// </summary>
        public required string Title { get; init; }
        public required string Subtitle { get; init; }
        public required string OnePc { get; init; }
        public required string FivePcs { get; init; }       // "Up to 5 PCs"
        public required string UpToFivePcs { get; init; }   // "Same key, up to 5 PCs"
        /// <summary>
        /// BuyFor concatenates the price as passed. English BuyFor("$6.99") gives "Buy for $6.99",
        /// and a null price gives "Buy for ".
        /// </summary>
        public required Func<string, string> BuyFor { get; init; }   // carries a price like "$6.99"
        public required string FinishInBrowser { get; init; }
        /// <summary>
        /// AlreadyHaveKeyDev is a separate, longer variant of AlreadyHaveKey worded for a
        /// development build. Each is set on its own.
        /// </summary>
        public required string AlreadyHaveKeyDev { get; init; }
        public required string AlreadyHaveKey { get; init; }
        /// <summary>
        /// Checking is the progress text shown while a pasted key is being verified, and Unlock is
        /// the button that starts that check.
        /// </summary>
        public required string Checking { get; init; }
        public required string Unlock { get; init; }
        /// <summary>
        /// LostYourKey, ContactSupport, SupportSubject, WeUsuallyReply and SupportBody make up the
        /// support path for a lost key.
        /// </summary>
        public required string LostYourKey { get; init; }
        public required string ContactSupport { get; init; }
        public required string SupportSubject { get; init; }
        public required string WeUsuallyReply { get; init; }
        /// <summary>
        /// SupportBody holds several lines separated by \n characters inside one string. The Dutch
        /// version uses three shorter lines.
        /// </summary>
        public required string SupportBody { get; init; }

        // The lines under the buy button.
        public required string Once { get; init; }
        /// <summary>
        /// These lines sit under the buy button with Once, as fixed text.
        /// </summary>
        public required string AllFeaturesIncluded { get; init; }
        public required string EveryFutureUpdate { get; init; }

        // The highlighted five pcs option.
        public required string BestValue { get; init; }
    }

    // Every line in the small tray menu.
    public sealed partial class MenuText
    {
        /// <summary>
        /// Each menu choice comes as a plain caption and a Checked variant that is spelled out in
        /// full with two spaces and a check mark. The Checked formatter at the end of this class
        /// builds the same shape from any title.
        /// </summary>
        public required string SnowChecked { get; init; }
        public required string Snow { get; init; }
        public required string HeavySnowChecked { get; init; }
        public required string HeavySnow { get; init; }
        /// <summary>
        /// These are action items that send or add something. None of them has a checked form.
        /// </summary>
        public required string SendSnowplough { get; init; }
        public required string AddChristmasTree { get; init; }
        public required string SendSnowmen { get; init; }
        public required string SendYeti { get; init; }
        public required string SendSanta { get; init; }
        /// <summary>
        /// ShowWhatsNew opens the news notes described by NewsText.
        /// </summary>
        public required string ShowWhatsNew { get; init; }
        public required string OtherWeather { get; init; }      // The submenu that holds every other weather
        /// <summary>
        /// OtherWeatherChecked joins the weather name without changing its case, so the name
        /// appears exactly as passed.
        /// </summary>
        public required Func<string, string> OtherWeatherChecked { get; init; }   // "Other weather: Fireflies"
        /// <summary>
        /// MatchMyWeather and RandomWeather each come with a written-out checked twin, like Snow
        /// and HeavySnow above.
        /// </summary>
        public required string MatchMyWeatherChecked { get; init; }
        public required string MatchMyWeather { get; init; }
        public required string RandomWeatherChecked { get; init; }
        public required string RandomWeather { get; init; }
        /// <summary>
        /// Off, OpenMeldafen and QuitMeldafen are plain captions with no checked form.
        /// </summary>
        public required string Off { get; init; }
        public required string OpenMeldafen { get; init; }
        public required string QuitMeldafen { get; init; }

        /// <summary>
        /// Checked appends two spaces and a check mark, the same suffix the fixed Checked strings
        /// spell out. Checked("Rain") gives "Rain  ✓", and a null title gives just the suffix.
        /// </summary>
        public required Func<string, string> Checked { get; init; }
    }

    // One line about each weather: "What it does".
    public sealed partial class WeatherText
    {
        /// <summary>
        /// There are six display names, one per effect. The shown text need not match the member
        /// name; English Starfall, for example, is "Meteor showers".
        /// </summary>
        public required string Snow { get; init; }
        public required string Rain { get; init; }
        public required string Sakura { get; init; }
        public required string Leaves { get; init; }
        public required string Fireflies { get; init; }
        public required string Starfall { get; init; }
        /// <summary>
        /// The six Detail lines follow the same order as the names above and pair with them by
        /// member name.
        /// </summary>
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
        /// <summary>
        /// Each note is a heading paired with a sentence in the member of the same name plus Line.
        /// MerryChristmas has no Line partner and uses MerryChristmasDone instead.
        /// </summary>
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
        /// <summary>
        /// MerryChristmas and MerryChristmasDone are separate members, so the heading and the
        /// closing wish can be worded apart.
        /// </summary>
        public required string MerryChristmas { get; init; }

        /// <summary>
        /// Ask is the question shown on return, Yes and No are its answers, and Refused labels the
        /// declined case.
        /// </summary>
        public required string Ask { get; init; }
        public required string Refused { get; init; }
        public required string Yes { get; init; }
        public required string No { get; init; }
        /// <summary>
        /// These members hold their own copies of menu and setting wording, some of it shorter than
        /// the captions in MenuText and SettingsText. Changing a label there leaves these as they
        /// are.
        /// </summary>
        public required string MenuMatchChecked { get; init; }
        public required string MenuOff { get; init; }
        public required string SwitchSnowballs { get; init; }
        public required string SwitchPauseOnBattery { get; init; }
        public required string MerryChristmasDone { get; init; }
        /// <summary>
        /// Next carries its arrow inside the string in both languages.
        /// </summary>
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

        /// <summary>
        /// Star through Spire name single ornaments. Baubles through Hearts name sets of many, and
        /// Gingerbread is shown as a general word for treats.
        /// </summary>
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

        /// <summary>
        /// Bonsai, Shrub, Tree and BigTree are the sizes in growing order. TooBig and CallSomeone
        /// are the texts for going past the largest size.
        /// </summary>
        public required string Bonsai { get; init; }
        public required string Shrub { get; init; }
        public required string Tree { get; init; }
        public required string BigTree { get; init; }
        public required string TooBig { get; init; }
        public required string CallSomeone { get; init; }

        /// <summary>
        /// These four short quips are fixed lines with no formatter. The Dutch set differs in
        /// wording, line by line.
        /// </summary>
        public required string QuipProblem { get; init; }
        public required string QuipNobody { get; init; }
        public required string QuipResponsibly { get; init; }
        public required string QuipStop { get; init; }
        /// <summary>
        /// HowTall, OnTop and HangingOffIt are section labels for size, topper and hanging
        /// decorations.
        /// </summary>
        public required string HowTall { get; init; }
        public required string OnTop { get; init; }
        public required string HangingOffIt { get; init; }
        /// <summary>
        /// SurpriseMe and ChopItDown are button captions.
        /// </summary>
        public required string SurpriseMe { get; init; }
        public required string ChopItDown { get; init; }
        /// <summary>
        /// The number three is written into LimitTitle and LimitLine, and into ThreesPlenty and
        /// StillThree. None of them takes the limit as an argument, so all four are plain text.
        /// </summary>
        public required string LimitTitle { get; init; }
        public required string LimitLine { get; init; }
    }

    // The little card that greets you in Santa's Hat.
    public sealed partial class GiftText
    {
        /// <summary>
        /// These are four fixed lines for the gift card. There are no formatters, so nothing on the
        /// card varies with data.
        /// </summary>
        public required string HoHoHo { get; init; }
        public required string ThanksSanta { get; init; }
        public required string JingleOn { get; init; }
        public required string SleighOn { get; init; }
    }

    // Words the little helper windows use.
    public sealed partial class HelpersText
    {
        /// <summary>
        /// ScreenNumber prints the int as given, so whether screens count from zero or from one is
        /// decided by the caller.
        /// </summary>
        public required Func<int, string> ScreenNumber { get; init; }   // "Screen 2"
        /// <summary>
        /// Pointer includes an arrow character inside the string.
        /// </summary>
        public required string Pointer { get; init; }
    }

    // The "you have the latest version" pop-up.
    public sealed partial class UpdatesText
    {
        /// <summary>
        /// Line is the heading, and Checking, Ready, Latest, Offline and DownloadFailed are the
        /// possible status lines under it. Only Ready takes an argument.
        /// </summary>
        public required string Line { get; init; }
        public required string Checking { get; init; }
        public required Func<string, string> Ready { get; init; }   // "Version 1.18 is ready."
        public required string Latest { get; init; }
        public required string Offline { get; init; }
        public required string DownloadFailed { get; init; }

        // The pop-up that asks before an update happens.
        public required Func<string, string> PromptVersion { get; init; }   // "Version 1.18"
        /// <summary>
        /// PromptTitle, PromptHeading and PromptLine are fixed, and PromptVersion supplies the
        /// version line.
        /// </summary>
        public required string PromptTitle { get; init; }
        public required string PromptHeading { get; init; }
        public required string PromptLine { get; init; }
        /// <summary>
        /// Later and UpdateNow are the two choices. Getting is shown while the update is fetched,
        /// and TryAgain after it fails.
        /// </summary>
        public required string Later { get; init; }
        public required string UpdateNow { get; init; }
        public required string Getting { get; init; }
        public required string TryAgain { get; init; }
    }

    // Messages shown when something quietly fails, so the panel is never left blank.
    public sealed partial class ErrorsText
    {
        /// <summary>
        /// All three messages are fixed strings with no formatter, so none of them carries detail
        /// about the failure itself.
        /// </summary>
        public required string NeedsKey { get; init; }   // Effects and wallpapers, which need the licence.
        public required string Offline { get; init; }     // The license check could not reach the server.
        public required string Generic { get; init; }     // Everything else.
    }

    // The pop-up that moves a licence between computers.
    public sealed partial class TransferText
    {
        /// <summary>
        /// PickTitle, PickLine, EmailNote and SendCode belong to the first step, where a computer
        /// is picked and a code is emailed. CodeTitle, CodeLine, Confirm and SendAgain belong to
        /// the second step, where that code is entered.
        /// </summary>
        public required string PickTitle { get; init; }
        public required string PickLine { get; init; }
        /// <summary>
        /// EmailNote inserts the address as given, between a fixed opening and a full stop. A null
        /// address leaves a gap before the full stop.
        /// </summary>
        public required Func<string, string> EmailNote { get; init; }
        public required string SendCode { get; init; }
        public required string Sending { get; init; }
        public required string Cancel { get; init; }
        public required string Back { get; init; }
        public required string CodeTitle { get; init; }
        /// <summary>
        /// CodeLine writes the code length of six digits into the text, in both languages, rather
        /// than taking it as an argument.
        /// </summary>
        public required Func<string, string> CodeLine { get; init; }
        public required string Confirm { get; init; }
        public required string Confirming { get; init; }
        /// <summary>
        /// SendAgain is the resend button, and SentAgain confirms that a new code went out.
        /// </summary>
        public required string SendAgain { get; init; }
        public required string SentAgain { get; init; }
        public required string Mac { get; init; }                       // kind: this computer is an iMac, MacBook or Mac
        public required string Pc { get; init; }                        // kind: this computer is a PC
        /// <summary>
        /// Unnamed takes two arguments in the order (kind, day), usually Mac or Pc first, and joins
        /// them with fixed words. English Unnamed(Pc, day) gives "PC added " followed by the day
        /// text exactly as passed.
        /// </summary>
        public required Func<string, string, string> Unnamed { get; init; }  // unnamed computer, the date it was added
        /// <summary>
        /// LastUsed interpolates a string, so the time text appears exactly as passed, and a null
        /// time leaves "Last used " on its own.
        /// </summary>
        public required Func<string, string> LastUsed { get; init; }    // the time it was last used
    }

    public sealed partial class OnboardingText
    {
        /// <summary>
        /// This instance is built once, with a target-typed new and an object initializer that sets
        /// every required member. Leaving one out is a compile error rather than a blank line at
        /// run time.
        /// </summary>
        public static readonly OnboardingText English = new()
        {
            LanguageTitle = "Language",
            LanguageNote = "Everything is shown in this language. You can change it any time in Settings.",
            WelcomeTitle = "Welcome",
            WelcomeLine = "MeldaFen puts weather such as snow over or under everything you do.",
            WallpapersTitle = "Wallpapers that match the hour",
            WallpapersLine = "Day, night, every season, and a shooting star across the sky.",
            WallpapersNote = "Using your own wallpaper? We won't overwrite it. We'll show you how to put it back safely, and keep a copy for you.",
            DoneTitle = "You can see it now",
            DoneLine = "MeldaFen puts weather such as snow over or under everything you do.",
            DoneNote = "Change the weather from the snowflake by the clock, or start rolling snowballs.",
            Back = "Back",
            Next = "Next",
            ShowMe = "Show me →",
            OkGotIt = "OK, got it",

            Clock = "9:41",
            SnowPitch = "Christmas in one movement.",
            RainPitch = "A shower against your windows.",
            SakuraPitch = "Soft, spring around the corner.",
            LeavesPitch = "Dry leaves on the breeze.",
            FirefliesPitch = "Little lights that breathe.",
            StarfallPitch = "Stars raining everywhere.",

            SnowTry = "Drag through the snow to roll a snowball.",
            RainTry = "A whole shower was already waiting.",
            SakuraTry = "Little, soft petals in the bright sun.",
            LeavesTry = "The leaves drift down onto your windows.",
            FirefliesTry = "Lights rise from the dark and slowly fade.",
            StarfallTry = "Shooting stars are rare. Keep an eye on the sky.",

            Step = (number, count) => $"{number} of {count}",
            OnScreen = tryIt => $"It's on your screen right now. {tryIt}"
        };

        /// <summary>
        /// This instance mirrors English member by member. Clock is kept as the same text, and Step
        /// and OnScreen take the same arguments in the same order.
        /// </summary>
        public static readonly OnboardingText Dutch = new()
        {
            LanguageTitle = "Taal",
            LanguageNote = "Alles staat in deze taal. Je kunt hem altijd wijzigen via Instellingen.",
            WelcomeTitle = "Welkom",
            WelcomeLine = "MeldaFen zet weerseffecten zoals sneeuw over of onder alles dat je doet.",
            WallpapersTitle = "Achtergronden die bij het uur passen",
            WallpapersLine = "Dag, nacht, elk seizoen, en een ster die langs de hemel glijdt.",
            WallpapersNote = "Gebruik je nu een eigen achtergrond? Dat wordt niet overschreven. Wij laten je zien hoe je het veilig ongedaan maakt, en we bewaren een kopie voor je.",
            DoneTitle = "Je kunt het nu zien",
            DoneLine = "MeldaFen zet weerseffecten zoals sneeuw over of onder alles dat je doet.",
            DoneNote = "Kies het weer via het sneeuwvlokje bij de klok, of begin sneeuwballen te rollen.",
            Back = "Terug",
            Next = "Volgende",
            ShowMe = "Laat het zien →",
            OkGotIt = "OK, begrepen",

            Clock = "9:41",
            SnowPitch = "Kerstsfeer in een beweging.",
            RainPitch = "Druppels tegen een venster.",
            SakuraPitch = "Zacht, voorjaar om de hoek.",
            LeavesPitch = "Droge bladeren over het scherm.",
            FirefliesPitch = "Licht dat ademt.",
            StarfallPitch = "Sterren die overal vallen.",

            SnowTry = "Sleep door de sneeuw om een sneeuwbal te rollen.",
            RainTry = "Er stond al een hele bui te wachten.",
            SakuraTry = "Kleine, zachte bloemblaadjes in heldere zon.",
            LeavesTry = "De bladeren dwarrelen neer op je vensters.",
            FirefliesTry = "Lichtjes stijgen op uit het donker en doven langzaam uit.",
            StarfallTry = "Vallende sterren zijn zeldzaam. Houd de lucht in de gaten.",

            Step = (number, count) => $"{number} van {count}",
            OnScreen = tryIt => $"Je ziet het nu live op je scherm. {tryIt}"
        };
    }

    public sealed partial class HomeText
    {
        /// <summary>
        /// Several lines here set more than one member; initializer order has no effect on the
        /// object. WithWeather lower-cases before joining, so
        /// WithWeather(WeatherText.English.Fireflies) gives "With fireflies".
        /// </summary>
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
            PickAnEffectLine = "Click one of the six to start. Only one plays at a time.",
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

        /// <summary>
        /// This instance sets On after the weather labels, unlike English, which does not matter to
        /// the compiler. Times recognises the same eight keys as English and returns any other key
        /// unchanged, so "noon" gives "noon".
        /// </summary>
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
            PickAnEffectLine = "Klik op een van de zes om te starten. Er speelt er steeds maar één.",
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
        /// <summary>
        /// Here the step numbers of the first six headings live inside the text, so inserting a
        /// step means renumbering the strings after it by hand, in both languages.
        /// </summary>
        public static readonly HowToText English = new()
        {
            FindTheMenu = "1. Find the menu",
            FindTheMenuLine = "MeldaFen's snowflake sits by the clock. Click it for everything.",
            BuildASnowman = "2. Build a snowman",
            BuildASnowmanLine = "Snow gathers into snowballs. Stack three to make a snowman.",
            ThrowASnowball = "3. Throw a snowball",
            ThrowASnowballLine = "Drag a snowball and let go quickly to throw it.",
            SaveYourSnowman = "4. Save your snowman",
            SaveYourSnowmanLine = "Then it stays. It comes back exactly where you left it.",
            OpenSantasGift = "5. Open Santa's gift",
            OpenSantasGiftLine = "Once a day Santa leaves a gift on the taskbar. Click to open it.",
            GrowATree = "6. Grow a tree",
            GrowATreeLine = "Grow a Christmas tree from the menu and decorate it.",
            ClearTheSnow = "Clear the snow",
            ClearTheSnowLine = "When snow gets deep, the snowplough comes. You can send it from the menu too.",
            MatchTheWeather = "Make it match",
            MatchTheWeatherLine = "Match my weather makes your screen copy the sky outside.",
            KeepItBehind = "Keep it behind",
            KeepItBehindLine = "Turn on Behind windows in Settings to keep the weather under every app.",
            JustSnowNo = "Just snow, no snowballs",
            JustSnowNoLine = "Turn off Snowballs in Settings to just watch the snow.",
            SaveYourBattery = "Save your battery",
            SaveYourBatteryLine = "Turn on Pause on battery to save power.",

            ChooseYourScreens = "Choose your screens",
            ChooseYourScreensLine = "Choose in Settings which screens get weather and which is main.",
            StartHere = "Start here",
            PlayInThe = "Play in the snow",
            PlayNote = "When it snows",
            MakeItYours = "Make it yours",
            TrayHidden = "Find\nMeldaFen by the clock.",
            ShowMe = "Show me →"
        };

        /// <summary>
        /// The Dutch headings keep the same 1 to 6 numbering as English.
        /// </summary>
        public static readonly HowToText Dutch = new()
        {
            FindTheMenu = "1. Zoek het menu",
            FindTheMenuLine = "Het sneeuwvlokje van MeldaFen zit naast de klok. Klik erop voor alles.",
            BuildASnowman = "2. Maak een sneeuwpop",
            BuildASnowmanLine = "Sneeuw vormt sneeuwballen. Stapel er drie tot een sneeuwpop.",
            ThrowASnowball = "3. Gooi een sneeuwbal",
            ThrowASnowballLine = "Sleep een sneeuwbal en laat snel los om te gooien.",
            SaveYourSnowman = "4. Bewaar je sneeuwpop",
            SaveYourSnowmanLine = "Dan verdwijnt hij niet meer. Hij komt terug precies waar je hem achterliet.",
            OpenSantasGift = "5. Open het cadeau van Santa",
            OpenSantasGiftLine = "Elke dag laat de Kerstman een cadeau op de taakbalk achter. Klik om het te openen.",
            GrowATree = "6. Laat een boom groeien",
            GrowATreeLine = "Laat via het menu een kerstboom groeien en versier hem.",
            ClearTheSnow = "Maak de sneeuw weg",
            ClearTheSnowLine = "Ligt de sneeuw hoog, dan komt de sneeuwploeg. Je kunt hem ook via het menu sturen.",
            MatchTheWeather = "Het weer moet passen",
            MatchTheWeatherLine = "Weer zoals buiten laat je scherm de lucht van buiten overnemen.",
            KeepItBehind = "Houd het achter",
            KeepItBehindLine = "Zet Achter vensters aan, dan blijft het weer onder elke app.",
            JustSnowNo = "Alleen sneeuw, geen sneeuwballen",
            JustSnowNoLine = "Zet Sneeuwballen uit om alleen naar de sneeuw te kijken.",
            SaveYourBattery = "Bewaar je batterij",
            SaveYourBatteryLine = "Zet Pauzeer bij batterij aan om stroom te sparen.",

            ChooseYourScreens = "Kies je schermen",
            ChooseYourScreensLine = "Kies in Instellingen welke schermen het weer krijgen en welk het hoofdscherm is.",
            StartHere = "Begin hier",
            PlayInThe = "Speel in de sneeuw",
            PlayNote = "Als het sneeuwt",
            MakeItYours = "Maak het helemaal van jou",
            TrayHidden = "Je vindt\nMeldafen bij de klok.",
            ShowMe = "Laat het me zien →"
        };
    }

    public sealed partial class SettingsText
    {
        /// <summary>
        /// UpToPcs and UpgradeDetail are the formatters in this instance. UpToPcs(5) gives "Up to 5
        /// PCs", and UpgradeDetail wraps the given price between two fixed phrases.
        /// </summary>
        public static readonly SettingsText English = new()
        {
            Preferences = "Preferences",
            Screens = "Screens",
            Account = "Account",
            MakeAWish = "Make a wish",
            Help = "Help",

            ScreensDetail = "Choose a screen to turn effects on or off, or keep it in front. Switch re-pinned next to 'Keep text in view' when snow falls on your left.",
            WishDetail = "Tell us what MeldaFen should do. We read every wish.",
            HelpDetail = "Something wrong? Want something that isn't there? Tell us. We never give such wishes to Joulupukki or Sinterklaas.",

            RemoveKeyQuestion = "Remove the key from this PC?",
            RemoveConfirm = "Remove",
            RemoveKeyMessage = "Remove this key from this device?",
            Cancel = "No, just turn off",
            Settings = "Settings",
            YourWish = "Your wish",
            WishPlaceholder = "The more love, the nicer the welcome.",
            SendMyWish = "Send my wish",
            WishSent = "Your wish is on its way.",
            Snowballs = "Snowballs",
            SnowballsDetail = "Roll, stack and throw snowballs.",
            OpenAtLogin = "Start when Windows starts",
            OpenAtLoginDetail = "Open MeldaFen when Windows starts.",
            MatchMyWeather = "Match my weather",
            MatchMyWeatherDetail = "Weather ▸ \"Match my weather\", then start it. We'll show you the current weather.",
            WeatherAttribution = "Weather by Open-Meteo · Tides by NOAA",
            DataSources = "Data from OpenWeatherMap",
            BehindWindows = "Behind windows",
            BehindWindowsDetail = "Keeps the weather on your wallpaper, under every app.",
            PauseOnBattery = "Pause on battery",
            PauseOnBatteryDetail = "Pauses the weather to save power when unplugged.",
            KeepClear = "Keep windows clear",
            KeepClearDetail = "No snow piles up on windows or the taskbar.",
            DeeperSnow = "Deeper snow",
            DeeperSnowDetail = "Snow piles up about twice as high.",
            SmoothMotion = "120 fps",
            SmoothMotionDetail = "Smoother weather on 120 or 144 Hz screens.",
            SmoothMotionWarning = "120 fps may be too much for this PC",
            SmoothMotionWarningDetail = "The graphics card works twice as hard; the weather may stutter.",
            SmoothMotionTurnOn = "Turn on anyway",
            PauseWhileGaming = "Fade away while gaming",
            PauseWhileGamingDetail = "While playing a DirectX game, the effects fade out after a second and come back a few seconds later. Turning one on again keeps it there for that game.",

            Main = "Primary",
            MakeMain = "Make it primary",
            Email = "Email",
            EmailPlaceholder = "So we can reply to you",
            NotKnownYet = "not known yet",
            LicenseKey = "License key",
            None = "None",
            CopyKey = "Copy key",
            RemoveKeyFrom = "Remove key from this PC",
            RemoveKeyDetail = "Frees this computer's licence to use on another computer.",
            RemoveButton = "Move licence",
            HelpLabel = "Get help",
            HelpPlaceholder = "Tell us what happened and what MeldaFen was doing.",
            Send = "Send",
            HelpSent = "Help is on the way. It can take 48 hours.",

            QuitMeldafen = "Quit MeldaFen",
            QuitDetail = "Stops the weather and visitors. Open MeldaFen again to bring them back.",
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

        /// <summary>
        /// UpToPcs names its parameter count rather than cap. A lambda parameter name is local to
        /// the lambda and does not affect callers, and UpToPcs(5) gives "Tot 5 pc's".
        /// </summary>
        public static readonly SettingsText Dutch = new()
        {
            Preferences = "Voorkeuren",
            Screens = "Schermen",
            Account = "Account",
            MakeAWish = "Doe een wens",
            Help = "Hulp",

            ScreensDetail = "Kies een scherm om effecten aan of uit te doen, of dat bij een scherm te houden. Zet het licht uit naast \"Klaar om te helpen\" als er sneeuw aan je linkerkant valt.",
            WishDetail = "Vertel wat MeldaFen zou moeten kunnen. We lezen elke wens.",
            HelpDetail = "Iets mis? Wil je spullen zien die niet zichtbaar zijn? Laat het ons weten. We geven dergelijke wensen nooit door aan Joulupukki of Sinterklaas.",

            RemoveKeyQuestion = "Sleutel van deze pc verwijderen?",
            RemoveConfirm = "Verwijderen",
            RemoveKeyMessage = "MeldaFen stopt op deze pc en zijn plek op je sleutel komt vrij.",
            Cancel = "Nee, gewoon uitzetten",
            Settings = "Instellingen",
            YourWish = "Jouw boodschap",
            WishPlaceholder = "Wat zou MeldaFen moeten kunnen?",
            SendMyWish = "Verstuur mijn boodschap",
            WishSent = "Je wens is onderweg.",
            Snowballs = "Sneeuwballen",
            SnowballsDetail = "Sneeuwballen rollen, stapelen en gooien.",
            OpenAtLogin = "Openen bij aanmelden",
            OpenAtLoginDetail = "Opent MeldaFen als Windows start.",
            MatchMyWeather = "Weer zoals buiten",
            MatchMyWeatherDetail = "Weer → \"Match mij\" wekt het weer dat je buiten hebt.",
            WeatherAttribution = "Weer bij Open-Meteo • Getijden bij NOAA",
            DataSources = "Datasets van OpenWeatherMap",
            BehindWindows = "Achter vensters",
            BehindWindowsDetail = "Houdt het weer op je achtergrond, onder elke app.",
            PauseOnBattery = "Pauzeer bij batterij",
            PauseOnBatteryDetail = "Pauzeert het weer om stroom te sparen zonder stekker.",
            KeepClear = "Houd vensters vrij",
            KeepClearDetail = "Er blijft geen sneeuw op vensters of de taakbalk liggen.",
            DeeperSnow = "Diepere sneeuw",
            DeeperSnowDetail = "Sneeuw stapelt zich ongeveer twee keer zo hoog op.",
            SmoothMotion = "120 fps",
            SmoothMotionDetail = "Vloeiender weer op schermen van 120 of 144 Hz.",
            SmoothMotionWarning = "120 fps is misschien te veel voor deze pc",
            SmoothMotionWarningDetail = "De videokaart werkt twee keer zo hard; het weer kan haperen.",
            SmoothMotionTurnOn = "Toch aanzetten",
            PauseWhileGaming = "Vervagen tijdens het gamen",
            PauseWhileGamingDetail = "Tijdens een DirectX-game vervagen de effecten even en komen ze daarna terug.",

            Main = "Primary",
            MakeMain = "Instellen als hoofdscherm",
            Email = "E-mail",
            EmailPlaceholder = "Zodat we je kunnen antwoorden",
            NotKnownYet = "nog niet bekend",
            LicenseKey = "Licentiesleutel",
            None = "Geen",
            CopyKey = "Kopieer sleutel",
            RemoveKeyFrom = "Verwijder licentie",
            RemoveKeyDetail = "Maakt de plek van deze computer vrij voor een andere.",
            RemoveButton = "Wijzig licentie",
            HelpLabel = "Laat het ons weten",
            HelpPlaceholder = "Vertel wat er gebeurde en wat MeldaFen deed.",
            Send = "Verstuur",
            HelpSent = "Hulp is onderweg. We antwoorden meestal binnen 48 uur.",

            QuitMeldafen = "Sluit MeldaFen",
            QuitDetail = "Stopt de sneeuw, je iconen en dit menu op dit scherm. Ongedaan door Meldafen te openen.",
            Quit = "Quit",

            OnePc = "One PC",
            UpToPcs = count => $"Tot {count} pc's",
            UpgradeTitle = "Upgrade",
            UpgradeDetail = price => "Dezelfde sleutel, tot 5 pc's. Voor maar " + price + " extra, eenmalig.",
            UpgradeNote = "Deze sleutel werkt nu op 1 computer.",
            Opening = "Wordt geopend…",
            Upgrade = "Upgraden",

            CheckForUpdates = "Zoek naar updates",
            Version = version => "Versie " + version,
            UpToDate = "Je hebt al de nieuwste versie.",
            UpgradeOpened = "Wordt geopend in browser",
            Sending = "Versturen…"
        };
    }

    public sealed partial class PricingText
    {
        /// <summary>
        /// Only BuyFor is a formatter here. Every other line, including the multi-line SupportBody,
        /// is fixed text.
        /// </summary>
        public static readonly PricingText English = new()
        {
            Title = "Unlock MeldaFen",
            Subtitle = "Pay once. No subscription, no account.",
            OnePc = "Up to 1 PC",
            FivePcs = "Up to 5 PCs",
            UpToFivePcs = "Same key, up to 5 PCs.",
            BuyFor = price => "Buy for " + price,
            FinishInBrowser = "Finish in your browser, then paste the key we email you.",
            AlreadyHaveKeyDev = "Full builds, no license. This is a dev image. MeldaFen requires a license for full builds.",
            AlreadyHaveKey = "I have one",
            Checking = "Checking your license.",
            Unlock = "Unlock",
            LostYourKey = "Lost your key?",
            ContactSupport = "Contact support",
            SupportSubject = "I need my key.",
            WeUsuallyReply = "We usually reply within a day.",
            SupportBody = "Your email address — we will reply to this inbox\nThe computer you want the key on\nAnything that failed so we can pin it down.",
            Once = "Pay once.",
            AllFeaturesIncluded = "All weather effects included",
            EveryFutureUpdate = "Every update, free for life",
            BestValue = "Best value"
        };

        /// <summary>
        /// BuyFor keeps the same shape as in English, with a fixed lead-in followed by the price
        /// unchanged. A price of "$6.99" gives "Koop voor $6.99".
        /// </summary>
        public static readonly PricingText Dutch = new()
        {
            Title = "Ontgrendel MeldaFen",
            Subtitle = "Eenmalig betalen. Geen abonnement, geen account.",
            OnePc = "Tot 1 pc",
            FivePcs = "Tot 5 pc's",
            UpToFivePcs = "Dezelfde sleutel, tot 5 pc's",
            BuyFor = price => "Koop voor " + price,
            FinishInBrowser = "Rond de aankoop af in je browser en plak hier de sleutel die we je mailen.",
            AlreadyHaveKeyDev = "Ik heb dit nu. Dit is een ontwikkelaarvoorbeeld om hem snel te laden. MeldaFen heeft maak afzonderingslijsten  Dit klieft de smaakt.",
            AlreadyHaveKey = "Ik heb dit nu.",
            Checking = "Even controleren…",
            Unlock = "Ontgrendelen",
            LostYourKey = "Sleutel kwijt?",
            ContactSupport = "Neem contact op met de steun",
            SupportSubject = "Ik heb mijn MeldaFen-sleutel nodig.",
            WeUsuallyReply = "We antwoorden meestal binnen een dag.",
            SupportBody = "Je e-mailadres\nDe computer voor de sleutel\nWat er misging",
            Once = "Eenmalig",
            AllFeaturesIncluded = "Alle weereffecten inbegrepen",
            EveryFutureUpdate = "Elke update, voor altijd gratis",
            BestValue = "Voordeligst"
        };
    }

    public sealed partial class MenuText
    {
        /// <summary>
        /// Each checked caption here ends with the same two spaces and check mark that Checked
        /// appends, so a caption built with Checked from Snow matches SnowChecked exactly.
        /// </summary>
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

        /// <summary>
        /// OtherWeatherChecked keeps the English shape with a Dutch lead-in.
        /// OtherWeatherChecked("Regen") gives "Ander weer: Regen  ✓".
        /// </summary>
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
        /// <summary>
        /// The member names are the keys code uses. The shown text can differ from them, as
        /// Starfall shows "Meteor showers".
        /// </summary>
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

        /// <summary>
        /// The Dutch names follow the same six members, each with its Detail line.
        /// </summary>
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
        /// <summary>
        /// The initializer sets every NewsText member. MerryChristmasDone sits with the headings
        /// here, but among the prompt strings in the Dutch instance, and either order gives the
        /// same object.
        /// </summary>
        public static readonly NewsText English = new()
        {
            DayAndNight = "Day and Night",
            DayAndNightLine = "Every wallpaper now follows the time of day.",
            NewPaintings = "New wallpapers",
            NewPaintingsLine = "New Stars, Spring and Autumn paintings.",
            NewShootingStars = "More shooting stars",
            NewShootingStarsLine = "More stars fall, and they look like the painted ones.",
            NowYoureIn = "Now you're in charge",
            NowYoureInLine = "Send the Yeti with no snowman around and it chops your newest tree.",
            LookOutside = "Look outside",
            LookOutsideLine = "Match my weather copies the sky outside.",
            JustSnowIf = "Just snow, if you like",
            JustSnowIfLine = "Turn off Snowballs if you just want snow.",
            EasyOnYour = "Easy on your battery",
            EasyOnYourLine = "Turn on Pause on battery to save power.",
            GrowYourOwn = "Grow your own",
            GrowYourOwnLine = "Grow trees from the menu and dress them up.",
            ItsByTheClock = "It's by the clock",
            ItsByTheClockLine = "Anyone can send snowmen or the Yeti from the snowflake by the clock.",
            BuildASnowman = "Build a snowman",
            BuildASnowmanLine = "Stack snowballs into snowmen. Throw them hard and they break.",
            SantaStopsBy = "Santa stops by",
            SantaStopsByLine = "Once a day Santa leaves a gift with a quote.",
            TheSnowplough = "The snowplough",
            TheSnowploughLine = "When snow gets deep, a snowplough clears it.",
            SnowmenFightNow = "Snowmen fight, now",
            SnowmenFightNowLine = "Now and then two snowmen have a snowball fight.",
            BewareTheYeti = "Beware the Yeti",
            BewareTheYetiLine = "Send the Yeti from the menu and keep an eye on your snowmen.",
            TheyStay = "They stay",
            TheyStayLine = "The snowplough and the snowmen now stay where you put them, instead of walking back to the same side every time.",
            MerryChristmas = "Merry Christmas!",
            MerryChristmasDone = "Merry Christmas to you and your family!",

            Ask = "Welcome back! Want to see what's new?",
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

        /// <summary>
        /// This is the Dutch set of the same notes and prompts. Every heading keeps its Line
        /// partner under the same member name.
        /// </summary>
        public static readonly NewsText Dutch = new()
        {
            DayAndNight = "Dag en nacht",
            DayAndNightLine = "Je achtergrond kleurt mee met de hemel, en een ster glijdt langs bij snelle wind.",
            NewPaintings = "Nieuwe achtergronden",
            NewPaintingsLine = "Nieuwe schilderijen: Sterren, Voorjaar en Herfst.",
            NewShootingStars = "Meer vallende sterren",
            NewShootingStarsLine = "Er vallen meer sterren, en ze lijken op de geschilderde.",
            NowYoureIn = "Nu beslis jij",
            NowYoureInLine = "Stuur je de Yeti zonder sneeuwpop, dan hakt hij je nieuwste boom om.",
            LookOutside = "Kijk buiten",
            LookOutsideLine = "Weer zoals buiten neemt de lucht van buiten over.",
            JustSnowIf = "Alleen sneeuw, als je wilt",
            JustSnowIfLine = "Zet Sneeuwballen uit als je alleen sneeuw wilt.",
            EasyOnYour = "Zuinig met je batterij",
            EasyOnYourLine = "Zet Pauzeer bij batterij aan om stroom te sparen.",
            GrowYourOwn = "Kweek je eigen",
            GrowYourOwnLine = "Laat bomen groeien vanuit het menu en versier ze.",
            ItsByTheClock = "Het zit naast de klok",
            ItsByTheClockLine = "Iedereen kan sneeuwpoppen of de Yeti sturen via het sneeuwvlokje.",
            BuildASnowman = "Bouw een sneeuwpop",
            BuildASnowmanLine = "Stapel sneeuwballen tot sneeuwpoppen. Gooi ze hard en ze breken.",
            SantaStopsBy = "De Kerstman komt langs",
            SantaStopsByLine = "Elke dag laat de Kerstman een cadeautje met een citaat achter.",
            TheSnowplough = "Sneeuwploeg",
            TheSnowploughLine = "Ligt de sneeuw hoog, dan ruimt een sneeuwploeg hem op.",
            SnowmenFightNow = "Sneeuwmannen vechten nu",
            SnowmenFightNowLine = "Af en toe houden twee sneeuwpoppen een sneeuwballengevecht.",
            BewareTheYeti = "Pas op voor de Yeti",
            BewareTheYetiLine = "Stuur de Yeti via het menu en let op je sneeuwpoppen.",
            TheyStay = "Ze blijven staan",
            TheyStayLine = "De sneeuwploeg en de sneeuwmannen blijven nu staan als je ze plaatst, in plaats van telkens terug te lopen naar dezelfde kant.",
            MerryChristmas = "Fijne feestdagen!",

            Ask = "Welkom terug! Wil je zien wat er nieuw is?",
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
        /// <summary>
        /// Gingerbread is shown as "Treats", so the text on screen is not the member name. Code
        /// should refer to these by member.
        /// </summary>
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
            TooBig = "Too big",
            CallSomeone = "Invite someone",
            QuipProblem = "No problem at all Mira.",
            QuipNobody = "Tripped up on cords",
            QuipResponsibly = "Decorate responsibly",
            QuipStop = "Don't stop now",
            HowTall = "How Big?",
            OnTop = "On Top",
            HangingOffIt = "Hung In",
            SurpriseMe = "Surprise Me",
            ChopItDown = "Cut it down",
            LimitTitle = "3 trees at most",
            LimitLine = "Three is plenty. Really."
        };

        /// <summary>
        /// This is the Dutch tree text. The three-tree limit is again written into the strings
        /// themselves.
        /// </summary>
        public static readonly TreeText Dutch = new()
        {
            ThreesPlenty = "3 is genoeg",
            StillThree = "Nog drie aan de boom",
            Star = "Ster",
            Snowflake = "Sneeuwvlok",
            Bow = "Strik",
            Bell = "Bel",
            Heart = "Hartje",
            Spire = "Piek",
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
            TooBig = "Te groot",
            CallSomeone = "Bel iemand",
            QuipProblem = "Helemaal geen probleem voor Mira.",
            QuipNobody = "Niemand struikelt over het snoer",
            QuipResponsibly = "Versier met verstand",
            QuipStop = "PS. De hond vindt hem fijn ruiken",
            HowTall = "hoe groot",
            OnTop = "Bovenop",
            HangingOffIt = "Aan de takken",
            SurpriseMe = "Verras me",
            ChopItDown = "Kap hem om",
            LimitTitle = "Hooguit 3 bomen",
            LimitLine = "Drie is genoeg. Echt."
        };
    }

    // The little card shown when Santa brings the gift. Every string on it lives in this block.
    public sealed partial class GiftText
    {
        /// <summary>
        /// These are fixed card lines with no formatter.
        /// </summary>
        public static readonly GiftText English = new()
        {
            HoHoHo = "Ho ho ho.",
            ThanksSanta = "Thank you Santa for everything!",
            JingleOn = "Jingling sound on",
            SleighOn = "All aboard the sleigh!"
        };

        /// <summary>
        /// Same four members; the wording differs from English line by line.
        /// </summary>
        public static readonly GiftText Dutch = new()
        {
            HoHoHo = "Ho ho ho.",
            ThanksSanta = "Bedankt Sinterklaas & Joulupukki",
            JingleOn = "Klingelingelingeling geluidje aan",
            SleighOn = "Instappen in de slee!"
        };
    }

    public sealed partial class HelpersText
    {
        /// <summary>
        /// ScreenNumber(3) gives "Screen 3", and Pointer carries its arrow inside the string.
        /// </summary>
        public static readonly HelpersText English = new()
        {
            ScreenNumber = number => $"Screen {number}",
            Pointer = "MeldaFen  ↗"
        };

        /// <summary>
        /// ScreenNumber(3) gives "Scherm 3". The number is inserted as given, as in English.
        /// </summary>
        public static readonly HelpersText Dutch = new()
        {
            ScreenNumber = number => $"Scherm {number}",
            Pointer = "Meldafen  ↘"
        };
    }

    public sealed partial class UpdatesText
    {
        /// <summary>
        /// Ready and PromptVersion both interpolate the version string unchanged. Ready adds " is
        /// ready." after it, while PromptVersion only puts "Version " in front.
        /// </summary>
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

        /// <summary>
        /// The Dutch formatters keep the English argument shape: Ready puts the version between
        /// "Versie " and " staat klaar.".
        /// </summary>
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
        /// <summary>
        /// These are three fixed fallback messages for the English interface.
        /// </summary>
        public static readonly ErrorsText English = new()
        {
            NeedsKey = "Needs a license.",
            Offline = "Check your connection.",
            Generic = "Something went wrong."
        };

        /// <summary>
        /// These are the Dutch versions of the same three fallbacks.
        /// </summary>
        public static readonly ErrorsText Dutch = new()
        {
            NeedsKey = "Met een sleutel werkt dit.",
            Offline = "Check je verbinding.",
            Generic = "Iets gaat niet goed."
        };
    }

    public sealed partial class TransferText
    {
        /// <summary>
        /// EmailNote and CodeLine both take the email address and insert it unchanged. Unnamed
        /// joins kind and day with " added ".
        /// </summary>
        public static readonly TransferText English = new()
        {
            PickTitle = "Move MeldaFen to this PC",
            PickLine = "Your key is on all its computers. Pick one to free up.",
            EmailNote = email => "To make sure it's you, we'll email a code to " + email + ".",
            SendCode = "Send me the email",
            Sending = "Sending…",
            Cancel = "Cancel",
            Back = "Back",
            CodeTitle = "Enter the code",
            CodeLine = email => "Type the 6 digit code we sent to " + email + ".",
            Confirm = "Move it here",
            Confirming = "Checking…",
            SendAgain = "Email me the code",
            SentAgain = "We sent you a new code.",
            Mac = "Mac",
            Pc = "PC",
            Unnamed = (kind, day) => kind + " added " + day,
            LastUsed = time => $"Last used {time}"
        };

        /// <summary>
        /// Unnamed joins its arguments with ", toegevoegd op ", so Unnamed(Pc, day) gives "Pc,
        /// toegevoegd op " followed by the day text. LastUsed uses concatenation rather than
        /// interpolation but gives the same result for a non-null time.
        /// </summary>
        public static readonly TransferText Dutch = new()
        {
            PickTitle = "Zet MeldaFen over naar deze pc",
            PickLine = "Je sleutel staat op al zijn computers. Kies er een om vrij te maken.",
            EmailNote = email => "Om zeker te weten dat jij het bent, mailen we een code naar " + email + ".",
            SendCode = "E-mail mij de code",
            Sending = "Versturen…",
            Cancel = "Annuleren",
            Back = "Terug",
            CodeTitle = "Voer de code in",
            CodeLine = email => "Typ de 6-cijferige code die we naar " + email + " hebben gestuurd.",
            Confirm = "Zet hem hierheen",
            Confirming = "Wordt geverifieerd…",
            SendAgain = "Stuur de code opnieuw",
            SentAgain = "We hebben je een nieuwe code gestuurd.",
            Mac = "Mac",
            Pc = "Pc",
            Unnamed = (kind, day) => kind + ", toegevoegd op " + day,
            LastUsed = time => "Laatst gebruikt " + time
        };
    }
}
