/*
 * Keeps the local wallpaper folder in step with a listing fetched from the server and merged with
 * a built-in listing, downloading missing or wrong files one at a time in a background loop. Start
 * launches Run, which refreshes the listing and then asks Plan for an ordered queue of files whose
 * size or SHA-256 does not match, caching verified hashes in Prefs. Run takes the queue head and
 * Fetch copies or downloads it to a temporary file, verifies it and moves it into place; on
 * failure the item goes to the back and the loop backs off. Hurry and WaitIfMissing push requested
 * files to the front and wake a paused loop, while Wait records a picture the user is waiting for,
 * which Arrived applies once all its files exist. Measure turns Wait and the current download's
 * progress into Fraction and raises Changed.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text.Json;
using System.Windows;
using System.Windows.Threading;

namespace MeldaFen;

public sealed class WallpaperStore
{
    /// <summary>
    /// Prefs key for a map from file name to verified SHA-256, which lets Missing skip rehashing
    /// files whose size and listed hash match it.
    /// </summary>
    private const string ChecksumsKey = "wallpaperChecksums";

    private static readonly JsonSerializerOptions Json = new() { PropertyNameCaseInsensitive = true };

    /// <summary>
    /// Shared by the listing refresh and the file downloads; the ten-minute timeout bounds one
    /// whole download, and Refresh adds its own 15-second limit.
    /// </summary>
    private static readonly HttpClient Client = new() { Timeout = TimeSpan.FromMinutes(10) };

    private static readonly string SavedList = Path.Combine(AppFolder.Data, "wallpapers.json");

    /// <summary>
    /// Loaded at construction from the saved and built-in listings, then replaced whenever Refresh
    /// gets a non-empty listing.
    /// </summary>
    private List<Entry> _entries = Entries();

    /// <summary>
    /// Download order, head first; rebuilt by Plan, reordered by Hurry, and failed items are
    /// rotated to the back by Run.
    /// </summary>
    private List<Item> _queue = [];

    /// <summary>
    /// Names are only ever added, so a hurried file keeps rank 0 in every later Plan.
    /// </summary>
    private readonly HashSet<string> _rush = [];

    /// <summary>
    /// Name and 0..1 progress of the file Fetch is working on, null between fetches; Measure uses
    /// it for partial credit.
    /// </summary>
    private (string Name, double Fraction)? _current;

    /// <summary>
    /// Debounce for screen changes: wallpapers are restored 3 seconds after Start and 2 seconds
    /// after the last display change, because each event restarts the timer.
    /// </summary>
    private DispatcherTimer? _screens;

    /// <summary>
    /// Cancelled by Hurry to cut Run's current Pause short; Pause replaces it each time.
    /// </summary>
    private CancellationTokenSource _nap = new();

    private bool _started;

    private bool _firstRun;

    /// <summary>
    /// Consecutive failures across the loop, reset on any success; it drives the backoff and the
    /// reported attempt number.
    /// </summary>
    private int _failures;

    public static WallpaperStore Shared { get; } = new();

    /// <summary>
    /// True for per-time-of-day files, whose Look ends in a dash and the name of one of
    /// Wallpapers.Times; Plan ranks them one step lower.
    /// </summary>
    private static bool Partial(string name)
    {
        return Wallpapers.Times.Any(time => Look(name).EndsWith("-" + time.Name));
    }

    public sealed record Item(string Name, string Url, long Size, string Sha256);

    public sealed record Entry(string Id, string? Weather, Dictionary<string, string>? Names, List<Item> Files);

    public WallpaperStore.Waiting? Wait { get; private set; }

    public double Fraction { get; private set; }

    /// <summary>
    /// Example: queue [a, b, c] and names [c, x] with x already on disk gives queue [c, a, b];
    /// cancelling _nap wakes Run if it is pausing.
    /// </summary>
    public void Hurry(IEnumerable<string> names)
    {
        var files = _entries.SelectMany(entry => entry.Files).ToList();

        var wanted = names.Distinct().ToList();

        _rush.UnionWith(wanted);

        // A name neither queued nor in the listing becomes null and is dropped by OfType.
        var advanced = wanted
            .Where(name => !File.Exists(Here(name)))
            .Select(name => _queue.FirstOrDefault(item => item.Name == name) ?? files.FirstOrDefault(item => item.Name == name))
            .OfType<Item>()
            .ToList();

        if (advanced.Count == 0)
        {
            return;
        }

        // Advanced items first in the given order, then the old queue without them.
        _queue = [.. advanced, .. _queue.Where(item => advanced.All(earlier => earlier.Name != item.Name))];

        _nap.Cancel();

        Measure();
    }

    public event Action? Changed;

    public event Action<string>? Went;

    /// <summary>
    /// Any read or parse failure gives null, which callers treat as an empty listing.
    /// </summary>
    private static Listing? Read(string path)
    {
        try
        {
            return File.Exists(path) ? JsonSerializer.Deserialize<Listing>(File.ReadAllText(path), Json) : null;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// The server listing, given or saved, wins by Id; built-in entries are appended only for Ids
    /// it lacks.
    /// </summary>
    private static List<Entry> Entries(Listing? newer = null)
    {
        var fresh = (newer ?? Read(SavedList))?.Wallpapers ?? [];

        var built = Read(AppFolder.Asset("wallpapers.json"))?.Wallpapers ?? [];

        return [.. fresh, .. built.Where(entry => fresh.All(each => each.Id != entry.Id))];
    }

    public static IReadOnlyList<Wallpapers.Paper> Papers()
    {
        return Papers(Entries());
    }

    /// <summary>
    /// Entries whose Weather does not parse, or that list neither variant of their
    /// Wallpapers.FileName, are dropped.
    /// </summary>
    private static IReadOnlyList<Wallpapers.Paper> Papers(List<Entry> entries)
    {
        return [.. entries.Select(BuildPaper).OfType<Wallpapers.Paper>()];

        static Wallpapers.Paper? BuildPaper(Entry entry)
        {
            var names = entry.Files.Select(file => file.Name).ToHashSet();

            return ScreenWeatherInfo.Parse(entry.Weather) is { } looks &&
                   (names.Contains(Wallpapers.FileName(entry.Id, false)) ||
                    names.Contains(Wallpapers.FileName(entry.Id, true)))
                ? new Wallpapers.Paper(entry.Id, looks, entry.Names ?? [], names)
                : null;
        }
    }

    private static string Here(string name)
    {
        return Path.Combine(Wallpapers.Folder, name);
    }

    /// <summary>
    /// Only the first call does anything; Run is started without being awaited.
    /// </summary>
    public void Start(bool firstRun)
    {
        if (_started)
        {
            return;
        }

        _started = true;

        _firstRun = firstRun;

        _screens = new DispatcherTimer { Interval = TimeSpan.FromSeconds(3) };

        _screens.Tick += (_, _) =>
        {
            _screens.Stop();

            Wallpapers.Restore();
        };

        _screens.Start();

        // The event can arrive off the UI thread, so the timer is reset through the application
        // dispatcher, and nothing happens when there is no Application.
        Microsoft.Win32.SystemEvents.DisplaySettingsChanged += (_, _) => Application.Current?.Dispatcher.BeginInvoke(() =>
        {
            _screens.Stop();

            _screens.Interval = TimeSpan.FromSeconds(2);

            _screens.Start();
        });

        _ = Run();
    }

    /// <summary>
    /// Returns true after setting Wait and hurrying the missing files, false after clearing Wait.
    /// An id ending "-day" follows the time of day, so the current time's files are expected and
    /// every time's files are hurried after them.
    /// </summary>
    public bool WaitIfMissing(Wallpapers.Paper paper, string id, string how)
    {
        var still = id == paper.Id + "-day";

        var expected = still ? paper.Id + "-" + Wallpapers.TimeNow.Name : id;

        var sizes = _entries.SelectMany(entry => entry.Files).GroupBy(file => file.Name)
            .ToDictionary(group => group.Key, group => group.First().Size);

        var missing = Wallpapers.Needed(paper, expected).Where(name => !File.Exists(Here(name))).ToList();

        // A missing file absent from the listing could never arrive, so the caller does not wait
        // for it.
        if (missing.Count == 0 || missing.Any(name => !sizes.ContainsKey(name)))
        {
            Wait = null;

            Changed?.Invoke();

            return false;
        }

        // Sizes are clamped to at least 1 so Measure's total stays positive for zero-size entries.
        Wait = new Waiting(paper.Id, id, how, missing.ToDictionary(name => name, name => Math.Max(1, sizes[name])), DateTime.Now);

        var also = still ? Wallpapers.Times.SelectMany(time => Wallpapers.Needed(paper, paper.Id + "-" + time.Name)) : [];

        Hurry([.. missing, .. also]);

        return true;
    }

    /// <summary>
    /// Endless loop: while the queue is empty it reports the finished batch, sleeps four hours or
    /// until Hurry, refreshes and replans.
    /// </summary>
    private async Task Run()
    {
        await Refresh();

        var since = DateTime.Now;

        var downloaded = 0;

        var failed = 0;

        long bytes = 0;

        while (true)
        {
            var item = _queue.FirstOrDefault();

            if (item is null)
            {
                if (downloaded > 0)
                {
                    Analytics.Capture("wallpapers downloaded", new()
                    {
                        ["files"] = downloaded,
                        ["megabytes"] = bytes / 1000000,
                        ["seconds"] = (int)(DateTime.Now - since).TotalSeconds,
                        ["failures"] = failed,
                        ["first_run"] = _firstRun
                    });

                    downloaded = 0;

                    bytes = 0;

                    failed = 0;
                }

                await Pause(TimeSpan.FromHours(4));

                await Refresh();

                since = DateTime.Now;

                continue;
            }

            try
            {
                await Fetch(item);

                // Removed by name rather than as the head, since Hurry may reorder the queue
                // during the await.
                _queue.RemoveAll(each => each.Name == item.Name);

                downloaded += 1;

                bytes += item.Size;

                _failures = 0;

                Arrived();
            }
            catch (Exception ex)
            {
                _failures += 1;

                failed += 1;

                // A failed file moves to the back only when nobody waits for it and other items
                // exist; otherwise it is retried first after the pause.
                if (Wait?.Files.ContainsKey(item.Name) != true && _queue.Count > 1)
                {
                    _queue.RemoveAll(each => each.Name == item.Name);

                    _queue.Add(item);
                }

                // Only the first three failures of a batch are reported, because failed resets
                // only when the queue empties.
                if (failed <= 3)
                {
                    Analytics.Capture("wallpaper download failed", new() { ["file"] = item.Name, ["error"] = ex.Message, ["code"] = ex.HResult, ["attempt"] = _failures });
                }

                // Backoff is 5 times 3 to the power n minus 1 seconds: 5, 15, 45, 135, 405, then
                // capped at 600.
                await Pause(TimeSpan.FromSeconds(Math.Min(600, 5 * Math.Pow(3, _failures - 1))));
            }
        }
    }

    private async Task Pause(TimeSpan time)
    {
        // A fresh source means a Cancel made while a download ran does not shorten this pause.
        _nap = new CancellationTokenSource();

        try
        {
            await Task.Delay(time, _nap.Token);
        }
        catch (TaskCanceledException)
        {
        }
    }

    private async Task Refresh()
    {
        try
        {
            using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(15));

            // The request and the body read share one 15-second limit.
            using var response = await Client.GetAsync(new Uri(License.Site, "api/wallpapers/windows"), timeout.Token);

            if (response.IsSuccessStatusCode)
            {
                var body = await response.Content.ReadAsStringAsync(timeout.Token);

                // An empty or unparsable listing keeps the current entries and the saved file.
                if (JsonSerializer.Deserialize<Listing>(body, Json) is { Wallpapers.Count: > 0 } newer)
                {
                    Directory.CreateDirectory(AppFolder.Data);

                    // Written beside the target and moved over it, so an interrupted write leaves
                    // the previous saved listing in place.
                    await File.WriteAllTextAsync(SavedList + ".new", body);

                    File.Move(SavedList + ".new", SavedList, true);

                    _entries = Entries(newer);

                    Wallpapers.Update(Papers(_entries));

                    Changed?.Invoke();
                }
            }
        }
        catch
        {
            // Offline today, later today most likely, and what's on the computer is enough.
        }

        try
        {
            // Planning runs whether or not the refresh worked, using the entries already held.
            await Plan();
        }
        catch
        {
        }
    }

    private async Task Plan()
    {
        var screens = DesktopWallpaper.Screens();

        var papers = Wallpapers.All;

        // A file is wanted when Wallpapers.Wanted picks it for some screen's size, or for 16 by 10
        // when no screens are reported.
        bool Wanted(string name) => papers.Any(paper => paper.Files.Contains(name) &&
            (screens.Count == 0
                ? Wallpapers.Wanted(paper, Look(name), 16, 10) == name
                : screens.Any(screen => Wallpapers.Wanted(paper, Look(name), screen.Width, screen.Height) == name)));

        // Ranks: hurried 0, previews 1, wanted 2, others 4, each plus 1 for per-time files;
        // OrderBy is stable, so listing order breaks ties.
        int order(Item item) => _rush.Contains(item.Name) ? 0 : item.Name.StartsWith("preview-") ? 1 : (Wanted(item.Name) ? 2 : 4) + (Partial(item.Name) ? 1 : 0);

        // Previews shipped in the app's assets are skipped; for duplicate names the first wins,
        // and server entries come before built-in ones.
        var items = _entries.SelectMany(entry => entry.Files)
            .Where(item => !item.Name.StartsWith("preview-") || !File.Exists(AppFolder.Asset("Wallpapers", item.Name)))
            .GroupBy(item => item.Name).Select(group => group.First()).OrderBy(order).ToList();

        var known = Prefs.Get<Dictionary<string, string>>(ChecksumsKey) ?? [];

        // Hashing can read many large files, so it runs on the thread pool.
        var (missing, found) = await Task.Run(() => Missing(items, known));

        if (found.Count > 0)
        {
            foreach (var (name, sha256) in found)
            {
                known[name] = sha256;
            }

            Prefs.Set(ChecksumsKey, known);
        }

        _queue = [.. missing.OrderBy(order)];

        Measure();
    }

    /// <summary>
    /// Drops the extension, the first six characters and a trailing "-wide": a stem
    /// "abcdefalps-wide" gives "alps". A stem shorter than six characters throws.
    /// </summary>
    private static string Look(string name)
    {
        var stem = Path.GetFileNameWithoutExtension(name)![6..];

        return stem.EndsWith("-wide") ? stem[..^5] : stem;
    }

    /// <summary>
    /// Absent or wrong size means missing; a cached matching hash trusts the file without reading
    /// it; otherwise the file is hashed, and a match is returned in Checked for caching.
    /// </summary>
    private static (List<Item> Missing, Dictionary<string, string> Checked) Missing(List<Item> items, Dictionary<string, string> known)
    {
        var found = new Dictionary<string, string>();

        var missing = items.Where(item =>
        {
            var file = new FileInfo(Here(item.Name));

            if (!file.Exists || file.Length != item.Size)
            {
                return true;
            }

            if (known.TryGetValue(item.Name, out var sha256) && sha256 == item.Sha256)
            {
                return false;
            }

            if (Checksum(file.FullName) != item.Sha256)
            {
                return true;
            }

            found[item.Name] = item.Sha256;

            return false;
        }).ToList();

        return (missing, found);
    }

    /// <summary>
    /// Lowercase hex, or null when the file cannot be read, which never equals a listed hash.
    /// </summary>
    private static string? Checksum(string path)
    {
        try
        {
            using var file = File.OpenRead(path);

            return Convert.ToHexString(SHA256.HashData(file)).ToLowerInvariant();
        }
        catch
        {
            return null;
        }
    }

    private async Task Fetch(Item item)
    {
        Directory.CreateDirectory(Wallpapers.Folder);

        var file = Here(item.Name);

        var temp = file + ".download";

        // Another listed file with the same hash, present at its listed size, is copied instead of
        // downloaded.
        var existing = _entries.SelectMany(entry => entry.Files).FirstOrDefault(each => each.Name != item.Name && each.Sha256 == item.Sha256 &&
            new FileInfo(Here(each.Name)) is { Exists: true } copy && copy.Length == each.Size);

        _current = (item.Name, 0);

        try
        {
            if (existing is not null)
            {
                File.Copy(Here(existing.Name), temp, true);
            }
            else
            {
                // Captured before Task.Run so progress is posted back to the calling thread's
                // dispatcher.
                var dispatcher = Dispatcher.CurrentDispatcher;

                await Task.Run(async () =>
                {
                    using var response = await Client.GetAsync(Source(item.Url), HttpCompletionOption.ResponseHeadersRead);

                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        throw new HttpRequestException("The server said " + (int)response.StatusCode, null, response.StatusCode);
                    }

                    // Falls back to the listed size when no Content-Length is sent; the Max below
                    // keeps the division away from zero.
                    var total = response.Content.Headers.ContentLength ?? item.Size;

                    await using var source = await response.Content.ReadAsStreamAsync();

                    await using var target = File.Create(temp);

                    var buffer = new byte[81920];

                    long done = 0;

                    double told = 0;

                    while (await source.ReadAsync(buffer) is var read and > 0)
                    {
                        await target.WriteAsync(buffer.AsMemory(0, read));

                        done += read;

                        var fraction = Math.Min(1.0, (double)done / Math.Max(1, total));

                        // Posts progress at most every 2 percentage points plus at the end,
                        // limiting dispatcher traffic.
                        if (fraction - told >= 0.02 || fraction >= 1)
                        {
                            told = fraction;

                            dispatcher.BeginInvoke(() => Progress(item.Name, fraction));
                        }
                    }
                });
            }

            // Copies and downloads alike are verified, and a mismatch goes through Run's failure
            // path.
            if (await Task.Run(() => Checksum(temp)) != item.Sha256)
            {
                throw new Mismatch();
            }

            // Only a verified file ever takes the real name.
            File.Move(temp, file, true);

            var checksums = Prefs.Get<Dictionary<string, string>>(ChecksumsKey) ?? [];

            checksums[item.Name] = item.Sha256;

            Prefs.Set(ChecksumsKey, checksums);
        }
        finally
        {
            _current = null;

            // After a successful move the temp file is gone; otherwise this removes the partial
            // file, and errors are ignored.
            try
            {
                File.Delete(temp);
            }
            catch
            {
            }
        }
    }

    private sealed class Mismatch : Exception
    {
        public Mismatch() : base("The downloaded file isn't the right one") { }
    }

    private static string Source(string url)
    {
        return url;
    }

    private void Progress(string name, double fraction)
    {
        if (_current?.Name != name)
        {
            return;
        }

        _current = (name, fraction);

        Measure();
    }

    /// <summary>
    /// When every waited file exists, Wait is cleared and the picture is applied: a "-day" id
    /// passes no still, a per-time id that time's still, others the paper's Picture. Went fires
    /// only when Put succeeds; Restore and Measure run after every arrival.
    /// </summary>
    private void Arrived()
    {
        if (Wait is { } waiting && waiting.Files.Keys.All(name => File.Exists(Here(name))))
        {
            Wait = null;

            if (Wallpapers.All.FirstOrDefault(each => each.Id == waiting.Paper) is { } paper)
            {
                var still = waiting.Id == paper.Id + "-day" ? null :
                            Wallpapers.Times.FirstOrDefault(time => waiting.Id == paper.Id + "-" + time.Name) is { } hour ? paper.Still(hour) :
                            paper.Picture;

                if (Wallpapers.Put(paper, waiting.Id, still, waiting.How))
                {
                    Went?.Invoke(waiting.Id);
                }
            }

            Analytics.Capture("wallpaper download waited", new() { ["wallpaper"] = waiting.Id, ["seconds"] = (int)(DateTime.Now - waiting.Since).TotalSeconds });
        }

        Wallpapers.Restore();

        Measure();
    }

    /// <summary>
    /// Example: waiting on 100 and 300 bytes, the first on disk and the second half fetched, gives
    /// (100 + 150) / 400 = 0.625. Without Wait, Fraction keeps its last value.
    /// </summary>
    private void Measure()
    {
        if (Wait is { } waiting)
        {
            var total = waiting.Files.Values.Sum();

            var got = waiting.Files.Sum(file => File.Exists(Here(file.Key)) ? file.Value : _current?.Name == file.Key ? _current.Value.Fraction * file.Value : 0);

            Fraction = total > 0 ? Math.Min(1, got / total) : 0;
        }

        Changed?.Invoke();
    }

    private sealed record Listing(List<Entry> Wallpapers);

    public sealed record Waiting(string Paper, string Id, string How, IReadOnlyDictionary<string, long> Files, DateTime Since);
}
