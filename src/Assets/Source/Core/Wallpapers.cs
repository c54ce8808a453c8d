/*
 * Keeps a catalogue of wheel wallpapers and puts them on the desktop, choosing a normal or wide
 * JPEG for each screen. A Paper holds an id and the set of file names it ships, and file names
 * follow wheel-{look}[-wide].jpg, where a look is the paper id or id-time for one of the eight
 * time-of-day stills. Put is the main entry: it either hands a daylong paper to DayAndNight or
 * calls Set, which resolves each screen's file through For and Wanted, copies it into Folder and
 * applies it. Put then updates prefs, sends an analytics event and raises Picked. Follow picks a
 * paper for a weather value and goes through Put, Restore re-picks the variant for screens already
 * showing one of these files, and Thumbnail serves cached, downscaled previews.
 */
using System.Collections.Concurrent;
using System.IO;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace MeldaFen;

public static class Wallpapers {
    public enum Resolution { Auto, Normal, Ultrawide }

    /// <summary>
    /// Starts is minutes after midnight, so dawn at 360 is 06:00 and night at 1170 is 19:30.
    /// </summary>
    public sealed record Time(string Name, int Starts) {
        public string Title => Localized.L.Home.Times(Name);
    }

    public sealed record Paper(string Id, ScreenWeather Weather, IReadOnlyDictionary<string, string> Names, IReadOnlySet<string> Files) {
        /// <summary>
        /// Ids with a fixed localized title win; any other id uses Names in the current language,
        /// then English, then the id with its first letter upper-cased, so "meadow" becomes
        /// "Meadow".
        /// </summary>
        public string Name => Id switch {
            "lake" => Localized.L.Wallpaper.Lake,
            "santa" => Localized.L.Wallpaper.Santa,
            "autumn" => Localized.L.Home.Autumn,
            "fireflies" => Localized.L.Home.Fireflies,
            "snow" => Localized.L.Home.Winter,
            "stars" => Localized.L.Home.Spring,
            "sky" => Localized.L.Home.Stars,
            "rain" => Localized.L.Home.Rain,
            "village" => Localized.L.Wallpaper.Christmas,
            _ => Names.TryGetValue(Languages.Code(Languages.Current), out var name) || Names.TryGetValue("en", out name)
                ? name
                : char.ToUpperInvariant(Id[0]) + Id[1..],
        };

        public string Picture => PathOf(Id);

        /// <summary>
        /// True only when every one of the eight times has at least one variant, normal or wide, in
        /// Files.
        /// </summary>
        public bool Daylong => Times.All(time => Has($"{Id}-{time.Name}"));

        /// <summary>
        /// Checks only the base look, not the time-of-day stills, and needs both variants present.
        /// </summary>
        public bool Versions => Files.Contains(FileName(Id, false)) && Files.Contains(FileName(Id, true));

        public string Still(Time time) => PathOf($"{Id}-{time.Name}");

        public bool Has(string look) => Files.Contains(FileName(look, false)) || Files.Contains(FileName(look, true));
    }

    public static IReadOnlyList<Paper> All => _all;

    /// <summary>
    /// Aspect-ratio threshold: a screen at least twice as wide as it is tall counts as ultrawide.
    /// </summary>
    private const double WideScreen = 2;

    public static string Folder => Path.Combine(AppFolder.Data, "Wallpapers");

    /// <summary>
    /// Replaces the whole list; All keeps returning the old list to anyone who read it before this
    /// call.
    /// </summary>
    internal static void Update(IReadOnlyList<Paper> papers) => _all = papers;

    /// <summary>
    /// For example FileName("lake-dusk", true) gives "wheel-lake-dusk-wide.jpg".
    /// </summary>
    public static string FileName(string look, bool wide) => $"wheel-{look}{(wide ? "-wide" : "")}.jpg";

    public static string PathOf(string look, bool wide = false) => Path.Combine(Folder, FileName(look, wide));

    /// <summary>
    /// Kept in ascending Starts order, which TimeNow relies on when it takes the last entry that
    /// has already started.
    /// </summary>
    public static readonly IReadOnlyList<Time> Times = [
        new("dawn", 360), new("sunrise", 420), new("morning", 540), new("midday", 720),
        new("golden", 930), new("sunset", 1020), new("dusk", 1080), new("night", 1170),
    ];

    private static IReadOnlyList<Paper> _all = WallpaperStore.Papers();

    public static Time TimeNow {
        get {
            var clock = Clock();
            var minute = clock.Hour * 60 + clock.Minute;
            // At 14:00 (minute 840) the last started entry is midday at 720, because golden starts
            // at 930. Before 06:00 nothing has started, so the fallback picks night, carrying the
            // evening look across midnight.
            return Times.LastOrDefault(time => time.Starts <= minute) ?? Times[^1];
        }
    }

    private static DateTime Clock() => DateTime.Now;

    /// <summary>
    /// Reads the per-paper override; any stored value other than the two lowercase names, including
    /// none, means Auto.
    /// </summary>
    public static Resolution ResolutionOf(Paper paper) => Prefs.String($"wallpaperResolution.{paper.Id}") switch {
        "normal" => Resolution.Normal,
        "ultrawide" => Resolution.Ultrawide,
        _ => Resolution.Auto,
    };

    public static void Choose(Paper paper, Resolution resolution) =>
        Prefs.Set($"wallpaperResolution.{paper.Id}", resolution == Resolution.Auto ? null : resolution.ToString().ToLowerInvariant());

    /// <summary>
    /// A zero height is never ultrawide. 3440x1440 is ultrawide since 3440 &gt;= 2880, while
    /// 2560x1440 is not.
    /// </summary>
    private static bool Ultrawide(int width, int height) => height > 0 && width >= height * WideScreen;

    /// <summary>
    /// Sorted distinct kinds joined with "+", such as "normal" or "normal+ultrawide" for mixed
    /// monitors.
    /// </summary>
    public static string ScreenKind =>
        string.Join("+", DesktopWallpaper.Screens().Select(screen => Ultrawide(screen.Width, screen.Height) ? "ultrawide" : "normal").Distinct().Order());

    /// <summary>
    /// A user override beats the screen's shape. If the paper lacks the chosen variant, the other
    /// variant's name is returned without checking that it exists.
    /// </summary>
    public static string Wanted(Paper paper, string look, int width, int height) {
        var wide = ResolutionOf(paper) switch { Resolution.Ultrawide => true, Resolution.Normal => false, _ => Ultrawide(width, height) };
        return paper.Files.Contains(FileName(look, wide)) ? FileName(look, wide) : FileName(look, !wide);
    }

    public static IReadOnlyList<string> Needed(Paper paper, string look) {
        var screens = DesktopWallpaper.Screens();
        // With no screens reported, 16x10 stands in for an ordinary screen and always resolves as
        // normal, since 16 < 20.
        if (screens.Count == 0) return [Wanted(paper, look, 16, 10)];
        return screens.Select(screen => Wanted(paper, look, screen.Width, screen.Height)).Distinct().ToList();
    }

    public static string For(string picture, int width, int height) {
        // Pictures that are not wheel files of a known paper pass through unchanged.
        if (Shown(picture) is not var (paper, look)) return picture;
        var wanted = Wanted(paper, look, width, height);
        var path = Path.Combine(Folder, wanted);
        if (File.Exists(path)) return path;
        // When the wanted file is not on disk, the other variant is tried. If neither exists, the
        // missing wanted path is still returned, so callers must check File.Exists themselves.
        var fallback = FileName(look, !wanted.EndsWith("-wide.jpg"));
        return paper.Files.Contains(fallback) && File.Exists(Path.Combine(Folder, fallback)) ? Path.Combine(Folder, fallback) : path;
    }

    public static bool Set(string picture) {
        var screens = DesktopWallpaper.Screens();
        if (screens.Count == 0) {
            var wanted = For(picture, 16, 10);
            // Without screen data a single file goes through DesktopWallpaper.Set; Done runs only
            // if the copy succeeded and the set call returned true.
            return File.Exists(wanted) && Copy(wanted) is { } copy && Done(DesktopWallpaper.Set(ShellPath(copy)), [wanted]);
        }

        var each = new List<(string Screen, string File)>();
        foreach (var screen in screens) {
            var wanted = For(picture, screen.Width, screen.Height);
            // Any screen whose file is missing or fails to copy aborts the whole call before
            // anything is applied.
            if (!File.Exists(wanted) || Copy(wanted) is not { } copy) return false;
            each.Add((screen.Id, ShellPath(copy)));
        }
        return Done(DesktopWallpaper.SetEach(each, true), each.Select(each => each.File).ToList());
    }

    /// <summary>
    /// Records which variants the last successful Set applied, in the same "normal+ultrawide" form
    /// as ScreenKind; it stays "none" until a Set succeeds.
    /// </summary>
    public static string Versions { get; private set; } = "none";

    private static bool Done(bool done, IReadOnlyList<string> files) {
        // Classifies by the "-wide" suffix of the applied file names, so only a true result
        // changes Versions.
        if (done) Versions = string.Join("+", files.Select(file => Path.GetFileNameWithoutExtension(file).EndsWith("-wide") ? "ultrawide" : "normal").Distinct().Order());
        return done;
    }

    /// <summary>
    /// For each screen already showing a wheel file from any folder named Wallpapers, asks For
    /// which variant fits now. The screen is queued only when that differs from what it shows and
    /// exists on disk. Returns how many screens were queued, or 0 if none were or applying failed.
    /// </summary>
    public static int Restore(Paper? only = null) {
        var screens = DesktopWallpaper.Screens();
        var each = new List<(string Screen, string File)>();
        foreach (var screen in screens) {
            if (screen.Picture is not { } path || !string.Equals(Path.GetFileName(Path.GetDirectoryName(path)), "Wallpapers", StringComparison.OrdinalIgnoreCase)) continue;
            if (Shown(path) is not var (paper, look)) continue;
            if (only is not null && paper.Id != only.Id) continue;
            var wanted = For(PathOf(look), screen.Width, screen.Height);
            if (!string.Equals(Path.GetFileName(wanted), Path.GetFileName(path), StringComparison.OrdinalIgnoreCase) && File.Exists(wanted))
                each.Add((screen.Id, ShellPath(wanted)));
        }
        // The second argument is true only when every reported screen is in the list.
        return each.Count > 0 && DesktopWallpaper.SetEach(each, each.Count == screens.Count) ? each.Count : 0;
    }

    /// <summary>
    /// Matching of "wheel-" ignores case, but the paper id and time names must match exactly.
    /// "wheel-lake-dusk-wide.jpg" yields look "lake-dusk" for paper lake, while "lake-day" matches
    /// nothing.
    /// </summary>
    private static (Paper Paper, string Look)? Shown(string path) {
        var look = Plain(path);
        if (!look.StartsWith("wheel-", StringComparison.OrdinalIgnoreCase)) return null;
        look = look[6..];
        return All.FirstOrDefault(paper => look == paper.Id || Times.Any(time => look == $"{paper.Id}-{time.Name}")) is { } paper ? (paper, look) : null;
    }

    /// <summary>
    /// Compares file names only, ignoring folder, extension, case and the wide suffix, so
    /// "wheel-lake.jpg" and "C:\x\wheel-lake-wide.jpg" are the same.
    /// </summary>
    internal static bool Same(string one, string other) => string.Equals(Plain(one), Plain(other), StringComparison.OrdinalIgnoreCase);

    private static string Plain(string path) {
        string name = Path.GetFileNameWithoutExtension(path);
        // "-wide" is five characters, which the range removes.
        return name.EndsWith("-wide", StringComparison.OrdinalIgnoreCase) ? name[..^5] : name;
    }

    private static string? Copy(string picture) {
        try {
            Directory.CreateDirectory(Folder);
            var target = Path.Combine(Folder, Path.GetFileName(picture));
            // Skips copying when the picture is already the target, since copying a file onto
            // itself would fail. Otherwise it overwrites any older copy.
            if (!string.Equals(Path.GetFullPath(picture), Path.GetFullPath(target), StringComparison.OrdinalIgnoreCase)) File.Copy(picture, target, true);
            return target;
        } catch { return null; }
    }

    public static string? Preview(string url) {
        // Plain keeps only the last path segment without extension, so URLs and local paths both
        // map to preview-{name}.jpg.
        var name = $"preview-{Plain(url)}.jpg";
        var wallpaper = Path.Combine(Folder, name);
        if (File.Exists(wallpaper)) return wallpaper;
        var built = AppFolder.Asset("Wallpapers", name);
        return File.Exists(built) ? built : null;
    }

    /// <summary>
    /// Keyed by source and side truncated to whole pixels. Entries are added by Load only for
    /// sources that are local files.
    /// </summary>
    private static readonly ConcurrentDictionary<(string Url, int Side), BitmapSource> Thumbnails = new();

    public static BitmapSource? Thumbnail(string url, double side) {
        var key = (url, (int)side);
        if (Thumbnails.TryGetValue(key, out var cached)) return cached;
        var video = File.Exists(url);
        // A preview is enough for remote sources. For a local file it is used only if it is at
        // least as large as requested, otherwise the file itself is decoded. Previews of remote
        // sources are not cached.
        if (Preview(url) is { } preview && (!video || Longest(preview) >= side)) return Load(preview, side, video ? key : null);
        return video ? Load(url, side, key) : null;
    }

    /// <summary>
    /// Reads only the header through DelayCreation. 0 on any error makes Thumbnail fall back to the
    /// full file.
    /// </summary>
    private static int Longest(string url) {
        try {
            using var stream = File.OpenRead(url);
            var frame = BitmapDecoder.Create(stream, BitmapCreateOptions.DelayCreation, BitmapCacheOption.None).Frames[0];
            return Math.Max(frame.PixelWidth, frame.PixelHeight);
        } catch { return 0; }
    }

    private static BitmapSource? Load(string url, double side, (string Url, int Side)? key) {
        try {
            using var stream = File.OpenRead(url);
            var frame = BitmapDecoder.Create(stream, BitmapCreateOptions.DelayCreation, BitmapCacheOption.None).Frames[0];
            var wide = frame.PixelWidth >= frame.PixelHeight;
            var longest = Math.Max(frame.PixelWidth, frame.PixelHeight);
            // The decoder has already read from the stream, so it is rewound before BitmapImage
            // reads it again.
            stream.Position = 0;
            var image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = stream;
            // OnLoad decodes all pixels inside EndInit, so the stream can be disposed when the
            // using block ends.
            image.CacheOption = BitmapCacheOption.OnLoad;
            // Only the longer side is capped, so the aspect ratio holds: 4000x2000 at side 256
            // decodes to 256x128. Images already smaller keep their size.
            if (side < longest) { if (wide) image.DecodePixelWidth = (int)side; else image.DecodePixelHeight = (int)side; }
            image.EndInit();
            // Freezing makes the image read-only and usable from threads other than the one that
            // loaded it.
            image.Freeze();
            if (key is { } value) Thumbnails[value] = image;
            return image;
        } catch { return null; }
    }

    /// <summary>
    /// In a packaged app, maps a path under local app data to the same relative path inside the
    /// package's LocalCache\Local folder. It uses that path only if the file exists there, and
    /// otherwise, or on error, keeps the given path.
    /// </summary>
    internal static string ShellPath(string path) {
        if (!LaunchAtLogin.Packaged) return path;
        try {
            var local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            var virtualPath = Path.Combine(Windows.Storage.ApplicationData.Current.LocalCacheFolder.Path, "Local", Path.GetRelativePath(local, path));
            return File.Exists(virtualPath) ? virtualPath : path;
        } catch { return path; }
    }

    /// <summary>
    /// Raised with the applied id after Put succeeds, never on failure.
    /// </summary>
    public static event Action<string>? Picked;

    /// <summary>
    /// Prefers the paper mapped to the weather, then any paper tagged with it, and returns null if
    /// neither exists.
    /// </summary>
    public static string? Follow(ScreenWeather weather) {
        var paper = All.FirstOrDefault(paper => paper.Id == ScreenWeatherInfo.Wallpaper(weather))
            ?? All.FirstOrDefault(paper => paper.Weather == weather);
        if (paper is null) return null;
        var current = Prefs.String("lastWallpaper") ?? "";
        int cut = current.IndexOf('-');
        // Takes the text after the first dash of the last id, so "lake-dusk" keeps "dusk" for the
        // new paper.
        var kept = cut < 0 ? null : current[(cut + 1)..];
        var time = paper.Daylong ? Times.FirstOrDefault(each => each.Name == kept) : null;
        // A daylong paper whose kept part names no Time, such as "-day" or nothing, switches to
        // the cycling "{id}-day" mode with no single picture.
        bool day = time is null && paper.Daylong;
        var id = day ? $"{paper.Id}-day" : time is null ? paper.Id : $"{paper.Id}-{time.Name}";
        // Already showing this id, so nothing is changed or reported.
        if (id == current) return id;
        // When this returns true the files are not ready, so null is returned and nothing is
        // applied now.
        if (WallpaperStore.Shared.WaitIfMissing(paper, id, "follows weather")) return null;
        var picture = day ? null
            : time is not null ? paper.Still(time)
            : paper.Picture;
        return Put(paper, id, picture, "follows weather") ? id : null;
    }

    /// <summary>
    /// A null picture hands the paper to DayAndNight. Otherwise DayAndNight is stopped first and
    /// the still is applied through Set.
    /// </summary>
    public static bool Put(Paper paper, string id, string? picture, string how) {
        bool applied;
        if (picture is null) applied = DayAndNight.Turn(paper);
        else {
            DayAndNight.Stop();
            applied = Set(picture);
        }
        // The change counter grows only on success, but the event reports it either way.
        int changes = (int)(Prefs.Number("wallpaperChanges") ?? 0) + (applied ? 1 : 0);
        var sent = new Dictionary<string, object> {
            ["wallpaper"] = id,
            ["picture"] = paper.Id,
            ["how"] = how,
            ["effect"] = ScreenWeatherInfo.RawValue(paper.Weather),
            ["resolution"] = ResolutionOf(paper).ToString().ToLowerInvariant(),
            ["screen_kind"] = ScreenKind,
            ["version"] = applied ? Versions : "none",
            ["previous"] = Prefs.String("lastWallpaper") ?? "none",
            ["changes"] = changes,
        };
        if (Prefs.Number("lastWallpaperAt") is { } at) sent["seconds_since_last"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - (long)at;
        // Prefs change only on success, so a failed attempt leaves the last id, time and count as
        // they were.
        if (applied) {
            Prefs.Set("lastWallpaper", id);
            Prefs.Set<double>("lastWallpaperAt", DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            Prefs.Set<double>("wallpaperChanges", changes);
        }
        Analytics.Capture(applied ? "wallpaper set" : "wallpaper failed", sent);
        if (applied) Picked?.Invoke(id);
        return applied;
    }
}
