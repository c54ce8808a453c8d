/*
 * Runs a modal dialog that frees one of the key's places in two steps. The first view lists the
 * key's computers, or names the one being removed, and asks License.SendTransfer to mail a code.
 * When that call returns, _sentTo is set and Paint rebuilds the window as the code view, where six
 * characters go to License.ConfirmTransfer, and success closes the window. Every change of state
 * sets fields and then calls Paint, which rebuilds the whole card and ends by calling Enable to
 * set the buttons. While a request is pending, _busy blocks picking, sending, confirming, Back,
 * Cancel and Escape.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace MeldaFen;

/// <summary>
/// Moves the key between computers in two steps: which computer gives up its place, then the
/// six-digit code mailed to the key's address. Opened when a key is full, to move it here, and
/// from the computer list, to take the key off another computer.
/// </summary>
public sealed class TransferPrompt : Window
{
    private readonly License _license;
    private readonly string _key;
    private readonly string _email;
    private readonly License.Computer[] _computers;
    private readonly bool _removing;
    private readonly StackPanel _stack = new();
    /// <summary>
    /// Created once and kept across repaints, so typed digits survive every Paint call.
    /// </summary>
    private readonly TextBox _code = OwnEmailCard.Field(Localized.L.Account.OwnCode);
    /// <summary>
    /// In remove mode it is preset to the computer being removed, so Send works without a click. In
    /// move mode it stays null until a card is clicked, which keeps Send disabled.
    /// </summary>
    private License.Computer? _picked;
    /// <summary>
    /// Null means the first step is shown. After a successful send it holds the address the server
    /// reported, or the key's email when that is empty, and Paint then shows the code step.
    /// </summary>
    private string? _sentTo;
    /// <summary>
    /// Error text from the last failed request. Paint shows it in place of _note, never both.
    /// </summary>
    private string? _problem;
    private string? _note;
    private bool _busy;
    private Button? _send;
    private Button? _confirm;

    /// <summary>The key is full: pick the computer to move it from, and move it here.</summary>
    public static void Open(Window? owner, License license, License.KeyFull full) =>
        new TransferPrompt(owner, license, full.Key, full.Full.Email, full.Full.Computers, null).ShowDialog();

    /// <summary>Takes the key off another computer; returns once the prompt is closed.</summary>
    public static void Remove(Window? owner, License license, string key, string email, License.Computer computer) =>
        new TransferPrompt(owner, license, key, email, [computer], computer).ShowDialog();

    /// <summary>
    /// Open passes null for removing. Remove passes the same computer both as the one-entry list
    /// and as the preset pick.
    /// </summary>
    private TransferPrompt(Window? owner, License license, string key, string email, License.Computer[] computers, License.Computer? removing)
    {
        _license = license;
        _key = key;
        _email = email;
        _computers = computers;
        _picked = removing;
        _removing = removing != null;

        Owner = owner;
        WindowStartupLocation = owner != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen;
        WindowStyle = WindowStyle.None;
        AllowsTransparency = true;
        Background = Brushes.Transparent;
        ResizeMode = ResizeMode.NoResize;
        ShowInTaskbar = false;
        SizeToContent = SizeToContent.WidthAndHeight;
        Title = "MeldaFen";

        var card = new Border
        {
            Width = 420,
            Margin = new Thickness(24),
            Padding = new Thickness(22),
            CornerRadius = new CornerRadius(14),
            BorderThickness = new Thickness(1),
            Effect = Ui.Shadow(Colors.Black, 0.4, 20, 8),
            Child = _stack,
        };
        card.SetResourceReference(Border.BackgroundProperty, "MenuBrush");
        card.SetResourceReference(Border.BorderBrushProperty, "Ink10");
        Content = card;

        _code.MaxLength = 6;
        OwnEmailCard.CodeTyped(_code, Confirm, Enable);
        // Enter confirms, but Confirm ignores the press unless exactly six characters are typed
        // and no request is running.
        _code.KeyDown += (_, e) =>
        {
            if (e.Key != Key.Enter) return;
            e.Handled = true;
            Confirm();
        };
        PreviewKeyDown += (_, e) =>
        {
            // Escape is ignored while a request runs, so the window cannot close while an await is
            // still pending.
            if (e.Key != Key.Escape || _busy) return;
            e.Handled = true;
            Close();
        };
        Paint();
    }

    private void Paint()
    {
        _stack.Children.Clear();
        var first = _sentTo is null;
        // In remove mode the title always names the picked computer. In move mode the pick title
        // is shown first and the code title after.
        var title = _removing ? Localized.L.Account.RemoveTitle(ComputerWords.Title(_picked!))
            : first ? Localized.L.Transfer.PickTitle : Localized.L.Transfer.CodeTitle;
        _stack.Children.Add(Ui.Label(title, 17, FontWeights.SemiBold).Self(l => l.TextWrapping = TextWrapping.Wrap));

        var buttons = new DockPanel { Margin = new Thickness(0, 20, 0, 0), LastChildFill = false };
        if (first)
        {
            _stack.Children.Add(OwnEmailCard.Words(_removing ? Localized.L.Account.RemoveLine : Localized.L.Transfer.PickLine, 13, "SecondaryBrush", 8));
            if (!_removing)
            {
                var list = new StackPanel { Margin = new Thickness(0, 12, 0, 0) };
                foreach (var computer in _computers) list.Children.Add(Choice(computer));
                _stack.Children.Add(list);
            }
            _stack.Children.Add(OwnEmailCard.Words(Localized.L.Transfer.EmailNote(_email), 12, "TertiaryBrush", 12));
            if (_problem is { } problem) _stack.Children.Add(OwnEmailCard.Problem(problem));
            _send = OwnEmailCard.Small(Ui.Button(_busy ? Localized.L.Transfer.Sending : Localized.L.Transfer.SendCode, "PrimaryButton", () => Send(false)));
            _confirm = null;
            DockPanel.SetDock(_send, Dock.Right);
            buttons.Children.Add(_send);
            buttons.Children.Add(OwnEmailCard.Small(Ui.Button(Localized.L.Transfer.Cancel, "QuietButton", Close)).Self(b => b.IsEnabled = !_busy));
        }
        else
        {
            _stack.Children.Add(OwnEmailCard.Words(Localized.L.Transfer.CodeLine(_sentTo!), 13, "SecondaryBrush", 8));
            // A WPF element can have only one parent, so the kept code box is detached from any
            // panel still holding it before it is added again.
            if (_code.Parent is Panel parent) parent.Children.Remove(_code);
            _code.Margin = new Thickness(0, 12, 0, 0);
            _stack.Children.Add(_code);
            if (_problem is { } problem) _stack.Children.Add(OwnEmailCard.Problem(problem));
            else if (_note is { } note) _stack.Children.Add(OwnEmailCard.Words(note, 12, "TertiaryBrush", 8));
            _confirm = OwnEmailCard.Small(Ui.Button(_removing
                    ? _busy ? Localized.L.Account.RemovingNow : Localized.L.Account.RemoveConfirm
                    : _busy ? Localized.L.Transfer.Confirming : Localized.L.Transfer.Confirm,
                "PrimaryButton", Confirm));
            _send = null;
            DockPanel.SetDock(_confirm, Dock.Right);
            buttons.Children.Add(_confirm);
            // Back returns to the first step and drops the typed code and messages, but keeps the
            // picked computer.
            buttons.Children.Add(OwnEmailCard.Small(Ui.Button(Localized.L.Transfer.Back, "QuietButton", () =>
            {
                _sentTo = null;
                _code.Text = "";
                _problem = null;
                _note = null;
                Paint();
            })).Self(b => b.IsEnabled = !_busy));
            // Send again calls Send with again set. That keeps the typed code and shows a
            // sent-again note instead of clearing the box.
            buttons.Children.Add(OwnEmailCard.Small(Ui.Button(Localized.L.Transfer.SendAgain, "QuietButton", () => Send(true)))
                .Self(b => { b.IsEnabled = !_busy; b.Margin = new Thickness(8, 0, 0, 0); }));
        }
        _stack.Children.Add(buttons);
        Enable();
    }

    /// <summary>One computer of the full key, picked by clicking it.</summary>
    private UIElement Choice(License.Computer computer)
    {
        // The picked card gets the accent icon and border, a thicker border and a brighter fill.
        // The others are drawn in dim white.
        var picked = _picked == computer;
        var icon = Ui.Symbol(ComputerWords.Glyph(computer), 18);
        icon.Foreground = picked ? Brand.AccentBrush : Brand.Solid(Colors.White, 0.6);
        icon.Width = 26;
        icon.Margin = new Thickness(0, 0, 12, 0);
        var lines = new StackPanel { VerticalAlignment = VerticalAlignment.Center };
        lines.Children.Add(Ui.Label(ComputerWords.Title(computer), 13.5, FontWeights.SemiBold).Self(l => l.TextTrimming = TextTrimming.CharacterEllipsis));
        // The kind and the last-used lines are added only when non-empty. When returns empty when
        // the server gave neither date.
        foreach (var (detail, ink) in new[] { (ComputerWords.Kind(computer), "SecondaryBrush"), (ComputerWords.When(computer), "TertiaryBrush") })
            if (detail.Length > 0) lines.Children.Add(Ui.Label(detail, 12, null, ink).Self(l => l.Margin = new Thickness(0, 2, 0, 0)));
        var row = new DockPanel();
        DockPanel.SetDock(icon, Dock.Left);
        row.Children.Add(icon);
        row.Children.Add(lines);
        var card = new Border
        {
            Height = 58,
            Padding = new Thickness(14, 0, 14, 0),
            Margin = new Thickness(0, 0, 0, 8),
            CornerRadius = new CornerRadius(12),
            Background = Brand.Solid(Colors.White, picked ? 0.14 : 0.06),
            BorderBrush = picked ? Brand.AccentBrush : Brand.Solid(Colors.White, 0.12),
            BorderThickness = new Thickness(picked ? 1.5 : 1),
            Child = row,
        };
        return CardParts.Clickable(card, () =>
        {
            // Clicks are ignored while a request runs. A new pick clears the old error and
            // repaints so the highlight moves.
            if (_busy) return;
            _picked = computer;
            _problem = null;
            Paint();
        });
    }

    private void Enable()
    {
        // Whichever button the current step shows is updated. Send needs a picked computer and
        // Confirm needs exactly six characters, and both are off while busy.
        if (_send is not null) _send.IsEnabled = !_busy && _picked is not null;
        if (_confirm is not null) _confirm.IsEnabled = !_busy && _code.Text.Length == 6;
    }

    private async void Send(bool again)
    {
        // Copying _picked into computer here means the awaited call uses the pick made before the
        // request started.
        if (_busy || _picked is not { } computer) return;
        Analytics.Capture(again ? "transfer code sent again" : "transfer code sent");
        _busy = true;
        _problem = null;
        _note = null;
        Paint();
        try
        {
            var shown = await _license.SendTransfer(_key, computer);
            // For example, if the server returns "", the code line names the key's own email
            // instead.
            _sentTo = shown.Length > 0 ? shown : _email;
            if (again) _note = Localized.L.Transfer.SentAgain;
            else _code.Text = "";
        }
        catch (Exception e) { _problem = e.Message; }
        _busy = false;
        Paint();
        // Focus is queued on the dispatcher rather than set at once, so it runs after Paint has
        // rebuilt the window.
        if (_sentTo != null) _ = Dispatcher.BeginInvoke(DispatcherPriority.Input, () => _code.Focus());
    }

    private async void Confirm()
    {
        if (_busy || _code.Text.Length != 6) return;
        _busy = true;
        _problem = null;
        _note = null;
        Paint();
        try
        {
            await _license.ConfirmTransfer(_key, _code.Text);
            // Closing lets ShowDialog return to Open or Remove. The return skips the reset below,
            // because the window is gone.
            Close();
            return;
        }
        catch (Exception e) { _problem = e.Message; }
        // After a failure the code step is repainted with the error, and the typed code stays in
        // the box so it can be retried.
        _busy = false;
        Paint();
    }
}
