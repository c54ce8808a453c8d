using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Numerics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Threading;
using Vortice.Direct3D;
using Vortice.Direct3D11;
using Vortice.DirectComposition;
using Vortice.DXGI;
using Vortice.Mathematics;

namespace MeldaFen;

/// What one screen of weather looks like: the fall, the pane it draws in, and where they run.
internal sealed class SnowScreen
{
    private const string ClassName = "MeldaFenSnow";
    /// <summary>
    /// Styles that keep the pane from taking focus, from clicks and from the taskbar. It has no
    /// redirection bitmap because DirectComposition supplies its content.
    /// </summary>
    private const uint ExStyle = unchecked((uint)(0
        | 0x08000000          // WS_EX_NOACTIVATE
        | 0x00200000          // WS_EX_NOREDIRECTIONBITMAP
        | 0x00080000          // WS_EX_LAYERED
        | 0x00000080          // WS_EX_TOOLWINDOW
        | 0x00000020          // WS_EX_TRANSPARENT
        | 0x00000008          // WS_EX_TOPMOST
    ));
    // SWP_NOSENDCHANGING | SWP_NOOWNERZORDER | SWP_NOACTIVATE | SWP_NOMOVE | SWP_NOSIZE
    private const uint OnTop = 0x0400 | 0x0200 | 0x0010 | 0x0002 | 0x0001;
    /// <summary>
    /// Seconds between the steps of a seat change, and before a dropped layer is released.
    /// </summary>
    private const double Handover = 0.1;

    public static event Action? Rescaled;
    public Frame Frame { get; }
    public bool Behind { get; private set; }

    /// <summary>
    /// The window class is registered once per process and shared by every pane.
    /// </summary>
    private static bool _registered;
    private readonly RECT _bounds;
    private readonly double _scale;
    private readonly Gpu _gpu;
    private readonly IFalling _fall;
    private readonly Panel _panel;
    private readonly SnowLoop _loop;
    private Panel? _above;
    /// <summary>
    /// Raised by each Sit and by Close. A pending step runs only if the count is still the one it
    /// captured.
    /// </summary>
    private int _turn;
    private readonly List<Panel> _leaving = [];
    private readonly double _fastest;

    /// How much snow this screen takes of the shared Quiet setting.
    private float _share = 1;

    public SnowScreen(ScreenInfo screen, double primaryTop, ScreenWeather weather,
        ISnowWatcher watcher, bool behind)
    {
        Behind = behind;
        _bounds = screen.Bounds;
        _scale = screen.Scale;
        _fastest = screen.Rate;
        // Screen rects run down from the top; the frame has Y going up from the primary
        // display's top, so translate once.
        Frame = new Frame(_bounds.Left / _scale, primaryTop - _bounds.Bottom / _scale,
            _bounds.Width / _scale, _bounds.Height / _scale);
        _gpu = Gpu.Shared ?? throw new InvalidOperationException("No graphics device");
        _fall = MakeFall(weather, (float)Frame.Width, (float)Frame.Height, SnowNative.ReducedMotion(),
            watcher, Frame);
        // Rounded up so a fractional edge is still covered. Panel then caps the size at the
        // device's largest texture.
        int width = (int)Math.Ceiling(Frame.Width);
        int height = (int)Math.Ceiling(Frame.Height);
        try
        {
            _panel = new Panel(_gpu, _bounds, _scale, width, height);
        }
        catch
        {
            // No loop exists yet to own the fall, so it is disposed here, under the device lock as
            // in Close.
            lock (_gpu.Lock) (_fall as IDisposable)?.Dispose();
            throw;
        }
        _loop = new SnowLoop(_gpu, _panel, _fall, _bounds, _scale);
        SnowNative.ShowWindow(_panel.Window, 4); // SW_SHOWNOACTIVATE
        // The over-windows layer is only needed while the pane sits behind the windows.
        if (behind && _loop.DrawsAbove)
            _loop.Above = AddAbove();
        KeepOnTop();
        _loop.Start();
    }

    /// A desktop-space rect in this pane's own space; the fall wants it from its bottom left.
    public Frame Local(RECT rect) => new(
        (rect.Left - _bounds.Left) / _scale,
        (_bounds.Bottom - rect.Bottom) / _scale,
        rect.Width / _scale,
        rect.Height / _scale);

    /// A desktop-space rect in the fall's own space, whole system from its bottom left.
    public Frame Map(RECT rect) => Local(rect).Offset(Frame.MinX, Frame.MinY);

    public void Update(IReadOnlyList<SnowSurface> surfaces, bool ground, bool clear,
        bool deeper, float interval, bool toOtherSpace) =>
        _loop.WithFall(f =>
        {
            f.ShowGround(ground);
            f.KeepClear(clear);
            f.DeepSnow(deeper);
            f.Update(surfaces, interval, toOtherSpace);
        });

    /// The share of the shared Quiet setting this pane takes.
    public float Share
    {
        get => _share;
        set
        {
            _share = value;
            _loop.WithFall(f => f.Share = value);
        }
    }

    /// Take the pane's own faster pace for a while and let it go again.
    public bool Quick
    {
        // Quick takes the display-divided rate up to 120. Leaving it returns to a flat 60.
        set => _loop.FrameRate = value ? SnowLoop.Rate(_fastest, SnowLoop.QuickRate)
            : SnowLoop.SteadyRate;
    }

    /// The frame rate the pane is drawing now.
    public double FrameRate => _loop.FrameRate;

    private bool _shown = true;
    public bool Shown
    {
        get => _shown;
        set
        {
            if (value == _shown) return;
            _shown = value;
            // The drawing thread is held before the windows hide or show.
            _loop.IsPaused = !value;
            int show = value ? 4 : 0; // SW_SHOWNOACTIVATE : SW_HIDE
            SnowNative.ShowWindow(_panel.Window, show);
            if (_above is { } above) SnowNative.ShowWindow(above.Window, show);
            KeepOnTop();
        }
    }

    /// Moves the pane behind the windows or back on top of them.
    public void Sit(bool behind)
    {
        var turn = ++_turn;
        // AddAbove returns null on failure, and the pane then just sits with no layer.
        if (behind && _loop.DrawsAbove && (_above ?? AddAbove()) is { } above)
        {
            // Draw what goes over the windows first, then sit. Flipping them the other way
            // would flash the glyphs through the panes while they hand over.
            Later(() =>
            {
                // Another change of seats came while this one was on its way.
                if (turn != _turn) return;
                // The layer is set on the first tick and the pane moves on the second, 0.1 s
                // apart.
                _loop.Above = above;
                Later(() =>
                {
                    if (turn == _turn) Place(behind);
                });
            });
            return;
        }
        // Nothing to swap, so sit at once.
        Place(behind);
        // The loop lets go of the layer before the layer is queued for release.
        _loop.Above = null;
        if (_above is not { } old) return;
        _above = null;
        // Leave it running a while after the drawing stops: the draw it cut off might be in
        // flight against it.
        _leaving.Add(old);
        Later(() =>
        {
            // Remove fails if Close already released this panel, so it is never released twice.
            if (_leaving.Remove(old)) old.Release();
        });
    }

    private void Place(bool behind)
    {
        Behind = behind;
        KeepOnTop();
    }

    private Panel? AddAbove()
    {
        try
        {
            var panel = new Panel(_gpu, _bounds, _scale, _panel.Width, _panel.Height);
            // The layer is recorded here, so KeepOnTop below already orders it.
            _above = panel;
            if (_shown) SnowNative.ShowWindow(panel.Window, 4);
            KeepOnTop();
            return panel;
        }
        catch (Exception)
        {
            // A failed Panel has already released its own parts in its constructor.
            return null;
        }
    }

    private static void Later(Action step)
    {
        // The timer ticks on the dispatcher thread, and stopping it in its first tick makes it
        // fire once.
        var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(Handover) };
        timer.Tick += (_, _) =>
        {
            timer.Stop();
            step();
        };
        timer.Start();
    }

    /// <summary>
    /// A static field keeps the delegate alive for as long as native code holds its function
    /// pointer.
    /// </summary>
    private static readonly WindowProc Proc = WindowMessage;
    private static readonly Dictionary<nint, uint> Dpis = [];
    /// This app's own topmost windows, lifted back above the panes.
    private static readonly List<nint> Panels = [];
    /// Windows [RaisePanels] leaves under our panes.
    public static readonly HashSet<nint> Under = [];

    private static nint WindowMessage(nint hwnd, uint message, nint wParam, nint lParam)
    {
        switch (message)
        {
            // Taps and drags go to the window underneath rather than to us.
            case 0x84: return -1; // WM_NCHITTEST
            case SnowNativeConstants.WM_MOUSEACTIVATE: return SnowNativeConstants.MA_NOACTIVATE;
            case 0x02E0: // WM_DPICHANGED
                // The low word of wParam is the new DPI. Only a change from the DPI recorded at
                // creation raises Rescaled.
                if (Dpis.TryGetValue(hwnd, out var was) && was != ((uint)wParam & 0xFFFF))
                    Rescaled?.Invoke();
                return 0;
            default: return SnowNative.DefWindowProcW(hwnd, message, wParam, lParam);
        }
    }

    /// One layer of weather in one pane of its own, above the desktop and, until told, below
    /// every open window.
    internal sealed class Panel
    {
        private readonly Gpu _gpu;
        private IDCompositionDevice? _composition;
        private IDCompositionTarget? _compositionTarget;
        private IDCompositionVisual? _visual;

        public Panel(Gpu gpu, RECT bounds, double scale, int width, int height)
        {
            _gpu = gpu;
            // No bigger than the largest texture the device takes.
            Width = Math.Min(width, gpu.Largest);
            Height = Math.Min(height, gpu.Largest);
            try
            {
                Window = MakeWindow(bounds, scale);
                MakeComposition(bounds);
            }
            catch
            {
                Release();
                throw;
            }
        }

        public nint Window { get; }
        public nint Waitable { get; private set; }
        public IDXGISwapChain1? Chain { get; private set; }
        public ID3D11RenderTargetView? Target { get; private set; }
        public int Width { get; }
        public int Height { get; }

        private static nint MakeWindow(RECT bounds, double scale)
        {
            nint module = SnowNative.GetModuleHandleW(null);
            if (!_registered)
            {
                var window = new SnowNative.WNDCLASSEX
                {
                    Size = (uint)Marshal.SizeOf<SnowNative.WNDCLASSEX>(),
                    WindowProc = Marshal.GetFunctionPointerForDelegate(Proc),
                    Instance = module,
                    ClassName = ClassName,
                };
                if (SnowNative.RegisterClassExW(ref window) == 0)
                    throw new Win32Exception();
                _registered = true;
            }
            // For example, scale 1.25 is 120 DPI.
            uint dpi = (uint)Math.Round(scale * 96.0);
            var created = SnowNative.CreateWindowExW(ExStyle, ClassName, "MeldaFen",
                0x80000000, bounds.Left, bounds.Top, bounds.Width, bounds.Height, 0, 0, module, 0);
            if (created == 0) throw new Win32Exception();
            Dpis[created] = dpi;
            SnowNative.SetLayeredWindowAttributes(created, 0, 255, Native.LwaAlpha);
            SnowNative.DisableTransitions(created);
            return created;
        }

        private void MakeComposition(RECT bounds)
        {
            var description = new SwapChainDescription1
            {
                Width = (uint)Width,
                Height = (uint)Height,
                Format = Format.B8G8R8A8_UNorm,
                BufferCount = 2,
                BufferUsage = Usage.RenderTargetOutput,
                SampleDescription = new SampleDescription(1, 0),
                Scaling = Scaling.Stretch,
                SwapEffect = SwapEffect.FlipSequential,
                AlphaMode = AlphaMode.Premultiplied,
                Flags = SwapChainFlags.FrameLatencyWaitableObject,
            };
            lock (_gpu.Lock)
            {
                Chain = _gpu.Factory.CreateSwapChainForComposition(_gpu.Device, description);
                using (var second = Chain.QueryInterface<IDXGISwapChain2>())
                {
                    // At most two frames queue before the waitable object holds the loop.
                    second.MaximumFrameLatency = 2;
                    Waitable = second.FrameLatencyWaitableObject;
                }
                using (var backBuffer = Chain.GetBuffer<ID3D11Texture2D>(0))
                {
                    Target = _gpu.Device.CreateRenderTargetView(backBuffer);
                }
                _composition = DComp.DCompositionCreateDevice<IDCompositionDevice>(_gpu.DxgiDevice);
            }
            _composition.CreateTargetForHwnd(Window, true, out _compositionTarget).CheckError();
            _composition.CreateVisual(out _visual).CheckError();
            _visual.SetContent(Chain).CheckError();
            _visual.SetBitmapInterpolationMode(BitmapInterpolationMode.Linear).CheckError();
            // Bounds 8000 wide on a device capped at 4096 stretch the buffer by 8000 / 4096 ≈
            // 1.95.
            _visual.SetTransform(Matrix3x2.CreateScale((float)bounds.Width / Width,
                (float)bounds.Height / Height)).CheckError();
            _compositionTarget.SetRoot(_visual).CheckError();
            _composition.Commit().CheckError();
        }

        public void Release()
        {
            // This may run on a half-built panel from the constructor, so every part is
            // null-checked.
            _compositionTarget?.Dispose();
            _visual?.Dispose();
            _composition?.Dispose();
            lock (_gpu.Lock)
            {
                // The context drops its binding and flushes before the target and chain go.
                _gpu.Context.UnsetRenderTargets();
                _gpu.Context.Flush();
                Target?.Dispose();
                Chain?.Dispose();
            }
            if (Waitable != 0) SnowNative.CloseHandle(Waitable);
            // Window is zero when MakeWindow threw.
            if (Window == 0) return;
            // Dropping the entry lets RaisePanels stop treating this handle as a pane.
            Dpis.Remove(Window);
            SnowNative.DestroyWindow(Window);
        }
    }

    private static IFalling MakeFall(ScreenWeather weather, float width, float height,
        bool reduceMotion, ISnowWatcher watcher, Frame frame) =>
        weather switch
        {
            ScreenWeather.Snow => new Snowfall(width, height, reduceMotion, watcher, frame),
            ScreenWeather.Rain => new Rainfall(width, height, reduceMotion),
            ScreenWeather.Sakura => new Blossom(width, height, false, reduceMotion),
            ScreenWeather.Leaves => new Blossom(width, height, true, reduceMotion),
            ScreenWeather.Fireflies => new Glow(width, height, reduceMotion),
            _ => new Stars(width, height, reduceMotion),
        };

    public void KeepOnTop()
    {
        if (!_shown) return; // A hidden pane needs no ordering.
        nint ours = _panel.Window;
        if (!Behind)
            SnowNative.SetWindowPos(ours, DeskNative.HWND_TOPMOST, 0, 0, 0, 0, OnTop);
        if (_above is { } above)
            SnowNative.SetWindowPos(above.Window, DeskNative.HWND_TOPMOST, 0, 0, 0, 0, OnTop);
        // Other windows of this app are lifted whenever a pane or layer of ours is topmost.
        if (!Behind || _above is not null) RaisePanels();
        if (!Behind) return;
        if ((SnowNative.ExStyle(ours) & Native.WsExTopmost) != 0) // Shed it, or the pane stays above the windows.
            SnowNative.SetWindowPos(ours, DeskNative.HWND_NOTOPMOST, 0, 0, 0, 0, OnTop);
        // Just above the desktop's own window, not at the very bottom, where it would go under the desktop.
        nint shell = SnowNative.GetShellWindow();
        // The window just above the shell window in the z-order. The pane is placed under it.
        nint window = shell == 0 ? 0 : SnowNative.GetWindow(shell, DeskNative.GW_HWNDPREV);
        if (window != 0 && window != ours)
            SnowNative.SetWindowPos(ours, window, 0, 0, 0, 0, OnTop);
    }

    /// Lifts this app's own visible topmost windows back above the panes.
    private static void RaisePanels()
    {
        uint raiser = SnowNative.GetCurrentThreadId();
        Panels.Clear();
        // The walk ends at the first window that is not topmost.
        for (nint window = SnowNative.GetTopWindow(0);
            window != 0 && (SnowNative.ExStyle(window) & Native.WsExTopmost) != 0;
            window = SnowNative.GetWindow(window, SnowNative.GwHwndNext))
        {
            // Panes, docked windows, windows left under, hidden ones and those of other threads
            // stay where they are.
            if (!Dpis.ContainsKey(window) && !SnowballWindow.UnderDock.Contains(window)
                && !Under.Contains(window) && SnowNative.IsWindowVisible(window)
                && SnowNative.GetWindowThreadProcessId(window, out _) == raiser)
                Panels.Add(window);
        }
        // Bottom up, so they keep their order among themselves.
        for (int index = Panels.Count - 1; index >= 0; index--)
            SnowNative.SetWindowPos(Panels[index], DeskNative.HWND_TOPMOST, 0, 0, 0, 0, OnTop);
    }

    public void Close()
    {
        // Seat changes still pending do nothing once the pane closes.
        _turn++;
        Shown = false;
        // The loop stops before the panels it draws into are released.
        _loop.Stop();
        _above?.Release();
        _above = null;
        foreach (var panel in _leaving) panel.Release();
        _leaving.Clear();
        _panel.Release();
        lock (_gpu.Lock) (_fall as IDisposable)?.Dispose();
    }
}
