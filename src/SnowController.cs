using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Numerics;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using Microsoft.Win32;

namespace MeldaFen;

/// <summary>
/// Knows where the windows are and tells each <see cref="SnowScreen"/> where its snow can land.
///
/// It watches window shapes and keeps snow off open windows. It never touches another app's
/// contents.
/// </summary>
public sealed class SnowController : IDisposable
{
    private readonly AppSettings _settings;
    private readonly ISnowWatcher? _watcher;
    private readonly Dispatcher _dispatcher;
    private readonly WinEventProc _onWinEvent;
    private readonly List<nint> _hooks = [];
    private readonly List<SnowScreen> _screens = [];
    private readonly List<Listed> _listed = [];
    private readonly List<Listed> _windows = [];

    private ScreenWeather? _weather;
    private DispatcherTimer? _ticker;
    private double _polledAt;
    private HwndSource? _powerWindow;
    private nint _displayWatch;

    /// <summary>The display is off, or the session is locked or suspended.</summary>
    private bool _asleep;
    private bool _locked;
    private bool _suspended;
    private bool _displayOff;
    private bool _saving;
    /// <summary>The user is moving a window, so keep up rather than conserving.</summary>
    private bool _dragging;
    private bool _rebuilding;
    private bool _disposed;

    private HashSet<long> _known = [];
    private Dictionary<long, RECT> _lastFrames = [];
    private Dictionary<long, double> _alphas = [];
    private readonly Dictionary<long, double> _leaving = [];

    /// <summary>When a window last moved or was resized.</summary>
    private double _movedAt = -10;
    private double _spaceChangedAt = -10;
    private double _dockReadAt = -10;
    private double _powerReadAt = -10;
    private double _alertAt = -10;

    /// <summary>Full width shelves above the taskbars, in physical pixels.</summary>
    private IReadOnlyList<RECT> _dockShelves = [];

    /// <summary>How hard it is snowing, from 0 to 1. Scales every screen's share of work.</summary>
    private float _storm = 1;

    /// <summary>
    /// How hard it is snowing, from 0 to 1. Setting it applies the new share to every screen
    /// straight away.
    /// </summary>
    public float Storm
    {
        get => _storm;
        set
        {
            _storm = value;
            ReadPower();
        }
    }

    public SnowController(AppSettings settings, ISnowWatcher? watcher)
    {
        _settings = settings;
        _watcher = watcher;
        _dispatcher = Dispatcher.CurrentDispatcher;
        // The delegate is kept in a field so it stays alive for as long as the native hooks can
        // call it; a delegate created inline at the call could be collected while the hooks still
        // point at it.
        _onWinEvent = OnWinEvent;

        settings.PropertyChanged += OnSettingChanged;
        SystemEvents.DisplaySettingsChanged += OnDisplayChanged;
        SystemEvents.SessionSwitch += OnSessionSwitch;
        SystemEvents.PowerModeChanged += OnPowerModeChanged;
        // This event is static, so it is unsubscribed in Dispose; left subscribed, it would keep
        // this controller alive.
        SnowScreen.Rescaled += Rebuild;
        WatchDisplay();

        _weather = settings.ShownWeather;
        Show(_weather);
    }

    /// <summary>Seconds on the high resolution clock.</summary>
    internal static double Now => (double)System.Diagnostics.Stopwatch.GetTimestamp() / System.Diagnostics.Stopwatch.Frequency;

    public void Dispose()
    {
        if (_disposed)
        {
            return;
        }
        // Set first, so work already posted through OnUi and a pending rebuild find it and do
        // nothing.
        _disposed = true;
        _settings.PropertyChanged -= OnSettingChanged;
        SystemEvents.DisplaySettingsChanged -= OnDisplayChanged;
        SystemEvents.SessionSwitch -= OnSessionSwitch;
        SystemEvents.PowerModeChanged -= OnPowerModeChanged;
        SnowScreen.Rescaled -= Rebuild;
        if (_displayWatch != 0)
        {
            SnowNative.StopWatchingDisplay(_displayWatch);
        }
        _powerWindow?.Dispose();
        // Show with no weather stops the ticker, removes the hooks and closes every screen.
        Show(null);
    }

    /// <summary>
    /// Tells us when the display goes off and when it comes back, so the screens can rest
    /// while nobody can see them.
    /// </summary>
    private void WatchDisplay()
    {
        // A window with no style is never shown. It exists only to receive power broadcasts for
        // the display watch.
        _powerWindow = new HwndSource(new HwndSourceParameters("MeldaFen power") { WindowStyle = 0 });
        _powerWindow.AddHook(PowerMessage);
        _displayWatch = SnowNative.WatchDisplay(_powerWindow.Handle);
    }

    private nint PowerMessage(nint hwnd, int message, nint wParam, nint lParam, ref bool handled)
    {
        if (message != Native.WmPowerBroadcast || wParam != Native.PbtPowerSettingChange)
        {
            return 0;
        }
        var off = SnowNative.DisplayOff(lParam);
        // A null result means the message was not about the display; only a real change wakes or
        // sleeps the screens.
        if (off is { } value && value != _displayOff)
        {
            _displayOff = value;
            Sleep();
        }
        return 0;
    }

    /// <summary>
    /// SystemEvents and settings may raise events off the UI thread. The work runs on the UI
    /// thread, and never after Dispose, even when it was posted before.
    /// </summary>
    private void OnUi(Action work)
    {
        if (_dispatcher.CheckAccess())
        {
            if (!_disposed)
            {
                work();
            }
        }
        else
        {
            _dispatcher.InvokeAsync(() =>
            {
                if (!_disposed)
                {
                    work();
                }
            });
        }
    }

    private void OnSettingChanged(object? sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case nameof(AppSettings.BehindWindows):
                OnUi(() =>
                {
                    foreach (var screen in _screens)
                    {
                        screen.Sit(_settings.BehindWindows);
                    }
                });
                break;
            case nameof(AppSettings.SmoothMotion):
                // Smooth motion is decided together with the power state.
                OnUi(ReadPower);
                break;
            case nameof(AppSettings.ScreensOff) or nameof(AppSettings.MainScreen):
                // They decide which screens are shown, so the screens are rebuilt.
                OnUi(Rebuild);
                break;
            case nameof(AppSettings.ShownWeather):
                OnUi(() =>
                {
                    var weather = _settings.ShownWeather;
                    if (weather == _weather)
                    {
                        return;
                    }
                    _weather = weather;
                    Show(weather);
                });
                break;
        }
    }

    private void OnDisplayChanged(object? sender, EventArgs e) => OnUi(Rebuild);

    /// <summary>
    /// Coalesces bursts: only the first call posts a rebuild, and later calls return until it runs.
    /// </summary>
    private void Rebuild()
    {
        if (_rebuilding)
        {
            return;
        }
        _rebuilding = true;
        // Several changes can arrive together; rebuild once, after they have all been handled.
        _dispatcher.InvokeAsync(() =>
        {
            // The flag is cleared before Show, so a change that arrives during Show schedules one
            // more rebuild.
            _rebuilding = false;
            if (!_disposed)
            {
                Show(_weather);
            }
        }, DispatcherPriority.Background);
    }

    private void OnSessionSwitch(object? sender, SessionSwitchEventArgs e)
    {
        // Other reasons, such as logon, leave the lock state unchanged.
        var locked = e.Reason switch
        {
            SessionSwitchReason.ConsoleDisconnect or SessionSwitchReason.RemoteDisconnect or SessionSwitchReason.SessionLock => true,
            SessionSwitchReason.ConsoleConnect or SessionSwitchReason.RemoteConnect or SessionSwitchReason.SessionUnlock => false,
            _ => (bool?)null,
        };
        if (locked is not { } value)
        {
            return;
        }
        OnUi(() =>
        {
            _locked = value;
            Sleep();
        });
    }

    private void OnPowerModeChanged(object? sender, PowerModeChangedEventArgs e)
    {
        // StatusChange is a battery or power source change, not a suspend or resume, so it does
        // not touch sleep.
        if (e.Mode == PowerModes.StatusChange)
        {
            return;
        }
        var suspended = e.Mode == PowerModes.Suspend;
        OnUi(() =>
        {
            _suspended = suspended;
            Sleep();
        });
    }

    /// <summary>
    /// Hides the screens while nobody can see them, and reads the windows again at once when
    /// somebody can.
    /// </summary>
    private void Sleep()
    {
        // Recomputed from all three causes, so unlocking while the display is still off keeps the
        // screens asleep.
        _asleep = _locked || _suspended || _displayOff;
        if (_asleep)
        {
            foreach (var screen in _screens)
            {
                screen.Shown = false;
            }
        }
        else
        {
            Poll(force: true);
        }
    }

    private void Show(ScreenWeather? weather)
    {
        _ticker?.Stop();
        _ticker = null;
        Unhook();
        foreach (var screen in _screens)
        {
            screen.Close();
        }
        _screens.Clear();
        _lastFrames = [];
        Analytics.FrameRates = "";
        // With the read time far in the past, the next Poll reads power at once and gives the new
        // screens their share.
        _powerReadAt = -10;
        if (weather is not { } shown)
        {
            return;
        }

        var monitors = SnowNative.Screens();
        if (monitors.Count == 0)
        {
            return;
        }
        // If no monitor is flagged primary, the first one stands in.
        var primary = monitors.FirstOrDefault(m => m.Primary, monitors[0]);
        // The primary screen's height in scaled units, which every screen sizes its snow by.
        var height = primary.Bounds.Height / primary.Scale;

        // Screens the user turned off are matched to displays by their top-left corner.
        var displays = Displays.All();

        string? IdOf(ScreenInfo monitor) => displays.FirstOrDefault(display => display.Bounds.Left == monitor.Bounds.Left && display.Bounds.Top == monitor.Bounds.Top)?.Id;
        // A monitor with no matching display id is always shown. If every monitor is turned off,
        // all are shown instead, so at least one screen remains.
        var shownMonitors = monitors.Where(monitor => IdOf(monitor) is not { } id || !_settings.ScreensOff.Contains(id)).ToList();
        if (shownMonitors.Count == 0)
        {
            shownMonitors = monitors;
        }

        // One snow screen for each shown monitor.
        _settings.MainScreenFrame = null;
        foreach (var monitor in shownMonitors)
        {
            try
            {
                var screen = new SnowScreen(monitor, height, shown, _watcher, _settings.BehindWindows);
                _screens.Add(screen);
                // Remember where the screen the user picked as main is.
                var main = _settings.MainScreen;
                if (main != null && IdOf(monitor) == main)
                {
                    _settings.MainScreenFrame = screen.Frame;
                }
            }
            catch (Exception)
            {
                // A screen that cannot be set up is left out, so the others still show.
            }
        }

        // Show calls itself here, so this only stops repeating once Gpu.UseSoftware returns false.
        if (_screens.Count == 0 && Gpu.UseSoftware())
        {
            // No screen could be made on the graphics card; try again drawing in software.
            Show(weather);
            return;
        }
        // Screens made while asleep start hidden; Poll returns early while asleep, so they stay
        // hidden until Sleep wakes them.
        if (_asleep)
        {
            foreach (var screen in _screens)
            {
                screen.Shown = false;
            }
        }
        Hook();
        Poll(force: true);

        // Ticks at the fastest poll rate; Poll itself decides whether it is time to read again.
        _ticker = new DispatcherTimer(DispatcherPriority.Normal, _dispatcher)
        {
            Interval = TimeSpan.FromSeconds(ClosePoll),
        };
        _ticker.Tick += (_, _) => Poll(force: false);
        _ticker.Start();
    }

    private void Hook()
    {
        foreach (var (first, last) in WatchedEvents)
        {
            // Hooks are set on the UI thread, so out-of-context callbacks arrive on this thread's
            // message loop and OnWinEvent can touch the fields directly.
            var hook = SnowNative.SetWinEventHook(first, last, 0, _onWinEvent, 0, 0, 0);
            if (hook != 0)
            {
                _hooks.Add(hook);
            }
        }
    }

    private void Unhook()
    {
        foreach (var hook in _hooks)
        {
            SnowNative.UnhookWinEvent(hook);
        }
        _hooks.Clear();
        // A move that was in progress will never report its end once unhooked, so the flag is
        // cleared here.
        _dragging = false;
    }

    private void OnWinEvent(nint hook, uint eventType, nint hwnd, int idObject, int idChild, uint thread, uint time)
    {
        // Only events about a window itself count, not about its child objects.
        if (hwnd == 0 || idObject != 0 || idChild != 0)
        {
            return;
        }
        var now = Now;
        switch (eventType)
        {
            case Native.EventSystemForeground:
                // A window came to the front, so read the windows again soon.
                _alertAt = now;
                break;
            case Native.EventSystemMoveSizeStart:
                _dragging = true;
                break;
            case Native.EventSystemMoveSizeEnd:
                _dragging = false;
                _alertAt = now;
                break;
            case Native.EventSystemMinimizeStart or Native.EventObjectDestroy or Native.EventObjectHide:
                // A known window is going, so it is taken out of the list for a while.
                if (_known.Contains(hwnd))
                {
                    _leaving[hwnd] = now + FadingTime;
                    _alertAt = now;
                }
                break;
        }
    }

    /// <summary>
    /// Reads the windows and tells every screen which surfaces its snow can land on. Polls
    /// quickly while windows are moving or leaving, and slowly otherwise.
    /// </summary>
    private void Poll(bool force)
    {
        if (_asleep)
        {
            return;
        }
        var now = Now;
        if (now - _powerReadAt >= PowerPollTime)
        {
            _powerReadAt = now;
            ReadPower();
        }
        if (now - _dockReadAt >= DockPollTime)
        {
            _dockReadAt = now;
            ReadDock();
            foreach (var screen in _screens)
            {
                screen.KeepOnTop();
            }
        }
        // How long to wait before reading the windows again.
        var interval = _dragging || now - _alertAt < AlertTime || _leaving.Count > 0 || now - _movedAt < WatchTime ? ClosePoll : _saving ? SavingPoll : CalmPoll;
        // The 0.9 factor lets a tick that comes slightly early still count: at the calm rate, a
        // read happens once 0.18 s have passed rather than waiting a whole extra tick.
        if (!force && !(now - _polledAt >= interval * 0.9))
        {
            return;
        }
        // Seconds since the last poll, capped so a long pause does not make the snow jump.
        var gap = (float)Math.Min(now - _polledAt, 0.25);
        _polledAt = now;

        // ListWindows must run before NoteFading and the filtering below, since both read the
        // freshly built _listed. The count is taken against _known from the previous poll.
        if (ListWindows() >= CloaksInASwitch)
        {
            // For 1.5 s after a desktop switch, the screens are told they are settling.
            _spaceChangedAt = now;
        }
        NoteFading(now);
        _windows.Clear();
        foreach (var shown in _listed)
        {
            if (!_leaving.ContainsKey(shown.Id))
            {
                _windows.Add(shown);
            }
        }
        // Only normal windows are tracked, so a topmost window moving does not speed up polling.
        var openFrames = new Dictionary<long, RECT>();
        foreach (var shown in _windows)
        {
            if (shown.Layer == 0)
            {
                openFrames[shown.Id] = shown.Bounds;
            }
        }
        foreach (var (id, bounds) in openFrames)
        {
            // Only a window present in both polls can count as moved; a window appearing or
            // vanishing does not.
            if (_lastFrames.TryGetValue(id, out var previous) && previous != bounds)
            {
                _movedAt = now;
                break;
            }
        }
        _lastFrames = openFrames;

        var settling = now - _spaceChangedAt < SpaceSwitchTime;
        var states = new List<SnowScreenState>(_screens.Count);
        // Reused for each screen. Its indexes line up with _windows, which IsFilled and Surfaces
        // rely on to read each window's layer and id.
        var placed = new Frame[_windows.Count];
        foreach (var screen in _screens)
        {
            for (var i = 0; i < placed.Length; i++)
            {
                placed[i] = screen.Map(_windows[i].Bounds);
            }
            // A window covering the whole screen hides it, so the screen is not drawn.
            var covered = placed.Any(frame => frame.Inset(-1, -1).Contains(screen.Frame));
            screen.Shown = !covered;

            // Topmost windows can hide a whole screen, but only normal windows can take away its
            // ground.
            var ground = !IsFilled(screen, placed);
            var surfaces = Surfaces(screen, placed, ground);
            screen.Update(surfaces, ground, _settings.KeepClear, _settings.DeeperSnow, gap, settling);
            states.Add(new(screen.Frame, screen.Shown, ground, surfaces));
        }
        // Tell the watcher what every screen looks like now.
        _watcher?.Snow(states);
    }

    /// <summary>
    /// Drops windows whose leaving time has passed, and marks windows whose opacity is falling
    /// as leaving.
    /// </summary>
    private void NoteFading(double now)
    {
        foreach (var id in _leaving.Where(entry => entry.Value <= now).Select(entry => entry.Key).ToList())
        {
            _leaving.Remove(id);
        }

        // A window whose opacity drops since the last poll is fading out.
        var all = new Dictionary<long, double>();
        foreach (var shown in _listed)
        {
            if (shown.Layer != 0)
            {
                continue;
            }
            all[shown.Id] = shown.Alpha;
            // A window counts as fading when it is below 0.98 and has dropped by more than 0.01. A
            // window first seen at 0.95 counts too, since its previous value defaults to 1 and
            // 0.95 < 0.99.
            if (shown.Alpha < 0.98 && shown.Alpha < _alphas.GetValueOrDefault(shown.Id, 1) - 0.01)
            {
                _leaving[shown.Id] = now + FadingTime;
            }
        }
        // Only normal windows keep an opacity from one poll to the next.
        _alphas = all;
    }

    /// <summary>Whether a normal window covers the whole screen down to near its bottom, leaving no ground to show.</summary>
    private bool IsFilled(SnowScreen screen, Frame[] placed)
    {
        var area = screen.Frame;
        // The window must reach within Headroom plus 2 px of MaxY. For a screen with MaxY 1080,
        // that means at least 1048.
        var floor = area.MaxY - Headroom - 2;
        for (var i = 0; i < placed.Length; i++)
        {
            var bounds = placed[i];
            if (_windows[i].Layer == 0 && bounds.MinX <= area.MinX + 1 && bounds.MaxX >= area.MaxX - 1 && bounds.MinY <= area.MinY + 1 && bounds.MaxY >= floor)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The window tops the snow lands on, each with the windows in front of it that reach its
    /// top edge and that cover it, plus the taskbar shelf when there is ground.
    /// </summary>
    private List<SnowSurface> Surfaces(SnowScreen screen, Frame[] placed, bool ground)
    {
        // Surfaces are in screen-local coordinates, with the screen's own corner at the origin.
        var area = new Frame(0, 0, screen.Frame.Width, screen.Frame.Height);
        var roofed = new List<SnowSurface>();
        // The windows come front to back, so the ones already seen are in front of this one.
        var blockers = new List<Vector4>();
        for (var i = 0; i < placed.Length; i++)
        {
            var frame = placed[i].Offset(-screen.Frame.MinX, -screen.Frame.MinY);
            if (!frame.Intersects(area))
            {
                continue;
            }
            var full = frame.Width >= area.Width - 1 && frame.Height >= area.Height - Headroom;
            // A surface needs a normal window that does not fill the screen, whose MaxY leaves
            // Headroom inside the area, and that is at least 80 by 40.
            if (_windows[i].Layer == 0 && !full && frame.MaxY <= area.Height - Headroom && frame.Width >= MinimumWindowWidth && frame.Height >= MinimumWindowHeight)
            {
                // Since the window is at least 80 by 40, half its size is at least 40 by 20, so
                // the radius here is always WindowCornerRadius. The Min matters only if the
                // minimums drop below twice that.
                var radius = Math.Min(WindowCornerRadius, Math.Min(frame.Width / 2, frame.Height / 2));
                // reach is a band one pixel wider on each side, running from radius plus 1 below
                // MaxY to Headroom beyond it. above runs from the same line across the full area
                // height.
                var reach = new Frame(frame.MinX - 1, frame.MaxY - radius - 1, frame.Width + 2, radius + Headroom);
                var above = new Frame(frame.MinX - 1, frame.MaxY - radius - 1, frame.Width + 2, area.Height);
                roofed.Add(new(
                    _windows[i].Id,
                    frame,
                    blockers.Where(blocker => reach.Intersects(Rect(blocker))).ToArray(),
                    radius) { Covers = blockers.Where(blocker => above.Intersects(Rect(blocker))).ToArray() });
            }
            // Every window blocks the ones behind it, including topmost windows and windows that
            // got no surface. The vector holds MinX, MinY, MaxX, MaxY, which Rect turns back into
            // a frame.
            blockers.Add(new((float)frame.MinX, (float)frame.MinY, (float)frame.MaxX, (float)frame.MaxY));
        }

        if (!ground)
        {
            return roofed;
        }

        // The first taskbar shelf on this screen, with nothing in front of it.
        foreach (var shelf in _dockShelves)
        {
            var frame = screen.Local(shelf);
            if (frame.Intersects(area))
            {
                // The shelf has id 0, no blockers and no corner radius.
                roofed.Add(new(0, frame, [], 0));
                break;
            }
        }
        return roofed;
    }

    private static Frame Rect(Vector4 blocker) => new(blocker.X, blocker.Y, blocker.Z - blocker.X, blocker.W - blocker.Y);

    /// <summary>
    /// The visible windows front to back, in physical pixels, leaving out minimized, cloaked,
    /// tool, click-through and nearly transparent windows, the shell, and this app's own
    /// windows without a caption. Returns how many windows seen last time are now cloaked,
    /// which is how a switch of virtual desktop shows.
    /// </summary>
    private int ListWindows()
    {
        _listed.Clear();
        var own = (uint)Environment.ProcessId;
        var seen = new HashSet<long>();
        var vanishing = 0;
        // EnumWindows lists top-level windows from the front of the Z order back, which gives the
        // front-to-back order Surfaces relies on. Returning true continues the enumeration.
        SnowNative.EnumWindows((hwnd, _) =>
        {
            if (!SnowNative.IsWindowVisible(hwnd) || SnowNative.IsIconic(hwnd))
            {
                return true;
            }
            if (SnowNative.IsCloaked(hwnd))
            {
                // A window listed last time that is cloaked now.
                if (_known.Contains(hwnd))
                {
                    vanishing++;
                }
                return true;
            }
            var style = SnowNative.ExStyle(hwnd);
            // Tool windows are skipped unless they also ask to appear as an app window.
            if ((style & Native.WsExToolWindow) != 0 && (style & Native.WsExAppWindow) == 0)
            {
                return true;
            }
            if ((style & Native.WsExNoActivate) != 0)
            {
                return true;
            }
            // Layered and transparent together means the window lets clicks through.
            if ((style & Native.WsExLayered) != 0 && (style & Native.WsExTransparent) != 0)
            {
                return true;
            }
            var topmost = (style & Native.WsExTopmost) != 0;
            SnowNative.GetWindowThreadProcessId(hwnd, out var process);
            // WS_CAPTION is two style bits, so this app's window counts as captioned only when
            // both are set.
            if (process == own && (topmost || (SnowNative.Style(hwnd) & Native.WsCaption) != Native.WsCaption))
            {
                return true;
            }
            if (IsShell(hwnd))
            {
                return true;
            }
            var alpha = 1.0;
            // Only layered windows that set an alpha have an opacity. 255 gives 1.0, 77 gives
            // about 0.302 and is kept, 76 gives about 0.298 and is skipped.
            if ((style & Native.WsExLayered) != 0 && SnowNative.GetLayeredWindowAttributes(hwnd, out var _, out var opacity, out var attributes) && (attributes & Native.LwaAlpha) != 0)
            {
                alpha = opacity / 255.0;
            }
            if (alpha <= ShownAlpha)
            {
                return true;
            }
            if (!SnowNative.FrameBounds(hwnd, out var bounds) || bounds.Width <= 0 || bounds.Height <= 0)
            {
                return true;
            }
            _listed.Add(new(hwnd, bounds, topmost ? 1 : 0, alpha));
            seen.Add(hwnd);
            return true;
        }, 0);
        // Only windows listed this time are known. A window cloaked now drops out, so it adds to
        // the vanishing count just once.
        _known = seen;
        return vanishing;
    }

    private static readonly string[] ShellClasses = ["Progman", "WorkerW", "Shell_TrayWnd", "Shell_SecondaryTrayWnd", "Windows.UI.Core.CoreWindow", "XamlExplorerHostIslandWindow", "#32768"];

    /// <summary>
    /// The window events that bring the windows to be read again: a window coming to the
    /// front, a move or resize starting and ending, a window being minimized, destroyed or
    /// hidden.
    /// </summary>
    private static readonly (uint First, uint Last)[] WatchedEvents =
    [
        (Native.EventSystemForeground, Native.EventSystemForeground),
        (Native.EventSystemMoveSizeStart, Native.EventSystemMoveSizeEnd),
        (Native.EventSystemMinimizeStart, Native.EventSystemMinimizeStart),
        (Native.EventObjectDestroy, Native.EventObjectHide),
    ];

    /// <summary>Whether the window belongs to the shell: the desktop, the taskbars, system popups and menus.</summary>
    private static unsafe bool IsShell(nint hwnd)
    {
        var buffer = stackalloc char[128];
        // A failed call returns 0, giving an empty name that matches no class. Names longer than
        // 127 characters are cut short, which none of the listed classes are.
        var length = SnowNative.GetClassNameW(hwnd, buffer, 128);
        var name = new ReadOnlySpan<char>(buffer, length);
        foreach (var target in ShellClasses)
        {
            if (name.SequenceEqual(target))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// How hard every screen works: less while saving power or drawing in software, and
    /// scaled by <see cref="Storm"/>.
    /// </summary>
    private void ReadPower()
    {
        _saving = SnowNative.SavingPower();
        // For example, saving power with Storm at 0.8 gives each screen a share of 0.5 × 0.8 =
        // 0.4.
        var share = (Gpu.Shared is { Software: true } || _saving ? SavingShare : 1) * _storm;
        foreach (var screen in _screens)
        {
            screen.Share = share;
        }
        // Smooth motion is off while saving power.
        var quick = _settings.SmoothMotion && !_saving;
        foreach (var screen in _screens)
        {
            screen.Quick = quick;
        }
        Analytics.FrameRates = string.Join(", ", _screens.Select(screen => Math.Round(screen.FrameRate).ToString(System.Globalization.CultureInfo.InvariantCulture)));
    }

    /// <summary>Reads the taskbar shelves off the UI thread and hands them back to it.</summary>
    private void ReadDock()
    {
        // The shelves arrive later on the UI thread, so the poll that started this read still uses
        // the old ones.
        Task.Run(() =>
        {
            var shelves = SnowNative.TaskbarShelves();
            _dispatcher.InvokeAsync(() =>
            {
                _dockShelves = shelves;
            });
        });
    }

    private const double CalmPoll = 0.2;
    private const double SavingPoll = 0.5;
    private const double PowerPollTime = 5;
    private const float SavingShare = 0.5f;
    private const double ClosePoll = 1.0 / 60;
    private const double WatchTime = 1;
    private const double DockPollTime = 1;
    private const double SpaceSwitchTime = 1.5;
    /// <summary>Windows smaller than this get no snow on top.</summary>
    private const double MinimumWindowWidth = 80;
    private const double MinimumWindowHeight = 40;
    /// <summary>Room kept above the bottom of the screen for the ground snow.</summary>
    private const double Headroom = 30;
    /// <summary>How long to keep polling quickly after a window event.</summary>
    private const double AlertTime = 0.5;
    /// <summary>How long a leaving window is kept out of the list.</summary>
    private const double FadingTime = 1;

    /// <summary>How many known windows cloaked at once mean a switch of virtual desktop.</summary>
    private const int CloaksInASwitch = 2;
    /// <summary>Windows at or below this opacity are ignored.</summary>
    private const double ShownAlpha = 0.3;
    /// <summary>Corner radius of system windows: 8 px on Windows 11, 0 on Windows 10.</summary>
    private static readonly double WindowCornerRadius =
        Environment.OSVersion.Version.Build >= 22000 ? 8 : 0;
    /// <summary>A window as listed: its handle, frame, 0 for normal or 1 for topmost, and opacity.</summary>
    private readonly record struct Listed(long Id, RECT Bounds, int Layer, double Alpha);
}
