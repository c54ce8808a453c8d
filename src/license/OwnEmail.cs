/*
 * Runs a two-step card for setting the account email: the first step takes a name and an address
 * and asks the server to send a code, and the second takes the six digits and confirms them. Paint
 * rebuilds the whole card from three pieces of state, _sentTo, _busy and _problem, and Enable then
 * turns on only the button the current step shows. Send and Confirm set _busy, repaint, await the
 * License call, and repaint again with any error message. After a confirm succeeds, the name is
 * saved through SaveName, Friends is synced and the done callback gets the success text.
 */
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Threading;

namespace MeldaFen;

/// <summary>
/// Two steps to set the email that holds your account: a name and an
/// address, then the six-digit code sent there.
/// </summary>
public sealed class OwnEmailCard : Border
{
    private readonly License _license;
    private readonly TextBox _name;
    private readonly TextBox _email;
    private readonly TextBox _code;
    private readonly Action<string> _done;
    /// <summary>
    /// Null while the first step is shown; once set, the card shows the code step and this is the
    /// address that "send again" reuses.
    /// </summary>
    private string _sentTo;
    private string _problem;
    private bool _busy;
    /// <summary>
    /// Paint sets at most one of these two buttons and nulls the other, so Enable checks each for
    /// null before touching it.
    /// </summary>
    private Button _send;
    private Button _confirm;

    /// <summary>
    /// The longest a name may be.
    /// </summary>
    public const int NameLength = 30;

    public OwnEmailCard(License license, Action<string> done)
    {
        _license = license;
        _done = done;
        _name = Field(Localized.L.Account.NamePlaceholder);
        _name.MaxLength = NameLength;
        _email = Field(Localized.L.Account.OwnEmail);
        _code = Field(Localized.L.Account.OwnCode);
        _code.MaxLength = 6;
        _name.TextChanged += (_, _) => Enable();
        _email.TextChanged += (_, _) => Enable();
        // Wires the code box so that it keeps only digits and confirms on its own when the sixth
        // digit arrives.
        CodeTyped(_code, Confirm, Enable);
        _name.KeyDown += Submit;
        _email.KeyDown += Submit;
        _code.KeyDown += Submit;
        // _stack is built by its field initializer before the constructor body runs, so it can be
        // set as Child here and filled by Paint.
        Child = _stack;
        Paint();
    }

    private readonly StackPanel _stack = new();

    /// <summary>
    /// A loose check: any '@' and a name that is not blank is enough, so "a@" with the name "Jo"
    /// enables Send.
    /// </summary>
    private bool Ready => _email.Text.Contains('@') && _name.Text.Trim().Length > 0;
    private string Digits => new(_code.Text.Where(char.IsDigit).ToArray());

    private void Submit(object sender, System.Windows.Input.KeyEventArgs e)
    {
        if (e.Key != System.Windows.Input.Key.Enter) return;
        e.Handled = true;
        // Enter does whichever step is on screen: it sends the code in the first step and confirms
        // it in the second.
        if (_sentTo == null) Send(false);
        else Confirm();
    }

    private void Paint()
    {
        // Every child is rebuilt on each paint, but the three text boxes are kept and moved back
        // in through Spaced, so whatever was typed survives the repaint.
        _stack.Children.Clear();
        _stack.Children.Add(Words(_sentTo is { } sent ? Localized.L.Account.OwnSent(sent)
            : Localized.L.Account.OwnLine, 13.5, "SecondaryBrush", 0));
        if (_sentTo is null)
        {
            _stack.Children.Add(Info(Localized.L.Account.OwnHow));
            _stack.Children.Add(Spaced(_name));
            _stack.Children.Add(Spaced(_email));
            if (_problem is { } problem) _stack.Children.Add(Problem(problem));
            _send = Small(Ui.Button(_busy ? Localized.L.Account.OwnSending : Localized.L.Account.OwnSend,
                "PrimaryButton", () => Send(false)));
            _confirm = null;
            // Called only after _send is assigned and _confirm is nulled, so the enabled state
            // matches the button just built.
            Enable();
            _send.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            _send.Margin = new Thickness(0, 12, 0, 0);
            _stack.Children.Add(_send);
        }
        else
        {
            _stack.Children.Add(Info(Localized.L.Account.OwnCheckSpam));
            _stack.Children.Add(Spaced(_code));
            if (_problem is { } problem) _stack.Children.Add(Problem(problem));
            var other = Small(Ui.Button(Localized.L.Account.OwnOther, "QuietButton", () =>
            {
                Analytics.Capture("own email other");
                // Going back only clears the address, code and error; the name and email boxes
                // keep their text.
                _sentTo = null;
                _code.Text = "";
                _problem = null;
                Paint();
            }));
            var again = Small(Ui.Button(Localized.L.Account.OwnAgain, "QuietButton", () => Send(true)));
            again.IsEnabled = !_busy;
            again.Margin = new Thickness(8, 0, 0, 0);
            _confirm = Small(Ui.Button(_busy ? Localized.L.Account.OwnConfirming : Localized.L.Account.OwnConfirm,
                "PrimaryButton", Confirm));
            _send = null;
            Enable();
            var row = new DockPanel { Margin = new Thickness(0, 12, 0, 0), LastChildFill = false };
            DockPanel.SetDock(_confirm, System.Windows.Controls.Dock.Right);
            row.Children.Add(_confirm);
            row.Children.Add(other);
            row.Children.Add(again);
            _stack.Children.Add(row);
        }
    }

    private void Enable()
    {
        if (_send is not null) _send.IsEnabled = !_busy && Ready;
        if (_confirm is not null) _confirm.IsEnabled = !_busy && Digits.Length == 6;
    }

    private async void Send(bool again)
    {
        // A resend uses the stored address, or "" if there is none, and the length check below
        // then stops it.
        string address = again ? _sentTo ?? "" : _email.Text.Trim();
        if ((!again && !Ready) || address.Length == 0 || _busy) return;
        Analytics.Capture(again ? "own email send again" : "own email send");
        _busy = true;
        _problem = null;
        _code.Text = "";
        // Set before the await so the code step shows at once and focus can move to the code box;
        // if the first send fails it is reset to null and the first step returns with the error,
        // while a failed resend stays on the code step.
        _sentTo = address;
        Paint();
        Focus(_code);
        try { await _license.SendOwnEmail(address); }
        catch (Exception e) { if (!again) _sentTo = null; _problem = e.Message; }
        _busy = false;
        Paint();
    }

    private async void Confirm()
    {
        string name = _name.Text.Trim();
        // The trimmed name is cut to NameLength, so a 35-character name keeps its first 30.
        if (name.Length > NameLength) name = name[..NameLength];
        if (Digits.Length != 6 || _busy) return;
        Analytics.Capture("own email confirm");
        _busy = true;
        _problem = null;
        Paint();
        try
        {
            await _license.ConfirmOwnEmail(Digits, name);
            // The name is saved only after the code is accepted; if saving fails, the same catch
            // shows the message and _done is not called.
            if (name.Length > 0) await SaveName(_license, name);
            Friends.Shared?.Sync();
            _sentTo = null;
            // Clearing the box fires CodeTyped's handler, which finds no digits and only calls
            // enable.
            _code.Text = "";
            _done(Localized.L.Account.OwnDone);
        }
        catch (Exception e) { _problem = e.Message; }
        _busy = false;
        Paint();
    }

    /// <summary>
    /// Saves your name. When Friends is live it does the saving, and what it
    /// stored is returned. Without it, the name goes straight to the server
    /// and what the server stored is kept in the prefs.
    /// </summary>
    public static async Task<string> SaveName(License license, string name)
    {
        var friends = Friends.Shared;
        if (friends != null)
        {
            await friends.SetName(name);
            return friends.NameHere;
        }
        using JsonDocument outcome = await license.Post(
            "api/friends/name", new() { ["name"] = name });
        // Keeps what the server reports it stored, falling back to the name that was sent when the
        // reply has no string "name".
        string stored = outcome.RootElement.TryGetProperty("name", out JsonElement element)
            && element.ValueKind == JsonValueKind.String
            ? element.GetString() ?? name : name;
        Prefs.Set("friendName", stored);
        Analytics.Capture("friend name set");
        return stored;
    }

    /// <summary>
    /// Focuses the box once the dispatcher gets to it, after the card has
    /// been painted again.
    /// </summary>
    private void Focus(TextBox box) =>
        Dispatcher.BeginInvoke(DispatcherPriority.Input, () => box.Focus());

    /// <summary>
    /// Keeps only digits in a code field; the last of six sends the code by itself.
    /// </summary>
    internal static void CodeTyped(TextBox code, Action confirm, Action enable) => code.TextChanged += (_, _) =>
    {
        // Strips non-digits and keeps at most six. Setting Text below fires this handler again,
        // and that second pass finds nothing to change and goes on; for example "12a3" becomes
        // "123", and the second pass calls enable.
        string digits = new(code.Text.Where(char.IsDigit).Take(6).ToArray());
        if (digits != code.Text)
        {
            code.Text = digits;
            // The caret is put at the end of the cleaned text so typing carries on after the last
            // digit.
            code.CaretIndex = digits.Length;
            return;
        }
        // The last digit arrives and the code goes out by itself.
        if (digits.Length == 6) confirm();
        else enable();
    };

    internal static TextBox Field(string placeholder)
    {
        // The placeholder rides along in the tag for the style, and is the
        // automation name Narrator reads.
        var box = new TextBox
        {
            FontSize = 14,
            Height = 38,
            Tag = placeholder,
        };
        // The style is looked up by resource key, so it follows whatever "FormField" the resources
        // hold.
        box.SetResourceReference(FrameworkElement.StyleProperty, "FormField");
        System.Windows.Automation.AutomationProperties.SetName(box, placeholder);
        return box;
    }

    private static FrameworkElement Spaced(TextBox box)
    {
        // A box moved between the two steps is taken out of its old parent first.
        if (box.Parent is Panel parent) parent.Children.Remove(box);
        box.Margin = new Thickness(0, 10, 0, 0);
        return box;
    }

    internal static TextBlock Words(string text, double size, string ink, double top)
    {
        var words = Ui.Label(text, size, null, ink);
        words.TextWrapping = TextWrapping.Wrap;
        // Line height is the font size plus 6, so 13.5 gives 19.5.
        words.LineHeight = size + 6;
        words.Margin = new Thickness(0, top, 0, 0);
        return words;
    }

    internal static UIElement Info(string text)
    {
        var row = new DockPanel { Margin = new Thickness(0, 10, 0, 0) };
        var glyph = Ui.Symbol('\uE946', 11.5, null, "TertiaryBrush");
        glyph.VerticalAlignment = VerticalAlignment.Top;
        glyph.Margin = new Thickness(0, 3, 7, 0);
        // The glyph is docked left and the text fills the rest of the row, so wrapped lines stay
        // indented past the glyph.
        DockPanel.SetDock(glyph, System.Windows.Controls.Dock.Left);
        row.Children.Add(glyph);
        row.Children.Add(Words(text, 12, "SecondaryBrush", 0));
        return row;
    }

    internal static UIElement Problem(string text)
    {
        var t = Ui.Label(text, 12.5, FontWeights.SemiBold, "InkBrush");
        // Softer than red so it does not shout.
        t.Foreground = Brand.Solid(Brand.Rgb(1, 0.45, 0.4), 1);
        t.TextWrapping = TextWrapping.Wrap;
        t.Margin = new Thickness(0, 8, 0, 0);
        return t;
    }

    internal static Button Small(Button button)
    {
        // Gives any button the compact size the card uses and returns the same button so it can
        // wrap Ui.Button calls inline.
        button.Height = 32;
        button.FontSize = 13;
        button.FontWeight = FontWeights.SemiBold;
        button.Padding = new Thickness(14, 0, 14, 0);
        return button;
    }
}
