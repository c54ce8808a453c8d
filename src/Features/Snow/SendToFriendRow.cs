using System.Windows;
using System.Windows.Automation;
using WControls = System.Windows.Controls;

namespace MeldaFen;

/// <summary>A row with a pill that sends to a friend and, beside it, why the last send failed.</summary>
sealed class SendToFriendRow : WControls.DockPanel
{
    public const double PillHeight = 26;
    static readonly System.Windows.Media.Color Green = Brand.Rgb(.16, .66, .36);
    readonly WControls.TextBlock _why;

    /// <summary>
    /// send returns null when the invitation went out, otherwise the reason it failed, which is
    /// shown beside the pill.
    /// </summary>
    public SendToFriendRow(Func<string> send)
    {
        // Every way the invitation could not be made, in the same place either way.
        _why = new() { FontFamily = CardParts.Face, FontSize = 11,
            Foreground = Brand.Solid(CardParts.Ink, .65), TextWrapping = TextWrapping.Wrap,
            TextTrimming = TextTrimming.CharacterEllipsis, MaxHeight = 30, VerticalAlignment = VerticalAlignment.Center,
            Margin = new(0, 0, 10, 0), Visibility = Visibility.Collapsed };
        VerticalAlignment = VerticalAlignment.Bottom;
        Margin = new(16);
        WControls.Border pill = new()
        {
            Height = PillHeight, Padding = new(12, 0, 12, 0), CornerRadius = new(13),
            Background = Brand.Solid(Green, 1),
            Child = new WControls.StackPanel { Orientation = WControls.Orientation.Horizontal, Children =
            {
                new Glyph { Icon = "train", Side = 14, Weight = 1.8, Tint = System.Windows.Media.Brushes.White,
                    Margin = new(0, 0, 6, 0), VerticalAlignment = VerticalAlignment.Center },
                new WControls.TextBlock { Text = Localized.L.Friends.SendToFriend, FontFamily = CardParts.Face,
                    FontSize = 12, FontWeight = FontWeights.SemiBold, Foreground = System.Windows.Media.Brushes.White,
                    VerticalAlignment = VerticalAlignment.Center },
            } },
        };
        AutomationProperties.SetName(pill, Localized.L.Friends.SendToFriend);
        var clickable = CardParts.Clickable(pill, () =>
        {
            var failure = send();
            _why.Text = failure ?? "";
            // A null reason hides the line again, so a success clears the reason from an earlier
            // failed send.
            _why.Visibility = failure == null ? Visibility.Collapsed : Visibility.Visible;
        });
        // The pill is docked right and added first, so the reason, added last, fills whatever
        // width is left.
        WControls.DockPanel.SetDock(clickable, WControls.Dock.Right);
        Children.Add(clickable);
        Children.Add(_why);
    }

    /// <summary>Takes the row out of the panel that holds it, if any, and returns it.</summary>
    public SendToFriendRow Free()
    {
        // A WPF element can have only one parent, so the row must leave a panel before joining
        // another. A parent that is not a Panel keeps it.
        if (Parent is WControls.Panel panel) panel.Children.Remove(this);
        return this;
    }
}
