/*
 * Builds the settings screen as a WPF control: a sidebar of section buttons, a one-pixel divider
 * and a scrolling page whose rows are rebuilt from scratch whenever state changes. The selected
 * Pane drives all of it. PaintNav redraws the sidebar, ShowPane asks Rows for that pane's
 * elements, and Opened starts any network load the pane needs; those loads call ShowPane again
 * when they finish. Notes, the key list, the computer being renamed and the open visitor list live
 * in fields so that every rebuild redraws them. Subscriptions to the license, the settings and
 * display changes are added in Start and removed in Stop, both handed to Ui.Watch. Confirmations
 * appear by adding Sheet elements to a top layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using static MeldaFen.Localized;
using Microsoft.Win32;

namespace MeldaFen;

/// The settings, as one page with a sidebar of sections; the section last
/// opened is the one that opens next time.
public sealed class SettingsTab : UserControl
{
    /// <summary>
    /// Hairline brush shared by the sidebar divider and the bottom lines of Row, Block and Form. It
    /// is static, so every rebuild reuses one brush.
    /// </summary>
    private static readonly Brush _line = Brand.Solid(Colors.White, 0.2);
    /// <summary>
    /// Background of the sidebar column.
    /// </summary>
    private static readonly Brush Surface = Brand.Solid(Colors.White, 0.13);

    /// <summary>
    /// Static, so it outlives any one SettingsTab. The pane picked in one instance is the pane the
    /// next instance starts on, for as long as the process runs.
    /// </summary>
    private static Pane _remembered = Pane.General;

    private readonly AppSettings _settings;
    private readonly License _license;

    /// <summary>
    /// Top layer of the root grid. Sheet confirmations are added here as children so they cover
    /// both the sidebar and the page.
    /// </summary>
    private readonly Grid _sheets = new();
    /// <summary>
    /// Sidebar buttons. PaintNav clears and refills it on every repaint.
    /// </summary>
    private readonly StackPanel _nav = new() { Margin = new Thickness(14, 16, 14, 0) };
    /// <summary>
    /// Host for the current page. ShowPane replaces its content on each rebuild.
    /// </summary>
    private readonly ContentControl _page = new();
    /// <summary>
    /// Unsent message text for each pane that has a form. Keying by pane keeps Help and Wish drafts
    /// apart across rebuilds and pane switches, for as long as this instance lives.
    /// </summary>
    private readonly Dictionary<Pane, string> _drafts = new();

    /// <summary>
    /// Initialised from _remembered before the constructor body runs. The constructor may still
    /// move it off Screens.
    /// </summary>
    private Pane _pane = _remembered;
    /// <summary>
    /// Snapshot of the attached displays. Only DisplaysChanged reads it again.
    /// </summary>
    private List<Display> _displays = Displays.All();
    /// <summary>
    /// Text shown under the "open at login" row. Null means no note is drawn; Note returns null for
    /// it.
    /// </summary>
    private string? _atLoginNote;
    private string? _nameNote;
    private string? _marketingNote;
    /// <summary>
    /// The last computer list returned by the server. It stays null until a load returns one, and
    /// optimistic edits replace it with modified copies until the next load.
    /// </summary>
    private License.KeyList? _keyList;
    /// <summary>
    /// Set when the last load threw. ComputerList then shows the offline text even if an older
    /// _keyList is still held.
    /// </summary>
    private bool _computersFailed;
    /// <summary>
    /// Whether the visitor sub-rows are expanded. It is kept in a field so the state survives the
    /// ShowPane rebuilds that recreate those rows.
    /// </summary>
    private bool _visitorsOpen;
    /// <summary>
    /// Points at the switch from the latest General rebuild, so SettingChanged can push model
    /// changes into it.
    /// </summary>
    private Switch? _behindSwitch;
    private Switch? _thingsSwitch;
    /// <summary>
    /// True once a computer load has returned a non-null list. ComputerList is shown only while it
    /// holds.
    /// </summary>
    private bool _buyersPc;
    /// <summary>
    /// Id of the one computer whose row is in edit mode, or null when none is being renamed.
    /// </summary>
    private string? _renaming;
    private string? _computerNote;
    private string? _takeBackNote;
    /// <summary>
    /// The window whose Activated event was subscribed. Keeping it lets Stop unsubscribe from that
    /// same window.
    /// </summary>
    private Window? _window;

    public SettingsTab(AppSettings settings, License license)
    {
        _settings = settings;
        _license = license;
        // Screens is offered only when two or more displays are attached (see Panes). A remembered
        // Screens pane therefore falls back to General when fewer displays are present.
        if (_pane == Pane.Screens && _displays.Count < 2) _pane = Pane.General;

        var body = new Grid();
        // Three columns: a fixed sidebar 224 wide, a one-pixel divider, and a star column that
        // takes the remaining width for the page.
        body.ColumnDefinitions.Add(new() { Width = new(224) });
        body.ColumnDefinitions.Add(new() { Width = new(1) });
        body.ColumnDefinitions.Add(new() { Width = new(1, GridUnitType.Star) });
        body.Children.Add(new Border { Background = Surface, Child = _nav });
        var divider = new Border { Background = _line };
        Grid.SetColumn(divider, 1);
        body.Children.Add(divider);
        Grid.SetColumn(_page, 2);
        body.Children.Add(_page);

        // The snow does not stop at the sidebar: it falls over the whole window.
        var root = new Grid();
        root.Children.Add(body);
        root.Children.Add(SnowyGround());
        // Later Grid children draw over earlier ones. The page is at the bottom, the ground
        // decoration above it, and _sheets last so confirmations cover everything.
        root.Children.Add(_sheets);
        Content = root;

        // The first paint happens here, before Start. Opened is not called yet, so any network
        // load for the opening pane waits until Start runs.
        PaintNav();
        ShowPane();

        // Subscriptions exist only between the Start and Stop calls handed to Ui.Watch. Between
        // those calls no model event reaches this page.
        Ui.Watch(this, Start, Stop);
    }

    private void Start()
    {
        _license.PropertyChanged += LicenseChanged;
        _settings.PropertyChanged += SettingChanged;
        SystemEvents.DisplaySettingsChanged += DisplaysChanged;
        _window = Window.GetWindow(this);
        if (_window != null) _window.Activated += CameBack;
        // The refresh is fire-and-forget. Any property it changes reaches the page through
        // LicenseChanged.
        _ = _license.Refresh();
        // Starts the load the opening pane needs, the same way a sidebar click does.
        Opened();
    }

    private void Stop()
    {
        _license.PropertyChanged -= LicenseChanged;
        _settings.PropertyChanged -= SettingChanged;
        SystemEvents.DisplaySettingsChanged -= DisplaysChanged;
        if (_window != null) _window.Activated -= CameBack;
        // Cleared so that a later Start looks up the window the control is in at that time.
        _window = null;
    }

    /// Coming back from Windows' Startup apps settings with the entry allowed,
    /// the note about "open at login" being blocked goes.
    private async void CameBack(object? sender, EventArgs e)
    {
        // The cheap checks come first. Because of short-circuiting, Windows is asked about the
        // login entry only while the General pane is showing a note.
        if (_pane != Pane.General || _atLoginNote == null || !await LaunchAtLogin.IsOn()) return;
        _atLoginNote = null;
        ShowPane();
    }

    private void Opened()
    {
        // Both loads are fire-and-forget. LoadComputers redraws the page itself if LicenseKey is
        // still showing; marketing changes arrive through LicenseChanged.
        if (_pane == Pane.LicenseKey) _ = LoadComputers();
        if (_pane == Pane.Account) _ = _license.LoadMarketing();
    }

    /// <summary>
    /// Text for both the sidebar button and the page heading. The default arm covers Help.
    /// </summary>
    private static string Title_(Pane pane) => pane switch
    {
        Pane.General => L.Settings.Preferences,
        Pane.Screens => L.Settings.Screens,
        Pane.Account => L.Settings.Account,
        Pane.LicenseKey => L.Settings.LicenseKey,
        Pane.Trust => L.Account.Trust,
        Pane.Wish => L.Settings.MakeAWish,
        _ => L.Settings.Help
    };

    /// <summary>
    /// Symbol-font glyph drawn beside each sidebar title.
    /// </summary>
    private static char Mark(Pane pane) => pane switch
    {
        Pane.General => '\uE713',
        Pane.Screens => '\uE7F4',
        Pane.Account => '\uE77B',
        Pane.Wish => '\uE7C1',
        Pane.LicenseKey => '\uE8D7',
        Pane.Trust => '\uEA18',
        _ => '\uE897'
    };

    /// <summary>
    /// Subtitle under the page heading. General, Account and LicenseKey return null, so their pages
    /// get no subtitle.
    /// </summary>
    private static string? Detail(Pane pane) => pane switch
    {
        Pane.Screens => L.Visitors.ScreensDetail,
        Pane.Trust => L.Account.TrustDetail,
        Pane.Wish => L.Settings.WishDetail,
        Pane.Help => L.Settings.HelpDetail,
        _ => null
    };

    /// <summary>
    /// Sets the sidebar order, which differs from the enum's declaration order. Screens is left out
    /// when one display or none is attached.
    /// </summary>
    private IEnumerable<Pane> Panes()
    {
        if (_displays.Count <= 1)
            return new[] { Pane.General, Pane.Account, Pane.LicenseKey, Pane.Trust, Pane.Wish, Pane.Help };
        return new[] { Pane.General, Pane.Screens, Pane.Account, Pane.LicenseKey, Pane.Trust, Pane.Wish, Pane.Help };
    }

    /// <summary>
    /// Decorative ground 150 high, pinned to the bottom of the window. IsHitTestVisible is false so
    /// clicks pass through to the rows underneath. ShowPane's bottom margin of 130 lets the last
    /// row scroll up above most of it.
    /// </summary>
    private static UIElement SnowyGround()
    {
        var layer = new Grid { IsHitTestVisible = false, VerticalAlignment = VerticalAlignment.Bottom, Height = 150 };
        var tree = new LittleTree
        {
            HorizontalAlignment = HorizontalAlignment.Left,
            VerticalAlignment = VerticalAlignment.Bottom,
            Margin = new Thickness(64, 0, 0, 44)
        };
        layer.Children.Add(tree);
        var life = new GroundLife
        {
            VerticalAlignment = VerticalAlignment.Bottom,
            HorizontalAlignment = HorizontalAlignment.Left,
            Margin = new Thickness(0, 0, 0, 36)
        };
        layer.Children.Add(life);
        // Added last so the snow bank draws over the tree and the ground life.
        layer.Children.Add(new SnowBank { Height = 64, VerticalAlignment = VerticalAlignment.Bottom });
        return layer;
    }

    private void PaintNav()
    {
        // Every button is rebuilt rather than updated. The current pane is drawn fully opaque with
        // medium weight, the others at 0.72 opacity and normal weight.
        _nav.Children.Clear();
        foreach (var pane in Panes())
        {
            var current = pane == _pane;
            var mark = Ui.Symbol(Mark(pane), 15, null, current ? "InkBrush" : "Ink75Brush");
            mark.Width = 20;
            mark.Foreground = Brand.Solid(Colors.White, current ? 1 : 0.72);
            var text = Ui.Plain(Title_(pane), 15, current ? FontWeights.Medium : FontWeights.Normal);
            text.Foreground = Brand.Solid(Colors.White, current ? 1 : 0.72);
            text.Margin = new Thickness(11, 0, 0, 0);
            text.VerticalAlignment = VerticalAlignment.Center;
            var content = new StackPanel { Orientation = Orientation.Horizontal };
            content.Children.Add(mark);
            content.Children.Add(text);
            var button = new Button
            {
                Content = content,
                Height = 36,
                HorizontalContentAlignment = HorizontalAlignment.Left,
                Margin = new Thickness(0, 0, 0, 2)
            };
            button.SetResourceReference(StyleProperty, "NavButton");
            button.Tag = current;
            button.Padding = new Thickness(12, 0, 12, 0);
            AutomationProperties.SetName(button, Title_(pane));
            var picked = pane;
            button.Click += (_, _) =>
            {
                // Clicking the pane already open does nothing, so it causes no rebuild and no
                // reload.
                if (_pane == picked) return;
                _pane = picked;
                // Also written to the static so the next SettingsTab opens on this pane.
                _remembered = picked;
                // Order matters: the sidebar and page are drawn first, then Opened starts any
                // load, whose completion redraws the page again.
                PaintNav();
                ShowPane();
                Opened();
            };
            _nav.Children.Add(button);
        }
    }

    /// A new page shows from the top, never where the last one was scrolled to.
    private void ShowPane()
    {
        // The large bottom margin keeps the last rows clear of the ground decoration when scrolled
        // to the end.
        var page = new StackPanel { Margin = new Thickness(28, 28, 28, 130) };
        page.Children.Add(Ui.Label(Title_(_pane), 19, FontWeights.SemiBold, "InkBrush"));
        var description = Detail(_pane);
        if (description != null)
        {
            var subtitle = Ui.Label(description, 13.5, null, "SecondaryBrush");
            subtitle.TextWrapping = TextWrapping.Wrap;
            subtitle.Margin = new Thickness(0, 4, 0, 0);
            page.Children.Add(subtitle);
        }

        var rows = new StackPanel { Margin = new Thickness(0, 4, 0, 0) };
        // The row methods are lazy iterators, so their side effects run here on every rebuild.
        // Examples are storing _behindSwitch and filling the visitor switch map.
        foreach (var row in Rows()) rows.Children.Add(row);
        // Row, Block and Form each keep their bottom hairline Border in Tag. Hiding the last one
        // avoids a line under the final row. An element with no such Tag is left as it is.
        if (rows.Children.Count > 0 &&
            rows.Children[^1] is FrameworkElement last && last.Tag is Border line)
            line.Visibility = Visibility.Collapsed;
        page.Children.Add(rows);

        _page.Content = Ui.Scroller(page);
    }

    private IEnumerable<UIElement> Rows()
    {
        switch (_pane)
        {
            case Pane.General:
                return GeneralRows();
            case Pane.Screens:
                return ScreenRows();
            case Pane.Account:
                return AccountRows();
            case Pane.LicenseKey:
                return LicenseRows();
            case Pane.Trust:
                return TrustRows();
            case Pane.Wish:
                // The Wish page is a single form with no other rows.
                return new UIElement[]
                {
                    Form("wish", L.Settings.YourWish, L.Settings.WishPlaceholder,
                        L.Settings.SendMyWish, L.Settings.WishSent)
                };
            default:
                return HelpRows();
        }
    }

    private IEnumerable<UIElement> GeneralRows()
    {
        // The heading is a fixed string in many languages rather than a localised one, so it can
        // be read whatever language is currently set.
        yield return Row(
            "Language / Sprache / Langue / 言語 / Idioma / 언어 / Язык / Lingua / Dil / Taal / Język",
            null, LanguagePicker());
        yield return Row(L.Settings.Snowballs, L.Settings.SnowballsDetail,
            OnOff(L.Settings.Snowballs, _settings.Snowballs, on => _settings.Snowballs = on));

        // The switch shows what Windows itself says once it has answered;
        // until then it shows off.
        var atLogin = OnOff(L.Settings.OpenAtLogin, false, _ => { });
        // Wired after creation because the handler needs the switch itself. SetAtLogin may force
        // it back off.
        atLogin.Toggled += on => _ = SetAtLogin(atLogin, on);
        // Each time the switch is loaded, it is set from what LaunchAtLogin.IsOn reports.
        atLogin.Loaded += async (_, _) => atLogin.On = await LaunchAtLogin.IsOn();
        yield return Row(L.Settings.OpenAtLogin, L.Settings.OpenAtLoginDetail, atLogin, Note(_atLoginNote));

        // Stored in a field so SettingChanged can move this switch when the setting changes
        // somewhere else.
        _behindSwitch = OnOff(L.Settings.BehindWindows, _settings.BehindWindows,
            on => _settings.BehindWindows = on);
        yield return Row(L.Settings.BehindWindows, L.Settings.BehindWindowsDetail, _behindSwitch);

        _thingsSwitch = OnOff(L.Visitors.ThingsBehindWindows, _settings.ThingsBehindWindows,
            on => _settings.ThingsBehindWindows = on);
        yield return Row(L.Visitors.ThingsBehindWindows, L.Visitors.ThingsBehindWindowsDetail, _thingsSwitch);
        yield return Row(L.Settings.KeepClear, L.Settings.KeepClearDetail,
            OnOff(L.Settings.KeepClear, _settings.KeepClear, on => _settings.KeepClear = on));
        yield return Row(L.Settings.DeeperSnow, L.Settings.DeeperSnowDetail,
            OnOff(L.Settings.DeeperSnow, _settings.DeeperSnow, on => _settings.DeeperSnow = on));
        foreach (var row in VisitorRows()) yield return row;
        // Shown when smooth motion is already on, or when any screen reports a rate above 60. A
        // 144 Hz screen shows the row; two 60 Hz screens hide it unless the setting is on.
        if (_settings.SmoothMotion || SnowNative.Screens().Any(s => s.Rate > 60))
            yield return SmoothRow();
        // The battery row appears only when AppSettings reports a battery.
        if (AppSettings.HasBattery)
            yield return Row(L.Settings.PauseOnBattery, L.Settings.PauseOnBatteryDetail,
                OnOff(L.Settings.PauseOnBattery, _settings.PauseOnBattery, on => _settings.PauseOnBattery = on));
        yield return Row(L.Settings.PauseWhileGaming, L.Settings.PauseWhileGamingDetail,
            OnOff(L.Settings.PauseWhileGaming, _settings.PauseWhileGaming,
                on => _settings.PauseWhileGaming = on));
    }

    private UIElement SmoothRow()
    {
        // Declared first so the lambda can refer to the switch it is attached to.
        Switch? smooth = null;
        smooth = OnOff(L.Settings.SmoothMotion, _settings.SmoothMotion, on =>
        {
            // On a machine that is not FastPc, turning it on snaps the switch back off and opens a
            // warning sheet. Only that sheet's confirm action writes the setting and turns the
            // switch on. Turning it off, or turning it on where FastPc is true, writes the setting
            // directly.
            if (on && !AppSettings.FastPc)
            {
                smooth!.On = false;
                Analytics.Capture("120 fps warning shown");
                _sheets.Children.Add(new Sheet(
                    L.Settings.SmoothMotionWarning, L.Settings.SmoothMotionWarningDetail,
                    L.Settings.SmoothMotionTurnOn, () =>
                    {
                        _settings.SmoothMotion = true;
                        smooth!.On = true;
                    }));
                return;
            }
            _settings.SmoothMotion = on;
        });
        return Row(L.Settings.SmoothMotion, L.Settings.SmoothMotionDetail, smooth);
    }

    private IEnumerable<UIElement> VisitorRows()
    {
        // Filled as the visitor rows are yielded. The master handler reads it only on a later
        // click, after ShowPane has enumerated every row.
        var each = new Dictionary<Visitor, Switch>();
        // The master switch is on while at least one visitor is not away. With 5 visitors and 4
        // away it is on; with all 5 away it is off.
        var all = OnOff(L.Visitors.Visitors, _settings.VisitorsAway.Count < VisitorInfo.All.Length, on =>
        {
            Analytics.Capture(on ? "visitors on" : "visitors off");
            foreach (var visitor in VisitorInfo.All)
            {
                // The master switch sets every visitor and moves each sub-switch to match.
                _settings.SetVisitor(visitor, on);
                each[visitor].On = on;
            }
        });

        // The list opens and closes from inside its own heading; the chevron
        // sits before the switch the heading carries.
        var rows = new List<FrameworkElement>();
        var chevron = Ui.Symbol('\uE70D', 11, FontWeights.Bold);
        chevron.Foreground = Brand.Solid(Colors.White, 0.6);
        chevron.HorizontalAlignment = HorizontalAlignment.Center;
        chevron.VerticalAlignment = VerticalAlignment.Center;
        chevron.RenderTransformOrigin = new Point(0.5, 0.5);
        // A rotation of 180 marks the open state, and it is restored from _visitorsOpen on each
        // rebuild.
        var turn = new RotateTransform(_visitorsOpen ? 180 : 0);
        chevron.RenderTransform = turn;
        var toggle = new Button
        {
            Width = 26,
            Height = 26,
            Background = Brand.Solid(Colors.White, 0.07),
            Content = chevron,
            Cursor = Cursors.Hand,
            Margin = new Thickness(0, 0, 14, 0)
        };
        toggle.SetResourceReference(StyleProperty, "PillButton");
        AutomationProperties.SetName(toggle, L.Visitors.Visitors);
        toggle.Click += (_, _) =>
        {
            // Flips the stored state, then rotates the chevron and changes the sub-rows'
            // visibility directly.
            _visitorsOpen = !_visitorsOpen;
            Analytics.Capture("button clicked", new()
            {
                ["button"] = _visitorsOpen ? "visitors list opened" : "visitors list closed"
            });
            turn.Angle = _visitorsOpen ? 180 : 0;
            foreach (var row in rows)
                row.Visibility = _visitorsOpen ? Visibility.Visible : Visibility.Collapsed;
        };
        var pair = new StackPanel { Orientation = Orientation.Horizontal };
        pair.Children.Add(toggle);
        pair.Children.Add(all);
        all.VerticalAlignment = VerticalAlignment.Center;
        yield return Row(L.Visitors.Visitors, L.Visitors.VisitorsDetail, pair);
        foreach (var visitor in VisitorInfo.All)
        {
            each[visitor] = OnOff(VisitorInfo.Title(visitor), VisitorInfo.Comes(visitor), on =>
            {
                _settings.SetVisitor(visitor, on);
                // Each visitor switch recomputes the master switch using the same rule used to
                // build it.
                all.On = _settings.VisitorsAway.Count < VisitorInfo.All.Length;
            });
            var row = (FrameworkElement)Row(VisitorInfo.Title(visitor), null, each[visitor]);
            row.Margin = new Thickness(24, 0, 0, 0);
            // Rows start open or collapsed according to the remembered state.
            row.Visibility = _visitorsOpen ? Visibility.Visible : Visibility.Collapsed;
            rows.Add(row);
            yield return row;
        }
        yield return Row(L.Visitors.OftenVisits, L.Visitors.OftenVisitsDetail,
            OnOff(L.Visitors.OftenVisits, _settings.OftenVisits,
                on => _settings.OftenVisits = on));
    }

    private FrameworkElement LanguagePicker()
    {
        var current = _settings.Language;
        var name = Ui.White(Languages.Name(current), 13, FontWeights.SemiBold, 1);
        name.VerticalAlignment = VerticalAlignment.Center;
        name.Margin = new Thickness(8, 0, 8, 0);
        var arrow = Ui.Symbol('\uE70D', 10, FontWeights.Bold);
        arrow.Foreground = Brushes.White;
        arrow.VerticalAlignment = VerticalAlignment.Center;
        var edge = new StackPanel { Orientation = Orientation.Horizontal };
        edge.Children.Add(new Flag(current, 20) { VerticalAlignment = VerticalAlignment.Center });
        edge.Children.Add(name);
        edge.Children.Add(arrow);
        var picker = new Button
        {
            Content = edge,
            Height = 32,
            Padding = new Thickness(14, 0, 14, 0),
            Background = Brand.Solid(Colors.White, 0.12)
        };
        picker.SetResourceReference(StyleProperty, "PillButton");
        AutomationProperties.SetName(picker, Languages.Name(current));

        // The language list drops below the button and opens on click (see the Click handler
        // below).
        var menu = new ContextMenu { PlacementTarget = picker, Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom };
        foreach (var choice in Languages.All)
        {
            var content = new StackPanel { Orientation = Orientation.Horizontal };
            content.Children.Add(new Flag(choice, 20) { VerticalAlignment = VerticalAlignment.Center });
            content.Children.Add(new TextBlock
            {
                Text = Languages.Name(choice),
                Margin = new Thickness(8, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center
            });
            // The current language is shown checked.
            var item = new MenuItem { Header = content, IsChecked = choice == current };
            AutomationProperties.SetName(item, Languages.Name(choice));
            item.Click += (_, _) =>
            {
                // Choosing the language already in use does nothing. Otherwise Pick is called with
                // "settings" as its second argument.
                if (_settings.Language != choice) _settings.Pick(choice, "settings");
            };
            menu.Items.Add(item);
        }
        picker.Click += (_, _) => menu.IsOpen = true;
        return picker;
    }

    private IEnumerable<UIElement> ScreenRows()
    {
        // Counts displays not listed in ScreensOff; it is used to stop the last one being turned
        // off.
        int onCount = _displays.Count(display => !_settings.ScreensOff.Contains(display.Id));
        // The configured main screen if it is attached, otherwise the first display, or null with
        // no displays. If MainScreen names an unplugged monitor, the first listed display gets the
        // Main badge.
        string? main = (_displays.FirstOrDefault(d => d.Id == _settings.MainScreen) ?? _displays.FirstOrDefault())?.Id;
        foreach (var display in _displays)
        {
            bool on = !_settings.ScreensOff.Contains(display.Id);
            var edge = new StackPanel { Orientation = Orientation.Horizontal };
            // The Main badge or the "make main" link appears only on screens that are on.
            if (on)
            {
                if (display.Id == main)
                {
                    edge.Children.Add(new Border
                    {
                        Height = 22,
                        Padding = new Thickness(10, 0, 10, 0),
                        CornerRadius = new CornerRadius(11),
                        Background = Brand.AccentBrush,
                        VerticalAlignment = VerticalAlignment.Center,
                        Child = Ui.White(L.Settings.Main, 12, FontWeights.SemiBold, 1)
                    });
                }
                else
                {
                    string chosen = display.Id;
                    var make = Ui.Button(L.Settings.MakeMain, "LinkButton", () =>
                    {
                        _settings.MainScreen = chosen;
                        // Rebuilt so the Main badge moves to the chosen screen.
                        ShowPane();
                    });
                    make.FontSize = 12.5;
                    make.SetResourceReference(ForegroundProperty, "SecondaryBrush");
                    edge.Children.Add(make);
                }
            }

            string target = display.Id;
            var flip = OnOff(display.Name, on, turnedOn =>
            {
                _settings.SetScreen(target, turnedOn);
                // Rebuilt so onCount, the Main badge and the enabled states are recomputed.
                ShowPane();
            });
            // A screen's switch is disabled only when that screen is on and is the only one on.
            // With three screens and two off, the remaining one cannot be switched off; switches
            // for screens that are off stay enabled.
            flip.IsEnabled = !on || onCount != 1;
            flip.Margin = new Thickness(14, 0, 0, 0);
            edge.Children.Add(flip);
            yield return Row(display.Name, null, edge);
        }
        yield return Row(L.Visitors.AcrossScreens, L.Visitors.AcrossScreensDetail,
            OnOff(L.Visitors.AcrossScreens, _settings.AcrossScreens,
                on => _settings.AcrossScreens = on));
    }

    private IEnumerable<UIElement> AccountRows()
    {
        yield return Row(L.Account.YourName, L.Account.NameDetail,
            NameEditor(), Note(_nameNote));
        // Shows the account email, or the not-known text. It is trimmed with an ellipsis past 360
        // wide.
        var email = Ui.Label(_license.Email ?? L.Settings.NotKnownYet, 14, null, "SecondaryBrush");
        email.TextTrimming = TextTrimming.CharacterEllipsis;
        email.MaxWidth = 360;
        yield return Row(L.Settings.Email, null, email);

        // Fire-and-forget. A failure shows a note through SetMarketing.
        var marketing = OnOff(L.Account.MarketingEmails, _license.MarketingEmails, on => _ = SetMarketing(on));
        // The switch can be used only while the license is active.
        marketing.IsEnabled = _license.Active;
        yield return Row(L.Account.MarketingEmails, L.Account.MarketingEmailsDetail, marketing, Note(_marketingNote));
    }

    private FrameworkElement NameEditor()
    {
        // Starts from the "friendName" preference, or empty when it is unset.
        var stored = Prefs.String("friendName") ?? "";
        var name = Field(false, L.Account.NamePlaceholder);
        name.Width = 220;
        name.MaxLength = 30;
        name.Text = stored;
        // The action is empty; clicks are wired below to Name, so that Enter and the button share
        // one path.
        var save = Small(Ui.Button(L.Account.Save, "QuietButton", () => { }));
        save.Margin = new Thickness(8, 0, 0, 0);

        // Save is enabled only when the license is active and the trimmed text is non-empty and
        // differs from the stored preference. With "Ana" stored, typing " Ana " keeps it disabled.
        void Settle() =>
            save.IsEnabled = _license.Active && name.Text.Trim().Length > 0 &&
                name.Text.Trim() != (Prefs.String("friendName") ?? "");
        name.TextChanged += (_, _) => Settle();

        async Task Name()
        {
            string typed = name.Text.Trim();
            // Both Enter and the button come through here, so the guard repeats Settle's verdict.
            if (typed.Length == 0 || !save.IsEnabled) return;
            // The button is disabled and relabelled while the request runs.
            save.IsEnabled = false;
            save.Content = L.Account.Saving;
            _nameNote = null;
            // The field takes whatever name SaveName returns.
            try { name.Text = await OwnEmailCard.SaveName(_license, typed); }
            catch (Exception problem)
            {
                // On failure the message becomes the row's note. The rebuild makes a fresh editor
                // from the stored preference, which also restores the button label.
                _nameNote = problem.Message;
                ShowPane();
                return;
            }
            save.Content = L.Account.Save;
            // Restores the label, then judges the button again against the stored name.
            Settle();
        }
        name.KeyDown += (_, e) =>
        {
            // Only Enter saves. Marking it handled keeps anything else from acting on it.
            if (e.Key != Key.Return) return;
            e.Handled = true;
            _ = Name();
        };
        save.Click += (_, _) => _ = Name();
        Settle();

        var row = new StackPanel { Orientation = Orientation.Horizontal };
        row.Children.Add(name);
        row.Children.Add(save);
        return row;
    }

    private async Task SetMarketing(bool on)
    {
        // Any earlier note is cleared. On success the page is not redrawn; a marketing property
        // change would redraw it through LicenseChanged.
        _marketingNote = null;
        try { await _license.SetMarketing(on); }
        catch (Exception problem)
        {
            _marketingNote = problem.Message;
            // Redrawn only if Account is still showing. The rebuild sets the switch from
            // _license.MarketingEmails again.
            if (_pane == Pane.Account) ShowPane();
        }
    }

    private IEnumerable<UIElement> LicenseRows()
    {
        var key = new StackPanel { Orientation = Orientation.Horizontal };
        // The key in the monospaced font, or the None text when there is no key.
        var value = Ui.Label(_license.Key ?? L.Settings.None, 13, null, "SecondaryBrush");
        value.SetResourceReference(TextBlock.FontFamilyProperty, "MonoFont");
        value.VerticalAlignment = VerticalAlignment.Center;
        key.Children.Add(value);
        // A copy button appears only when a key exists.
        if (_license.Key != null)
        {
            var copy = Ui.Button("\uE8C8", "IconButton", () => { });
            copy.SetResourceReference(FontFamilyProperty, "SymbolFont");
            copy.FontSize = 12;
            copy.Width = 24;
            copy.Height = 24;
            copy.ToolTip = L.Settings.CopyKey;
            copy.Margin = new Thickness(8, 0, 0, 0);
            copy.SetResourceReference(ForegroundProperty, "SecondaryBrush");
            copy.Click += (_, _) => CopyKey(copy);
            key.Children.Add(copy);
        }
        // Null seats give the not-known text, and a family key gives the family text whatever the
        // count. Otherwise 1 gives the one-PC text and any other n gives UpToPcs(n), for example
        // UpToPcs(3).
        var seats = _license.Seats is { } n
            ? _license.Family ? L.Account.FamilyKey : n == 1 ? L.Settings.OnePc : L.Settings.UpToPcs(n)
            : L.Settings.NotKnownYet;
        yield return Row(L.Settings.LicenseKey, seats, key);

        // The computer list needs a key, an active license and a successful load (_buyersPc).
        if (_license.Key != null && _license.Active && _buyersPc)
            yield return ComputerList();

        // Upgrading is offered only to a single-seat key that is not a family key.
        if (_license.Seats == 1 && !_license.Family)
        {
            var note = Ui.Label(L.Settings.UpgradeNote, 12, null, "TertiaryBrush");
            note.TextWrapping = TextWrapping.Wrap;
            note.Margin = new Thickness(0, 5, 0, 0);
            // The action is empty because the real handler needs both the button and the note.
            var upgrade = Small(Ui.Button(L.Settings.Upgrade, "PrimaryButton", () => { }));
            upgrade.Click += (_, _) => StartUpgrade(upgrade, note);
            yield return Row(L.Settings.UpgradeTitle, L.Settings.UpgradeDetail(_license.Prices.Upgrade), upgrade, note);
        }
        // The remove-key row is always shown. ConfirmRemove asks before anything happens.
        yield return Row(L.Settings.RemoveKeyFrom, L.Settings.RemoveKeyDetail,
            Small(Ui.Button(L.Settings.RemoveButton, "QuietButton", ConfirmRemove)));
    }

    private UIElement ComputerList()
    {
        var area = new StackPanel();
        var heading = new DockPanel();
        // Reads the field once so the whole block is drawn from one list.
        var list = _keyList;
        if (list != null)
        {
            // Used against available, for example 2 of 3. It is docked right so the title fills
            // the rest of the heading.
            var used = Ui.Label(L.Account.ComputersUsed(list.List.Length, list.Seats), 13, null, "SecondaryBrush");
            DockPanel.SetDock(used, Dock.Right);
            heading.Children.Add(used);
        }
        heading.Children.Add(Ui.Label(L.Account.ComputersTitle, 14.5));
        area.Children.Add(heading);
        area.Children.Add(Detail_(L.Account.ComputersDetail));

        var listArea = new StackPanel { Margin = new Thickness(0, 10, 0, 0) };
        // The offline text appears whenever there is no list or the last load failed.
        if (list != null && !_computersFailed)
        {
            foreach (var computer in list.List) listArea.Children.Add(ComputerRow(computer));

            // The family section appears only when the list has family entries.
            if (list.Family.Length > 0)
            {
                var title = Ui.Label(L.Account.FamilyTitle, 14.5);
                title.Margin = new Thickness(0, 14, 0, 0);
                listArea.Children.Add(title);
                listArea.Children.Add(Detail_(L.Account.FamilyDetail));
                foreach (var pc in list.Family) listArea.Children.Add(FamilyRow(pc));
            }
        }
        else
            listArea.Children.Add(Ui.Label(L.Account.ComputersOffline, 13, null, "SecondaryBrush"));
        area.Children.Add(listArea);

        // A success note from TakeBack, drawn green, and below it any error, drawn red.
        if (_takeBackNote != null) area.Children.Add(Done(_takeBackNote));
        if (_computerNote != null)
        {
            var note = Ui.Label(_computerNote, 12);
            note.Foreground = Brand.Solid(Brand.Rgb(1, 0.45, 0.4), 1);
            note.TextWrapping = TextWrapping.Wrap;
            note.Margin = new Thickness(0, 6, 0, 0);
            area.Children.Add(note);
        }
        return Block(area);
    }

    private UIElement ComputerRow(License.Computer computer)
    {
        var icon = Ui.Symbol(ComputerWords.Glyph(computer), 18);
        // The current computer's icon uses the accent colour; the others are dimmed white.
        icon.Foreground = computer.This ? Brand.AccentBrush : Brand.Solid(Colors.White, 0.6);
        icon.Width = 26;
        icon.Margin = new Thickness(0, 0, 12, 0);
        var row = new DockPanel();
        DockPanel.SetDock(icon, Dock.Left);
        row.Children.Add(icon);

        // Only the row whose id matches _renaming switches to edit mode, so at most one row shows
        // the field.
        if (_renaming == computer.Id)
        {
            var name = Field(false, ComputerWords.Title(computer));
            name.Height = 32;
            name.MaxLength = 30;
            name.Text = computer.Name ?? "";
            var save = Small(Ui.Button(L.Account.Save, "QuietButton",
                () => SaveComputerName(computer, name.Text)));
            save.Margin = new Thickness(8, 0, 0, 0);
            var cancel = Small(Ui.Button(L.Account.Cancel, "LinkButton", () =>
            {
                _renaming = null;
                ShowPane();
            }));
            cancel.Margin = new Thickness(8, 0, 0, 0);
            // Save is disabled while the field holds only whitespace.
            name.TextChanged += (_, _) => save.IsEnabled = name.Text.Trim().Length > 0;
            name.KeyDown += (_, e) =>
            {
                // Enter saves and Escape leaves edit mode. Any other key returns before Handled is
                // set, so it reaches the text box as usual.
                if (e.Key == Key.Return) SaveComputerName(computer, name.Text);
                else if (e.Key == Key.Escape) { _renaming = null; ShowPane(); }
                else return;
                e.Handled = true;
            };
            // Docked children take space in the order added, and the last child fills the rest.
            // Cancel ends up rightmost, Save left of it, and the field takes the remaining width.
            DockPanel.SetDock(cancel, Dock.Right);
            DockPanel.SetDock(save, Dock.Right);
            row.Children.Add(cancel);
            row.Children.Add(save);
            row.Children.Add(name);
            // The new field takes focus with its text selected as soon as it appears after the
            // rebuild.
            name.Loaded += (_, _) =>
            {
                name.Focus();
                name.SelectAll();
            };
            return Card(row, 68);
        }

        var edge = new StackPanel { Orientation = Orientation.Horizontal, VerticalAlignment = VerticalAlignment.Center };
        var rename = Ui.Button("\uE70F", "IconButton", () =>
        {
            Analytics.Capture("rename computer");
            _computerNote = null;
            // Setting the id and rebuilding turns this row into the editor and clears any earlier
            // error.
            _renaming = computer.Id;
            ShowPane();
        });
        rename.SetResourceReference(FontFamilyProperty, "SymbolFont");
        rename.FontSize = 12;
        rename.Width = 32;
        rename.Height = 32;
        rename.ToolTip = L.Account.Rename;
        rename.SetResourceReference(ForegroundProperty, "SecondaryBrush");
        AutomationProperties.SetName(rename, L.Account.Rename + " " + ComputerWords.Title(computer));
        edge.Children.Add(rename);

        // The current computer shows a badge instead of a remove button, so it cannot be removed
        // from here.
        if (computer.This)
            edge.Children.Add(new Border
            {
                Height = 22,
                Padding = new Thickness(10, 0, 10, 0),
                Margin = new Thickness(8, 0, 0, 0),
                CornerRadius = new CornerRadius(11),
                Background = Brand.AccentBrush,
                VerticalAlignment = VerticalAlignment.Center,
                Child = Ui.White(L.Account.ThisPc, 12, FontWeights.SemiBold, 1)
            });
        else
        {
            var remove = Small(Ui.Button(L.Account.RemoveComputer, "QuietButton",
                () => RemoveComputer(computer)));
            remove.Margin = new Thickness(8, 0, 0, 0);
            AutomationProperties.SetName(remove, L.Account.RemoveComputer + " " + ComputerWords.Title(computer));
            edge.Children.Add(remove);
        }
        DockPanel.SetDock(edge, Dock.Right);
        row.Children.Add(edge);
        row.Children.Add(Lines(ComputerWords.Title(computer), ComputerWords.Kind(computer), ComputerWords.When(computer)));
        return Card(row, 68);
    }

    private UIElement FamilyRow(License.FamilyPc pc)
    {
        var icon = Ui.Symbol('\uE77B', 18, null, "SecondaryBrush");
        icon.Width = 26;
        icon.Margin = new Thickness(0, 0, 12, 0);
        // Taking a computer back always goes through a confirmation sheet first.
        var take = Small(Ui.Button(L.Account.TakeBack, "QuietButton", () =>
        {
            Analytics.Capture("take back pc");
            _sheets.Children.Add(new Sheet(
                L.Account.TakeBackConfirm(pc.Title), L.Account.TakeBackDetail,
                L.Account.TakeBack, () => TakeBack(pc)));
        }));
        take.VerticalAlignment = VerticalAlignment.Center;
        AutomationProperties.SetName(take, L.Account.TakeBack + " " + pc.Title);
        var row = new DockPanel();
        DockPanel.SetDock(icon, Dock.Left);
        DockPanel.SetDock(take, Dock.Right);
        row.Children.Add(icon);
        row.Children.Add(take);
        row.Children.Add(Lines(pc.Title,
            string.Join(" · ", new[] { pc.Email, pc.Computer }.Where(part => !string.IsNullOrEmpty(part)))));
        return Card(row, 58);
    }

    /// A title above its details, the one shape every device row has: its
    /// name on top, its details in quieter lines below.
    private static StackPanel Lines(string title, params string[] details)
    {
        var lines = new StackPanel { VerticalAlignment = VerticalAlignment.Center };
        var heading = Ui.Label(title, 13.5, FontWeights.SemiBold);
        heading.TextTrimming = TextTrimming.CharacterEllipsis;
        lines.Children.Add(heading);
        // The first detail uses the secondary brush and later ones the tertiary brush. Empty
        // details are skipped but still count toward the index, so ("", "x") draws "x" as
        // tertiary.
        foreach (var (detail, index) in details.Select((detail, index) => (detail, index)))
        {
            if (detail.Length == 0) continue;
            var line = Ui.Label(detail, 12, null, index == 0 ? "SecondaryBrush" : "TertiaryBrush");
            line.TextTrimming = TextTrimming.CharacterEllipsis;
            line.Margin = new Thickness(0, 2, 0, 0);
            lines.Children.Add(line);
        }
        return lines;
    }

    /// <summary>
    /// Rounded card of a fixed height holding one computer or family row.
    /// </summary>
    private static Border Card(UIElement content, double height) =>
        new()
        {
            Height = height,
            Padding = new Thickness(14, 0, 14, 0),
            Margin = new Thickness(0, 0, 0, 8),
            CornerRadius = new CornerRadius(12),
            Background = Brand.Solid(Colors.White, 0.1),
            BorderBrush = Brand.Solid(Colors.White, 0.16),
            BorderThickness = new Thickness(1),
            Child = content
        };

    private async Task LoadComputers()
    {
        try
        {
            // _buyersPc follows whether a list came back. On an exception the old _keyList and
            // _buyersPc are kept and only _computersFailed is set.
            _keyList = await _license.Computers();
            _buyersPc = _keyList != null;
            _computersFailed = false;
        }
        catch { _computersFailed = true; }
        // Redrawn only if the LicenseKey page is still showing.
        if (_pane == Pane.LicenseKey) ShowPane();
    }

    private void RemoveComputer(License.Computer computer)
    {
        // Needs both a key and a loaded list, because the list supplies the email handed to the
        // prompt.
        if (_license.Key is not { } key || _keyList is not { } list) return;
        _computerNote = null;
        _takeBackNote = null;
        TransferPrompt.Remove(Window.GetWindow(this), _license, key, list.Email, computer);
        // The list is read again right after TransferPrompt.Remove returns.
        _ = LoadComputers();
    }

    private async void SaveComputerName(License.Computer computer, string typed)
    {
        var name = typed.Trim();
        // Blank names are ignored, and the row stays in edit mode.
        if (name.Length == 0) return;
        // Cut to 30 characters, the same limit the field's MaxLength uses.
        if (name.Length > 30) name = name[..30];
        _renaming = null;
        _computerNote = null;
        // An unchanged name just leaves edit mode, without any request.
        if (name == ComputerWords.Title(computer))
        {
            ShowPane();
            return;
        }
        // Shown at once; if the save fails, reading the list again corrects it.
        if (_keyList is { } list)
            _keyList = list with
            {
                List = list.List.Select(each =>
                    each.Id == computer.Id ? each with { Name = name } : each).ToArray()
            };
        ShowPane();
        try
        {
            // The computer id is sent with a "mac:" prefix. The response is disposed without being
            // read.
            using var _ = await _license.Post("api/friends/mac", new Dictionary<string, object?>
            {
                ["id"] = "mac:" + computer.Id,
                ["name"] = name
            });
            Analytics.Capture("mac named", new() { ["from"] = "settings" });
        }
        catch (Exception problem) { _computerNote = problem.Message; }
        await LoadComputers();
    }

    private async void TakeBack(License.FamilyPc pc)
    {
        _computerNote = null;
        // The pc leaves at once; if the request fails, the list is read again.
        if (_keyList is { } list)
            _keyList = list with { Family = list.Family.Where(each => each.Id != pc.Id).ToArray() };
        // The success note is shown before the request, alongside the optimistic removal.
        _takeBackNote = L.Account.TakeBackDone(pc.Title);
        ShowPane();
        try
        {
            // Order: take the computer back, read the list again, then refresh the license so seat
            // and family changes arrive.
            await _license.TakeBack(pc);
            await LoadComputers();
            await _license.Refresh();
        }
        catch (Exception problem)
        {
            // On failure the success note goes and the list is read again, which brings the
            // computer back. LoadComputers redraws first, so the error is set afterwards and drawn
            // by one more rebuild.
            _takeBackNote = null;
            await LoadComputers();
            _computerNote = problem.Message;
            ShowPane();
        }
    }

    /// The page that keeps a koi's promise: what never leaves this computer,
    /// what is asked for, what is put in a message, and where the weather
    /// comes from. No row carries a switch, because these things do not change.
    private IEnumerable<UIElement> TrustRows()
    {
        // An empty element fills Row's control slot so the layout holds with nothing on the right.
        yield return Row(L.Account.StaysOnYourPc, L.Account.StaysOnYourPcDetail, new FrameworkElement());
        yield return Row(L.Account.WhatWeGet, L.Account.WhatWeGetDetail, new FrameworkElement());

        var attribution = new StackPanel { Orientation = Orientation.Horizontal,
            Margin = new Thickness(0, 5, 0, 0) };
        attribution.Children.Add(Ui.Label(L.Settings.WeatherAttribution, 12, null, "TertiaryBrush"));
        // The link opens a fixed external attribution page.
        var legal = Ui.Button(L.Settings.DataSources, "LinkButton",
            () => Web.Open("https://weatherkit.apple.com/legal-attribution.html"));
        legal.FontSize = 12;
        attribution.Children.Add(legal);
        yield return Row(L.Settings.MatchMyWeather, L.Account.TrustWeatherDetail,
            new FrameworkElement(), attribution);

        yield return Row(L.Account.YourKey, L.Account.YourKeyDetail, new FrameworkElement());
        yield return Row(L.Account.FriendsTrust, L.Account.FriendsTrustDetail, new FrameworkElement());
        yield return Row(L.Account.MessagesTrust, L.Account.MessagesTrustDetail, new FrameworkElement());

        // The full page in the language being read.
        var privacy = Ui.Button(L.Account.ReadPrivacy, "LinkButton",
            () => Web.Open(new Uri(License.Site,
                Languages.Code(Languages.Current) + "/privacy").AbsoluteUri));
        privacy.FontSize = 13.5;
        privacy.FontWeight = FontWeights.Medium;
        privacy.HorizontalAlignment = HorizontalAlignment.Left;
        // Wrapped in Block so the link gets the same padding and hairline as the rows, and
        // ShowPane can hide that hairline.
        yield return Block(privacy);
    }

    private static TextBlock Detail_(string text)
    {
        var note = Ui.Label(text, 13.5, null, "SecondaryBrush");
        note.TextWrapping = TextWrapping.Wrap;
        note.LineHeight = 19;
        note.Margin = new Thickness(0, 5, 0, 0);
        return note;
    }

    private static TextBlock? Note(string? text)
    {
        // Null in, null out, so Row adds nothing when there is no note.
        if (text == null) return null;
        var note = Ui.Label(text, 12, null, "TertiaryBrush");
        note.TextWrapping = TextWrapping.Wrap;
        note.Margin = new Thickness(0, 5, 0, 0);
        return note;
    }

    private static UIElement Done(string text)
    {
        var content = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 6, 0, 0) };
        // The check glyph and the text share one green.
        var green = Brand.Solid(Brand.Rgb(0.3, 0.8, 0.45), 1);
        var badge = Ui.Symbol('\uE930', 12.5, null, "InkBrush");
        badge.Foreground = green;
        badge.Margin = new Thickness(0, 0, 6, 0);
        var words = Ui.Label(text, 12.5, null, "InkBrush");
        words.Foreground = green;
        words.TextWrapping = TextWrapping.Wrap;
        content.Children.Add(badge);
        content.Children.Add(words);
        return content;
    }

    private static UIElement Block(UIElement content)
    {
        // The hairline is kept in Tag for ShowPane to find, and is also added as a child so it
        // draws at the bottom.
        var block = new Grid
        {
            Tag = new Border
            {
                Height = 1,
                Background = _line,
                VerticalAlignment = VerticalAlignment.Bottom
            }
        };
        block.Children.Add(new Border
        {
            Padding = new Thickness(0, 16, 0, 16),
            MinHeight = 60,
            Child = content
        });
        block.Children.Add((Border)block.Tag);
        return block;
    }

    private IEnumerable<UIElement> HelpRows()
    {
        var form = Form("help", L.Settings.HelpLabel, L.Settings.HelpPlaceholder,
            L.Settings.Send, L.Settings.HelpSent);
        yield return form;
        // Quitting goes through the App instance's Quit.
        yield return Row(L.Settings.QuitMeldafen, L.Settings.QuitDetail,
            Small(Ui.Button(L.Settings.Quit, "QuietButton", () => ((App)Application.Current).Quit())));
    }

    /// The form behind Help and the wish page: the email on the account, the
    /// message, and for help a few screenshots; the kind tells the two apart.
    private UIElement Form(string kind, string label, string placeholder, string send, string done)
    {
        // The pane is captured at build time so draft text is stored under the page the form
        // belongs to.
        var pane = _pane;
        var layout = new StackPanel { Margin = new Thickness(0, 16, 0, 16) };
        layout.Children.Add(Ui.Label(L.Settings.Email, 14.5));
        var email = Field(false, L.Settings.EmailPlaceholder);
        email.Margin = new Thickness(0, 7, 0, 15);
        // The account email is prefilled unless it contains '…'; in that case the field starts
        // empty.
        email.Text = _license.Email is { } stored && !stored.Contains('…') ? stored : "";
        layout.Children.Add(email);
        layout.Children.Add(Ui.Label(label, 14.5));
        var message = Field(true, placeholder);
        message.Margin = new Thickness(0, 7, 0, 15);
        // Reads back the draft kept in _drafts for this pane, or empty when none is stored.
        message.Text = _drafts.GetValueOrDefault(pane, ""); // a message being typed survives leaving the page
        message.TextChanged += (_, _) => _drafts[pane] = message.Text;
        layout.Children.Add(message);
        // Only the help form gets a screenshot picker.
        var shots = kind == "help"
            ? new HelpShots(Small(Ui.Button(L.Help.AddScreenshots, "QuietButton", () => { })))
            : null;
        if (shots != null) layout.Children.Add(shots);
        var result = Ui.Label("", 13, null, "SecondaryBrush");
        result.VerticalAlignment = VerticalAlignment.Center;
        result.Margin = new Thickness(14, 0, 0, 0);
        result.TextWrapping = TextWrapping.Wrap;
        var button = Small(Ui.Button(send, "PrimaryButton", () => { }));
        // True while a send is in flight, so the button stays disabled.
        bool sending = false;
        void Settle()
        {
            // Ready when not sending, the email contains '@' and the message is not blank. "a@b"
            // with " hi " is ready; "ab" with any message is not.
            bool ready = !sending && email.Text.Contains('@') && message.Text.Trim().Length > 0;
            button.IsEnabled = ready;
        }
        async Task Send()
        {
            sending = true;
            button.Content = L.Settings.Sending;
            result.Text = "";
            Settle();
            try
            {
                // With no picker or no shots, an empty array is sent.
                var originals = shots?.Shots ?? System.Array.Empty<byte[]>();
                // Shrinking runs on the thread pool. OfType drops any null results from Shrunk.
                var images = await Task.Run(() =>
                    originals.Select(HelpShots.Shrunk).OfType<byte[]>().ToArray());
                await _license.Send(kind, email.Text.Trim(), message.Text, images);
                // The wish text is handed to WishTrip before the field is cleared.
                if (kind == "wish") WishTrip.Shared.Carry(message.Text);
                // Clearing the message also empties the draft, through the TextChanged handler
                // above.
                message.Text = "";
                shots?.Clear();
                result.Text = done;
            }
            catch (Exception problem) { result.Text = problem.Message; }
            // Runs after success and failure alike, so the button label and state always come
            // back.
            sending = false;
            button.Content = send;
            Settle();
        }
        email.TextChanged += (_, _) => Settle();
        message.TextChanged += (_, _) => Settle();
        button.Click += (_, _) => _ = Send();
        Settle();

        var send_ = new DockPanel();
        DockPanel.SetDock(button, Dock.Left);
        send_.Children.Add(button);
        send_.Children.Add(result);
        layout.Children.Add(send_);

        var line = new Border
        {
            Height = 1,
            Background = _line,
            VerticalAlignment = VerticalAlignment.Bottom
        };
        // The hairline goes in Tag, as Row does, so ShowPane can hide it when the form is last.
        var block = new Grid { Tag = line };
        block.Children.Add(layout);
        block.Children.Add(line);
        if (shots != null)
        {
            // A screenshot dropped anywhere on the Help page arrives as the
            // same thumbnail the button makes.
            block.AllowDrop = true;
            // A transparent background makes the empty parts of the grid hit-testable, so drops
            // land anywhere on it.
            block.Background = Brushes.Transparent;
            block.PreviewDragOver += (_, e) =>
            {
                // Only file drops are accepted. Other data falls through unhandled.
                if (!e.Data.GetDataPresent(DataFormats.FileDrop)) return;
                e.Effects = DragDropEffects.Copy;
                e.Handled = true;
            };
            block.PreviewDrop += (_, e) =>
            {
                // Dropped paths are passed to the picker's Add in one call.
                if (e.Data.GetData(DataFormats.FileDrop) is not string[] paths) return;
                shots.Add(paths);
                e.Handled = true;
            };
        }
        return block;
    }

    private static TextBox Field(bool tall, string placeholder)
    {
        // Tall fields are 130 high, multi-line and scrollable; short ones are 38 high and
        // single-line. The placeholder is kept in Tag and also used as the automation name.
        var field = new TextBox
        {
            FontSize = 14,
            Height = tall ? 130 : 38,
            AcceptsReturn = tall,
            TextWrapping = tall ? TextWrapping.Wrap : TextWrapping.NoWrap,
            VerticalScrollBarVisibility = tall ? ScrollBarVisibility.Auto : ScrollBarVisibility.Hidden,
            Tag = placeholder
        };
        field.SetResourceReference(StyleProperty, "FormField");
        AutomationProperties.SetName(field, placeholder);
        return field;
    }

    /// A title and its detail on the left, the control on the right, and a
    /// hairline underneath.
    private static UIElement Row(string title, string? detail, FrameworkElement control, UIElement? under = null)
    {
        var words = new StackPanel { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(0, 0, 28, 0) };
        words.Children.Add(Ui.Label(title, 14.5));
        if (detail != null)
        {
            var subtitle = Ui.Label(detail, 13.5, null, "SecondaryBrush");
            subtitle.TextWrapping = TextWrapping.Wrap;
            subtitle.LineHeight = 19;
            subtitle.Margin = new Thickness(0, 5, 0, 0);
            words.Children.Add(subtitle);
        }
        if (under != null) words.Children.Add(under);

        control.VerticalAlignment = VerticalAlignment.Center;
        // The control is docked right. The words, added last, fill the remaining width.
        DockPanel.SetDock(control, Dock.Right);
        var edge = new DockPanel
        {
            Margin = new Thickness(0, 16, 0, 16),
            MinHeight = 28
        };
        edge.Children.Add(control);
        edge.Children.Add(words);
        var line = new Border
        {
            Height = 1,
            Background = _line,
            VerticalAlignment = VerticalAlignment.Bottom
        };
        // The hairline is kept in Tag so ShowPane can hide it on the last row.
        var bordered = new Grid { Tag = line };
        bordered.Children.Add(edge);
        bordered.Children.Add(line);
        return bordered;
    }

    private static Switch OnOff(string name, bool on, Action<bool> toggled)
    {
        // Every switch is the big variant, named for screen readers, with the handler attached to
        // Toggled.
        var flip = new Switch(big: true) { On = on };
        AutomationProperties.SetName(flip, name);
        flip.Toggled += toggled;
        return flip;
    }

    /// Monitors arrive, go and swap while this window is open; the list is
    /// read again and the page rebuilt.
    private void DisplaysChanged(object? sender, EventArgs e)
    {
        // DisplaysChanged can be raised off the UI thread, so the rebuild is queued on this
        // control's dispatcher.
        Dispatcher.BeginInvoke(() =>
        {
            _displays = Displays.All();
            // Leaves the Screens page when fewer than two displays remain, because the sidebar
            // will no longer list it.
            if (_displays.Count < 2 && _pane == Pane.Screens) _pane = Pane.General;
            PaintNav();
            ShowPane();
        });
    }

    /// The model telling everyone a switch moved, whichever way it moved, so
    /// this page only ever shows what is true and never keeps its own copy.
    private void SettingChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Only these two switches are mirrored from the model. Other rows pick up changes only on
        // their next rebuild.
        if (e.PropertyName == "BehindWindows" && _behindSwitch != null)
            _behindSwitch.On = _settings.BehindWindows;
        if (e.PropertyName == "ThingsBehindWindows" && _thingsSwitch != null)
            _thingsSwitch.On = _settings.ThingsBehindWindows;
    }

    /// Account changes while the window is open redraw the page that shows
    /// them; a new key or family reads the computers again.
    private void LicenseChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // While the license is inactive, no change redraws anything.
        if (!_license.Active) return;
        // Email and marketing changes redraw the page only when Account is showing.
        if (_pane == Pane.Account && e.PropertyName is "Email" or "MarketingEmails") ShowPane();
        if (_pane == Pane.LicenseKey && e.PropertyName is "Key" or "Seats" or "Prices" or "Family")
        {
            ShowPane();
            // Seat and price changes only redraw. A new key or family also reads the computer list
            // again.
            if (e.PropertyName is "Key" or "Family") _ = LoadComputers();
        }
    }

    private async void CopyKey(Button copy)
    {
        if (_license.Key is not { } key) return;
        // If the clipboard throws, the method returns with no visible feedback.
        try { System.Windows.Clipboard.SetText(key); }
        catch { return; }
        // Shows a different glyph in the accent colour for 1.5 seconds, then restores the copy
        // glyph and its brush.
        copy.Content = "\uE73E";
        copy.Foreground = Brand.AccentBrush;
        await Task.Delay(1500);
        copy.Content = "\uE8C8";
        copy.SetResourceReference(ForegroundProperty, "SecondaryBrush");
    }

    private async void StartUpgrade(Button button, TextBlock note)
    {
        // The button says it is opening for the duration, then its title is put back.
        button.Content = L.Settings.Opening;
        button.IsEnabled = false;
        // On success the note says the upgrade opened; on failure it shows the error message.
        try { await _license.Upgrade(); note.Text = L.Settings.UpgradeOpened; }
        catch (Exception problem) { note.Text = problem.Message; }
        button.Content = L.Settings.Upgrade;
        button.IsEnabled = true;
    }

    private async Task SetAtLogin(Switch flip, bool on)
    {
        // Counts as done when Set succeeds, when turning off, or when Windows does not report the
        // entry blocked. Blocked is asked only when turning on has failed.
        if (await LaunchAtLogin.Set(on) || !on || !await LaunchAtLogin.Blocked())
        {
            Analytics.Capture("launch at login switched", new() { ["on"] = on ? "true" : "false" });
            if (_atLoginNote != null)
            {
                _atLoginNote = null;
                ShowPane();
            }
            return;
        }
        Analytics.Capture("launch at login blocked");
        // Turning on was blocked: the switch goes back off, the note appears, and Windows' Startup
        // apps settings open. CameBack removes the note once the entry is allowed.
        flip.On = false;
        _atLoginNote = L.Account.OpenAtLoginBlocked;
        ShowPane();
        LaunchAtLogin.ShowStartupApps();
    }

    private void ConfirmRemove()
    {
        // The key is removed only through the sheet's confirm action.
        _sheets.Children.Add(new Sheet(
            L.Settings.RemoveKeyQuestion, L.Settings.RemoveKeyMessage,
            L.Settings.RemoveConfirm, () => _license.Remove()));
    }

    /// <summary>
    /// Compact button styling shared by most buttons on these pages; it returns the same button.
    /// </summary>
    private static Button Small(Button button)
    {
        button.Height = 32;
        button.FontSize = 13;
        button.FontWeight = FontWeights.SemiBold;
        button.Padding = new Thickness(14, 0, 14, 0);
        return button;
    }

    /// <summary>
    /// Declaration order here does not set the sidebar order; Panes does.
    /// </summary>
    private enum Pane
    {
        General,
        Screens,
        Account,
        Wish,
        Help,
        LicenseKey,
        Trust
    }
}
