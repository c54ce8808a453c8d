/*
 * Lets only the first launch keep running: a named mutex marks it, and later launches set one of
 * two auto-reset named events that the first launch's background thread waits on.
 */
using System.Threading;

namespace MeldaFen;

/// No second copy: a second launch signals the first to surface its window instead.
public sealed class SingleInstance : IDisposable
{
    private const string MutexName = @"Local\MeldaFenRunning";
    private const string SignalName = @"Local\MeldaFenOpenWindow";
    private const string SaverSignalName = @"Local\MeldaFenOpenScreenSaver";

    private readonly Mutex _mutex;
    private readonly EventWaitHandle _signal;
    private readonly EventWaitHandle _saverSignal;

    public bool First { get; }

    public SingleInstance()
    {
        // first is true only when this call created the mutex, and only then does this instance
        // own it.
        _mutex = new Mutex(initiallyOwned: true, MutexName, out var first);
        First = first;
        _signal = new EventWaitHandle(false, EventResetMode.AutoReset, SignalName);
        _saverSignal = new EventWaitHandle(false, EventResetMode.AutoReset, SaverSignalName);
    }

    public void AskFirstToOpen(bool saver = false) => (saver ? _saverSignal : _signal).Set();

    public void Listen(Action<bool> open)
    {
        // True when the screen-saver signal woke the listener.
        var thread = new Thread(() =>
        {
            while (true)
                open(WaitHandle.WaitAny([_signal, _saverSignal]) == 1);
        })
        { IsBackground = true, Name = "MeldaFen second launch" };
        thread.Start();
    }

    public void Dispose()
    {
        if (First) _mutex.ReleaseMutex();
        _mutex.Dispose();
    }
}
