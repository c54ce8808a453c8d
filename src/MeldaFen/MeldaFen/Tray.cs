/*
 * Shows the app's notification-area icon and a context menu that reads and writes AppSettings,
 * gated by License, and calls the injected actions. Build clears and refills the menu strip, so
 * every check mark, label and enabled state reflects the settings at that moment. Paint redraws
 * the icon from the shown weather and the taskbar theme whenever a weather-related setting or a
 * user preference changes. Menu bitmaps are cached per icon and colour in _images, shared across
 * rebuilds, and disposed only with the tray. The static _current points at the last constructed
 * tray, so IconSpot can find its icon on screen through NotifyIcon's private fields and shell
 * calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Image = System.Drawing.Image;
using MediaColor = System.Windows.Media.Color;
using WM = System.Windows.Media;
using Microsoft.Win32;

namespace MeldaFen
{
    /// <summary>
    /// MeldaFen's system tray icon and its right-click menu, which is rebuilt
    /// each time it opens. Windows only.
    /// </summary>
    public sealed class Tray : IDisposable
    {
        private readonly NotifyIcon _icon = new NotifyIcon();
        private readonly ContextMenuStrip _menu = new ContextMenuStrip();
        private readonly AppSettings _settings;
        private readonly License _license;
        private readonly Action _sendPlough;
        private readonly Action<bool> _sendSanta;
        private readonly Action<SnowmanFight.Variant?> _sendSnowmen;
        private readonly Action _sendYeti;
        private readonly Action _decorate;
        private readonly Action _open;
        private readonly Action _quit;
        /// <summary>
        /// Keyed by icon name plus colour text; Build detaches these bitmaps from items before
        /// disposing them, since the same bitmap is reused on the next rebuild.
        /// </summary>
        private readonly Dictionary<string, Bitmap> _images = new Dictionary<string, Bitmap>();
        /// <summary>
        /// Used both as the menu image size and as the pixel size of the drawn tray icon, so the
        /// two stay consistent.
        /// </summary>
        private readonly int _side = SystemInformation.SmallIconSize.Width; // follows the display scaling
        private static readonly MediaColor Gray = Brand.Rgb(0.557, 0.557, 0.576);
        private static readonly MediaColor HeavyBlue = Brand.Rgb(0.16, 0.45, 0.95);
        /// <summary>
        /// The tray that IconSpot inspects; assigned at the end of the constructor.
        /// </summary>
        private static Tray _current;

        /// <summary>
        /// Mirrors the shell's NOTIFYICONIDENTIFIER: byte size, owner window, icon id and item
        /// GUID, in that order, so sequential layout matters.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct IconId { public uint Size; public IntPtr Window; public uint Id; public Guid Item; }
        [DllImport("shell32.dll")]
        private static extern int Shell_NotifyIconGetRect(ref IconId icon, out RECT spot);
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindowW(string className, string title);
        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr window, out RECT bounds);

        /// Where our tray icon is now, or null when it can't be seen.
        public static Rectangle? IconSpot()
        {
            if (_current == null) return null;
            var type = typeof(NotifyIcon);
            // NotifyIcon keeps its icon id and message window in private fields; the underscored
            // name is tried first, then the plain one, and if neither is found IconSpot returns
            // null.
            var idField = type.GetField("_id", BindingFlags.Instance | BindingFlags.NonPublic)
                       ?? type.GetField("id", BindingFlags.Instance | BindingFlags.NonPublic);
            var winField = type.GetField("_window", BindingFlags.Instance | BindingFlags.NonPublic)
                        ?? type.GetField("window", BindingFlags.Instance | BindingFlags.NonPublic);
            var id = idField?.GetValue(_current._icon);
            // The id comes back boxed, so Convert.ToUInt32 is used rather than a direct cast.
            if (id == null || !(winField?.GetValue(_current._icon) is NativeWindow window)) return null;
            var q = new IconId {
                Size = (uint)Marshal.SizeOf<IconId>(),
                Window = window.Handle,
                Id = Convert.ToUInt32(id)
            };
            // The call returns an HRESULT where 0 means success; an empty rectangle is also
            // treated as not visible.
            if (Shell_NotifyIconGetRect(ref q, out RECT spot) != 0 || spot.Width <= 0 || spot.Height <= 0)
                return null;
            // A visible icon sits inside the taskbar's own window; anywhere else
            // it is hidden in the overflow.
            var bar = FindWindowW("Shell_TrayWnd", null);
            // Shell_TrayWnd is the main taskbar's window class; GetWindowRect gives its screen
            // bounds to test the icon against.
            if (bar == IntPtr.Zero || !GetWindowRect(bar, out RECT strip)) return null;
            var place = Rectangle.FromLTRB(spot.Left, spot.Top, spot.Right, spot.Bottom);
            var onStrip = Rectangle.FromLTRB(strip.Left, strip.Top, strip.Right, strip.Bottom);
            // Contains needs full containment: an icon rectangle partly outside the taskbar bounds
            // counts as hidden and yields null.
            return onStrip.Contains(place) ? place : null;
        }

        /// Whether Windows is set to show MeldaFen's icon in the taskbar rather
        /// than in the overflow.
        public static bool IconOnTaskbar()
        {
            // Any registry failure falls through to the final return, so errors count as shown on
            // the taskbar.
            try
            {
                // Each subkey here describes one program's notification icon, with its
                // ExecutablePath and an IsPromoted flag; with no such key the icon is assumed to
                // be on the taskbar.
                using (var root = Registry.CurrentUser.OpenSubKey(@"Control Panel\NotifyIconSettings"))
                {
                    if (root == null) return true;
                    var mine = Environment.ProcessPath ?? "";
                    foreach (var name in root.GetSubKeyNames())
                    using (var entry = root.OpenSubKey(name))
                    {
                        // Entries for other programs are skipped; the path comparison ignores
                        // case.
                        if (!(entry?.GetValue("ExecutablePath") is string path) ||
                            !string.Equals(path, mine, StringComparison.OrdinalIgnoreCase)) continue;
                        // The first matching entry decides: only an IsPromoted value that is an
                        // int equal to 1 means on the taskbar, and a missing or different value
                        // means overflow.
                        return entry.GetValue("IsPromoted") is int a && a == 1;
                    }
                }
            }
            catch { }
            // No entry for this executable also counts as on the taskbar.
            return true;
        }

        internal Tray(AppSettings settings, License license, Action sendPlough,
                      Action<bool> sendSanta, Action<SnowmanFight.Variant?> sendSnowmen, Action sendYeti, Action decorate,
                      Action open, Action quit)
        {
            _settings = settings;
            _license = license;
            _sendPlough = sendPlough; _sendSanta = sendSanta; _sendSnowmen = sendSnowmen; _sendYeti = sendYeti;
            _decorate = decorate; _open = open; _quit = quit;
            // Matches the menu's image size to the cached bitmaps, which are drawn at _side
            // pixels.
            _menu.ImageScalingSize = new Size(_side, _side);
            _menu.ShowImageMargin = true;
            // The menu is rebuilt before every display; Cancel is forced off so it always opens
            // after Build.
            _menu.Opening += (_, e) => { Build(); e.Cancel = false; };
            _menu.KeyDown += (_, e) => {
                // Ctrl+Q only reaches this handler while the menu itself has keyboard focus.
                if (e.Control && e.KeyCode == Keys.Q) _quit();
            };
            // Built once up front so the strip already has items when it is attached to the icon.
            Build();
            _icon.Text = "MeldaFen";
            _icon.ContextMenuStrip = _menu;
            _icon.MouseUp += (_, e) => {
                // A left click opens the same menu that a right click opens through
                // ContextMenuStrip.
                if (e.Button == MouseButtons.Left) ShowMenu();
            };
            // Painted before being made visible so the icon never appears without an image.
            Paint();
            _icon.Visible = true;
            _settings.PropertyChanged += Changed;
            SystemEvents.UserPreferenceChanged += ThemeChanged;
            // Set last, once the icon exists and is visible, so IconSpot only sees a fully set-up
            // tray.
            _current = this;
        }

        public void Dispose()
        {
            // Handlers are removed first so no Paint or rebuild runs against the icon and menu
            // disposed below.
            SystemEvents.UserPreferenceChanged -= ThemeChanged;
            _settings.PropertyChanged -= Changed;
            _icon.Visible = false;
            _icon.Dispose();
            _menu.Dispose();
            // The only place the cached menu bitmaps are freed.
            foreach (var b in _images.Values) b.Dispose();
        }

        private void Changed(object sender, PropertyChangedEventArgs e)
        {
            // Only the properties that affect the icon image trigger a repaint; the menu itself
            // picks up every other change at its next opening.
            if (e.PropertyName == nameof(_settings.Weather) ||
                e.PropertyName == nameof(_settings.ShownWeather) ||
                e.PropertyName == nameof(_settings.LightningShown) ||
                e.PropertyName == nameof(_settings.MatchWeather))
                Paint();
        }

        // Repaint when the theme changes, so the icon stays visible on a light
        // or a dark taskbar.
        private void ThemeChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            // This event may arrive off the UI thread, so Paint is queued on the WPF application's
            // dispatcher; with no current application nothing is repainted.
            System.Windows.Application.Current?.Dispatcher.BeginInvoke((Action)Paint);
        }

        private void Paint()
        {
            // The shown weather takes precedence over the chosen one. For example, shown Rain with
            // LightningShown gives the key "storm", and with both weathers null the key is "snow".
            var weather = _settings.ShownWeather ?? _settings.Weather;
            string key;
            if (weather == ScreenWeather.Rain && _settings.LightningShown) key = "storm";
            else key = weather?.RawValue() ?? "snow";
            // A light taskbar gets a black glyph and a dark one a white glyph.
            var color = TaskbarIsLight() ? WM.Colors.Black : WM.Colors.White;
            var handle = IconBitmaps.IconHandle(key, color, _side);
            var old = _icon.Icon;
            // Icon.FromHandle does not own the handle, so a clone is kept as an owned icon before
            // the handle is destroyed below.
            using (var drawn = Icon.FromHandle(handle)) _icon.Icon = (Icon)drawn.Clone();
            // The previous icon is disposed only after the new one is assigned, so the tray never
            // holds a disposed icon.
            old?.Dispose();
            IconBitmaps.DestroyIcon(handle);
        }

        private static bool TaskbarIsLight()
        {
            try
            {
                // A missing value yields the default 0 and a missing key yields null, and both
                // count as dark.
                var value = Registry.GetValue(
                    @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Themes\Personalize",
                    "SystemUsesLightTheme", 0);
                return value is int light && light != 0;
            }
            catch { return false; }
        }

        private void ShowMenu()
        {
            // NotifyIcon's private ShowContextMenu places the strip the way a right click would;
            // if reflection cannot find it, the menu opens at the cursor instead.
            var method = typeof(NotifyIcon).GetMethod("ShowContextMenu", BindingFlags.Instance | BindingFlags.NonPublic);
            if (method != null) method.Invoke(_icon, null);
            else _menu.Show(Cursor.Position);
        }

        private void Build()
        {
            var items = _menu.Items;
            // Disposing an item removes it from Items, which is what lets this loop always take
            // index 0 until the collection is empty.
            while (items.Count > 0)
            {
                var item = items[0];
                // Images, including those of direct children, are detached first because they are
                // shared bitmaps from _images that must outlive the items.
                item.Image = null;
                if (item is ToolStripMenuItem parent)
                    foreach (ToolStripItem child in parent.DropDownItems) child.Image = null;
                item.Dispose();
            }

            // Without an active license the menu holds only Open and Quit.
            if (_license.Active)
            {
                // With no weather chosen, the heading shows Snow unchecked.
                var weather = _settings.Weather ?? ScreenWeather.Snow;

                // The current screen weather heads the menu; when rain or snow, a
                // submenu holds the other strength.
                var primary = PrimaryItem(weather);
                if (weather == ScreenWeather.Rain || weather == ScreenWeather.Snow)
                    foreach (var item in Variants(weather)) primary.DropDownItems.Add(item);
                else
                    primary.Click += (_, __) => _settings.Weather = null; // a weather with no variants: its only choice is off
                items.Add(primary);

                // The visitor commands appear only while snow is actually being shown, not merely
                // chosen.
                if (_settings.ShownWeather == ScreenWeather.Snow)
                {
                    items.Add(new ToolStripSeparator());
                    items.Add(Item(Localized.L.Menu.SendSnowplough, "plough", Brand.Rgb(0.95, 0.55, 0.15),
                                   _sendPlough));
                    var snowman = Item(Localized.L.Menu.SendSnowmen, "snowman", Brand.Rgb(0.1, 0.66, 0.76),
                                       () => _sendSnowmen(null));
                    // Dev builds add one child per fight variant; each handler captures its own
                    // variant and passes it instead of null.
                    if (_license.ShowsDevButtons)
                        foreach (var variant in (SnowmanFight.Variant[])Enum.GetValues(typeof(SnowmanFight.Variant)))
                        {
                            var at = variant;
                            var pick = new ToolStripMenuItem(VariantTitle(at));
                            pick.Click += (_, __) => _sendSnowmen(at);
                            snowman.DropDownItems.Add(pick);
                        }
                    items.Add(snowman);
                    items.Add(Item(Localized.L.Menu.SendYeti, "yeti", Brand.Rgb(0.55, 0.36, 0.92), _sendYeti));
                    var elves = Item(Localized.L.Visitors.SendElves, "elf", Brand.Rgb(0.13, 0.55, 0.3),
                                     () => Elves.Send?.Invoke(null));
                    if (_license.ShowsDevButtons)
                        foreach (Elves.Ending ending in Enum.GetValues(typeof(Elves.Ending)))
                        {
                            var at = ending;
                            var pick = new ToolStripMenuItem(Elves.Title(ending));
                            pick.Click += (_, __) => Elves.Send?.Invoke(at);
                            elves.DropDownItems.Add(pick);
                        }
                    items.Add(elves);
                    items.Add(Item(Localized.L.Menu.SendSanta, "santa", Brand.Rgb(0.85, 0.15, 0.2), () => _sendSanta(true)));
                    items.Add(Item(Localized.L.Visitors.TrainVisit, "train", Brand.Rgb(0.16, 0.66, 0.36),
                                   () => TrainVisit.Send?.Invoke()));
                    items.Add(Item(Localized.L.Friends.MenuSendTrain, "train", Brand.Rgb(0.16, 0.66, 0.36),
                                   TrainMenu.Send));
                    if (_license.ShowsDevButtons)
                    {
                        items.Add(Item("Send Santa's gift", "santa", Brand.Rgb(0.85, 0.15, 0.2), () => _sendSanta(false)));
                        items.Add(Item(Localized.L.Menu.ShowWhatsNew, "train", Brand.Rgb(0.8, 0.13, 0.2),
                                       ChristmasNews.Open));
                    }
                }

                items.Add(new ToolStripSeparator());
                // Built directly rather than through Item, so it carries its own image and reports
                // no analytics key.
                var decorate = new ToolStripMenuItem(Localized.L.Decor.Button);
                decorate.Image = DecorationIcons.Menu(_side);
                decorate.Click += (_, _) => _decorate();
                items.Add(decorate);
                items.Add(new ToolStripSeparator());
                // The parent's action is empty; it only holds the other weathers. For example,
                // with Rain current it lists both Snow entries and one entry for each remaining
                // weather.
                var other = Item(Localized.L.Menu.OtherWeather, "rain", Gray, () => { });
                foreach (var otherWeather in ScreenWeatherInfo.All)
                    if (otherWeather != weather)
                        foreach (var item in Variants(otherWeather)) other.DropDownItems.Add(item);
                items.Add(other);

                var teal = Brand.Rgb(0.45, 0.72, 0.85);
                var wind = Item(Localized.L.Wind.Wind, "wind", teal, () => { });
                foreach (var v in WindInfo.All)
                {
                    // The current wind is shown with a check label; picking any entry writes that
                    // wind to the settings.
                    var check = _settings.Wind == v;
                    wind.DropDownItems.Add(Item(check ? Localized.L.Menu.Checked(Title(v)) : Title(v),
                                                WindIcons.Icon(v), teal, () => _settings.Wind = v));
                }
                items.Add(wind);
                items.Add(Item(_settings.MatchWeather ? Localized.L.Menu.MatchMyWeatherChecked : Localized.L.Menu.MatchMyWeather,
                               "outside", Brand.Rgb(0.95, 0.68, 0.1), () => _settings.MatchWeather = !_settings.MatchWeather));
                items.Add(Item(_settings.RandomWeather ? Localized.L.Menu.RandomWeatherChecked : Localized.L.Menu.RandomWeather,
                               "random", Brand.Rgb(0.6, 0.4, 0.95), () => _settings.RandomWeather = !_settings.RandomWeather));
                items.Add(Item(_settings.MatchSeason ? Localized.L.Menu.Checked(Localized.L.Wind.MatchSeason) : Localized.L.Wind.MatchSeason, "sakura", Brand.Rgb(0.95, 0.45, 0.65),
                               () => _settings.MatchSeason = !_settings.MatchSeason));
                var off = Item(Localized.L.Menu.Off, "minus-circle", Gray, _settings.TurnOff);
                // Off is greyed out while weather is already off.
                off.Enabled = _settings.WeatherOn;
                items.Add(off);
                items.Add(new ToolStripSeparator());
                // Toggles go through Switch, which applies the flip via _settings.FromMenu.
                items.Add(Switch(Localized.L.Settings.BehindWindows, "behind windows", "snow", MenuColor(ScreenWeather.Snow),
                                 _settings.BehindWindows, () => _settings.BehindWindows = !_settings.BehindWindows));
                items.Add(Switch(Localized.L.Visitors.ThingsBehindWindows, "things behind windows", "snowman", Brand.Rgb(0.1, 0.66, 0.76),
                                 _settings.ThingsBehindWindows, () => _settings.ThingsBehindWindows = !_settings.ThingsBehindWindows));
                items.Add(new ToolStripSeparator());
            }
            // Open and Quit are added whether or not the license is active.
            items.Add(Item(Localized.L.Menu.OpenMeldafen, "home", Gray, _open));
            items.Add(new ToolStripSeparator());
            var quit = Item(Localized.L.Menu.QuitMeldafen, "logout", Gray, _quit);
            // Display text only; the actual shortcut is handled by the menu's KeyDown handler.
            quit.ShortcutKeyDisplayString = "Ctrl+Q";
            items.Add(quit);


        }

        /// <summary>
        /// A lazy iterator, so the check states are read when Build enumerates it. Example: Weather
        /// Snow, HeavySnow false marks Snow checked; clicking it sets HeavySnow false and Weather
        /// null, while clicking Heavy snow sets HeavySnow true and Weather Snow.
        /// </summary>
        private IEnumerable<ToolStripMenuItem> Variants(ScreenWeather weather)
        {
            switch (weather)
            {
                case ScreenWeather.Snow:
                    var snow = _settings.Weather == ScreenWeather.Snow && !_settings.HeavySnow;
                    var heavy = _settings.Weather == ScreenWeather.Snow && _settings.HeavySnow;
                    yield return Item(snow ? Localized.L.Menu.SnowChecked : Localized.L.Menu.Snow, "snow", MenuColor(weather),
                                      () => { _settings.HeavySnow = false; _settings.Weather = snow ? null : ScreenWeather.Snow; });
                    yield return Item(heavy ? Localized.L.Menu.HeavySnowChecked : Localized.L.Menu.HeavySnow, "snow", HeavyBlue,
                                      () => { _settings.HeavySnow = !heavy; _settings.Weather = heavy ? null : ScreenWeather.Snow; });
                    break;
                case ScreenWeather.Rain:
                    var rain = _settings.Weather == ScreenWeather.Rain && !_settings.Lightning;
                    var storm = _settings.Weather == ScreenWeather.Rain && _settings.Lightning;
                    yield return Item(rain ? Localized.L.Menu.Checked(weather.Title()) : weather.Title(), "rain", MenuColor(weather),
                                      () => { _settings.Lightning = false; _settings.Weather = rain ? null : ScreenWeather.Rain; });
                    // Clicking the checked thunderstorm turns weather off but leaves Lightning
                    // true for next time.
                    yield return Item(storm ? Localized.L.Menu.Checked(Localized.L.Wind.Thunderstorm) : Localized.L.Wind.Thunderstorm, "rain", MenuColor(weather),
                                      () => { _settings.Lightning = true; _settings.Weather = storm ? null : ScreenWeather.Rain; });
                    break;
                default:
                    // Weathers without strengths get one toggle: checked clears the weather,
                    // unchecked selects it.
                    var on = _settings.Weather == weather;
                    yield return Item(on ? Localized.L.Menu.Checked(weather.Title()) : weather.Title(), weather.RawValue(), MenuColor(weather),
                                      () => _settings.Weather = on ? null : weather);
                    break;
            }
        }

        /// <summary>
        /// Builds the menu's heading: rain and other weathers are always labelled checked, while
        /// Snow is checked only when it is actually chosen, and heavy snow switches the image to
        /// HeavyBlue.
        /// </summary>
        private ToolStripMenuItem PrimaryItem(ScreenWeather weather)
        {
            var on = _settings.Weather == weather;
            switch (weather)
            {
                case ScreenWeather.Snow:
                    return new ToolStripMenuItem(on && _settings.HeavySnow ? Localized.L.Menu.HeavySnowChecked : on ? Localized.L.Menu.SnowChecked : Localized.L.Menu.Snow) {
                        Image = Image("snow", on && _settings.HeavySnow ? HeavyBlue : MenuColor(weather))
                    };
                case ScreenWeather.Rain:
                    return new ToolStripMenuItem(Localized.L.Menu.Checked(_settings.Lightning ? Localized.L.Wind.Thunderstorm : weather.Title())) {
                        Image = Image("rain", MenuColor(weather))
                    };
                default:
                    return new ToolStripMenuItem(Localized.L.Menu.Checked(weather.Title())) {
                        Image = Image(weather.RawValue(), MenuColor(weather))
                    };
            }
        }

        private static string Title(Wind wind)
        {
            // Any wind value not listed falls back to the No wind title.
            switch (wind)
            {
                case Wind.GentleLeft: return Localized.L.Wind.BreezeLeft;
                case Wind.StrongLeft: return Localized.L.Wind.StrongWindLeft;
                case Wind.GentleRight: return Localized.L.Wind.BreezeRight;
                case Wind.StrongRight: return Localized.L.Wind.StrongWindRight;
                case Wind.Changing: return Localized.L.Wind.ChangingWind;
                default: return Localized.L.Wind.NoWind;
            }
        }

        /// <summary>
        /// Wraps a title, cached image and action; run is called on every click, but analytics are
        /// reported only for items without children.
        /// </summary>
        private ToolStripMenuItem Item(string title, string icon, MediaColor color, Action run)
        {
            var item = new ToolStripMenuItem(title) { Image = Image(icon, color) };
            item.Click += (_, __) => {
                if (item.DropDownItems.Count == 0) // an item with a submenu only opens it; its children report themselves
                    Analytics.Menu(MenuKey(title, icon));
                run();
            };
            return item;
        }

        // A toggle shows a check while on, reports under its own fixed key and
        // applies the change through the settings.
        private ToolStripMenuItem Switch(string title, string key, string icon, MediaColor color, bool on, Action flip)
        {
            var item = new ToolStripMenuItem(on ? Localized.L.Menu.Checked(title) : title) {
                Image = Image(icon, color)
            };
            item.Click += (_, __) => { Analytics.Menu(key); _settings.FromMenu(flip); };
            return item;
        }

        // The analytics key for a menu title: the name of the menu text it came
        // from, or else the icon name.
        private static string MenuKey(string title, string icon)
        {
            // Every string property of the menu texts is compared to the title. For example, the
            // SendYeti text yields "SendYeti", while titles from other groups such as the elves
            // entry fall back to the icon name "elf".
            foreach (var property in Localized.L.Menu.GetType().GetProperties())
                if (property.PropertyType == typeof(string) &&
                    property.GetValue(Localized.L.Menu) as string == title) return property.Name;
            return icon;
        }

        private Bitmap Image(string icon, MediaColor color)
        {
            // Colour is part of the key, so one icon in two colours is cached as two bitmaps.
            var key = icon + color.ToString();
            if (_images.TryGetValue(key, out var bitmap)) return bitmap;
            bitmap = IconBitmaps.Bitmap(icon, color, _side);
            _images[key] = bitmap;
            return bitmap;
        }

        private static string VariantTitle(SnowmanFight.Variant variant)
        {
            // Any variant not listed is titled Backstab.
            switch (variant)
            {
                case SnowmanFight.Variant.Quick: return "Quick kill";
                case SnowmanFight.Variant.Long: return "Long fight";
                case SnowmanFight.Variant.Both: return "Both die";
                default: return "Backstab";
            }
        }

        private static MediaColor MenuColor(ScreenWeather weather)
        {
            // Weathers not listed share the violet fallback colour.
            switch (weather)
            {
                case ScreenWeather.Snow: return Brand.Rgb(0.35, 0.7, 1);
                case ScreenWeather.Rain: return Brand.Rgb(0.25, 0.5, 0.98);
                case ScreenWeather.Sakura: return Brand.Rgb(1, 0.45, 0.66);
                case ScreenWeather.Leaves: return Brand.Rgb(0.95, 0.55, 0.15);
                case ScreenWeather.Fireflies: return Brand.Rgb(0.95, 0.78, 0.1);
                default: return Brand.Rgb(0.62, 0.45, 1);
            }
        }
    }
}
