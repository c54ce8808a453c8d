namespace MeldaFen;

// Until these languages are translated, each points at the English text.
public sealed partial class Strings
{
    public sealed partial class OnboardingText
    {
        public static readonly OnboardingText Russian = English; // English until translated
        public static readonly OnboardingText Portuguese = English; // English until translated
        public static readonly OnboardingText Italian = English; // English until translated
        public static readonly OnboardingText Turkish = English; // English until translated
        public static readonly OnboardingText Polish = English; // English until translated
    }

    public sealed partial class HowToText
    {
        public static readonly HowToText Russian = English; // English until translated
        public static readonly HowToText Portuguese = English; // English until translated
        public static readonly HowToText Italian = English; // English until translated
        public static readonly HowToText Turkish = English; // English until translated
        public static readonly HowToText Polish = English; // English until translated
    }

    public sealed partial class HomeText
    {
        public static readonly HomeText Russian = English; // English until translated
        public static readonly HomeText Portuguese = English; // English until translated
        public static readonly HomeText Italian = English; // English until translated
        public static readonly HomeText Turkish = English; // English until translated
        public static readonly HomeText Polish = English; // English until translated
    }

    public sealed partial class MenuText
    {
        public static readonly MenuText Russian = English; // English until translated
        public static readonly MenuText Portuguese = English; // English until translated
        public static readonly MenuText Italian = English; // English until translated
        public static readonly MenuText Turkish = English; // English until translated
        public static readonly MenuText Polish = English; // English until translated
    }

    public sealed partial class NewsText
    {
        public static readonly NewsText Russian = English; // English until translated
        public static readonly NewsText Portuguese = English; // English until translated
        public static readonly NewsText Italian = English; // English until translated
        public static readonly NewsText Turkish = English; // English until translated
        public static readonly NewsText Polish = English; // English until translated
    }

    public sealed partial class SettingsText
    {
        public static readonly SettingsText Russian = English; // English until translated
        public static readonly SettingsText Portuguese = English; // English until translated
        public static readonly SettingsText Italian = English; // English until translated
        public static readonly SettingsText Turkish = English; // English until translated
        public static readonly SettingsText Polish = English; // English until translated
    }

    public sealed partial class TransferText
    {
        public static readonly TransferText Russian = English; // English until translated
        public static readonly TransferText Portuguese = English; // English until translated
        public static readonly TransferText Italian = English; // English until translated
        public static readonly TransferText Turkish = English; // English until translated
        public static readonly TransferText Polish = English; // English until translated
    }

    public sealed partial class TreeText
    {
        public static readonly TreeText Russian = English; // English until translated
        public static readonly TreeText Portuguese = English; // English until translated
        public static readonly TreeText Italian = English; // English until translated
        public static readonly TreeText Turkish = English; // English until translated
        public static readonly TreeText Polish = English; // English until translated
    }

    public sealed partial class WeatherText
    {
        public static readonly WeatherText Russian = English; // English until translated
        public static readonly WeatherText Portuguese = English; // English until translated
        public static readonly WeatherText Italian = English; // English until translated
        public static readonly WeatherText Turkish = English; // English until translated
        public static readonly WeatherText Polish = English; // English until translated
    }

    public sealed partial class GiftText
    {
        public static readonly GiftText Russian = English; // English until translated
        public static readonly GiftText Portuguese = English; // English until translated
        public static readonly GiftText Italian = English; // English until translated
        public static readonly GiftText Turkish = English; // English until translated
        public static readonly GiftText Polish = English; // English until translated
    }

    public sealed partial class HelpersText
    {
        public static readonly HelpersText Russian = English; // English until translated
        public static readonly HelpersText Portuguese = English; // English until translated
        public static readonly HelpersText Italian = English; // English until translated
        public static readonly HelpersText Turkish = English; // English until translated
        public static readonly HelpersText Polish = English; // English until translated
    }

    public sealed partial class UpdatesText
    {
        public static readonly UpdatesText Russian = English; // English until translated
        public static readonly UpdatesText Portuguese = English; // English until translated
        public static readonly UpdatesText Italian = English; // English until translated
        public static readonly UpdatesText Turkish = English; // English until translated
        public static readonly UpdatesText Polish = English; // English until translated
    }

    public sealed partial class ErrorsText
    {
        public static readonly ErrorsText Russian = English; // English until translated
        public static readonly ErrorsText Portuguese = English; // English until translated
        public static readonly ErrorsText Italian = English; // English until translated
        public static readonly ErrorsText Turkish = English; // English until translated
        public static readonly ErrorsText Polish = English; // English until translated
    }

    public sealed partial class PricingText
    {
        public static readonly PricingText Russian = English; // English until translated
        public static readonly PricingText Portuguese = English; // English until translated
        public static readonly PricingText Italian = English; // English until translated
        public static readonly PricingText Turkish = English; // English until translated
        public static readonly PricingText Polish = English; // English until translated
    }
}
