using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Application = System.Windows.Application;

namespace MeldaFen;

/// <summary>
/// Support contact. Opens a mail to support with the given subject and the
/// usual body.
/// </summary>
public static class Support
{
    /// <summary>
    /// Subject and body are each escaped with EscapeDataString, so spaces, ampersands or line
    /// breaks in them cannot end the mailto query early.
    /// </summary>
    public static void Write(string subject)
    {
        Analytics.Capture("support clicked", null);
        string body = System.Uri.EscapeDataString(Localized.L.Pricing.SupportBody);
        Web.Open(
            "mailto:support@support-desk.example?subject="
            + System.Uri.EscapeDataString(subject)
            + "&body=" + body);
    }
}

/// <summary>
/// Opening a web page.
/// </summary>
public static class Web
{
    public static void Open(string url)
    {
        // Any failure to start the handler is swallowed, so callers never see an exception and a
        // click may simply do nothing.
        try
        {
            // UseShellExecute makes the shell open the URL or mailto in its default handler
            // instead of treating the string as a program to run.
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }
        catch
        {
        }
    }
}

/// <summary>
/// The whole Pro screen on its own: the logo, the pricing panel and a way to
/// reach support, centred in the window.
/// </summary>
public sealed class LicenseView : UserControl
{
    public LicenseView(License license)
    {
        StackPanel body = new()
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
        };
        body.Children.Add(new Logo(44) { HorizontalAlignment = HorizontalAlignment.Center, Margin = new Thickness(0, 0, 0, 22) });
        body.Children.Add(new PricingPanel(license));
        body.Children.Add(new SupportLine { Margin = new Thickness(0, 4, 0, 0) });
        Content = new SnowDayPage(body, true, 36);
    }
}

/// <summary>
/// Which prices there are, where they are bought, and where to type a key
/// that was bought.
/// </summary>
public partial class PricingPanel : UserControl
{
    private enum Shape { Empty, Typing, Good, Bad }

    /// <summary>
    /// The shape a key is read against: each 'X' takes one ASCII letter or digit, every other
    /// character must match exactly. That is 32 characters in all.
    /// </summary>
    private const string KeyLayout = "MELDAFEN-XXXXX-XXXXX-XXXXX-XXXXX";

    private static readonly System.Windows.Media.Brush Good = Brand.Solid(Brand.Rgb(0.4, 0.85, 0.55), 1);
    private static readonly System.Windows.Media.Brush Bad = Brand.Solid(Brand.Rgb(1, 0.6, 0.6), 1);

    private readonly License _license;

    private const bool DevUnlock = false;
    private bool _busy;
    private bool _opened;
    private string _problem;

    public PricingPanel(License license)
    {
        _license = license;
        InitializeComponent();
        TitleText.Text = Localized.L.Pricing.Title;
        SubtitleText.Text = Localized.L.Pricing.Subtitle;
        ShowPlans();
        // The cards are rebuilt whenever the license reports new prices, so amounts that arrive
        // late still show.
        _license.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == nameof(License.Prices)) ShowPlans();
        };
        UnlockButton.Click += (_, _) => Unlock();
        // A server message lasts only until the key is edited, then the shape message takes over
        // again.
        KeyField.TextChanged += (_, _) => { _problem = null; Refresh(); };
        KeyField.KeyDown += (_, e) =>
        {
            if (e.Key != System.Windows.Input.Key.Enter) return;
            // Enter is marked handled here, so it goes no further once Unlock has been asked.
            e.Handled = true;
            Unlock();
        };
        Refresh();
    }

    private bool Empty => KeyField.Text.Trim().Length == 0;

    /// <summary>
    /// What has been typed so far:
    ///
    ///   Empty   nothing typed yet, said nothing so it is not an alert.
    ///   Typing  still on the way to a whole key, no judgement, since not
    ///           every key is copied in one go.
    ///   Bad     has the wrong letters, or more of them than a key ever has.
    ///   Good    exactly what a key looks like. It is still checked on the
    ///           server, this says the key reads as a key and nothing more.
    /// </summary>
    private Shape KeyShape
    {
        get
        {
            // Case and all whitespace are dropped first, so a key pasted in lower case or broken
            // over lines still reads. For example, "meldafen-ab12c" becomes "MELDAFEN-AB12C", a
            // correct prefix, so it reads as Typing.
            string raw = new(KeyField.Text.ToUpperInvariant().Where(letter => !char.IsWhiteSpace(letter)).ToArray());
            if (raw.Length == 0) return Shape.Empty;
            // Longer than the layout can never become a key, so it is Bad at once rather than
            // Typing.
            if (raw.Length > KeyLayout.Length) return Shape.Bad;
            for (int i = 0; i < raw.Length; i++)
            {
                char wanted = KeyLayout[i];
                bool ours = wanted == 'X' ? char.IsAsciiLetterOrDigit(raw[i]) : raw[i] == wanted;
                if (!ours) return Shape.Bad;
            }
            // Every character so far matched its place, so a shorter text is a correct prefix, and
            // only the full 32 is Good.
            return raw.Length == KeyLayout.Length ? Shape.Good : Shape.Typing;
        }
    }

    /// <summary>
    /// The two prices, one for one computer and one for up to five.
    /// Built again every time the prices change, so the page shows the real
    /// numbers without being opened again.
    /// </summary>
    private void ShowPlans()
    {
        PlanCard one = new(Localized.L.Pricing.OnePc, _license.Prices.One, Localized.L.Pricing.OnePc, false,
            () => Buy(License.Plan.One));
        PlanCard five = new(Localized.L.Pricing.FivePcs, _license.Prices.Five, Localized.L.Pricing.UpToFivePcs, true,
            () => Buy(License.Plan.Five)) { Margin = new Thickness(16, 0, 0, 0) };
        // Cleared before adding, so a rebuild replaces the two cards instead of stacking more.
        Plans.Children.Clear();
        Plans.Children.Add(one);
        Plans.Children.Add(five);
    }

    private void Refresh()
    {
        KeyPrompt.Text = _opened ? Localized.L.Pricing.FinishInBrowser : Localized.L.Pricing.AlreadyHaveKey;
        Shape shape = KeyShape;
        // Only a Good shape lifts the button to the white style; every other shape keeps it quiet.
        UnlockButton.SetResourceReference(FrameworkElement.StyleProperty, shape == Shape.Good ? "WhiteButton" : "QuietButton");
        UnlockButton.Content = _busy ? Localized.L.Pricing.Checking : Localized.L.Pricing.Unlock;
        // Enabled for any non-blank text, even a Bad shape; Unlock itself turns a Bad shape away.
        UnlockButton.IsEnabled = !_busy && !Empty;
        // A server problem outranks the shape message.
        ProblemText.Text = _problem ?? shape switch { Shape.Bad => Localized.L.Tour.NotAKey, Shape.Good => Localized.L.Tour.KeyLooksRight, _ => " " };
        // Green only for a Good shape with no server problem; all other text, the blank line
        // included, uses the Bad brush.
        ProblemText.Foreground = _problem == null && shape == Shape.Good ? Good : Bad;
    }

    private void Buy(License.Plan plan)
    {
        _license.Buy(plan);
        // Once a purchase is started the prompt asks to finish in the browser, and nothing here
        // sets it back.
        _opened = true;
        Refresh();
    }

    private async void Unlock()
    {
        // _busy stops a second activation while one is out, whether from Enter or the button.
        if (_busy || Empty || KeyShape == Shape.Bad) return;
        _busy = true;
        _problem = null;
        Refresh();
        try
        {
            // The text goes out as typed, not in the trimmed upper-case form KeyShape checks.
            await _license.Activate(KeyField.Text);
        }
        catch (License.KeyFull full)
        {
            // The checking state is cleared before the transfer prompt opens. The return skips the
            // shared tail, and no problem text is set.
            _busy = false;
            Refresh();
            TransferPrompt.Open(Window.GetWindow(this), _license, full);
            return;
        }
        catch (Exception e)
        {
            _problem = e.Message;
        }
        _busy = false;
        Refresh();
    }
}

/// <summary>
/// A way to write in about Pro: a link to support and how soon a reply comes.
/// </summary>
public sealed class SupportLine : StackPanel
{
    public SupportLine()
    {
        HorizontalAlignment = HorizontalAlignment.Center;
        var prompt = Ui.Label(Localized.L.Pricing.LostYourKey, 12, null, "SecondaryBrush");
        prompt.VerticalAlignment = VerticalAlignment.Center;
        var contact = Ui.Button(Localized.L.Pricing.ContactSupport, "LinkButton",
            () => Support.Write(Localized.L.Pricing.SupportSubject));
        contact.FontSize = 12;
        contact.FontWeight = FontWeights.SemiBold;
        contact.Foreground = Brand.IceBrush;
        contact.Margin = new Thickness(6, 0, 0, 0);
        var row = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center };
        row.Children.Add(prompt);
        row.Children.Add(contact);
        var reply = Ui.Label(Localized.L.Pricing.WeUsuallyReply, 11, null, "TertiaryBrush");
        reply.HorizontalAlignment = HorizontalAlignment.Center;
        reply.Margin = new Thickness(0, 3, 0, 0);
        Children.Add(row);
        Children.Add(reply);
    }
}

/// <summary>
/// One amount you can pay.
/// </summary>
internal sealed class PlanCard : Grid
{
    public PlanCard(string title, string price, string seats, bool best, Action buy)
    {
        Width = 240;
        var body = new StackPanel();
        var name = Ui.Label(title, 13, FontWeights.SemiBold, "SecondaryBrush");
        name.HorizontalAlignment = HorizontalAlignment.Center;
        var amount = Ui.Label(price, 42, FontWeights.Bold, "InkBrush");
        amount.HorizontalAlignment = HorizontalAlignment.Center;
        amount.Margin = new Thickness(0, 6, 0, 0);
        var oneTime = Ui.Label(Localized.L.Pricing.Once, 12, null, "SecondaryBrush");
        oneTime.HorizontalAlignment = HorizontalAlignment.Center;
        oneTime.Margin = new Thickness(0, 2, 0, 0);

        var points = new StackPanel { HorizontalAlignment = HorizontalAlignment.Center, Margin = new Thickness(0, 18, 0, 0) };
        foreach (string line in new[] { seats, Localized.L.Pricing.AllFeaturesIncluded, Localized.L.Pricing.EveryFutureUpdate })
        {
            // Only rows after the first get the 8 gap above them.
            var row = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, points.Children.Count == 0 ? 0 : 8, 0, 0) };
            var dot = Ui.Symbol('\uE73E', 11, FontWeights.ExtraBold, "InkBrush");
            dot.Foreground = Brand.IceBrush;
            dot.Margin = new Thickness(0, 0, 8, 0);
            var text = Ui.Label(line, 13, null, "InkBrush");
            text.VerticalAlignment = VerticalAlignment.Center;
            row.Children.Add(dot);
            row.Children.Add(text);
            points.Children.Add(row);
        }

        // The best plan gets the primary button, the other the quiet one.
        var buttonW = Ui.Button(Localized.L.Pricing.BuyFor(price), best ? "PrimaryButton" : "QuietButton", buy);
        buttonW.Margin = new Thickness(0, 20, 0, 0);
        body.Children.Add(name);
        body.Children.Add(amount);
        body.Children.Add(oneTime);
        body.Children.Add(points);
        body.Children.Add(buttonW);

        var card = new Border
        {
            Padding = new Thickness(22, 24, 22, 20), CornerRadius = new CornerRadius(18),
            Background = Brand.Solid(System.Windows.Media.Colors.White, best ? 0.12 : 0.06),
            BorderBrush = best ? Brand.AccentBrush : Brand.Solid(System.Windows.Media.Colors.White, 0.1),
            BorderThickness = new Thickness(best ? 1.5 : 1),
            Child = body
        };
        Children.Add(card);

        // Both borders share the grid's one cell. Height 22 with a -11 top margin sets the badge
        // half above the card's top edge, centred on it.
        if (!best) return;
        var tag = Ui.White(Localized.L.Pricing.BestValue, 11, FontWeights.SemiBold);
        tag.VerticalAlignment = VerticalAlignment.Center;
        Children.Add(new Border
        {
            Height = 22, Padding = new Thickness(10, 0, 10, 0), CornerRadius = new CornerRadius(11),
            Background = Brand.AccentBrush, HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Top, Margin = new Thickness(0, -11, 0, 0),
            Child = tag
        });
    }
}
