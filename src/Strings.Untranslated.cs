namespace MeldaFen;

// Until these languages are translated, each points at the English text.
public sealed partial class Strings
{
    public sealed partial class OnboardingText
    {
    }

    public sealed partial class HowToText
    {
    }

    public sealed partial class HomeText
    {
    }

    public sealed partial class MenuText
    {
    }

    public sealed partial class NewsText
    {
    }

    public sealed partial class SettingsText
    {
    }

    public sealed partial class TransferText
    {
    }

    public sealed partial class TreeText
    {
    }

    public sealed partial class WeatherText
    {
    }

    public sealed partial class GiftText
    {
    }

    public sealed partial class HelpersText
    {
    }

    public sealed partial class UpdatesText
    {
    }

    public sealed partial class ErrorsText
    {
    }

    public sealed partial class PricingText
    {
    }
}
