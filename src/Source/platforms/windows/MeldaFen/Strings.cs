/*
 * Holds one Strings object for each of twelve languages, and each object gathers the app's
 * localized text groups. Fourteen groups, such as Onboarding, Home and Pricing, are required init
 * properties. Each is copied from the matching group type's static per-language member when the
 * static instances are built, and it stays fixed for that instance. The other fifteen groups are
 * getters that switch on Languages.Current on every read and fall back to English. Those groups
 * therefore follow the current language, whichever instance they are read through. A new language
 * needs both a new static instance and a new arm in each of the fifteen switches, or those groups
 * show English for it.
 */
namespace MeldaFen;

public sealed partial class Strings
{
    /// <summary>
    /// Built once during type initialization, and the readonly reference cannot be reassigned. The
    /// object initializer must assign all fourteen required properties or it will not compile. Each
    /// value is the matching group type's static English member.
    /// </summary>
    public static readonly Strings English = new()
    {
        Onboarding = OnboardingText.English,
        HowTo = HowToText.English,
        Home = HomeText.English,
        Menu = MenuText.English,
        News = NewsText.English,
        Settings = SettingsText.English,
        Transfer = TransferText.English,
        Tree = TreeText.English,
        Weather = WeatherText.English,
        Gift = GiftText.English,
        Helpers = HelpersText.English,
        Updates = UpdatesText.English,
        Errors = ErrorsText.English,
        Pricing = PricingText.English,
    };

    /// <summary>
    /// Same shape as English, with every group taken from its Dutch member. The order of
    /// assignments differs from the order of the property declarations, which changes nothing,
    /// because each assignment names its property.
    /// </summary>
    public static readonly Strings Dutch = new()
    {
        Onboarding = OnboardingText.Dutch,
        HowTo = HowToText.Dutch,
        Home = HomeText.Dutch,
        Menu = MenuText.Dutch,
        News = NewsText.Dutch,
        Settings = SettingsText.Dutch,
        Transfer = TransferText.Dutch,
        Tree = TreeText.Dutch,
        Weather = WeatherText.Dutch,
        Gift = GiftText.Dutch,
        Helpers = HelpersText.Dutch,
        Updates = UpdatesText.Dutch,
        Errors = ErrorsText.Dutch,
        Pricing = PricingText.Dutch,
    };

    /// <summary>
    /// Only the fourteen init groups are French here. If Languages.Current is Language.De, then
    /// Strings.French.Account still returns AccountText.German, because that getter ignores which
    /// instance it is read through.
    /// </summary>
    public static readonly Strings French = new()
    {
        Onboarding = OnboardingText.French,
        HowTo = HowToText.French,
        Home = HomeText.French,
        Menu = MenuText.French,
        News = NewsText.French,
        Settings = SettingsText.French,
        Transfer = TransferText.French,
        Tree = TreeText.French,
        Weather = WeatherText.French,
        Gift = GiftText.French,
        Helpers = HelpersText.French,
        Updates = UpdatesText.French,
        Errors = ErrorsText.French,
        Pricing = PricingText.French,
    };

    /// <summary>
    /// Strings.German.Home is always HomeText.German, whatever Languages.Current holds, because
    /// init properties are fixed when this field is built.
    /// </summary>
    public static readonly Strings German = new()
    {
        Onboarding = OnboardingText.German,
        HowTo = HowToText.German,
        Home = HomeText.German,
        Menu = MenuText.German,
        News = NewsText.German,
        Settings = SettingsText.German,
        Transfer = TransferText.German,
        Tree = TreeText.German,
        Weather = WeatherText.German,
        Gift = GiftText.German,
        Helpers = HelpersText.German,
        Updates = UpdatesText.German,
        Errors = ErrorsText.German,
        Pricing = PricingText.German,
    };

    /// <summary>
    /// Italian instance, assigned from each group's Italian member in the same fourteen slots as
    /// the other languages.
    /// </summary>
    public static readonly Strings Italian = new()
    {
        Onboarding = OnboardingText.Italian,
        HowTo = HowToText.Italian,
        Home = HomeText.Italian,
        Menu = MenuText.Italian,
        News = NewsText.Italian,
        Settings = SettingsText.Italian,
        Transfer = TransferText.Italian,
        Tree = TreeText.Italian,
        Weather = WeatherText.Italian,
        Gift = GiftText.Italian,
        Helpers = HelpersText.Italian,
        Updates = UpdatesText.Italian,
        Errors = ErrorsText.Italian,
        Pricing = PricingText.Italian,
    };

    /// <summary>
    /// Japanese instance; its init groups match the Language.Ja arm that the switch-based getters
    /// choose.
    /// </summary>
    public static readonly Strings Japanese = new()
    {
        Onboarding = OnboardingText.Japanese,
        HowTo = HowToText.Japanese,
        Home = HomeText.Japanese,
        Menu = MenuText.Japanese,
        News = NewsText.Japanese,
        Settings = SettingsText.Japanese,
        Transfer = TransferText.Japanese,
        Tree = TreeText.Japanese,
        Weather = WeatherText.Japanese,
        Gift = GiftText.Japanese,
        Helpers = HelpersText.Japanese,
        Updates = UpdatesText.Japanese,
        Errors = ErrorsText.Japanese,
        Pricing = PricingText.Japanese,
    };

    /// <summary>
    /// Korean instance; the getters reach Korean text only when Languages.Current is Language.Ko.
    /// </summary>
    public static readonly Strings Korean = new()
    {
        Onboarding = OnboardingText.Korean,
        HowTo = HowToText.Korean,
        Home = HomeText.Korean,
        Menu = MenuText.Korean,
        News = NewsText.Korean,
        Settings = SettingsText.Korean,
        Transfer = TransferText.Korean,
        Tree = TreeText.Korean,
        Weather = WeatherText.Korean,
        Gift = GiftText.Korean,
        Helpers = HelpersText.Korean,
        Updates = UpdatesText.Korean,
        Errors = ErrorsText.Korean,
        Pricing = PricingText.Korean,
    };

    /// <summary>
    /// Polish instance, assigned in the same order as the others.
    /// </summary>
    public static readonly Strings Polish = new()
    {
        Onboarding = OnboardingText.Polish,
        HowTo = HowToText.Polish,
        Home = HomeText.Polish,
        Menu = MenuText.Polish,
        News = NewsText.Polish,
        Settings = SettingsText.Polish,
        Transfer = TransferText.Polish,
        Tree = TreeText.Polish,
        Weather = WeatherText.Polish,
        Gift = GiftText.Polish,
        Helpers = HelpersText.Polish,
        Updates = UpdatesText.Polish,
        Errors = ErrorsText.Polish,
        Pricing = PricingText.Polish,
    };

    /// <summary>
    /// Portuguese instance; the getters use their Language.Pt arm to reach the matching Portuguese
    /// groups.
    /// </summary>
    public static readonly Strings Portuguese = new()
    {
        Onboarding = OnboardingText.Portuguese,
        HowTo = HowToText.Portuguese,
        Home = HomeText.Portuguese,
        Menu = MenuText.Portuguese,
        News = NewsText.Portuguese,
        Settings = SettingsText.Portuguese,
        Transfer = TransferText.Portuguese,
        Tree = TreeText.Portuguese,
        Weather = WeatherText.Portuguese,
        Gift = GiftText.Portuguese,
        Helpers = HelpersText.Portuguese,
        Updates = UpdatesText.Portuguese,
        Errors = ErrorsText.Portuguese,
        Pricing = PricingText.Portuguese,
    };

    /// <summary>
    /// Russian instance, with every one of the fourteen required groups taken from its Russian
    /// member.
    /// </summary>
    public static readonly Strings Russian = new()
    {
        Onboarding = OnboardingText.Russian,
        HowTo = HowToText.Russian,
        Home = HomeText.Russian,
        Menu = MenuText.Russian,
        News = NewsText.Russian,
        Settings = SettingsText.Russian,
        Transfer = TransferText.Russian,
        Tree = TreeText.Russian,
        Weather = WeatherText.Russian,
        Gift = GiftText.Russian,
        Helpers = HelpersText.Russian,
        Updates = UpdatesText.Russian,
        Errors = ErrorsText.Russian,
        Pricing = PricingText.Russian,
    };

    /// <summary>
    /// Spanish instance, paired with the Language.Es arm in the getters below.
    /// </summary>
    public static readonly Strings Spanish = new()
    {
        Onboarding = OnboardingText.Spanish,
        HowTo = HowToText.Spanish,
        Home = HomeText.Spanish,
        Menu = MenuText.Spanish,
        News = NewsText.Spanish,
        Settings = SettingsText.Spanish,
        Transfer = TransferText.Spanish,
        Tree = TreeText.Spanish,
        Weather = WeatherText.Spanish,
        Gift = GiftText.Spanish,
        Helpers = HelpersText.Spanish,
        Updates = UpdatesText.Spanish,
        Errors = ErrorsText.Spanish,
        Pricing = PricingText.Spanish,
    };

    /// <summary>
    /// Turkish instance, the last of the twelve; a new language added here must also be added as an
    /// arm in every getter switch.
    /// </summary>
    public static readonly Strings Turkish = new()
    {
        Onboarding = OnboardingText.Turkish,
        HowTo = HowToText.Turkish,
        Home = HomeText.Turkish,
        Menu = MenuText.Turkish,
        News = NewsText.Turkish,
        Settings = SettingsText.Turkish,
        Transfer = TransferText.Turkish,
        Tree = TreeText.Turkish,
        Weather = WeatherText.Turkish,
        Gift = GiftText.Turkish,
        Helpers = HelpersText.Turkish,
        Updates = UpdatesText.Turkish,
        Errors = ErrorsText.Turkish,
        Pricing = PricingText.Turkish,
    };

    /// <summary>
    /// Recomputed on every read, with no caching. Languages.Current is matched against eleven
    /// values, and any other value falls through to AccountText.English. For example, Language.Pt
    /// yields AccountText.Portuguese, while a Language member with no arm here yields English.
    /// </summary>
    public AccountText Account => Languages.Current switch
    {
        Language.Ja => AccountText.Japanese,
        Language.Es => AccountText.Spanish,
        Language.De => AccountText.German,
        Language.Fr => AccountText.French,
        Language.Ko => AccountText.Korean,
        Language.Ru => AccountText.Russian,
        Language.Pt => AccountText.Portuguese,
        Language.It => AccountText.Italian,
        Language.Tr => AccountText.Turkish,
        Language.Nl => AccountText.Dutch,
        Language.Pl => AccountText.Polish,
        _ => AccountText.English,
    };

    /// <summary>
    /// Same eleven-arm mapping as Account, so a language change takes effect on the next read of
    /// OwnFriends without rebuilding any Strings instance.
    /// </summary>
    public OwnFriendsText OwnFriends => Languages.Current switch
    {
        Language.Ja => OwnFriendsText.Japanese,
        Language.Es => OwnFriendsText.Spanish,
        Language.De => OwnFriendsText.German,
        Language.Fr => OwnFriendsText.French,
        Language.Ko => OwnFriendsText.Korean,
        Language.Ru => OwnFriendsText.Russian,
        Language.Pt => OwnFriendsText.Portuguese,
        Language.It => OwnFriendsText.Italian,
        Language.Tr => OwnFriendsText.Turkish,
        Language.Nl => OwnFriendsText.Dutch,
        Language.Pl => OwnFriendsText.Polish,
        _ => OwnFriendsText.English,
    };

    /// <summary>
    /// Changelog text follows Languages.Current at read time. A caller that stores the returned
    /// object keeps the old language after a switch.
    /// </summary>
    public ChangelogText Changelog => Languages.Current switch
    {
        Language.Ja => ChangelogText.Japanese,
        Language.Es => ChangelogText.Spanish,
        Language.De => ChangelogText.German,
        Language.Fr => ChangelogText.French,
        Language.Ko => ChangelogText.Korean,
        Language.Ru => ChangelogText.Russian,
        Language.Pt => ChangelogText.Portuguese,
        Language.It => ChangelogText.Italian,
        Language.Tr => ChangelogText.Turkish,
        Language.Nl => ChangelogText.Dutch,
        Language.Pl => ChangelogText.Polish,
        _ => ChangelogText.English,
    };

    /// <summary>
    /// Decor follows the same Languages.Current mapping with its English fallback.
    /// </summary>
    public DecorText Decor => Languages.Current switch
    {
        Language.Ja => DecorText.Japanese,
        Language.Es => DecorText.Spanish,
        Language.De => DecorText.German,
        Language.Fr => DecorText.French,
        Language.Ko => DecorText.Korean,
        Language.Ru => DecorText.Russian,
        Language.Pt => DecorText.Portuguese,
        Language.It => DecorText.Italian,
        Language.Tr => DecorText.Turkish,
        Language.Nl => DecorText.Dutch,
        Language.Pl => DecorText.Polish,
        _ => DecorText.English,
    };

    /// <summary>
    /// DressUp follows the same mapping; the arms are not in alphabetical order, but each Language
    /// value appears only once, so order does not affect the result.
    /// </summary>
    public DressUpText DressUp => Languages.Current switch
    {
        Language.Ja => DressUpText.Japanese,
        Language.Es => DressUpText.Spanish,
        Language.De => DressUpText.German,
        Language.Fr => DressUpText.French,
        Language.Ko => DressUpText.Korean,
        Language.Ru => DressUpText.Russian,
        Language.Pt => DressUpText.Portuguese,
        Language.It => DressUpText.Italian,
        Language.Tr => DressUpText.Turkish,
        Language.Nl => DressUpText.Dutch,
        Language.Pl => DressUpText.Polish,
        _ => DressUpText.English,
    };

    /// <summary>
    /// Friends resolves like OwnFriends but from FriendsText. The two are separate groups and each
    /// needs its own arm for a new language.
    /// </summary>
    public FriendsText Friends => Languages.Current switch
    {
        Language.Ja => FriendsText.Japanese,
        Language.Es => FriendsText.Spanish,
        Language.De => FriendsText.German,
        Language.Fr => FriendsText.French,
        Language.Ko => FriendsText.Korean,
        Language.Ru => FriendsText.Russian,
        Language.Pt => FriendsText.Portuguese,
        Language.It => FriendsText.Italian,
        Language.Tr => FriendsText.Turkish,
        Language.Nl => FriendsText.Dutch,
        Language.Pl => FriendsText.Polish,
        _ => FriendsText.English,
    };

    /// <summary>
    /// Graphics follows the same Languages.Current mapping with its English fallback.
    /// </summary>
    public GraphicsText Graphics => Languages.Current switch
    {
        Language.Ja => GraphicsText.Japanese,
        Language.Es => GraphicsText.Spanish,
        Language.De => GraphicsText.German,
        Language.Fr => GraphicsText.French,
        Language.Ko => GraphicsText.Korean,
        Language.Ru => GraphicsText.Russian,
        Language.Pt => GraphicsText.Portuguese,
        Language.It => GraphicsText.Italian,
        Language.Tr => GraphicsText.Turkish,
        Language.Nl => GraphicsText.Dutch,
        Language.Pl => GraphicsText.Polish,
        _ => GraphicsText.English,
    };

    /// <summary>
    /// Help text is resolved from HelpText. It is distinct from the init-set Helpers group, which
    /// comes from the instance instead of Languages.Current.
    /// </summary>
    public HelpText Help => Languages.Current switch
    {
        Language.Ja => HelpText.Japanese,
        Language.Es => HelpText.Spanish,
        Language.De => HelpText.German,
        Language.Fr => HelpText.French,
        Language.Ko => HelpText.Korean,
        Language.Ru => HelpText.Russian,
        Language.Pt => HelpText.Portuguese,
        Language.It => HelpText.Italian,
        Language.Tr => HelpText.Turkish,
        Language.Nl => HelpText.Dutch,
        Language.Pl => HelpText.Polish,
        _ => HelpText.English,
    };

    /// <summary>
    /// Install follows the same Languages.Current mapping with its English fallback.
    /// </summary>
    public InstallText Install => Languages.Current switch
    {
        Language.Ja => InstallText.Japanese,
        Language.Es => InstallText.Spanish,
        Language.De => InstallText.German,
        Language.Fr => InstallText.French,
        Language.Ko => InstallText.Korean,
        Language.Ru => InstallText.Russian,
        Language.Pt => InstallText.Portuguese,
        Language.It => InstallText.Italian,
        Language.Tr => InstallText.Turkish,
        Language.Nl => InstallText.Dutch,
        Language.Pl => InstallText.Polish,
        _ => InstallText.English,
    };

    /// <summary>
    /// The property is named Saver but returns ScreenSaverText members, chosen by the same eleven
    /// arms.
    /// </summary>
    public ScreenSaverText Saver => Languages.Current switch
    {
        Language.Ja => ScreenSaverText.Japanese,
        Language.Es => ScreenSaverText.Spanish,
        Language.De => ScreenSaverText.German,
        Language.Fr => ScreenSaverText.French,
        Language.Ko => ScreenSaverText.Korean,
        Language.Ru => ScreenSaverText.Russian,
        Language.Pt => ScreenSaverText.Portuguese,
        Language.It => ScreenSaverText.Italian,
        Language.Tr => ScreenSaverText.Turkish,
        Language.Nl => ScreenSaverText.Dutch,
        Language.Pl => ScreenSaverText.Polish,
        _ => ScreenSaverText.English,
    };

    /// <summary>
    /// The required init-only groups from here to Transfer are fixed by the static initializers and
    /// cannot change afterwards. They reflect the instance's own language, not Languages.Current.
    /// </summary>
    public required OnboardingText Onboarding { get; init; }

    public required HomeText Home { get; init; }

    public required HowToText HowTo { get; init; }

    public required SettingsText Settings { get; init; }

    public required PricingText Pricing { get; init; }

    public required MenuText Menu { get; init; }

    public required WeatherText Weather { get; init; }

    public required NewsText News { get; init; }

    public required TreeText Tree { get; init; }

    public required GiftText Gift { get; init; }

    public required HelpersText Helpers { get; init; }

    public required UpdatesText Updates { get; init; }

    public required ErrorsText Errors { get; init; }

    /// <summary>
    /// Any further required property would force each of the twelve initializers above to assign it
    /// before the class compiles.
    /// </summary>
    public required TransferText Transfer { get; init; }

    /// <summary>
    /// Declared after the required properties, but it works like the earlier getters: it reads
    /// Languages.Current at each access and defaults to English.
    /// </summary>
    public TourText Tour => Languages.Current switch
    {
        Language.Ja => TourText.Japanese,
        Language.Es => TourText.Spanish,
        Language.De => TourText.German,
        Language.Fr => TourText.French,
        Language.Ko => TourText.Korean,
        Language.Ru => TourText.Russian,
        Language.Pt => TourText.Portuguese,
        Language.It => TourText.Italian,
        Language.Tr => TourText.Turkish,
        Language.Nl => TourText.Dutch,
        Language.Pl => TourText.Polish,
        _ => TourText.English,
    };

    /// <summary>
    /// Visitors follows the same Languages.Current mapping with its English fallback.
    /// </summary>
    public VisitorsText Visitors => Languages.Current switch
    {
        Language.Ja => VisitorsText.Japanese,
        Language.Es => VisitorsText.Spanish,
        Language.De => VisitorsText.German,
        Language.Fr => VisitorsText.French,
        Language.Ko => VisitorsText.Korean,
        Language.Ru => VisitorsText.Russian,
        Language.Pt => VisitorsText.Portuguese,
        Language.It => VisitorsText.Italian,
        Language.Tr => VisitorsText.Turkish,
        Language.Nl => VisitorsText.Dutch,
        Language.Pl => VisitorsText.Polish,
        _ => VisitorsText.English,
    };

    /// <summary>
    /// Wallpaper and WeatherWallpaper are separate groups; each has its own switch, and both must
    /// be kept in step when a language is added.
    /// </summary>
    public WallpaperText Wallpaper => Languages.Current switch
    {
        Language.Ja => WallpaperText.Japanese,
        Language.Es => WallpaperText.Spanish,
        Language.De => WallpaperText.German,
        Language.Fr => WallpaperText.French,
        Language.Ko => WallpaperText.Korean,
        Language.Ru => WallpaperText.Russian,
        Language.Pt => WallpaperText.Portuguese,
        Language.It => WallpaperText.Italian,
        Language.Tr => WallpaperText.Turkish,
        Language.Nl => WallpaperText.Dutch,
        Language.Pl => WallpaperText.Polish,
        _ => WallpaperText.English,
    };

    /// <summary>
    /// WeatherWallpaper resolves from WeatherWallpaperText on every read, independently of the
    /// init-set Weather group.
    /// </summary>
    public WeatherWallpaperText WeatherWallpaper => Languages.Current switch
    {
        Language.Ja => WeatherWallpaperText.Japanese,
        Language.Es => WeatherWallpaperText.Spanish,
        Language.De => WeatherWallpaperText.German,
        Language.Fr => WeatherWallpaperText.French,
        Language.Ko => WeatherWallpaperText.Korean,
        Language.Ru => WeatherWallpaperText.Russian,
        Language.Pt => WeatherWallpaperText.Portuguese,
        Language.It => WeatherWallpaperText.Italian,
        Language.Tr => WeatherWallpaperText.Turkish,
        Language.Nl => WeatherWallpaperText.Dutch,
        Language.Pl => WeatherWallpaperText.Polish,
        _ => WeatherWallpaperText.English,
    };

    /// <summary>
    /// The last getter, Wind, falls back to WindText.English like the rest, and every one of its
    /// arms must map to a static member of that name.
    /// </summary>
    public WindText Wind => Languages.Current switch
    {
        Language.Ja => WindText.Japanese,
        Language.Es => WindText.Spanish,
        Language.De => WindText.German,
        Language.Fr => WindText.French,
        Language.Ko => WindText.Korean,
        Language.Ru => WindText.Russian,
        Language.Pt => WindText.Portuguese,
        Language.It => WindText.Italian,
        Language.Tr => WindText.Turkish,
        Language.Nl => WindText.Dutch,
        Language.Pl => WindText.Polish,
        _ => WindText.English,
    };
}
