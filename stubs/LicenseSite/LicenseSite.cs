// A stand-in for MeldaFen's own server (License.Site: https://service.example/ unless the Prefs key
// `apiBase` names another), which cannot be had here. It listens on 127.0.0.1 only and does two things:
// - It refuses every call that carries a key (every POST: the licence calls activate, check, release,
//   transfer, transfer/confirm, upgrade, computers, own, own/confirm, own/back, and friends, items,
//   weather, message, marketing), always: there is no key it accepts and nothing sets one. A refusal is
//   403 with {"error": ...}, which License reads as the server saying no; api/license/check answers
//   {"active": false}, the one form in which License.Refresh hears a refusal.
// - It serves the wallpaper listing (GET api/wallpapers/windows) and the files it lists, from a folder.
//   The folder holds the pictures and a wallpapers.json catalogue in the listing's own form, each file
//   named only: {"wallpapers": [{"id": "lake", "weather": "snow", "names": {"en": "Lake"},
//   "files": ["wheel-lake.jpg", "preview-wheel-lake.jpg"]}]}. Each name becomes {name, url, size, sha256},
//   with the size and SHA-256 read from the file at every listing; a listed file that is not there is
//   left out. Everything else is 404.
// It runs on ASP.NET Core's own server (Kestrel), which binds 127.0.0.1 on any system without admin rights.
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace MeldaFen.Stubs;

public sealed class LicenseSite : IDisposable
{
    private readonly WebApplication _app;

    private readonly string _folder;

    private readonly ConcurrentQueue<string> _asked = new();

    /// <summary>Where it listens, e.g. http://127.0.0.1:50123/: the value for the Prefs key apiBase.</summary>
    public Uri Address { get; }

    /// <summary>Every call it heard, as "METHOD path", in order.</summary>
    public IReadOnlyCollection<string> Asked => _asked;

    /// <summary>Starts listening on 127.0.0.1 at the given port, or at a free one when none is given.</summary>
    public LicenseSite(string folder, int port = 0)
    {
        _folder = Path.GetFullPath(folder);

        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(IPAddress.Loopback, port));
        _app = builder.Build();
        _app.Run(Answer);
        _app.StartAsync().GetAwaiter().GetResult();
        Address = new Uri(_app.Urls.Single() + "/");
    }

    public static int Main(string[] args)
    {
        if (args.Length != 2 || !int.TryParse(args[0], out var port))
        {
            Console.Error.WriteLine("usage: LicenseSite PORT FOLDER");
            return 2;
        }

        using var site = new LicenseSite(args[1], port);
        Console.WriteLine($"Listening at {site.Address} (set the Prefs key apiBase to it). Enter quits.");
        Console.ReadLine();
        return 0;
    }

    private async Task Answer(HttpContext context)
    {
        var request = context.Request;
        var path = request.Path.Value!.TrimStart('/');
        _asked.Enqueue(request.Method + " " + path);

        var (status, type, body) = request.Method switch
        {
            "POST" when path == "api/license/check" => (200, "application/json", Json(new JsonObject { ["active"] = false })),
            "POST" => (403, "application/json", Json(new JsonObject { ["error"] = "This key is not accepted." })),
            "GET" when path == "api/wallpapers/windows" => (200, "application/json", Json(Listing())),
            "GET" when path.StartsWith("wallpapers/") && Listed(path["wallpapers/".Length..]) is { } file => (200, "image/jpeg", File.ReadAllBytes(file)),
            _ => (404, "text/plain", "Not found"u8.ToArray()),
        };

        context.Response.StatusCode = status;
        context.Response.ContentType = type;
        context.Response.ContentLength = body.Length;
        await context.Response.Body.WriteAsync(body);
    }

    /// <summary>The catalogue with each file name filled in with its address, size and SHA-256.</summary>
    private JsonObject Listing()
    {
        var listing = Catalogue();

        foreach (var entry in listing["wallpapers"]?.AsArray() ?? [])
        {
            entry!["files"] = new JsonArray([.. Names(entry).Select(name => new FileInfo(Path.Combine(_folder, name))).Where(file => file.Exists).Select(file =>
            {
                using var stream = file.OpenRead();

                return new JsonObject
                {
                    ["name"] = file.Name,
                    ["url"] = new Uri(Address, "wallpapers/" + Uri.EscapeDataString(file.Name)).AbsoluteUri,
                    ["size"] = file.Length,
                    ["sha256"] = Convert.ToHexString(SHA256.HashData(stream)).ToLowerInvariant(),
                };
            })]);
        }

        return listing;
    }

    private JsonObject Catalogue()
    {
        var catalogue = Path.Combine(_folder, "wallpapers.json");

        return File.Exists(catalogue) ? JsonNode.Parse(File.ReadAllText(catalogue))!.AsObject() : new JsonObject();
    }

    /// <summary>The file names an entry of the catalogue lists, leaving out any that would reach outside the folder.</summary>
    private static IEnumerable<string> Names(JsonNode entry) =>
        entry["files"]?.AsArray().Select(each => (string)each!).Where(name => Path.GetFileName(name) == name && name != "..") ?? [];

    /// <summary>The file a wallpaper address names, when the catalogue lists it and it is there.</summary>
    private string? Listed(string name)
    {
        var file = Path.Combine(_folder, name);

        return Catalogue()["wallpapers"]?.AsArray().Any(entry => Names(entry!).Contains(name)) == true && File.Exists(file) ? file : null;
    }

    private static byte[] Json(JsonNode node) => Encoding.UTF8.GetBytes(node.ToJsonString());

    public void Dispose() => _app.StopAsync().GetAwaiter().GetResult();
}
