/*
 * Builds a scrollable how-to page with three sections. Each section is a card of rows built from
 * Guide records. The constructor passes the Start, Play and Yours lists to Section, which turns
 * each list into a header and a card with dividers between rows. Row lays out one guide as an icon
 * badge, a title and a wrapped line. Rows flagged InTray get a button that calls TrayPointer.Show
 * and reveals a warning when that call returns false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MeldaFen;

/// <summary>
/// The how-to page: where to find the menu, what there is to do in the snow, and how to make
/// the overlay your own.
/// </summary>
sealed class HowToTab : UserControl
{
    static readonly Color Blue = Brand.Rgb(0.20, 0.56, 0.97);
    static readonly Color Gray = Brand.Rgb(0.557, 0.557, 0.576);

    /// <summary>
    /// When Symbol is set, it is drawn as a font character in place of the named Icon; InTray adds
    /// a button that calls TrayPointer.Show to the row.
    /// </summary>
    sealed record Guide(string Icon, Color Color, string Title, string Line, char? Symbol = null, bool InTray = false);

    /// <summary>
    /// Start, Play and Yours build new arrays on every call, so the localized strings are read at
    /// the moment the tab is constructed.
    /// </summary>
    static Guide[] Start() =>
    [
        new("snow", Blue, Localized.L.HowTo.FindTheMenu, Localized.L.HowTo.FindTheMenuLine, InTray: true)
    ];

    static Guide[] Play() =>
    [
        new("snow",      Blue,                             Localized.L.HowTo.BuildASnowman,  Localized.L.HowTo.BuildASnowmanLine),
        new("snow",      Brand.Rgb(0.45, 0.75, 1.00),      Localized.L.HowTo.ThrowASnowball, Localized.L.HowTo.ThrowASnowballLine),
        new("snow",      Brand.Rgb(0.42, 0.58, 0.92),      Localized.L.HowTo.SaveYourSnowman, Localized.L.HowTo.SaveYourSnowmanLine),
        new("santa",     Brand.Rgb(0.85, 0.15, 0.20),      Localized.L.HowTo.OpenSantasGift, Localized.L.HowTo.OpenSantasGiftLine),
        new("tree",      Brand.Rgb(0.13, 0.55, 0.33),      Localized.L.HowTo.GrowATree,       Localized.L.HowTo.GrowATreeLine,       InTray: true),
        new("plough",    Brand.Rgb(0.95, 0.55, 0.15),      Localized.L.HowTo.ClearTheSnow,    Localized.L.HowTo.ClearTheSnowLine,    InTray: true)
    ];

    /// <summary>
    /// <see cref="AppSettings.HasBattery"/> is read each time, so the battery hint only shows on
    /// a PC that has one.
    /// </summary>
    static IEnumerable<Guide> Yours()
    {
        yield return new("outside", Brand.Rgb(0.95, 0.68, 0.10), Localized.L.HowTo.MatchTheWeather, Localized.L.HowTo.MatchTheWeatherLine, InTray: true);
        yield return new("", Gray, Localized.L.HowTo.KeepItBehind, Localized.L.HowTo.KeepItBehindLine, '\uE7C4');
        yield return new("", Gray, Localized.L.HowTo.JustSnowNo, Localized.L.HowTo.JustSnowNoLine, '\uE711');
        if (AppSettings.HasBattery)
            yield return new("", Gray, Localized.L.HowTo.SaveYourBattery, Localized.L.HowTo.SaveYourBatteryLine, '\uE83F');
        yield return new("", Gray, Localized.L.HowTo.ChooseYourScreens, Localized.L.HowTo.ChooseYourScreensLine, '\uE7F4');
    }

    public HowToTab()
    {
        var stack = new StackPanel { Margin = new Thickness(24, 24, 24, 42) };
        stack.Children.Add(Section(Localized.L.HowTo.StartHere, null, Start()));
        stack.Children.Add(Section(Localized.L.HowTo.PlayInThe, Localized.L.HowTo.PlayNote, Play()));
        // Yours is a lazy iterator, so ToArray runs it here; Section needs an array for its
        // indexed loop.
        stack.Children.Add(Section(Localized.L.HowTo.MakeItYours, null, Yours().ToArray()));
        Content = Ui.Scroller(stack);
    }

    static UIElement Section(string title, string? note, Guide[] guides)
    {
        var head = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 0, 0, 10) };
        head.Children.Add(Ui.SectionTitle(title));
        // A null note leaves the header with the title alone.
        if (note is not null)
        {
            var n = Ui.Label(note, 12, null, "SecondaryBrush");
            n.Margin = new Thickness(8, 0, 0, 0);
            n.VerticalAlignment = VerticalAlignment.Bottom;
            head.Children.Add(n);
        }

        var body = new StackPanel();
        for (var i = 0; i < guides.Length; i++)
        {
            // A divider goes before every row but the first, so three guides give row, divider,
            // row, divider, row.
            if (body.Children.Count > 0)
            {
                var divider = Ui.Divider();
                // The left inset of 58 lines the divider up with the text column: 14 of dock
                // margin, 30 of badge width and 14 of text margin.
                divider.Margin = new Thickness(58, 0, 0, 0);
                body.Children.Add(divider);
            }
            body.Children.Add(Row(guides[i]));
        }

        var card = Ui.Card(body, "CardBrush", "LineBrush");
        return new StackPanel
        {
            Margin = new Thickness(0, 0, 0, 22),
            Children = { head, card }
        };
    }

    static UIElement Row(Guide guide)
    {
        // Guides with a Symbol get a TextBlock holding that character; the rest get a Glyph drawn
        // from the Icon name.
        UIElement icon = guide.Symbol is char glyph
            ? new TextBlock { Text = glyph.ToString(), FontSize = 14, Foreground = Brand.Solid(guide.Color), HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center }
            : new Glyph { Icon = guide.Icon, Side = 18, Weight = 1.8, Tint = Brand.Solid(guide.Color), HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
        // The font comes from the SymbolFont resource by reference, so it follows that resource if
        // it changes.
        if (icon is TextBlock symbol) symbol.SetResourceReference(TextBlock.FontFamilyProperty, "SymbolFont");
        var badge = new Border
        {
            Width = 30, Height = 30, CornerRadius = new CornerRadius(8),
            Background = Brand.Solid(guide.Color, 0.14),
            VerticalAlignment = VerticalAlignment.Top,
            Child = icon
        };

        var text = new StackPanel { Margin = new Thickness(14, 0, 14, 0) };
        text.Children.Add(Ui.Label(guide.Title, 13, FontWeights.SemiBold, "InkBrush"));
        var line = Ui.Label(guide.Line, 12, null, "SecondaryBrush");
        line.TextWrapping = TextWrapping.Wrap;
        line.Margin = new Thickness(0, 3, 0, 0);
        text.Children.Add(line);

        // Shown only when the tray pointer could not be shown.
        var lost = Ui.Plain(Localized.L.HowTo.TrayHidden, 12, FontWeights.Medium);
        lost.Foreground = Brand.Solid(Brand.Rgb(1, 0.58, 0));
        lost.TextWrapping = TextWrapping.Wrap;
        lost.Margin = new Thickness(0, 4, 0, 0);
        // The warning starts collapsed, and only this row's button can make it visible.
        lost.Visibility = Visibility.Collapsed;
        text.Children.Add(lost);

        var dock = new DockPanel { Margin = new Thickness(14, 12, 14, 12) };
        // The tray rows can point at where the thing is, so the user can go and look.
        if (guide.InTray)
        {
            var show = Ui.Button(Localized.L.HowTo.ShowMe, "QuietButton", () =>
            {
                // The check runs again on each click, so a later successful Show collapses the
                // warning again; the lambda captures only this row's label.
                lost.Visibility = TrayPointer.Show() ? Visibility.Collapsed : Visibility.Visible;
            });
            show.Height = 30;
            show.VerticalAlignment = VerticalAlignment.Top;
            show.Margin = new Thickness(0, 2, 0, 0);
            // The button is added first and docked right, so it claims its space before the badge
            // and text are placed.
            DockPanel.SetDock(show, Dock.Right);
            dock.Children.Add(show);
        }
        DockPanel.SetDock(badge, Dock.Left);
        dock.Children.Add(badge);
        // Text is the last child, so with the DockPanel's default last-child fill it takes the
        // width left between the badge and the button.
        dock.Children.Add(text);
        return dock;
    }
}
