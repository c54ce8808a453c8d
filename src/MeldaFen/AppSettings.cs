using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Microsoft.Win32;

namespace MeldaFen;

public sealed class AppSettings : INotifyPropertyChanged
{
    /// <summary>
    /// SnowStrength's multiplier for heavy snow. Plain snow is 1.
    /// </summary>
    public const float HeavyShare = 2.5f;

    private bool _rainbow = Prefs.Bool("rainbow");
    private bool _deeperSnow = Prefs.Bool("deeperSnow");

    // 120 fps. Off by default: it spends GPU on frames nobody needs on a 60 Hz desk.
    private bool _smoothMotion = Prefs.Bool("smoothMotion");

    // On by default.
    private bool _pauseWhileGaming = !(Prefs.Get<bool?>("pauseWhileGaming") == false);

    // What a switch should call where it started, so settings and the menu can keep
    // telling us apart. Flipped only around the menu's own calls, below.
    private string _switchedFrom = "settings";
    private bool _wallpaperFollowsWeather = Prefs.Bool("wallpaperFollowsWeather");

    // A machine with 16 GB of memory or more.
    public static readonly bool FastPc = Power.InstalledGigabytes() >= 16;

    public AppSettings()
    {
        _weather = ScreenWeatherInfo.Parse(Prefs.String("weather"));
        _seenWelcome = Prefs.Bool("seenWelcome");
        _heavySnow = Prefs.Bool("heavySnow");

        // On by default, and only an explicit choice turns it off.
        _behindWindows = Prefs.Get<bool?>("behindWindows") != false;
        _keepClear = Prefs.Bool("keepClear");
        // A missing pref gives an empty set: every screen on.
        _screensOff = new HashSet<string>(
            Prefs.Get<string[]>("screensOff") ?? Array.Empty<string>());
        _mainScreen = Prefs.String("mainScreen");
        _snowballs = Prefs.Get<bool?>("snowballs") != false;

        _pauseOnBattery = Prefs.Bool("pauseOnBattery");
        _matchWeather = Prefs.Bool("matchWeather");

        // Only one source at a time: a saved file holding more than one is read back
        // until one lets go. Match weather keeps its place first.
        _randomWeather = Prefs.Bool("randomWeather") && !_matchWeather;
        // Example: a file holding both matchWeather and randomWeather loads as match weather only,
        // and the random flag is dropped.
        _matchSeason = Prefs.Bool("matchSeason") && !_matchWeather && !_randomWeather;

        _lightning = Prefs.Get<bool?>("lightning") != false;
        _wind = WindInfo.Parse(Prefs.String("wind"));
        // The static mirrors are set here as well as in their setters, so readers see the saved
        // value from launch. The same applies to DeskThings.Behind, ScreenTour.On and
        // DailyVisits.Often below.
        WindInfo.Current = _wind;

        // Which visitors the mat hands out, read the same way each launch: the saved
        // ones that still mean anything, minus the trains if they've turned that off
        // and minus any the user has kept away. A missing pref leaves the trains out,
        // the out of the box state.
        var away = Prefs.Get<string[]>("visitorsAway") ?? Array.Empty<string>();
        // OfType drops any null that Parse returns, so only values it reads as a Visitor reach the
        // set.
        _visitorsAway = new HashSet<Visitor>(away.Select(VisitorInfo.Parse).OfType<Visitor>());
        if (!Prefs.Bool("trainVisits")) _visitorsAway.Add(Visitor.Train);

        // Once only: a user who already keeps every other visitor away keeps the elves
        // away too.
        if (!Prefs.Bool("elvesKnown"))
        {
            Prefs.Set("elvesKnown", true);
            // The elvesKnown flag is set before the check, so this runs at most once per stored
            // prefs, whatever the outcome.
            if (_visitorsAway.IsSupersetOf(new[] { Visitor.Santa, Visitor.Snowmen, Visitor.Yeti, Visitor.Plough }))
            {
                _visitorsAway.Add(Visitor.Elves);
                // Stored the same way SetVisitor stores it: Train excluded, names sorted.
                Prefs.Set("visitorsAway", _visitorsAway.Where(away => away != Visitor.Train)
                    .Select(VisitorInfo.RawValue).Order().ToArray());
            }
        }
        VisitorInfo.Away = _visitorsAway.ToHashSet();

        _thingsBehindWindows = Prefs.Bool("thingsBehindWindows");
        DeskThings.Behind = _thingsBehindWindows;

        // On unless asked off, for the same reason behind windows is.
        _acrossScreens = Prefs.Get<bool?>("acrossScreens") != false;
        ScreenTour.On = _acrossScreens;

        _oftenVisits = Prefs.Bool("oftenVisits");
        DailyVisits.Often = _oftenVisits;

        // A quick pick clears when another source is on.
        if (_matchWeather || _randomWeather || _matchSeason)
        {
            // This writes the same "none" the Weather setter stores when there is no pick.
            if (_weather != null) { _weather = null; Prefs.Set("weather", "none"); }
        }

        // _onBattery must be read before Shown(), which depends on it. _game and the random,
        // season and outside values are still null here. A source that needs one of them shows
        // nothing until it is set.
        _onBattery = Power.OnBattery();
        _shownWeather = Shown();

        // Laptops move between plugged in and on battery without any app asking to
        // hear about it.
        SystemEvents.PowerModeChanged += PowerChanged;
    }

    /// <summary>
    /// Whether this machine can be on battery at all. <see cref="OnBattery"/> is
    /// meaningless without a battery, so anything that depends on it has to be
    /// offered only where it can mean something.
    /// </summary>
    public static bool HasBattery => Power.HasBattery();

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>Set from the menu, so the shared call sites below can tell a menu switch
    /// from a settings one. Turned off again at once; nothing runs in between.</summary>
    public void FromMenu(Action change)
    {
        // Only BehindWindows and ThingsBehindWindows report _switchedFrom. Any other setter called
        // through here reports nothing different.
        _switchedFrom = "menu";
        change();
        _switchedFrom = "settings";
    }

    public bool BehindWindows
    {
        get => _behindWindows;
        set
        {
            var was = _behindWindows;
            _behindWindows = value;
            Prefs.Set("behindWindows", value);
            // The pref and notification happen on every set. Analytics fires only on a real
            // change.
            if (value != was) Analytics.Switched("behind windows", value,
                new Dictionary<string, object> { ["from"] = _switchedFrom });
            Changed();
        }
    }

    public bool KeepClear
    {
        get => _keepClear;
        set
        {
            var was = _keepClear;
            _keepClear = value;
            Prefs.Set("keepClear", value);
            if (value != was) Analytics.Switched("keep clear", value, null);
            Changed();
        }
    }

    /// <summary>
    /// Deeper snow in the overlay. Off by default.
    /// </summary>
    public bool DeeperSnow
    {
        get => _deeperSnow;
        set
        {
            var was = _deeperSnow;
            _deeperSnow = value;
            Prefs.Set("deeperSnow", value);
            if (value != was) Analytics.Switched("deeper snow", value, null);
            Changed();
        }
    }

    /// <summary>
    /// 120 fps motion.
    /// </summary>
    public bool SmoothMotion
    {
        get => _smoothMotion;
        set
        {
            var was = _smoothMotion;
            _smoothMotion = value;
            Prefs.Set("smoothMotion", value);
            if (value != was) Analytics.Switched("120 fps", value, null);
            Changed();
        }
    }

    /// <summary>
    /// Stop the weather while a game has the foreground, the way
    /// <see cref="PausedForBattery"/> does for the unplugged case.
    /// </summary>
    public bool PauseWhileGaming
    {
        get => _pauseWhileGaming;
        set
        {
            var was = _pauseWhileGaming;
            _pauseWhileGaming = value;
            Prefs.Set("pauseWhileGaming", value);
            if (value != was) Analytics.Switched("pause while gaming", value, null);
            Changed();
            ShowWeather();
        }
    }

    /// <summary>
    /// Which game is in front right now, if any.
    /// </summary>
    public GameWatch.Found? Game
    {
        get => _game;
        set
        {
            // The early return keeps repeated reports of the same game from raising notifications
            // or recomputing the shown weather.
            if (value == _game) return;
            _game = value;
            Changed();
            ShowWeather();
        }
    }


    public ScreenWeather? Weather
    {
        get => _weather;
        set
        {
            var was = _weather;
            _weather = value;
            Prefs.Set("weather", value is { } w ? ScreenWeatherInfo.RawValue(w) : "none");
            // Setting a non-null quick pick turns the other sources off. Setting null leaves them
            // alone, which is why TurnOff clears each source itself.
            if (value != null && _matchWeather) MatchWeather = false;
            if (value != null && _randomWeather) RandomWeather = false;
            if (value != null && _matchSeason) MatchSeason = false;
            // Changes made before the welcome note has been seen are not reported.
            if (_seenWelcome && value != was) Analytics.EffectChanged(was, value);
            Changed();
            ShowWeather();
        }
    }

    /// <summary>The language we show; changing it here retranslates every app window at once.</summary>
    public Language Language
    {
        get => Languages.Current;
        set
        {
            if (value == Languages.Current) return;
            Languages.Current = value;
            Prefs.Set("language", Languages.Code(value));
            Changed();
        }
    }

    /// <summary>A language button tapped: switch, store, and count which place did the
    /// picking.</summary>
    public void Pick(Language choice, string place)
    {
        // The Language setter returns early when nothing changes. The pref is written again here,
        // and the pick is counted even when the same language is tapped.
        Language = choice;
        Prefs.Set("language", Languages.Code(choice));
        Analytics.Capture("language picked",
            new Dictionary<string, object> { ["language"] = Languages.Code(choice), ["place"] = place });
    }

    /// <summary>The welcome note has been shown: it never comes back.</summary>
    public bool SeenWelcome
    {
        get => _seenWelcome;
        set
        {
            _seenWelcome = value;
            Prefs.Set("seenWelcome", value);
            Changed();
        }
    }

    public bool HeavySnow
    {
        get => _heavySnow;
        set
        {
            var was = _heavySnow;
            _heavySnow = value;
            Prefs.Set("heavySnow", value);
            if (value != was) Analytics.Switched("heavy snow", value, null);
            Changed();
            // SnowStrength depends on the heavy flag even when the shown weather does not change.
            Changed(nameof(SnowStrength));
        }
    }

    public bool Snowballs
    {
        get => _snowballs;
        set
        {
            var was = _snowballs;
            _snowballs = value;
            Prefs.Set("snowballs", value);
            if (value != was) Analytics.Switched("snowballs", value, null);
            Changed();
        }
    }

    /// <summary>
    /// Pause the weather while on battery.
    /// </summary>
    public bool PauseOnBattery
    {
        get => _pauseOnBattery;
        set
        {
            var was = _pauseOnBattery;
            _pauseOnBattery = value;
            Prefs.Set("pauseOnBattery", value);
            if (value != was) Analytics.Switched("pause on battery", value, null);
            Changed();
            ShowWeather();
        }
    }

    /// <summary>
    /// Weather that follows what is outside.
    /// </summary>
    public bool MatchWeather
    {
        get => _matchWeather;
        set
        {
            var was = _matchWeather;
            _matchWeather = value;
            Prefs.Set("matchWeather", value);
            if (value != was) Analytics.Switched("match weather", value, null);
            // The true branch only turns other sources off, and every false branch only clears its
            // own values. That keeps the chain of setters below from calling back into this one.
            if (value)
            {
                // Only one source at a time: a pinned effect would drive weather
                // over the outside view.
                Weather = null;
                // HeavySnow belongs to the quick pick. Match weather uses OutsideHeavy instead.
                HeavySnow = false;
                RandomWeather = false; MatchSeason = false;
            }
            else
            {
                // The outside flags ride with the outside weather they describe and go
                // off with it.
                OutsideHeavy = false;
                // With match weather off, Shown no longer reads these values. Clearing them keeps
                // SnowStrength and LightningShown from carrying stale outside readings.
                OutsideLightning = false;
                Outside = null;
            }
            Changed();
            ShowWeather();
        }
    }

    /// <summary>
    /// A randomly picked weather, held in <see cref="RandomPick"/>.
    /// </summary>
    public bool RandomWeather
    {
        get => _randomWeather;
        set
        {
            var was = _randomWeather;
            _randomWeather = value;
            Prefs.Set("randomWeather", value);
            if (value != was) Analytics.Switched("random weather", value, null);
            if (value)
            {
                // Only one source at a time.
                Weather = null;
                HeavySnow = false;
                MatchWeather = false;
                MatchSeason = false;
            }
            else
            {
                // Clearing the pick means turning random back on shows nothing until a new pick is
                // set.
                RandomPick = null;
            }
            Changed();
            ShowWeather();
        }
    }

    /// <summary>The random pick itself.</summary>
    public ScreenWeather? RandomPick
    {
        get => _randomPick;
        set
        {
            _randomPick = value;
            Changed();
            ShowWeather();
        }
    }

    /// <summary>
    /// What was outside a window at the last reading, or null until there is one.
    /// </summary>
    public ScreenWeather? Outside
    {
        get => _outside;
        set
        {
            _outside = value;
            Changed();
            ShowWeather();
        }
    }

    /// <summary>
    /// Heavy snow for the outside weather, kept apart from <see cref="HeavySnow"/>.
    /// </summary>
    public bool OutsideHeavy
    {
        get => _outsideHeavy;
        set
        {
            _outsideHeavy = value;
            Changed();
            // Raised for the same reason as in HeavySnow.
            Changed(nameof(SnowStrength));
        }
    }

    /// <summary>Whether this PC is on battery right now, per the OS; menu and settings bind to it.</summary>
    public bool OnBattery
    {
        get => _onBattery;
        // Only the power event sets this.
        private set
        {
            _onBattery = value;
            Changed();
            ShowWeather();
        }
    }

    /// <summary>
    /// The one effect every page should be showing, taking the pauses into account.
    /// </summary>
    public ScreenWeather? ShownWeather => _shownWeather;

    /// <summary>
    /// Screens the user has switched off, by their id.
    /// </summary>
    public IReadOnlySet<string> ScreensOff => _screensOff;

    public void SetScreen(string id, bool on)
    {
        // Remove returns false when the id was absent and Add returns false when it was already
        // there. A request that changes nothing therefore returns before writing the pref or
        // raising a notification.
        if (on ? !_screensOff.Remove(id) : !_screensOff.Add(id)) return;
        Prefs.Set("screensOff", _screensOff.ToArray());
        Changed(nameof(ScreensOff));
    }

    public string? MainScreen
    {
        get => _mainScreen;
        set
        {
            _mainScreen = value;
            Prefs.Set("mainScreen", value);
            Changed();
        }
    }

    public Frame? MainScreenFrame { get; internal set; }

    /// <summary>
    /// Heavy snow's share while snow is shown, plain otherwise.
    /// </summary>
    public float SnowStrength =>
        _shownWeather == ScreenWeather.Snow && (_matchWeather ? _outsideHeavy : _heavySnow) ? HeavyShare : 1f;

    /// <summary>Whether weather is wanted but paused for battery.</summary>
    public bool PausedForBattery => _pauseOnBattery && _onBattery && WeatherOn;

    /// <summary>Whether weather is wanted but paused for a game in front.</summary>
    public bool PausedForGame => _pauseWhileGaming && _game != null && WeatherOn;

    /// <summary>Whether any way of asking for weather is on.</summary>
    public bool WeatherOn => _weather != null || _matchWeather || _randomWeather || _matchSeason;

    /// <summary>
    /// Clears every way of asking for weather at once, which is what the hotkey means:
    /// quick pick if one is pinned, match weather, random, and a season.
    /// </summary>
    public void TurnOff()
    {
        // Weather is cleared first. Each later setter publishes its own step, so listeners may see
        // several notifications.
        Weather = null;
        MatchWeather = false;
        RandomWeather = false;
        MatchSeason = false;
    }


    /// <summary>
    /// &amp;&amp; binds tighter than ||, so this reads as (battery pause) or (game pause). Order of
    /// precedence: a pause gives null; then match weather shows the outside reading; otherwise the
    /// random pick, then the season pick, then the quick pick. Picks still null give null.
    /// </summary>
    private ScreenWeather? Shown() => _pauseOnBattery && _onBattery || (_pauseWhileGaming && _game != null)
        ? null
        : !_matchWeather
            ? (_randomWeather ? _randomPick : (_matchSeason ? _seasonPick : _weather))
            : _outside;

    /// <summary>
    /// Publishes the current answer when it changes.
    /// </summary>
    private void ShowWeather()
    {
        var was = _shownWeather;
        _shownWeather = Shown();
        // Listeners hear only about real changes. SnowStrength is raised with it because it reads
        // _shownWeather.
        if (_shownWeather == was) return;
        Changed(nameof(ShownWeather));
        Changed(nameof(SnowStrength));
    }

    private void PowerChanged(object? sender, PowerModeChangedEventArgs e)
    {
        // The event may arrive off the UI thread, so hop over before telling
        // anything bound to this object.
        if (e.Mode != PowerModes.StatusChange) return;
        // With no current Application there is nothing to notify, and the event is dropped.
        Application.Current?.Dispatcher.BeginInvoke(() =>
        {
            // The power state is read when the dispatched work runs, not when the event fired. The
            // guard below keeps repeated events from raising notifications.
            var onBattery = Power.OnBattery();
            if (onBattery != _onBattery) OnBattery = onBattery;
        });
    }

    public bool ThingsBehindWindows
    {
        get => _thingsBehindWindows;
        set
        {
            var was = _thingsBehindWindows;
            _thingsBehindWindows = value;
            Prefs.Set("thingsBehindWindows", value);
            DeskThings.Behind = value;
            if (value != was) Analytics.Switched("things behind windows", value,
                new Dictionary<string, object> { ["from"] = _switchedFrom });
            Changed();
        }
    }

    public bool AcrossScreens
    {
        get => _acrossScreens;
        set
        {
            var was = _acrossScreens;
            _acrossScreens = value;
            Prefs.Set("acrossScreens", value);
            ScreenTour.On = value;
            if (value != was) Analytics.Switched("across screens", value, null);
            Changed();
        }
    }

    /// <summary>
    /// Which way snow and rain lean, shared with every page.
    /// </summary>
    public Wind Wind
    {
        get => _wind;
        set
        {
            var was = _wind;
            _wind = value;
            WindInfo.Current = value;
            Prefs.Set("wind", WindInfo.RawValue(value));
            if (value != was) Analytics.Capture("wind set",
                new Dictionary<string, object> { ["wind"] = WindInfo.RawValue(value), ["previous"] = WindInfo.RawValue(was) });
            Changed();
        }
    }

    /// <summary>Whether lightning is drawn, one setting for every reader.</summary>
    public bool Lightning
    {
        get => _lightning;
        set
        {
            _lightning = value;
            Prefs.Set("lightning", value);
            Changed();
            // LightningShown depends on this flag, so its own notification is raised too.
            Changed(nameof(LightningShown));
        }
    }

    /// <summary>The outside weather's lightning.</summary>
    public bool OutsideLightning
    {
        get => _outsideLightning;
        set
        {
            _outsideLightning = value;
            Changed();
            // Raised for the same reason as in Lightning: LightningShown depends on this flag.
            Changed(nameof(LightningShown));
        }
    }

    /// <summary>The menu's and the windows' flash and thunder, one value for both; the
    /// outside's while match weather is on, the setting otherwise.</summary>
    public bool LightningShown => _matchWeather ? _outsideLightning : _lightning;

    /// <summary>
    /// Rainbow hail, off by default.
    /// </summary>
    public bool Rainbow
    {
        get => _rainbow;
        set
        {
            var was = _rainbow;
            _rainbow = value;
            Prefs.Set("rainbow", value);
            if (value != was) Analytics.Switched("rainbow", value, null);
            Changed();
        }
    }

    /// <summary>
    /// Whether the wallpaper follows the weather.
    /// </summary>
    public bool WallpaperFollowsWeather
    {
        get => _wallpaperFollowsWeather;
        set
        {
            var was = _wallpaperFollowsWeather;
            _wallpaperFollowsWeather = value;
            Prefs.Set("wallpaperFollowsWeather", value);
            if (value != was) Analytics.Switched("wallpaper follows weather", value, null);
            Changed();
        }
    }

    /// <summary>
    /// Weather that fits the season, held in <see cref="SeasonPick"/>.
    /// </summary>
    public bool MatchSeason
    {
        get => _matchSeason;
        set
        {
            var was = _matchSeason;
            _matchSeason = value;
            Prefs.Set("matchSeason", value);
            if (value != was) Analytics.Capture(value ? "match season on" : "match season off", null);
            if (value)
            {
                // Only one source at a time.
                Weather = null;
                HeavySnow = false;
                MatchWeather = false;
                RandomWeather = false;
            }
            else
            {
                // Likewise, the season pick must be set again after the source is turned back on.
                SeasonPick = null;
            }
            Changed();
            ShowWeather();
        }
    }
    public ScreenWeather? SeasonPick
    {
        get => _seasonPick;
        set
        {
            _seasonPick = value;
            Changed();
            ShowWeather();
        }
    }

    /// <summary>
    /// Which visitors are kept away. The Train is kept by a pref of its own,
    /// <c>trainVisits</c>.
    /// </summary>
    public IReadOnlySet<Visitor> VisitorsAway => _visitorsAway;

    public void SetVisitor(Visitor visitor, bool comes)
    {
        // Same no-op guard as SetScreen. Asking for a visitor who already comes, or keeping away
        // one who is already away, stores and reports nothing.
        if (comes ? !_visitorsAway.Remove(visitor) : !_visitorsAway.Add(visitor)) return;
        // The Train is left out because its state lives in trainVisits. The names are sorted so
        // the same set always saves as the same array.
        Prefs.Set("visitorsAway", _visitorsAway.Where(away => away != Visitor.Train)
            .Select(VisitorInfo.RawValue).Order().ToArray());
        Prefs.Set("trainVisits", !_visitorsAway.Contains(Visitor.Train));
        // ToHashSet makes a new set, so VisitorInfo.Away would not see later edits to
        // _visitorsAway. It is handed a fresh copy after every change.
        VisitorInfo.Away = _visitorsAway.ToHashSet();
        Analytics.Capture($"visitor {VisitorInfo.RawValue(visitor)} {(comes ? "on" : "off")}", null);
        Changed(nameof(VisitorsAway));
    }

    /// <summary>Whether visitors come more often. Off by default.</summary>
    public bool OftenVisits
    {
        get => _oftenVisits;
        set
        {
            var was = _oftenVisits;
            _oftenVisits = value;
            DailyVisits.Often = value;
            Prefs.Set("oftenVisits", value);
            if (value != was) Analytics.Capture(value ? "often visits on" : "often visits off", null);
            Changed();
        }
    }

    private ScreenWeather? _weather;
    private bool _seenWelcome;
    private bool _heavySnow;
    private bool _behindWindows;
    private bool _keepClear;
    private bool _snowballs;
    private bool _pauseOnBattery;
    private bool _matchWeather;
    private bool _randomWeather;
    private ScreenWeather? _randomPick;
    private ScreenWeather? _outside;
    private bool _outsideHeavy;
    private bool _onBattery;
    private ScreenWeather? _shownWeather;
    private HashSet<string> _screensOff;
    private string? _mainScreen;

    private bool _matchSeason;
    private ScreenWeather? _seasonPick;

    // Visitors the user has kept away. The Train is kept on its own, by the
    // `trainVisits` preference.
    private HashSet<Visitor> _visitorsAway = null!;

    private bool _oftenVisits;

    private bool _thingsBehindWindows;

    // Across screens is the default; a user who wants their snow confined to one
    // screen still can.
    private bool _acrossScreens;

    private Wind _wind;
    private bool _lightning;
    private bool _outsideLightning;

    /// <summary>
    /// Storage for <see cref="Game"/>.
    /// </summary>
    private GameWatch.Found? _game;

    /// <summary>
    /// Inside a setter, CallerMemberName supplies the property's own name.
    /// </summary>
    private void Changed([CallerMemberName] string? name = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }
}
