using System;
using System.Numerics;
using System.Threading;
using Vortice.Direct3D;
using Vortice.Direct3D11;
using Vortice.DXGI;
using Vortice.Mathematics;

namespace MeldaFen;

/// Draws one panel's fall on its own thread, paced to the display, rather than on the WPF
/// dispatcher's ticks.
internal sealed class SnowLoop
{
    /// The pace while little is going on.
    public const double SteadyRate = 60;
    /// <summary>
    /// The cap handed to Rate while the pane is in its quick phase, so a 144 Hz display draws at
    /// 144 / 2 = 72.
    /// </summary>
    public const double QuickRate = 120;
    /// A divided display rate below this is not used; the display's own rate is taken instead.
    private const double SlowestRate = 45;
    /// A sleep overrun can catch up for at most this long.
    private const double LongestStep = 0.05;
    /// Waits shorter than this are skipped.
    private const double SmallestWait = 0.002;
    /// How long, in milliseconds, to wait for the swap chain before drawing anyway.
    private const uint LongestLatencyWait = 100;

    private readonly Gpu _gpu;
    private readonly IDXGISwapChain1 _chain;
    private readonly ID3D11RenderTargetView _target;
    private readonly int _width;
    private readonly int _height;
    private readonly nint _waitable;
    private readonly IFalling _fall;
    private readonly Snowfall? _snowfall;
    private readonly RECT _bounds;
    private readonly double _scale;
    private readonly Thread _thread;

    /// The second layer, for snow that goes over the windows.
    private SnowScreen.Panel? _above;
    private readonly object _gate = new();
    private readonly ManualResetEventSlim _resume = new(initialState: true);
    private volatile bool _running = true;
    private bool _aboveCleared = true;

    /// The draw cadence, as the seconds it takes one frame. Written from the main thread and
    /// read here.
    private double _frameTime = 1 / SteadyRate;

    public SnowLoop(Gpu gpu, SnowScreen.Panel panel, IFalling fall, RECT bounds, double scale)
    {
        _gpu = gpu;
        _chain = panel.Chain!;
        _target = panel.Target!;
        _width = panel.Width;
        _height = panel.Height;
        _waitable = panel.Waitable;
        _fall = fall;
        // This is null for every weather but snow, and then nothing is drawn into the over-windows
        // layer.
        _snowfall = fall as Snowfall;
        _bounds = bounds;
        _scale = scale;
        // A background thread does not keep the process alive if Stop is never called.
        _thread = new Thread(Run)
        {
            Name = "Snow",
            IsBackground = true,
            Priority = ThreadPriority.AboveNormal,
        };
    }

    public void Start() => _thread.Start();
    public void Stop()
    {
        _running = false;
        _resume.Set();
        _thread.Join(2000); // It ends after the frame it is on, so this should not wait long.
    }

    /// Holds the drawing thread at the top of its next frame, or lets it go on.
    public bool IsPaused
    {
        get => !_resume.IsSet;
        set
        {
            // A reset takes effect at the next Wait at the top of the loop, so the frame in
            // progress still finishes.
            if (value) _resume.Reset();
            else _resume.Set();
        }
    }

    /// The cadence one screen draws at: the display's rate divided down to at most the cap,
    /// or, where that falls below the slowest rate, the lower of the display's rate and the cap.
    public static double Rate(double fastest, double cap)
    {
        // An unknown display rate (zero or below) gives the plain steady pace, kept under the cap.
        if (fastest <= 0) return Math.Min(SteadyRate, cap);
        // The display rate over the smallest whole divisor that brings it to the cap or under. 144
        // Hz with cap 60 gives 144 / 3 = 48, and 75 Hz with cap 60 gives 37.5, which is under 45,
        // so min(75, 60) = 60 is used.
        double divided = fastest / Math.Ceiling(fastest / cap);
        return divided < SlowestRate ? Math.Min(fastest, cap) : divided;
    }

    public double FrameRate
    {
        // The cadence is kept as one frame's seconds so the loop can read it in a single volatile
        // load per frame.
        get => 1 / Volatile.Read(in _frameTime);
        set => Volatile.Write(ref _frameTime, 1 / value);
    }

    /// Whether this line of weather has snow to draw over the windows.
    public bool DrawsAbove => _snowfall is not null;

    /// The panel the over-windows layer is drawn into, swapped under the lock so the thread
    /// never presents one that is being released.
    public SnowScreen.Panel? Above
    {
        get { lock (_gate) return _above; }
        set
        {
            lock (_gate)
            {
                _above = value;
                // A newly set layer is owed one clear, even when no glyphs are waiting for it.
                _aboveCleared = false;
                // With a layer present, the snowfall splits off the snow that goes over the
                // windows.
                if (_snowfall is { } fall) fall.Split = value is not null;
            }
        }
    }

    public void WithFall(Action<IFalling> change)
    {
        // The change runs under the same gate as Step and Draw, so it never overlaps a frame. The
        // drawing thread waits while it runs.
        lock (_gate) change(_fall);
    }
    private void Run()
    {
        nint timer = SnowNative.MakeTimer();
        try
        {
            double previous = 0;
            double next = 0;
            while (_running)
            {
                // Stop also sets this event, so a paused loop wakes and then leaves through the
                // check below.
                _resume.Wait();
                if (!_running) break;
                next = WaitForFrame(next, timer);
                double now = SnowController.Now;
                // The first frame takes a nominal 1/60 s step. Later steps are capped at 0.05 s,
                // so a 2 s pause resumes with a 0.05 s step rather than a jump.
                double time = previous > 0 ? Math.Min(now - previous, LongestStep)
                    : 1 / SteadyRate;
                previous = now;
                // The cursor is read before the gate is taken, to keep the time under the lock
                // short.
                Vector2? cursor = Pointer();
                // The dispatcher changes the fall under the same gate, so step and draw hold it.
                lock (_gate)
                {
                    _fall.Step((float)time, cursor);
                    // The device lock is taken inside the gate, both here and in DrawAbove.
                    // Keeping that order means no two threads each hold one lock while waiting for
                    // the other.
                    lock (_gpu.Lock)
                    {
                        _gpu.Context.ClearRenderTargetView(_target, Nothing);
                        _fall.Draw(_target, _width, _height);
                    }
                }
                // Present runs outside the gate, so the dispatcher's changes to the fall do not
                // wait on the display.
                lock (_gpu.Lock) _chain.Present(1, PresentFlags.None);
                DrawAbove();
            }
        }
        catch (Exception)
        {
            // A device lost mid-draw or a window already gone ends the loop.
        }
        finally
        {
            // The timer belongs to this thread and is closed here on every way out of the loop.
            if (timer != 0) SnowNative.CloseHandle(timer);
        }
    }

    private void DrawAbove()
    {
        if (_snowfall is not { } fall) return;
        lock (_gate)
        {
            SnowScreen.Panel? panel = _above;
            IDXGISwapChain1? chain = panel?.Chain;
            ID3D11RenderTargetView? target = panel?.Target;
            if (panel is null || chain is null || target is null) return;
            // Nothing is drawn while nothing is waiting in the layer; one clear covers the change
            // that lands with the last draw.
            bool glyphsStay = fall.HasAbove;
            // When the last draw already left the layer clear and no glyphs are waiting, the frame
            // is skipped entirely.
            if (!glyphsStay && _aboveCleared) return;
            // Skip the frame rather than block while the layer's chain is not ready for another.
            if (panel.Waitable != 0 && SnowNative.WaitForSingleObject(panel.Waitable, 0) != 0) return;
            lock (_gpu.Lock)
            {
                _gpu.Context.ClearRenderTargetView(target, Nothing);
                fall.DrawAbove(target, panel.Width, panel.Height);
                chain.Present(1, PresentFlags.None);
            }
            // After a draw with no glyphs the layer stands clear, so later frames stop drawing
            // into it until glyphs come back.
            _aboveCleared = !glyphsStay;
        }
    }

    /// Waits for the swap chain (or the compositor) and then for this frame's time, and reports
    /// when the next cycle is wanted: this one's time plus the pane's pace, and never already
    /// past, so a slow frame starts the next one at once.
    private double WaitForFrame(double next, nint timer)
    {
        // The wait is capped at 100 ms so a stalled chain cannot hold the loop. A pane without a
        // waitable object is paced by the compositor instead.
        if (_waitable != 0) SnowNative.WaitForSingleObject(_waitable, LongestLatencyWait);
        else SnowNative.DwmFlush();
        double sleep = next - SnowController.Now;
        // Waits of 2 ms or less are skipped.
        if (sleep > SmallestWait) SnowNative.Wait(timer, sleep);
        // After a slow frame, with next = 1.000 and now = 1.030 at 60 fps, the next target is
        // 1.030 + 0.0167 = 1.0467 rather than a time already past.
        return Math.Max(next, SnowController.Now) + Volatile.Read(in _frameTime);
    }

    /// The cursor in this pane's own space, or nothing while it is on another screen.
    private Vector2? Pointer()
    {
        if (SnowNative.Cursor() is not { X: var x, Y: var y }) return null;
        // The right and bottom edges belong to the next screen.
        if (x < _bounds.Left || x >= _bounds.Right || y < _bounds.Top || y >= _bounds.Bottom)
            return null;
        // Y is flipped to count up from the bottom, and both axes are divided into pane units.
        // With bounds from 0 to 1080, scale 1.5 and y = 180, the result is (1080 − 180) / 1.5 =
        // 600.
        return new((float)((x - _bounds.Left) / _scale), (float)((_bounds.Bottom - y) / _scale));
    }

    /// Transparent black, to clear with.
    private static readonly Color4 Nothing = new(0, 0, 0, 0);
}
