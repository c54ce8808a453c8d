using System.Windows;
using System.Windows.Controls;
using static MeldaFen.Localized;

namespace MeldaFen;

/// <summary>WHAT'S NEW — the released versions and what changed in each, built from the
/// <see cref="Changelog"/> model. <see cref="MarkSeen"/> records the latest release as read, and
/// <see cref="Unseen"/> tells whether a newer one has shipped since.</summary>
internal sealed class ChangelogTab : UserControl
{
    // The key under which the last release this machine looked at is kept in Prefs.
    private const string SeenKey = "seenChangelog";

    /// <summary>True when a release ships that this machine has not looked at yet.</summary>
    public static bool Unseen => Prefs.String(SeenKey) != Changelog.Latest;

    /// <summary>Mark every release that ships as read.</summary>
    public static void MarkSeen() => Prefs.Set(SeenKey, Changelog.Latest);

    public ChangelogTab()
    {
        var body = new StackPanel { Margin = new Thickness(24, 24, 24, 42) };
        // Sections appear in the order Changelog.Releases yields them.
        foreach (var release in Changelog.Releases) body.Children.Add(Section(release));
        Content = Ui.Scroller(body);
    }

    /// <summary>One version: its number and date, then its notes (each carrying its own category).</summary>
    private static UIElement Section(Changelog.Release release)
    {
        var header = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 0, 0, 10) };
        header.Children.Add(Ui.Label(release.Number, 15, FontWeights.Bold, "InkBrush"));
        var date = Ui.Label(Day(release.Date), 12, null, "SecondaryBrush");
        date.Margin = new Thickness(8, 0, 0, 1);
        // The 12-size date sits at the bottom of the taller 15-size version number.
        date.VerticalAlignment = VerticalAlignment.Bottom;
        header.Children.Add(date);

        // NEW / FIXED / IMPROVED, side by side with what changed. One card groups a
        // release's notes.
        var notes = new StackPanel();
        foreach (var change in release.Changes)
        {
            // The divider goes only between notes, never above the first. A release with no
            // changes gets an empty card.
            if (notes.Children.Count > 0)
            {
                var divider = Ui.Divider();
                // Indented by 14 to start where the rows' 14 left margin starts.
                divider.Margin = new Thickness(14, 0, 0, 0);
                notes.Children.Add(divider);
            }
            notes.Children.Add(Row(change));
        }

        var card = Ui.Card(notes);

        var section = new StackPanel { Margin = new Thickness(0, 0, 0, 22) };
        section.Children.Add(header);
        section.Children.Add(card);
        return section;
    }

    private static UIElement Row(Changelog.Change change)
    {
        var color = Color(change.Kind);

        var label = new TextBlock { Text = Label(change.Kind), FontSize = 10, FontWeight = FontWeights.Bold, Foreground = Brand.Solid(color) };
        var tag = new Border { Child = label, Padding = new Thickness(7, 3, 7, 3), CornerRadius = new CornerRadius(9),
            Background = Brand.Solid(color, 0.16), HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top };

        // A fixed column so the note's first words line up whatever the length of the tag reads.
        var cell = new Border { Width = 92, Child = tag };
        var text = Ui.Label(change.Text, 13, null, "InkBrush");
        text.TextWrapping = TextWrapping.Wrap;
        text.Margin = new Thickness(0, 1, 0, 0);

        var row = new DockPanel { Margin = new Thickness(14, 11, 14, 11) };
        // DockPanel fills the remaining width with its last child, so the note takes whatever the
        // 92-wide tag column leaves and wraps inside it.
        DockPanel.SetDock(cell, Dock.Left);
        row.Children.Add(cell);
        row.Children.Add(text);
        return row;
    }

    /// <summary>
    /// Any kind other than New or Improved shows the fixed label, and Color below falls back to
    /// amber the same way.
    /// </summary>
    private static string Label(Changelog.Kind kind) => kind switch
    {
        Changelog.Kind.New => L.Changelog.NewLabel,
        Changelog.Kind.Improved => L.Changelog.ImprovedLabel,
        _ => L.Changelog.FixedLabel,
    };

    // Blue is new, green is improved, amber is fixed.
    private static System.Windows.Media.Color Color(Changelog.Kind kind) => kind switch
    {
        Changelog.Kind.New => Brand.Rgb(0.45, 0.70, 1.0),
        Changelog.Kind.Improved => Brand.Rgb(0.40, 0.82, 0.55),
        _ => Brand.Rgb(1.00, 0.70, 0.35),
    };

    /// <summary>An ISO date in the current language's date format; anything else as it is.</summary>
    private static string Day(string date)
    {
        // The date must be exactly year-month-day, parsed with the invariant culture. Any other
        // text, including an empty one, is returned unchanged rather than reformatted.
        return System.DateTime.TryParseExact(date, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture,
            System.Globalization.DateTimeStyles.None, out var when)
            ? when.ToString(L.Changelog.DateFormat, new System.Globalization.CultureInfo(Languages.Code(Languages.Current)))
            : date;
    }
}
