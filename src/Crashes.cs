using System.Diagnostics.Eventing.Reader;
using System.IO;
using System.Text.Json;

namespace MeldaFen;

/// <summary>
/// When MeldaFen has quit without closing, why.
///
/// A note is kept while a run lasts; if the next start still finds it, the
/// last run did not end on purpose. A crash MeldaFen sees coming is sent as it
/// happens and also written down for the next start; for one it does not see,
/// the next start looks in Windows's own error reporting in the Application
/// event log.
///
/// <code>
/// Crashes.Start();        // start of Main, before anything can throw
/// Crashes.Finished();     // the end of a run that ended on purpose
/// </code>
/// </summary>
public static class Crashes
{
    /// <summary>Provider names of the Windows error reporting whose events name MeldaFen itself.</summary>
    static readonly string[] Reporters = { ".NET Runtime", "Application Error", "Application Hang", "Windows Error Reporting" };

    /// <summary>Who a run is and when it began, but nothing more.</summary>
    static readonly string Running = Path.Combine(Prefs.DataFolder, "running.json");

    /// <summary>Where a crash MeldaFen saw coming leaves what it saw, for next time.</summary>
    static readonly string Note = Path.Combine(Prefs.DataFolder, "crash.txt");

    /// <summary>Whether a death is already being reported.</summary>
    static bool _dying;

    /// <summary>Check on the last run, start watching this one, report what it found.</summary>
    public static void Start()
    {
        // This stays null when there is no running file or it cannot be read, and then nothing is
        // reported.
        Run last = null;
        string inProcess = null;

        // Any failure with the files is dropped. Watching still starts below.
        try
        {
            Directory.CreateDirectory(Prefs.DataFolder);

            if (File.Exists(Running))
                last = JsonSerializer.Deserialize<Run>(File.ReadAllText(Running));

            if (File.Exists(Note))
                inProcess = File.ReadAllText(Note);
            // The note is deleted whether or not it was read, so one crash is told by one start
            // only.
            File.Delete(Note);

            // This run's file is written only after the last run's has been read, since both use
            // the same path.
            Run now = new(Analytics.Session, new DateTimeOffset(Analytics.LaunchedAt).ToUnixTimeSeconds(), Analytics.Version);
            File.WriteAllText(Running, JsonSerializer.Serialize(now));
        }
        catch { }

        Watch();
        // A run that called Finished left no file, so there is nothing to say about it.
        if (last is null) return;

        _ = Task.Run(async () =>
        {
            // The report goes out from another thread three seconds after start, so starting is
            // not held up.
            await Task.Delay(3000);
            Report(last, inProcess);
        });
    }

    /// <summary>This run ended the way it meant to, so the next one has nothing to say about it.</summary>
    public static void Finished()
    {
        try { File.Delete(Running); } catch { }
    }

    /// <summary>
    /// Say what the last run knew.
    ///
    /// <para>
    /// What MeldaFen wrote down while it was alive is sent as it is; what
    /// Windows's reporting says is added beside it.
    /// </para>
    /// </summary>
    static void Report(Run last, string inProcess)
    {
        Dictionary<string, object> properties = new()
        {
            ["prior_session"] = last.Session,
            ["prior_version"] = last.Version,
            ["prior_seconds_running"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - (long)last.Launched,
        };

        if (inProcess is not null) properties["in_process"] = Cut(inProcess, 6000);

        Dictionary<string, object> outside = WindowsReport(DateTimeOffset.FromUnixTimeSeconds((long)last.Launched).UtcDateTime);

        if (outside is not null)
            foreach ((string key, object value) in outside)
                properties[key] = value;

        // "crashed" is sent when either account of a crash exists. Otherwise the run only
        // vanished.
        Analytics.Capture(outside is not null || inProcess is not null ? "crashed" : "quit unexpectedly", properties);
    }

    /// <summary>The event log's account of MeldaFen ending, from the highest-ranked reporter that named it.</summary>
    static Dictionary<string, object> WindowsReport(DateTime since)
    {
        Dictionary<string, object> found = null;
        int first = int.MaxValue;

        try
        {
            string names = string.Join(" or ", Reporters.Select(name => $"Provider[@Name='{name}']"));

            EventLogQuery query = new("Application", PathType.LogName,
                $"*[System[({names}) and TimeCreated[@SystemTime>='{since:yyyy-MM-ddTHH:mm:ss.fffZ}']]]");
            // The newest events are read first.
            query.ReverseDirection = true;
            using EventLogReader reader = new(query);

            // The file name of this process, which the reporters write into
            // the events they raise about it.
            string self = Path.GetFileName(Environment.ProcessPath ?? "MeldaFen.exe");

            for (EventRecord entry = reader.ReadEvent(); entry is not null; entry = reader.ReadEvent())
                using (entry)
                {
                    string text;
                    // A description that throws falls back to the event's property values, one per
                    // line.
                    try { text = entry.FormatDescription(); } catch { text = null; }
                    text ??= string.Join("\n", entry.Properties.Select(property => property.Value?.ToString()));

                    // An earlier place in Reporters outranks a later one. Since the check is
                    // strict, at equal rank the newest event is kept. Providers not in the list
                    // rank -1 and never count.
                    int rank = Array.IndexOf(Reporters, entry.ProviderName);
                    if (text is not null &&
                        text.Contains(self, StringComparison.OrdinalIgnoreCase) &&
                        rank >= 0 &&
                        rank < first)
                    {
                        first = rank;
                        found = new Dictionary<string, object>
                        {
                            ["report"] = entry.ProviderName,
                            ["report_id"] = entry.Id,
                            ["report_at"] = entry.TimeCreated?.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ") ?? "?",
                            ["report_text"] = Cut(text, 6000),
                        };
                    }
                }
        }
        catch { }

        return found;
    }

    /// <summary>Watch for the crashes MeldaFen can see coming.</summary>
    static void Watch()
    {
        // Raised on whatever thread threw, as the process goes down.
        AppDomain.CurrentDomain.UnhandledException += (_, event_) => Died("domain", event_.ExceptionObject as Exception);

        // Exceptions on the user thread; they are left unhandled and still
        // end the process.
        if (System.Windows.Application.Current is { } app)
            app.DispatcherUnhandledException += (_, event_) => Died("dispatcher", event_.Exception);

        TaskScheduler.UnobservedTaskException += (_, event_) =>
        {
            Analytics.Error("unobserved task", event_.Exception.InnerException ?? event_.Exception);
            event_.SetObserved();
        };
    }

    /// <summary>Report a death at once, and leave a note for the next start in case that fails.</summary>
    static void Died(string place, Exception problem)
    {
        // Both the domain and dispatcher handlers can see the same death, so only the first
        // reports it.
        if (_dying) return;   // both watch the same death
        _dying = true;

        string text = $"{place}: {problem}";
        // The note is written before sending, so a send that fails still leaves the crash for the
        // next start.
        try { File.WriteAllText(Note, Cut(text, 20000)); } catch { }

        Dictionary<string, object> properties = new()
        {
            ["where"] = place,
            ["type"] = problem?.GetType().FullName ?? "?",
            ["message"] = Cut(problem?.Message ?? "", 500),
            ["in_process"] = Cut(text, 6000),
            ["sent"] = "at once",
        };

        // When the send fails, the note and the running file stay for the next start to report.
        if (!Analytics.CaptureNow("crashed", properties)) return;

        // It went out, so what is in the file is said and the next start
        // should not be saying the same thing again.
        try { File.Delete(Note); File.Delete(Running); } catch { }
    }

    /// <summary>At most the first <paramref name="length"/> characters of a text.</summary>
    static string Cut(string text, int length) => text.Length > length ? text[..length] : text;

    sealed record Run(string Session, double Launched, string Version);
}
