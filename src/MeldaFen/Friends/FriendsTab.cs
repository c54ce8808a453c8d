/*
 * Shows the signed-in user's friend data from Friends and keeps it current. Paint redraws every
 * list and section from Friends and the licence whenever either changes. Settle only re-enables or
 * disables the Save and Invite buttons from the typed text and the in-flight flags. Each action
 * sets its flag, awaits its call to Friends, shows any error, then clears the flag and repaints. A
 * single rename box moves into whichever computer row is being renamed, and Paint leaves that list
 * alone while a rename is open.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using static MeldaFen.Localized;

namespace MeldaFen;

/// <summary>
/// The Friends tab: the name friends see, requests to answer, inviting by email, your friends
/// and the invites still waiting, the trains on their way, and the computers on your key. The
/// lists follow <see cref="Friends.Changed"/>; what is being typed is never rebuilt under you.
/// </summary>
internal sealed class FriendsTab : UserControl
{
    /// <summary>
    /// The fill of the dot beside a friend who is online.
    /// </summary>
    static readonly Color Green = Brand.Rgb(0.3, 0.8, 0.45);

    readonly Friends _friends;
    readonly License _license;
    readonly Toast _toast;

    readonly Button _refresh;
    /// <summary>
    /// Each field is limited to its maximum length and carries its placeholder in Tag.
    /// </summary>
    readonly TextBox _name = Field(L.Friends.NamePlaceholder, Friends.NameLength);
    readonly Button _save;
    readonly TextBox _email = Field(L.Settings.EmailPlaceholder, 254);
    readonly Button _invite;
    readonly TextBlock _invitesLeft = Ui.Label("", 12, null, "TertiaryBrush");
    readonly TextBlock _inviteNote = Ui.Label("", 12.5, null, "SecondaryBrush");
    readonly TextBlock _waiting = Ui.Label("", 13, FontWeights.Medium);
    readonly StackPanel _requests = new();
    readonly StackPanel _list = new();
    readonly StackPanel _computers = new();
    readonly UIElement _requestsSection;
    readonly UIElement _ownSection;
    readonly UIElement _computersSection;
    readonly UIElement _familyInfo = OwnEmailCard.Info(L.OwnFriends.FamilyInfo);
    readonly UIElement _computersOwnInfo = OwnEmailCard.Info(L.OwnFriends.ComputersOwnInfo);
    /// <summary>
    /// One rename box is shared by all computer rows; only the row whose id is in _renaming holds
    /// it.
    /// </summary>
    readonly TextBox _rename = Field(L.Friends.Rename, Friends.NameLength);
    string? _renaming;
    /// <summary>
    /// True while a save or invite request is awaited; Settle keeps the matching button disabled
    /// during that time.
    /// </summary>
    bool _saving, _inviting;

    public FriendsTab(Friends friends, License license, Toast toast)
    {
        _friends = friends;
        _license = license;
        _toast = toast;

        // Sync is started without awaiting it; Paint shows its progress through Friends.Syncing.
        _refresh = OwnEmailCard.Small(Ui.Button(L.Friends.Refresh, "QuietButton", () => _ = _friends.Sync()));
        _save = OwnEmailCard.Small(Ui.Button(L.Friends.Save, "QuietButton", () => _ = SaveName()));
        _save.Margin = new Thickness(8, 0, 0, 0);
        _name.TextChanged += (_, _) => Settle();
        // SaveName checks whether Save is enabled, so pressing Return on an unchanged or empty
        // name does nothing.
        _name.KeyDown += (_, e) => { if (e.Key == Key.Return) _ = SaveName(); };
        _invite = OwnEmailCard.Small(Ui.Button(L.Friends.Invite, "PrimaryButton", () => _ = Invite()));
        _invite.Margin = new Thickness(8, 0, 0, 0);
        _email.TextChanged += (_, _) => Settle();
        _email.KeyDown += (_, e) => { if (e.Key == Key.Return) _ = Invite(); };
        _rename.KeyDown += (_, e) =>
        {
            // Return saves only when a computer row is open for renaming; Escape closes the row
            // unchanged.
            if (e.Key == Key.Return && _renaming is { } id) _ = Rename(id);
            else if (e.Key == Key.Escape) { _renaming = null; Paint(); }
        };

        // Your name, with Refresh at the far end of the heading.
        var head = new DockPanel { Margin = new Thickness(0, 0, 0, 10) };
        // A DockPanel fills the remaining space with its last child, so the docked button must be
        // added before the title that takes the rest.
        DockPanel.SetDock(_refresh, Dock.Right);
        head.Children.Add(_refresh);
        head.Children.Add(Ui.SectionTitle(L.Account.YourName).Self(t => t.VerticalAlignment = VerticalAlignment.Bottom));
        var naming = new DockPanel { Margin = new Thickness(14) };
        DockPanel.SetDock(_save, Dock.Right);
        naming.Children.Add(_save);
        naming.Children.Add(_name);

        _waiting.Foreground = Brand.IceBrush;
        _waiting.TextWrapping = TextWrapping.Wrap;
        _waiting.Margin = new Thickness(0, 0, 0, 22);

        // The card reports its outcome through the shared toast.
        var own = new OwnEmailCard(_license, done => _toast.Show(done)) { Margin = new Thickness(14) };
        _ownSection = Section(L.Account.OwnTitle, Ui.Card(own));

        // Inviting: the line, the address and the button, then what became of it.
        var inviting = new StackPanel { Margin = new Thickness(14) };
        inviting.Children.Add(OwnEmailCard.Words(L.Friends.InviteLine, 13, "SecondaryBrush", 0));
        var address = new DockPanel { Margin = new Thickness(0, 10, 0, 0) };
        DockPanel.SetDock(_invite, Dock.Right);
        address.Children.Add(_invite);
        address.Children.Add(_email);
        inviting.Children.Add(address);
        var small = new DockPanel { Margin = new Thickness(0, 8, 0, 0) };
        DockPanel.SetDock(_invitesLeft, Dock.Right);
        small.Children.Add(_invitesLeft);
        small.Children.Add(Ui.Label(L.Friends.Discount, 12, null, "TertiaryBrush"));
        inviting.Children.Add(small);
        _inviteNote.TextWrapping = TextWrapping.Wrap;
        _inviteNote.Margin = new Thickness(0, 6, 0, 0);
        _inviteNote.Visibility = Visibility.Collapsed;
        inviting.Children.Add(_inviteNote);

        var friendsArea = new StackPanel();
        friendsArea.Children.Add(Ui.Card(_list));
        friendsArea.Children.Add(_familyInfo);

        var computersArea = new StackPanel();
        computersArea.Children.Add(OwnEmailCard.Words(L.Friends.ComputersLine, 12, "SecondaryBrush", 0)
            .Self(l => l.Margin = new Thickness(0, 0, 0, 10)));
        computersArea.Children.Add(Ui.Card(_computers));
        computersArea.Children.Add(_computersOwnInfo);

        _requestsSection = Section(L.Friends.RequestsTitle, Ui.Card(_requests));
        _computersSection = Section(L.Friends.ComputersTitle, computersArea);

        var stack = new StackPanel { Margin = new Thickness(24, 24, 24, 42) };
        stack.Children.Add(new StackPanel { Margin = new Thickness(0, 0, 0, 22), Children = { head, Ui.Card(naming) } });
        stack.Children.Add(_waiting);
        stack.Children.Add(_requestsSection);
        stack.Children.Add(_ownSection);
        stack.Children.Add(Section(L.Friends.InviteTitle, Ui.Card(inviting)));
        stack.Children.Add(Section(L.Friends.FriendsTitle, friendsArea));
        stack.Children.Add(_computersSection);
        Content = Ui.Scroller(stack);

        // The box shows the name from the server, falling back to NameHere when there is none.
        _name.Text = _friends.Name ?? _friends.NameHere;
        Paint();
        Ui.Watch(this, () =>
        {
            // Subscribes to friend and licence changes and repaints at once, so changes made while
            // unsubscribed are caught up.
            _friends.Changed += Paint;
            _license.PropertyChanged += LicenseChanged;
            Paint();
        }, () =>
        {
            _friends.Changed -= Paint;
            _license.PropertyChanged -= LicenseChanged;
        });
        // Looking at the tab is the visit the badge waits for, and while it shows the lists
        // are checked often.
        IsVisibleChanged += (_, _) =>
        {
            // Only the change to visible acts; hiding the tab does nothing here.
            if (!IsVisible) return;
            FriendsBadge.MarkSeen();
            _friends.Watch(true);
        };
    }

    void LicenseChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Only these two licence properties affect what Paint shows.
        if (e.PropertyName is nameof(License.CanUseOwnEmail) or nameof(License.Family)) Paint();
    }

    void Paint()
    {
        _refresh.Content = _friends.Syncing ? L.Friends.Loading : L.Friends.Refresh;
        _refresh.IsEnabled = !_friends.Syncing;
        // A name not being changed shows what the server has.
        if (!_save.IsEnabled && !_saving) _name.Text = _friends.Name ?? _friends.NameHere;
        _invitesLeft.Text = L.Friends.InvitesLeft(_friends.InvitesLeft);
        Settle();

        var waiting = _friends.Queue.Count;
        _waiting.Text = waiting > 0 ? L.Friends.WaitingTrains(waiting) : "";
        _waiting.Visibility = waiting > 0 ? Visibility.Visible : Visibility.Collapsed;

        _ownSection.Visibility = _license.CanUseOwnEmail ? Visibility.Visible : Visibility.Collapsed;
        _familyInfo.Visibility = _license.Family ? Visibility.Visible : Visibility.Collapsed;

        Fill(_requests, _friends.Requests.Select(Request));
        _requestsSection.Visibility = _friends.Requests.Count > 0 ? Visibility.Visible : Visibility.Collapsed;

        // Friends come first, then pending invites. With neither, a loading line appears only
        // before the first sync has finished. After a sync that found none, the empty guide
        // appears instead.
        if (_friends.List.Count + _friends.Invited.Count > 0)
            Fill(_list, _friends.List.Select(Friend).Concat(_friends.Invited.Select(Waiting)));
        else if (_friends.SyncedAt is null && _friends.Syncing)
            Fill(_list, [OwnEmailCard.Words(L.Friends.Loading, 13, "SecondaryBrush", 0).Self(l => l.Margin = new Thickness(14))]);
        else
            Fill(_list, [Empty()]);

        // Not while a computer is being renamed: the box would lose what is typed.
        if (_renaming is null) Fill(_computers, _friends.Macs.Select(Computer));
        _computersSection.Visibility = _friends.Macs.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
        // The note appears only once the key has two or more computers.
        _computersOwnInfo.Visibility = _friends.Macs.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
    }

    void Settle()
    {
        var typed = _name.Text.Trim();
        // Save needs the trimmed text to be non-empty and different; if the name is "Ann", typing
        // " Ann " trims to "Ann" and leaves Save disabled.
        _save.IsEnabled = !_saving && typed.Length > 0 && typed != (_friends.Name ?? _friends.NameHere);
        // Invite needs an invite left and an '@' anywhere in the address, so "a@b" is enough and
        // zero invites left always disables it.
        _invite.IsEnabled = !_inviting && _friends.InvitesLeft > 0 && _email.Text.Contains('@');
    }

    async Task SaveName()
    {
        var typed = _name.Text.Trim();
        // This check also guards the Return-key path, which does not go through the button.
        if (!_save.IsEnabled) return;
        _saving = true;
        _save.Content = L.Friends.Saving;
        // Settle runs after _saving is set, so the button stays disabled while the request is
        // awaited.
        Settle();
        try { await _friends.SetName(typed); }
        catch (Exception problem) { _toast.Show(problem.Message); }
        // The flag and label are reset whether the save succeeded or failed.
        _saving = false;
        _save.Content = L.Friends.Save;
        // Paint runs after the flag is cleared, so the box can take the server's name again once
        // Save is disabled.
        Paint();
    }

    async Task Invite()
    {
        var email = _email.Text.Trim();
        if (!_invite.IsEnabled) return;
        _inviting = true;
        _invite.Content = L.Friends.Inviting;
        _inviteNote.Visibility = Visibility.Collapsed;
        Settle();
        try
        {
            // Invite's result picks the note: true shows the emailed message, false the in-app
            // one. The address is cleared only when no exception was thrown.
            _inviteNote.Text = await _friends.Invite(email) ? L.Friends.InvitedEmail : L.Friends.InvitedInApp;
            _email.Text = "";
        }
        catch (Exception problem) { _inviteNote.Text = problem.Message; }
        _inviteNote.Visibility = Visibility.Visible;
        _inviting = false;
        _invite.Content = L.Friends.Invite;
        Paint();
    }

    /// Runs a call from a row's button, the button resting until it is done.
    async void Run(Button button, Func<Task> call)
    {
        button.IsEnabled = false;
        try { await call(); }
        catch (Exception problem) { _toast.Show(problem.Message); }
        button.IsEnabled = true;
    }

    UIElement Request(FriendRequest request)
    {
        // The button is used inside its own click handler, so the handler is attached after the
        // button exists, and the action passed at creation is empty.
        var accept = OwnEmailCard.Small(Ui.Button(L.Friends.Accept, "PrimaryButton", () => { }));
        accept.Click += (_, _) => Run(accept, () => _friends.Answer(request, true));
        var decline = OwnEmailCard.Small(Ui.Button(L.Friends.Decline, "QuietButton", () => { }));
        decline.Click += (_, _) => Run(decline, () => _friends.Answer(request, false));
        return Row(Mark('\uE8FA', Brand.IceBrush), Lines(L.Friends.WantsToBeFriends(request.From)), decline, accept);
    }

    UIElement Friend(Friend friend)
    {
        var send = OwnEmailCard.Small(Ui.Button(L.Friends.SendTrain, "PrimaryButton", () => SendTrain(friend)));
        var remove = OwnEmailCard.Small(Ui.Button(L.Friends.Remove, "QuietButton", () => { }));
        remove.Click += (_, _) => Run(remove, () => _friends.Remove(friend));
        // Including the friend's name gives each Remove button a distinct accessible name.
        AutomationProperties.SetName(remove, L.Friends.Remove + " " + friend.Name);
        return Row(Dot(friend.Online), Lines(friend.Name, friend.Online ? L.Friends.Online : L.Friends.Offline), remove, send);
    }

    UIElement Waiting(Invited invite)
    {
        var cancel = OwnEmailCard.Small(Ui.Button(L.Friends.CancelInvite, "QuietButton", () => { }));
        cancel.Click += (_, _) => Run(cancel, () => _friends.Uninvite(invite));
        return Row(Mark('\uE715', Brand.Solid(Colors.White, 0.6)), Lines(invite.Email, L.Friends.InvitedWaiting), cancel);
    }

    UIElement Computer(KeyMac mac)
    {
        // The title is the computer's name, or "This PC" for the local machine, or the generic
        // label.
        var title = mac.Name.Length > 0 ? mac.Name : mac.This ? L.Friends.ThisPC : L.Transfer.Pc;
        var icon = Mark('\uE977', mac.This ? Brand.AccentBrush : Brand.Solid(Colors.White, 0.6));
        if (_renaming == mac.Id)
        {
            // The shared box is refilled with the current name each time this row is built.
            _rename.Text = mac.Name;
            // Focus and selection wait until the box is in the tree; the handler removes itself
            // after running once.
            _rename.Loaded += Focus;
            var save = OwnEmailCard.Small(Ui.Button(L.Friends.Save, "QuietButton", () => _ = Rename(mac.Id)));
            var cancel = OwnEmailCard.Small(Ui.Button(L.Friends.Cancel, "LinkButton", () => { _renaming = null; Paint(); }));
            // An element can have only one parent panel, so the box is detached from the row that
            // held it before.
            if (_rename.Parent is Panel parent) parent.Children.Remove(_rename);
            return Row(icon, _rename, save, cancel);
        }
        var rename = OwnEmailCard.Small(Ui.Button(L.Friends.Rename, "QuietButton", () =>
        {
            _renaming = mac.Id;
            // Paint skips this list while _renaming is set, so the list is rebuilt here directly
            // to open the row.
            Fill(_computers, _friends.Macs.Select(Computer));
        }));
        AutomationProperties.SetName(rename, L.Friends.Rename + " " + title);
        var lines = Lines(title, mac.Online ? L.Friends.Online : L.Friends.Offline);
        if (mac.This && mac.Name.Length > 0)
            lines.Children.Insert(1, Ui.Label(L.Friends.ThisPC, 12, FontWeights.SemiBold).Self(l => l.Foreground = Brand.AccentBrush));
        return Row(icon, lines, rename);
    }

    static void Focus(object sender, RoutedEventArgs e)
    {
        var box = (TextBox)sender;
        box.Loaded -= Focus;
        box.Focus();
        box.SelectAll();
    }

    async Task Rename(string id)
    {
        var name = _rename.Text.Trim();
        // An empty name is ignored and the row stays open.
        if (name.Length == 0) return;
        // Cleared before the await so the Paint below rebuilds the computer list even if the call
        // fails.
        _renaming = null;
        try { await _friends.NameMac(id, name, "friends"); }
        catch (Exception problem) { _toast.Show(problem.Message); }
        Paint();
    }

    /// The train comes for this friend, if it can.
    void SendTrain(Friend friend)
    {
        var answer = _friends.Summon(friend);
        // Only Busy and NoSnow give feedback; any other answer is silent.
        if (answer == Summons.Busy) _toast.Show(L.Friends.TrainBusy);
        else if (answer == Summons.NoSnow) _toast.Show(L.Friends.SnowFirst);
    }

    /// No friends yet: what having them looks like, and the two steps to get there.
    static UIElement Empty()
    {
        var empty = new StackPanel { Margin = new Thickness(14) };
        empty.Children.Add(Ui.Label(L.Friends.NoFriendsYet, 13, FontWeights.SemiBold));
        empty.Children.Add(OwnEmailCard.Words(L.Friends.EmptyLine, 12, "SecondaryBrush", 3));
        var number = 0;
        foreach (var step in new[] { L.Friends.StepInvite, L.Friends.StepYes })
        {
            var badge = new Border
            {
                Width = 20, Height = 20, CornerRadius = new CornerRadius(10),
                Background = Brand.AccentBrush, Margin = new Thickness(0, 0, 10, 0),
                Child = Ui.White((++number).ToString(), 11, FontWeights.Bold).Self(t =>
                {
                    t.HorizontalAlignment = HorizontalAlignment.Center;
                    t.VerticalAlignment = VerticalAlignment.Center;
                }),
            };
            var line = Ui.Label(step, 13);
            line.VerticalAlignment = VerticalAlignment.Center;
            empty.Children.Add(new StackPanel
            {
                Orientation = Orientation.Horizontal,
                Margin = new Thickness(0, 10, 0, 0),
                Children = { badge, line },
            });
        }
        return empty;
    }

    static UIElement Section(string title, UIElement body)
    {
        var head = Ui.SectionTitle(title);
        head.Margin = new Thickness(0, 0, 0, 10);
        return new StackPanel
        {
            Margin = new Thickness(0, 0, 0, 22),
            Children = { head, body }
        };
    }

    /// Rows one under another, a divider between each two.
    static void Fill(StackPanel card, IEnumerable<UIElement> rows)
    {
        card.Children.Clear();
        foreach (var row in rows)
        {
            // A divider goes before every row except the first. Its left margin of 58 is the row
            // margin 14 plus the 30-wide icon plus its 14 margin, which lines it up with the text.
            if (card.Children.Count > 0) card.Children.Add(Ui.Divider().Self(d => d.Margin = new Thickness(58, 0, 0, 0)));
            card.Children.Add(row);
        }
    }

    /// An icon, its words, and the row's buttons at the far end.
    static UIElement Row(FrameworkElement icon, FrameworkElement words, params Button[] buttons)
    {
        var dock = new DockPanel { Margin = new Thickness(14, 12, 14, 12) };
        // Right-docked children stack inward from the right, so adding the buttons from last to
        // first keeps their order: for decline and accept, accept is rightmost and decline sits to
        // its left.
        for (var i = buttons.Length - 1; i >= 0; i--)
        {
            buttons[i].Margin = new Thickness(8, 0, 0, 0);
            buttons[i].VerticalAlignment = VerticalAlignment.Center;
            DockPanel.SetDock(buttons[i], Dock.Right);
            dock.Children.Add(buttons[i]);
        }
        // The icon is docked left after the buttons, and the words are added last so they fill the
        // space between.
        DockPanel.SetDock(icon, Dock.Left);
        dock.Children.Add(icon);
        words.VerticalAlignment = VerticalAlignment.Center;
        dock.Children.Add(words);
        return dock;
    }

    static StackPanel Lines(string title, string? detail = null)
    {
        var lines = new StackPanel();
        lines.Children.Add(Ui.Label(title, 13, FontWeights.SemiBold).Self(l => l.TextTrimming = TextTrimming.CharacterEllipsis));
        if (detail is not null)
            lines.Children.Add(Ui.Label(detail, 12, null, "SecondaryBrush").Self(l => l.Margin = new Thickness(0, 2, 0, 0)));
        return lines;
    }

    static FrameworkElement Mark(char glyph, Brush tint)
    {
        var symbol = Ui.Symbol(glyph, 16);
        symbol.Foreground = tint;
        return new Border { Width = 30, Height = 30, Margin = new Thickness(0, 0, 14, 0), Child = symbol };
    }

    /// Green while the friend is online.
    static FrameworkElement Dot(bool online) => new Border
    {
        Width = 30, Height = 30, Margin = new Thickness(0, 0, 14, 0),
        Child = new Ellipse
        {
            Width = 10, Height = 10,
            Fill = online ? Brand.Solid(Green) : Brand.Solid(Colors.White, 0.3),
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
        },
    };

    static TextBox Field(string placeholder, int length)
    {
        var field = new TextBox { FontSize = 14, Height = 32, MaxLength = length, Tag = placeholder };
        field.SetResourceReference(StyleProperty, "FormField");
        // The placeholder doubles as the field's accessible name.
        AutomationProperties.SetName(field, placeholder);
        return field;
    }
}
