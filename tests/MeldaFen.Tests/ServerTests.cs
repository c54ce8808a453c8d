using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using MeldaFen.Stubs;

namespace MeldaFen.Tests;

/// The stand-in for the product's server (stubs/LicenseSite), started before any test: License.Site and
/// WallpaperStore's saved listing are each fixed once per process, when their class first loads.
static class Server
{
    public static string Files { get; } = Directory.CreateTempSubdirectory("meldafen-site-").FullName;

    /// The data folder WallpaperStore keeps its listing in for the whole run.
    public static string Data { get; } = Directory.CreateTempSubdirectory("meldafen-data-").FullName;

    public static LicenseSite Site { get; } = new(Files);

    [ModuleInitializer]
    internal static void Start()
    {
        Prefs.Open(Data);
        // Must come before the two class constructors below: each reads this data folder and this
        // key once, and a later Set would not reach them.
        Prefs.Set("apiBase", Site.Address.AbsoluteUri);
        RuntimeHelpers.RunClassConstructor(typeof(License).TypeHandle);
        RuntimeHelpers.RunClassConstructor(typeof(WallpaperStore).TypeHandle);
        // The server and both temporary folders live for the whole process, so they are removed
        // only when it exits.
        AppDomain.CurrentDomain.ProcessExit += (_, _) =>
        {
            Site.Dispose();
            Directory.Delete(Files, true);
            Directory.Delete(Data, true);
        };
    }
}

public sealed class LicenceTests
{
    [Fact]
    public async Task AKeyTypedInIsRefusedAndTheLicenceStaysLocked()
    {
        using var folder = new TestFolder();
        var license = new License();

        // The key is typed with spaces and in lower case; the server refuses every POST, answering
        // 403 with an error, which License raises as a Failure with Refused set and the server's
        // words as its message.
        var refused = await Assert.ThrowsAsync<License.Failure>(() => license.Activate(" meldafen-abcde-fghjk-lmnpq-rs234 "));

        Assert.True(refused.Refused);
        Assert.Equal("This key is not accepted.", refused.Message);
        Assert.Contains("POST api/license/activate", Server.Site.Asked);
        Assert.False(license.Active);
        Assert.Null(license.Key);
        // A second License reading the same Prefs folder is also locked, so the refused key was
        // not kept.
        Assert.False(new License().Active);
    }

    [Fact]
    public async Task AKeyKeptFromBeforeIsForgottenWhenTheServerRefusesIt()
    {
        using var folder = new TestFolder();
        // Prefs start as if an earlier run had activated this key.
        Prefs.Set("licenseKey", "MELDAFEN-ABCDE-FGHJK-LMNPQ-RS234");
        Prefs.Set("licenseActive", true);
        var license = new License();

        await license.Refresh();

        Assert.False(license.Active);
        Assert.Null(license.Key);
        Assert.False(Prefs.Bool("licenseActive"));
    }

    [Fact]
    public async Task TheCallsBehindTheLicenceNeedAKeyAndNeverReachTheServer()
    {
        using var folder = new TestFolder();
        var license = new License();
        var wardrobe = Wardrobe.Shared;
        wardrobe.License = license;
        // Taken before the calls so the last assertion shows that none of them reached the server,
        // whatever earlier tests sent.
        var heard = Server.Site.Asked.Count;

        foreach (var call in new Func<Task>[]
        {
            () => license.PostJson("api/friends", new JsonObject { ["items"] = 2 }), // Friends.Sync
            () => wardrobe.UnlockAll("test"),
            () => license.Send("question", "someone@example.com", "Hello"),
        })
            Assert.Equal(Localized.L.Errors.NeedsKey, (await Assert.ThrowsAsync<License.Failure>(call)).Message);

        // With no key, Outside answers null instead of throwing like the three calls above.
        Assert.Null(await license.Outside());
        Assert.Equal(heard, Server.Site.Asked.Count);
    }
}

/// WallpaperStore's loop needs WPF, which these tests cannot load (Start: DispatcherTimer; Fetch: the
/// Dispatcher it reports progress on; Plan: Wallpapers' thumbnail cache). The steps of it that need none,
/// the listing (Refresh) and the check of the files on disk (Missing), are called here against the stand-in.
public sealed class WallpaperListingTests
{
    static readonly Dictionary<string, byte[]> Pictures = new()
    {
        ["wheel-lake.jpg"] = RandomNumberGenerator.GetBytes(3000),
        ["wheel-lake-wide.jpg"] = RandomNumberGenerator.GetBytes(4000),
    };

    static readonly string Saved = Path.Combine(Server.Data, "wallpapers.json");

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before each one; Prefs is reopened
    /// on the shared data folder because a licence test's TestFolder may have switched it
    /// elsewhere.
    /// </summary>
    public WallpaperListingTests()
    {
        Prefs.Open(Server.Data);
        // Removes the saved listing so each test starts as if nothing had been fetched.
        File.Delete(Saved);
        foreach (var (name, bytes) in Pictures) File.WriteAllBytes(Path.Combine(Server.Files, name), bytes);
        File.WriteAllText(Path.Combine(Server.Files, "wallpapers.json"), """
            {"wallpapers": [{"id": "lake", "weather": "snow", "names": {"en": "Lake"},
                             "files": ["wheel-lake.jpg", "wheel-lake-wide.jpg"]}]}
            """);
    }

    /// <summary>
    /// Reaches WallpaperStore's private members by name; a null store calls a static method.
    /// </summary>
    static object? Call(object? store, string name, params object[] arguments) =>
        typeof(WallpaperStore).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)!.Invoke(store, arguments);

    [Fact]
    public async Task TheListingIsFetchedAndSurvivesARestart()
    {
        // Holds because the constructor deleted the saved listing, so nothing yet names lake.
        Assert.DoesNotContain(WallpaperStore.Papers(), paper => paper.Id == "lake");

        await (Task)Call(new WallpaperStore(), "Refresh")!;

        var lake = Assert.Single(WallpaperStore.Papers(), paper => paper.Id == "lake"); // read back as a restart reads it
        Assert.Equal(ScreenWeather.Snow, lake.Weather);
        Assert.Equal(Pictures.Keys.Order(), lake.Files.Order());
    }

    [Fact]
    public async Task AFileWhoseChecksumDoesNotMatchIsListedAsMissingAndAMatchingOneIsKept()
    {
        var store = new WallpaperStore();
        await (Task)Call(store, "Refresh")!;
        // The private _entries are read after Refresh so that Missing gets the items with their
        // sizes and checksums from the listing.
        var items = ((List<WallpaperStore.Entry>)typeof(WallpaperStore).GetField("_entries", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(store)!)
            .SelectMany(entry => entry.Files).ToList();
        // The folder Missing checks for downloaded pictures, under the shared data folder.
        var folder = Directory.CreateDirectory(Path.Combine(Server.Data, "Wallpapers")).FullName;
        File.WriteAllBytes(Path.Combine(folder, "wheel-lake.jpg"), Pictures["wheel-lake.jpg"]);
        var damaged = Pictures["wheel-lake-wide.jpg"].ToArray();
        // Flips one bit at byte 100 of a copy, keeping the size of 4000 bytes, so only the SHA-256
        // can tell the file is damaged.
        damaged[100] ^= 1;
        File.WriteAllBytes(Path.Combine(folder, "wheel-lake-wide.jpg"), damaged);

        // Starts with an empty dictionary of known checksums, so each file on disk is hashed
        // afresh.
        var (missing, found) = ((List<WallpaperStore.Item>, Dictionary<string, string>))Call(null, "Missing", items, new Dictionary<string, string>())!;

        Assert.Equal("wheel-lake-wide.jpg", Assert.Single(missing).Name);
        Assert.Equal(new("wheel-lake.jpg", Convert.ToHexString(SHA256.HashData(Pictures["wheel-lake.jpg"])).ToLowerInvariant()), Assert.Single(found));
    }
}
