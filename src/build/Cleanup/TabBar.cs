namespace MeldaFen;

using System.Windows.Automation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using static System.Windows.VerticalAlignment;
using static System.Windows.Controls.Orientation;
using static System.Windows.Visibility;
using System.Windows.Media.Animation;
using Tab = HomeView.Tab;

/// <summary>A row of tab titles with a pill that slides under the selected one.</summary>
internal sealed class TabBar : Border {

    private const double Seconds = 0.28;

    /// <summary>
    /// Left-aligned so its X translation counts from the row's left edge, the same origin Place
    /// measures against.
    /// </summary>
    private readonly Border _pill = new() { Height = 30, CornerRadius = new(15), HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = Center };
    private readonly TranslateTransform _slide = new();
    private readonly StackPanel _row = new() { Orientation = Horizontal };
    private readonly Dictionary<Tab, Button> _items = [];
    private readonly Dictionary<Tab, TextBlock> _titles = [];
    private readonly Action<Tab> _picked;
    private Tab _selection;
    private Tab? _hovered;

    /// <summary>The red "1" over Changelog, hidden once the tab is opened.</summary>
    private Border? _badge;

    public TabBar(Tab selection, Action<Tab> picked) {
        _selection = selection;
        _picked = picked;
        HorizontalAlignment = HorizontalAlignment.Left;

        _pill.SetResourceReference(BackgroundProperty, "Ink10");

        foreach (var tab in Enum.GetValues<Tab>()) {
            var title = Ui.Plain(HomeView.Title(tab), 13);
            title.VerticalAlignment = Center;
            title.Margin = new(11, 0, 11, 0);

            // 2 px between items and none before the first; Place reads real positions, so gaps
            // need no arithmetic.
            var item = new Button { Height = 30, Margin = new(_items.Count == 0 ? 0 : 2, 0, 0, 0) };
            item.Content = tab switch {
                Tab.Friends => FriendsBadge.Around(title),
                Tab.Changelog => WithBadge(title),
                _ => title,
            };
            item.SetResourceReference(StyleProperty, "IconButton");
            if (tab == Tab.Settings) AutomationProperties.SetAutomationId(item, "SettingsButton");
            item.Click += (_, _) => Pick(tab);
            // Hovering only brightens the title; the pill does not follow it.
            item.MouseEnter += (_, _) => { _hovered = tab; Paint(); };
            // Clears only if this tab is still the hovered one, so a leave arriving after the next
            // tab's enter keeps that highlight.
            item.MouseLeave += (_, _) => { if (_hovered == tab) _hovered = null; Paint(); };

            _items[tab] = item;
            _titles[tab] = title;
            _row.Children.Add(item);
        }

        _pill.RenderTransform = _slide;

        // The pill must sit behind the titles, so it goes in first.
        Child = new Grid { Children = { _pill, _row } };
        Paint();

        // A width is only real once the tabs have been measured, so the pill waits for the first layout.
        Loaded += (_, _) => Place(false);
    }

    /// <summary>Selects a tab the same way a click does.</summary>
    public void Select(Tab tab) => Pick(tab);

    /// <summary>Puts a red "1" to the right of Changelog's title while its news is unseen.</summary>
    private UIElement WithBadge(TextBlock title) {
        var row = new StackPanel { Orientation = Horizontal, Margin = title.Margin };
        title.Margin = new(0);
        row.Children.Add(title);

        // Seen news gets no badge, and _badge stays null so Pick skips marking it seen.
        if (!ChangelogTab.Unseen) return row;

        _badge = new Border {
            MinWidth = 16, Height = 16,
            Padding = new(4, 0, 4, 0), Margin = new(6, 0, 0, 0),
            CornerRadius = new(8),
            Background = Brushes.Red,
            VerticalAlignment = Center,
            Child = new TextBlock {
                Text = "1",
                FontSize = 10, FontWeight = FontWeights.Bold, Foreground = Brushes.White,
                HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = Center,
            },
        };
        row.Children.Add(_badge);
        return row;
    }

    private void Pick(Tab tab) {
        // Choosing the current tab does nothing, and the callback does not fire.
        if (tab == _selection) return;

        // Opening Changelog marks it seen, and the badge goes at once.
        if (tab == Tab.Changelog && _badge is not null) {
            ChangelogTab.MarkSeen();
            _badge.Visibility = Collapsed;
        }

        _selection = tab;
        Paint();
        // The new title is now SemiBold and may be wider; layout runs before Place reads
        // ActualWidth and positions.
        UpdateLayout();
        Place(true);
        // Reported only after the pill has started moving.
        _picked(tab);
    }

    private void Paint() {
        foreach (var (tab, title) in _titles) {
            var selected = tab == _selection;
            title.FontWeight = selected ? FontWeights.SemiBold : FontWeights.Medium;
            title.SetResourceReference(TextBlock.ForegroundProperty, "InkBrush");
            title.Opacity = selected ? 1 : _hovered == tab ? 0.85 : 0.55;
        }
    }

    /// <summary>Moves and resizes the pill under the selected tab, animated or at once.</summary>
    private void Place(bool animated) {
        var item = _items[_selection];
        var x = item.TranslatePoint(new(0, 0), _row).X;

        if (animated) {
            Ui.To(_slide, TranslateTransform.XProperty, x, Seconds);
            Ui.To(_pill, WidthProperty, item.ActualWidth, Seconds);
        } else {
            // Running animations are cleared first, or they would keep overriding the values set
            // just below.
            _slide.BeginAnimation(TranslateTransform.XProperty, null);
            _pill.BeginAnimation(WidthProperty, null);
            _slide.X = x;
            _pill.Width = item.ActualWidth;
        }
    }
}
