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
        public static readonly OnboardingText Russian = English; // English until translated
        public static readonly OnboardingText Portuguese = English; // English until translated
        public static readonly OnboardingText Italian = English; // English until translated
        public static readonly OnboardingText Turkish = English; // English until translated
        public static readonly OnboardingText Polish = English; // English until translated
    }

    public sealed partial class HowToText
    {
        public static readonly HowToText Japanese = English; // English until translated
        public static readonly HowToText Spanish = English; // English until translated
        public static readonly HowToText German = English; // English until translated
        public static readonly HowToText French = English; // English until translated
        public static readonly HowToText Korean = English; // English until translated
        public static readonly HowToText Russian = English; // English until translated
        public static readonly HowToText Portuguese = English; // English until translated
        public static readonly HowToText Italian = English; // English until translated
        public static readonly HowToText Turkish = English; // English until translated
        public static readonly HowToText Polish = English; // English until translated
    }

    public sealed partial class HomeText
    {
        public static readonly HomeText Japanese = English; // English until translated
        public static readonly HomeText Spanish = English; // English until translated
        public static readonly HomeText German = English; // English until translated
        public static readonly HomeText French = English; // English until translated
        public static readonly HomeText Korean = English; // English until translated
        public static readonly HomeText Russian = English; // English until translated
        public static readonly HomeText Portuguese = English; // English until translated
        public static readonly HomeText Italian = English; // English until translated
        public static readonly HomeText Turkish = English; // English until translated
        public static readonly HomeText Polish = English; // English until translated
    }

    public sealed partial class MenuText
    {
        public static readonly MenuText Japanese = English; // English until translated
        public static readonly MenuText Spanish = English; // English until translated
        public static readonly MenuText German = English; // English until translated
        public static readonly MenuText French = English; // English until translated
        public static readonly MenuText Korean = English; // English until translated
        public static readonly MenuText Russian = English; // English until translated
        public static readonly MenuText Portuguese = English; // English until translated
        public static readonly MenuText Italian = English; // English until translated
        public static readonly MenuText Turkish = English; // English until translated
        public static readonly MenuText Polish = English; // English until translated
    }

    public sealed partial class NewsText
    {
        public static readonly NewsText Japanese = English; // English until translated
        public static readonly NewsText Spanish = English; // English until translated
        public static readonly NewsText German = English; // English until translated
        public static readonly NewsText French = English; // English until translated
        public static readonly NewsText Korean = English; // English until translated
        public static readonly NewsText Russian = English; // English until translated
        public static readonly NewsText Portuguese = English; // English until translated
        public static readonly NewsText Italian = English; // English until translated
        public static readonly NewsText Turkish = English; // English until translated
        public static readonly NewsText Polish = English; // English until translated
    }

    public sealed partial class SettingsText
    {
        public static readonly SettingsText Japanese = English; // English until translated
        public static readonly SettingsText Spanish = English; // English until translated
        public static readonly SettingsText German = English; // English until translated
        public static readonly SettingsText French = English; // English until translated
        public static readonly SettingsText Korean = English; // English until translated
        public static readonly SettingsText Russian = English; // English until translated
        public static readonly SettingsText Portuguese = English; // English until translated
        public static readonly SettingsText Italian = English; // English until translated
        public static readonly SettingsText Turkish = English; // English until translated
        public static readonly SettingsText Polish = English; // English until translated
    }

    public sealed partial class TransferText
    {
        public static readonly TransferText Japanese = English; // English until translated
        public static readonly TransferText Spanish = English; // English until translated
        public static readonly TransferText German = English; // English until translated
        public static readonly TransferText French = English; // English until translated
        public static readonly TransferText Korean = English; // English until translated
        public static readonly TransferText Russian = English; // English until translated
        public static readonly TransferText Portuguese = English; // English until translated
        public static readonly TransferText Italian = English; // English until translated
        public static readonly TransferText Turkish = English; // English until translated
        public static readonly TransferText Polish = English; // English until translated
    }

    public sealed partial class TreeText
    {
        public static readonly TreeText Japanese = English; // English until translated
        public static readonly TreeText Spanish = English; // English until translated
        public static readonly TreeText German = English; // English until translated
        public static readonly TreeText French = English; // English until translated
        public static readonly TreeText Korean = English; // English until translated
        public static readonly TreeText Russian = English; // English until translated
        public static readonly TreeText Portuguese = English; // English until translated
        public static readonly TreeText Italian = English; // English until translated
        public static readonly TreeText Turkish = English; // English until translated
        public static readonly TreeText Polish = English; // English until translated
    }

    public sealed partial class WeatherText
    {
        public static readonly WeatherText Japanese = English; // English until translated
        public static readonly WeatherText Spanish = English; // English until translated
        public static readonly WeatherText German = English; // English until translated
        public static readonly WeatherText French = English; // English until translated
        public static readonly WeatherText Korean = English; // English until translated
        public static readonly WeatherText Russian = English; // English until translated
        public static readonly WeatherText Portuguese = English; // English until translated
        public static readonly WeatherText Italian = English; // English until translated
        public static readonly WeatherText Turkish = English; // English until translated
        public static readonly WeatherText Polish = English; // English until translated
    }

    public sealed partial class GiftText
    {
        public static readonly GiftText Japanese = English; // English until translated
        public static readonly GiftText Spanish = English; // English until translated
        public static readonly GiftText German = English; // English until translated
        public static readonly GiftText French = English; // English until translated
        public static readonly GiftText Korean = English; // English until translated
        public static readonly GiftText Russian = English; // English until translated
        public static readonly GiftText Portuguese = English; // English until translated
        public static readonly GiftText Italian = English; // English until translated
        public static readonly GiftText Turkish = English; // English until translated
        public static readonly GiftText Polish = English; // English until translated
    }

    public sealed partial class HelpersText
    {
        public static readonly HelpersText Japanese = English; // English until translated
        public static readonly HelpersText Spanish = English; // English until translated
        public static readonly HelpersText German = English; // English until translated
        public static readonly HelpersText French = English; // English until translated
        public static readonly HelpersText Korean = English; // English until translated
        public static readonly HelpersText Russian = English; // English until translated
        public static readonly HelpersText Portuguese = English; // English until translated
        public static readonly HelpersText Italian = English; // English until translated
        public static readonly HelpersText Turkish = English; // English until translated
        public static readonly HelpersText Polish = English; // English until translated
    }

    public sealed partial class UpdatesText
    {
        public static readonly UpdatesText Japanese = English; // English until translated
        public static readonly UpdatesText Spanish = English; // English until translated
        public static readonly UpdatesText German = English; // English until translated
        public static readonly UpdatesText French = English; // English until translated
        public static readonly UpdatesText Korean = English; // English until translated
        public static readonly UpdatesText Russian = English; // English until translated
        public static readonly UpdatesText Portuguese = English; // English until translated
        public static readonly UpdatesText Italian = English; // English until translated
        public static readonly UpdatesText Turkish = English; // English until translated
        public static readonly UpdatesText Polish = English; // English until translated
    }

    public sealed partial class ErrorsText
    {
        public static readonly ErrorsText Japanese = English; // English until translated
        public static readonly ErrorsText Spanish = English; // English until translated
        public static readonly ErrorsText German = English; // English until translated
        public static readonly ErrorsText French = English; // English until translated
        public static readonly ErrorsText Korean = English; // English until translated
        public static readonly ErrorsText Russian = English; // English until translated
        public static readonly ErrorsText Portuguese = English; // English until translated
        public static readonly ErrorsText Italian = English; // English until translated
        public static readonly ErrorsText Turkish = English; // English until translated
        public static readonly ErrorsText Polish = English; // English until translated
    }

    public sealed partial class PricingText
    {
        public static readonly PricingText Japanese = English; // English until translated
        public static readonly PricingText Spanish = English; // English until translated
        public static readonly PricingText German = English; // English until translated
        public static readonly PricingText French = English; // English until translated
        public static readonly PricingText Korean = English; // English until translated
        public static readonly PricingText Russian = English; // English until translated
        public static readonly PricingText Portuguese = English; // English until translated
        public static readonly PricingText Italian = English; // English until translated
        public static readonly PricingText Turkish = English; // English until translated
        public static readonly PricingText Polish = English; // English until translated
    }
}
