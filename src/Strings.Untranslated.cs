namespace MeldaFen;

// Until these languages are translated, each points at the English text.
public sealed partial class Strings
{
    public sealed partial class OnboardingText
    {
        public static readonly OnboardingText Japanese = English; // English until translated
        public static readonly OnboardingText Spanish = English; // English until translated
        public static readonly OnboardingText German = English; // English until translated
        public static readonly OnboardingText French = English; // English until translated
        public static readonly OnboardingText Korean = English; // English until translated
    }

    public sealed partial class HowToText
    {
        public static readonly HowToText Japanese = English; // English until translated
        public static readonly HowToText Spanish = English; // English until translated
        public static readonly HowToText German = English; // English until translated
        public static readonly HowToText French = English; // English until translated
        public static readonly HowToText Korean = English; // English until translated
    }

    public sealed partial class HomeText
    {
        public static readonly HomeText Japanese = English; // English until translated
        public static readonly HomeText Spanish = English; // English until translated
        public static readonly HomeText German = English; // English until translated
        public static readonly HomeText French = English; // English until translated
        public static readonly HomeText Korean = English; // English until translated
    }

    public sealed partial class MenuText
    {
        public static readonly MenuText Japanese = English; // English until translated
        public static readonly MenuText Spanish = English; // English until translated
        public static readonly MenuText German = English; // English until translated
        public static readonly MenuText French = English; // English until translated
        public static readonly MenuText Korean = English; // English until translated
    }

    public sealed partial class NewsText
    {
        public static readonly NewsText Japanese = English; // English until translated
        public static readonly NewsText Spanish = English; // English until translated
        public static readonly NewsText German = English; // English until translated
        public static readonly NewsText French = English; // English until translated
        public static readonly NewsText Korean = English; // English until translated
    }

    public sealed partial class SettingsText
    {
        public static readonly SettingsText Japanese = English; // English until translated
        public static readonly SettingsText Spanish = English; // English until translated
        public static readonly SettingsText German = English; // English until translated
        public static readonly SettingsText French = English; // English until translated
        public static readonly SettingsText Korean = English; // English until translated
    }

    public sealed partial class TransferText
    {
        public static readonly TransferText Japanese = English; // English until translated
        public static readonly TransferText Spanish = English; // English until translated
        public static readonly TransferText German = English; // English until translated
        public static readonly TransferText French = English; // English until translated
        public static readonly TransferText Korean = English; // English until translated
    }

    public sealed partial class TreeText
    {
        public static readonly TreeText Japanese = English; // English until translated
        public static readonly TreeText Spanish = English; // English until translated
        public static readonly TreeText German = English; // English until translated
        public static readonly TreeText French = English; // English until translated
        public static readonly TreeText Korean = English; // English until translated
    }

    public sealed partial class WeatherText
    {
        public static readonly WeatherText Japanese = English; // English until translated
        public static readonly WeatherText Spanish = English; // English until translated
        public static readonly WeatherText German = English; // English until translated
        public static readonly WeatherText French = English; // English until translated
        public static readonly WeatherText Korean = English; // English until translated
    }

    public sealed partial class GiftText
    {
        public static readonly GiftText Japanese = English; // English until translated
        public static readonly GiftText Spanish = English; // English until translated
        public static readonly GiftText German = English; // English until translated
        public static readonly GiftText French = English; // English until translated
        public static readonly GiftText Korean = English; // English until translated
    }

    public sealed partial class HelpersText
    {
        public static readonly HelpersText Japanese = English; // English until translated
        public static readonly HelpersText Spanish = English; // English until translated
        public static readonly HelpersText German = English; // English until translated
        public static readonly HelpersText French = English; // English until translated
        public static readonly HelpersText Korean = English; // English until translated
    }

    public sealed partial class UpdatesText
    {
        public static readonly UpdatesText Japanese = English; // English until translated
        public static readonly UpdatesText Spanish = English; // English until translated
        public static readonly UpdatesText German = English; // English until translated
        public static readonly UpdatesText French = English; // English until translated
        public static readonly UpdatesText Korean = English; // English until translated
    }

    public sealed partial class ErrorsText
    {
        public static readonly ErrorsText Japanese = English; // English until translated
        public static readonly ErrorsText Spanish = English; // English until translated
        public static readonly ErrorsText German = English; // English until translated
        public static readonly ErrorsText French = English; // English until translated
        public static readonly ErrorsText Korean = English; // English until translated
    }

    public sealed partial class PricingText
    {
        public static readonly PricingText Japanese = English; // English until translated
        public static readonly PricingText Spanish = English; // English until translated
        public static readonly PricingText German = English; // English until translated
        public static readonly PricingText French = English; // English until translated
        public static readonly PricingText Korean = English; // English until translated
    }
}
