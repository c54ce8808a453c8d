using System.ComponentModel;
using System.Net.Http;
using System.Net.Http.Json;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Windows;
using Localized = MeldaFen.Localized;

namespace MeldaFen;

/// <summary>
/// The license key of this computer as the server knows it: activation, seats, the key's
/// computers and the prices of the plans. The server's address can be overridden in the
/// preferences.
/// </summary>
public sealed class License : INotifyPropertyChanged
{
    /// <summary>
    /// Read once when the type is first used, so a changed "apiBase" preference takes effect only
    /// in a new process.
    /// </summary>
    public static readonly Uri Site = FindSite();

    /// <summary>
    /// Shared for the whole process. Timeout is fixed per client, which is why the longer upload
    /// timeout needs its own instance.
    /// </summary>
    private static readonly HttpClient Client = new() { Timeout = TimeSpan.FromSeconds(20) };

    /// Calls that carry screenshots are given longer than a plain call.
    private static readonly HttpClient Uploads = new() { Timeout = TimeSpan.FromSeconds(90) };

    private string? _key;
    private bool _active;
    private bool _admin;
    private int? _seats;
    private string? _email;
    private bool _marketingEmails;
    private bool _canUseOwnEmail;
    private bool _family;
    private PriceList _prices = new("$9", "$15", "$6");
    /// <summary>
    /// Compared with string length in Send, so this limit counts characters.
    /// </summary>
    private const int MostWords = 5000;

    /// <summary>
    /// This machine's identifier. A fingerprint of the Windows machine GUID when there is one,
    /// of an identifier kept in the preferences otherwise. Sent to the server with every call.
    /// Computed once per process, since it reads the registry.
    /// </summary>
    private static readonly Lazy<string> Mac = new(MakeMac);

    /// <summary>
    /// The computer model, as Windows names the machine's hardware vendor and product. Sent to
    /// the server with the calls that describe this computer. Computed once per process, since
    /// it reads the registry.
    /// </summary>
    private static readonly Lazy<string> Model = new(FindModel);

    public event PropertyChangedEventHandler? PropertyChanged;

    public License()
    {
        _key = Prefs.String("licenseKey");
        _active = Prefs.Bool("licenseActive");
        _admin = Prefs.Bool("licenseAdmin");
        _seats = Prefs.Number("licenseSeats") is { } n ? (int)n : null;
        _email = Prefs.String("licenseEmail");
        // Stored inverted so that a missing preference, read as false, leaves marketing mail on.
        _marketingEmails = !Prefs.Bool("marketingEmailsOff");
        _canUseOwnEmail = Prefs.Bool("licenseOwn");
        _family = Prefs.Bool("licenseFamily");
    }

    /// <summary>Whether this key hears about discounts and features. Set from the server and kept here as well.</summary>
    public bool MarketingEmails
    {
        get => _marketingEmails;
        private set
        {
            if (_marketingEmails == value) return;
            _marketingEmails = value;
            Prefs.Set("marketingEmailsOff", !value);
            Changed();
        }
    }

    /// <summary>Whether the owner may use their own email address for the key.</summary>
    public bool CanUseOwnEmail
    {
        get => _canUseOwnEmail;
        private set
        {
            if (_canUseOwnEmail == value) return;
            _canUseOwnEmail = value;
            Changed();
        }
    }

    /// <summary>Whether this is the family key rather than a key for one computer. The server decides.</summary>
    public bool Family
    {
        get => _family;
        private set
        {
            if (_family == value) return;
            _family = value;
            Changed();
        }
    }

    /// <summary>
    /// The prices the server lists, already formatted by it. Defaults until the server answers.
    /// </summary>
    public PriceList Prices
    {
        get => _prices;
        private set { if (_prices != value) { _prices = value; Changed(); } }
    }

    /// <summary>
    /// Asks for the prices in the language we're showing. A failure leaves what's on screen
    /// in place.
    /// </summary>
    private async Task LoadPrices()
    {
        try
        {
            using var reply = JsonDocument.Parse(await Client.GetStringAsync(
                new Uri(Site, "api/price?lang=" + Languages.Code(Languages.Current))));
            // All three prices must be present. A partial reply keeps the previous set rather than
            // mixing old and new.
            if (Text(reply, "one") is { } one && Text(reply, "five") is { } five && Text(reply, "upgrade") is { } bump)
                Prices = new(one, five, bump);
        }
        catch
        {
            // Leave what's shown in place.
        }
    }

    /// <summary>How many computers the key covers, as the server has it.</summary>
    public int? Seats
    {
        get => _seats;
        private set { if (_seats != value) { _seats = value; Changed(); } }
    }

    /// <summary>The address the key belongs to, as the server has it.</summary>
    public string? Email
    {
        get => _email;
        private set { if (_email != value) { _email = value; Changed(); } }
    }

    /// <summary>The key typed in, e.g. ABCDE-FGHJK-LMNPQ-RS234-TUVWX. Checked nowhere but the server.</summary>
    public string? Key
    {
        get => _key;
        // ShortKey is derived from Key, so bindings to it are told as well.
        private set { if (_key != value) { _key = value; Changed(); Changed(nameof(ShortKey)); } }
    }

    /// <summary>Whether the server accepted the key and this computer.</summary>
    public bool Active
    {
        get => _active;
        private set { if (_active != value) { _active = value; Changed(); } }
    }

    /// <summary>Whether the server marks the key as an admin key.</summary>
    public bool Admin
    {
        get => _admin;
        private set { if (_admin != value) { _admin = value; Changed(); } }
    }

    /// <summary>
    /// The key masked for display: only its last five characters are shown, so a key on a
    /// screenshot stays private while the owner can still match it with theirs.
    /// </summary>
    public string? ShortKey
    {
        get
        {
            if (Key is not { } key)
                return null;

            // "ABCDE-FGHJK-LMNPQ-RS234-TUVWX" shows as "...-TUVWX". A key shorter than five
            // characters is shown whole; Math.Max keeps the range start from going negative.
            return "MELDAFEN-•••••-•••••-•••••-" + key[Math.Max(0, key.Length - 5)..];
        }
    }

    /// <summary>
    /// Sends the typed key with this computer's MAC and remembers the answer. White space is
    /// stripped and letters are folded to capitals first, so the key can be typed or pasted
    /// as it appears. Throws <see cref="Failure"/> with the message to show, or
    /// <see cref="KeyFull"/> when the server names the key's full list of computers.
    /// </summary>
    public async Task Activate(string input)
    {
        // " abcde-fghjk " becomes "ABCDE-FGHJK". Hyphens are kept.
        var typed = new string(input.ToUpperInvariant().Where(letter => !char.IsWhiteSpace(letter)).ToArray());

        try
        {
            using var reply = await Call("api/license/activate", typed, Device());

            Unlocked(typed, reply);
        }
        catch (Failure thrown) when (thrown.Full is { } full)
        {
            Analytics.Capture("key not accepted");
            throw new KeyFull(typed, full, thrown.Message);
        }
        catch
        {
            Analytics.Capture("key not accepted");
            throw;
        }

        // Reached only on success, since both catches rethrow.
        Analytics.Capture("key activated");
    }

    /// <summary>Asks for a move code for the named computer of <paramref name="key"/>, sent to the key's address. The address comes back as the server shows it.</summary>
    public async Task<string> SendTransfer(string key, Computer computer)
    {
        using var reply = await Call("api/license/transfer", key, new() { ["computer"] = computer.Id });

        return Text(reply, "email") ?? "";
    }

    /// <summary>
    /// Finishes the move with the code that was mailed, then adopts the key on this computer.
    /// </summary>
    public async Task ConfirmTransfer(string key, string code)
    {
        // Read before the call, because Unlocked sets Key and Active. Afterwards this would always
        // be true for the key just confirmed.
        var removing = Active && Key == key;
        var fields = Device();
        fields["code"] = code;

        using var reply = await Call("api/license/transfer/confirm", key, fields);
        Analytics.Capture(removing ? "computer removed" : "key moved");
        Unlocked(key, reply);
    }

    /// <summary>Asks the server to mail a code to the address the owner chose.</summary>
    public async Task SendOwnEmail(string email)
    {
        using (await Post("api/license/own", new() { ["email"] = email })) Analytics.Capture("own email code sent");
    }

    /// <summary>
    /// Checks the typed code with the server, which answers with the key to use from now on.
    /// This computer adopts that key.
    /// </summary>
    public async Task ConfirmOwnEmail(string code, string name)
    {
        using var reply = await Post("api/license/own/confirm", new() { ["code"] = code, ["name"] = name });
        // A confirm reply without a key is treated as a failure, and nothing is stored.
        if (Text(reply, "key") is not { } issued) throw new Failure(Localized.L.Errors.Generic);
        Unlocked(issued, reply);
        Analytics.Capture("own email confirmed");
    }

    /// <summary>Asks the server to take the key back from the given computer.</summary>
    public async Task TakeBack(FamilyPc computer)
    {
        using (await Post("api/license/own/back", new() { ["id"] = computer.Id })) Analytics.Capture("own email taken back");
    }

    /// <summary>
    /// Stores what the server answered and marks the key as active.
    /// </summary>
    private void Unlocked(string typed, JsonDocument reply)
    {
        Admin = Flag(reply, "admin");
        // A reply without "seats" or "email" clears the stored value here, whereas Refresh keeps
        // the old one.
        Seats = Whole(reply, "seats");
        Email = Text(reply, "email");
        CanUseOwnEmail = Flag(reply, "own");
        Family = Flag(reply, "family");
        // Key and Active are set after the details, and Save then persists everything in one pass.
        Key = typed;
        Active = true;
        Save();
    }

    /// <summary>
    /// What the server reads this computer by, besides the key and the MAC: the platform, its
    /// Windows name (capped at 60 characters) and its model when there is one.
    /// </summary>
    private static Dictionary<string, object?> Device()
    {
        var name = Environment.MachineName;

        var fields = new Dictionary<string, object?>
        {
            ["platform"] = "windows",
            ["name"]     = name.Length > 60 ? name[..60] : name,
        };

        // The field is left out, not sent as null, when no model was found.
        if (Model.Value is { } model) fields["model"] = model;

        return fields;
    }

    /// <summary>
    /// The computer model, as Windows names it. Prefers the vendor with the product name
    /// ("LENOVO 20V8", not just "20V8"), since SystemProductName alone carries no brand. Lenovo
    /// keeps the model name in SystemVersion, so that is preferred there. Placeholders such as
    /// "Default string" and "None" are dropped. Capped at 40 characters, and null when Windows
    /// has nothing distinctive to offer.
    /// </summary>
    private static string? FindModel()
    {
        try
        {
            using var bios = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"HARDWARE\DESCRIPTION\System\BIOS");
            if (bios is null) return null;

            // Trimmed before Sane so padded placeholders still match.
            string? get(string name) => Sane((bios.GetValue(name) as string)?.Trim());

            var vendor = get("SystemManufacturer");
            // For this vendor the model name is read from SystemVersion, falling back to
            // SystemProductName.
            var site = vendor?.StartsWith("LENOVO", StringComparison.OrdinalIgnoreCase) == true;
            var model = site ? get("SystemVersion") ?? get("SystemProductName")
                             : get("SystemProductName");
            if (model is null) return null;

            // The brand is the vendor's first word without a trailing dot: "Acme Corp." and "Acme,
            // Inc." both give "Acme".
            var brand = vendor?.Split(' ', ',')[0].TrimEnd('.');
            // No prefix when the model already names the brand: vendor "Acme" with model "Acme
            // Book 3" stays "Acme Book 3". vendor is non-null whenever brand is non-empty.
            var full = string.IsNullOrEmpty(brand) || site || vendor!.StartsWith("Microsoft", StringComparison.OrdinalIgnoreCase) || model.Contains(brand, StringComparison.OrdinalIgnoreCase)
                ? model
                : brand + " " + model;

            return full.Length > 40 ? full[..40] : full;
        }
        catch
        {
            // Any registry error just leaves the model out of the call.
            return null;
        }
    }

    /// <summary>
    /// The value, or null when it is blank or one of the placeholders firmware ships with.
    /// </summary>
    internal static string? Sane(string? value) =>
        string.IsNullOrWhiteSpace(value) || value.Contains("O.E.M", StringComparison.OrdinalIgnoreCase) ||
               value.Contains("Default string", StringComparison.OrdinalIgnoreCase) ||
               value.Equals("System Product Name", StringComparison.OrdinalIgnoreCase) ||
               value.Equals("System manufacturer", StringComparison.OrdinalIgnoreCase) ||
               value.Equals("None", StringComparison.OrdinalIgnoreCase)
            ? null
            : value;

    /// <summary>
    /// Reloads the prices, then asks the server again whether this computer still holds its
    /// seat, and forgets the key on a confirmed refusal.
    /// </summary>
    public async Task Refresh()
    {
        // Runs before the key check, so prices load even without an active key.
        LoadPrices();
        var key = Key;
        if (key is null || !Active) return;

        try
        {
            using var reply = await Call("api/license/check", key, Device());

            if (!reply.RootElement.TryGetProperty("active", out _))
                return; // no verdict: leave things as they are

            // A refused status throws and lands in the catch below, so only a successful reply
            // whose "active" is not true forgets the key. Null or a string counts as not true.
            if (Flag(reply, "active"))
            {
                Admin = Flag(reply, "admin");
                // Unlike Unlocked, a missing count or address keeps the stored one. The three
                // flags still fall to false when absent.
                Seats = Whole(reply, "seats") ?? Seats;
                Email = Text(reply, "email") ?? Email;
                CanUseOwnEmail = Flag(reply, "own");
                Family = Flag(reply, "family");
                // The server may hand over a different key. It replaces the typed one without a
                // prompt and is saved below.
                if (Text(reply, "key") is { } issued && issued != key)
                {
                    Key = issued;
                    Analytics.Capture("key followed", new() { ["family"] = Family ? "true" : "false" });
                }
                Save();
            }
            else
            {
                Forget();
            }
        }
        catch
        {
            // Offline or a temporary failure: stay paid until it can be settled.
        }
    }

    /// <summary>
    /// Releases this computer's seat when the server can be reached, then forgets the key
    /// either way.
    /// </summary>
    public async Task Remove()
    {
        if (Key is { } key)
        {
            // The reply is unused, so it is disposed at once. Any failure is ignored so the key is
            // forgotten regardless.
            try { (await Call("api/license/release", key)).Dispose(); } catch { }
        }

        Analytics.Capture("key removed");
        Forget();
    }

    /// <summary>
    /// Opens the checkout page for one computer or for five, in the language shown.
    /// </summary>
    public void Buy(Plan plan)
    {
        // Any plan other than One buys five.
        var name = plan == Plan.One ? "one" : "five";
        Analytics.Capture("buy clicked", new() { ["plan"] = name });
        Web.Open(new Uri(Site, "api/checkout?plan=" + name + "&lang=" + Languages.Code(Languages.Current)).AbsoluteUri);
    }

    /// <summary>Asks the server for the upgrade checkout link and opens it.</summary>
    public async Task Upgrade()
    {
        if (Key is not { } key) return;

        Analytics.Capture("upgrade clicked");
        using var reply = await Call("api/license/upgrade", key);
        // A reply without a url opens nothing and raises no error.
        if (Text(reply, "url") is { } address) Web.Open(address);
    }

    /// <summary>
    /// What is going on outside: the condition in words and whether there is lightning right
    /// now. Null when there is no active key, the server has no forecast, or it can't be reached.
    /// </summary>
    public async Task<(string Weather, bool Lightning)?> Outside()
    {
        if (Key is not { } key || !Active) return null;

        try
        {
            using var reply = await Call("api/weather", key);
            if (Text(reply, "weather") is not { } weather) return null;

            // Lightning counts as present unless the field is explicitly false. {"weather":"rain"}
            // gives ("rain", true).
            var quiet = reply.RootElement.TryGetProperty("lightning", out var flag) && flag.ValueKind == JsonValueKind.False;
            return (weather, !quiet);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>Sends the report or the question to the server, with the app's version and this computer's Windows and display details.</summary>
    public async Task Send(string kind, string email, string message, IReadOnlyList<byte[]>? screenshots = null)
    {
        // Needs a key but not an active one, unlike Post.
        if (Key is not { } key) throw new Failure(Localized.L.Errors.NeedsKey);

        screenshots ??= [];

        var text = message.Trim();
        var machine = ThisPc();
        // The 6 is the length of the separator "\n\n---\n". For example, a 4,900-character message
        // with 95 characters of details comes to 5,001, so it is sent without the details.
        if (text.Length + machine.Length + 6 <= MostWords) text += "\n\n---\n" + machine;

        using var reply = await Call("api/message", key, new()
        {
            ["kind"] = kind,
            ["email"] = email,
            ["message"] = text,
            ["screenshots"] = screenshots.Select(Convert.ToBase64String).ToArray()
        }, slow: screenshots.Count > 0);
    }

    /// <summary>
    /// The machine the note came from, written into its own message: Windows and its build, this
    /// app's version, then each monitor at its size and scale, the taskbar's side, and whether it
    /// hides itself.
    /// </summary>
    private static string ThisPc()
    {
        try
        {
            var build = Environment.OSVersion.Version.Build;
            // The update revision follows the build: 22631 with revision 3880 reads "22631.3880".
            // A missing value leaves just the build.
            var update = Microsoft.Win32.Registry.GetValue(
                @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "UBR", null) is int revision
                ? $".{revision}" : "";

            // Ordering by the bool descending puts the primary monitor first.
            var screens = SnowNative.Screens().OrderByDescending(screen => screen.Primary)
                .Select(screen => $"{screen.Bounds.Width}x{screen.Bounds.Height} at {Math.Round(screen.Scale * 100)}%");

            // Builds from 22000 up are named Windows 11, earlier ones Windows 10.
            var items = new List<string> { $"Windows {(build >= 22000 ? 11 : 10)} ({build}{update})", "MeldaFen " + Analytics.Version, string.Join(" + ", screens) };

            if (SnowNative.Taskbar() is var (side, hides))
            {
                // Side codes other than 0, 1 and 2 all read as the bottom.
                var place = side switch { 0 => "on the left", 1 => "at the top", 2 => "on the right", _ => "at the bottom" };
                items.Add("taskbar " + place + (hides ? ", hides itself" : ""));
            }

            return string.Join(", ", items);
        }
        catch
        {
            return "Windows, MeldaFen " + Analytics.Version;
        }
    }

    /// <summary>The key's own computers, as the server has them. Null when the key is not accepted; an offline attempt throws without losing the list you have.</summary>
    public async Task<KeyList?> Computers()
    {
        if (Key is not { } key || !Active) return null;

        try
        {
            using var reply = await Call("api/license/computers", key);
            var box = reply.RootElement;
            // Entries without a string id are dropped. A missing or non-array "family" gives an
            // empty list.
            var family = box.TryGetProperty("family", out var extra) && extra.ValueKind == JsonValueKind.Array
                ? extra.EnumerateArray().Select(FamilyItem).OfType<FamilyPc>().ToArray()
                : [];
            // Seats come from the server, then the stored count, then 1.
            return new(Text(reply, "email") ?? "", Whole(reply, "seats") ?? Seats ?? 1, ComputersIn(box), family);
        }
        catch (Failure error) when (error.Refused)
        {
            return null; // the key is not accepted any more, as with Refresh()
        }
    }

    /// <summary>Asks the server how the key is set towards discounts and feature mail.</summary>
    public async Task LoadMarketing()
    {
        if (!Active) return;

        try
        {
            using var reply = await Post("api/marketing");
            // Only a real boolean changes the setting. Anything else keeps the current value.
            if (reply.RootElement.TryGetProperty("on", out var on) && on.ValueKind is JsonValueKind.True or JsonValueKind.False)
                MarketingEmails = on.GetBoolean();
        }
        catch
        {
            // Not reachable: the computer shows what it was last told.
        }
    }

    /// <summary>Turns the discount and feature mail on or off for this key, and goes back to the old setting when the server can't be told.</summary>
    public async Task SetMarketing(bool on)
    {
        var before = MarketingEmails;
        // Shown at once, before the server answers, and put back in the catch if the call fails.
        MarketingEmails = on;
        Analytics.Capture("marketing emails switched", new() { ["on"] = on ? "true" : "false" });

        try
        {
            using var reply = await Post("api/marketing", new() { ["on"] = on });
            if (reply.RootElement.TryGetProperty("on", out var settled) && settled.ValueKind is JsonValueKind.True or JsonValueKind.False)
                MarketingEmails = settled.GetBoolean(); // what the server kept
        }
        catch
        {
            MarketingEmails = before;
            throw;
        }
    }

    /// <summary>Posts extra pairs to a key-signed call and keeps the reply. Throws with the message to show; the caller disposes the document.</summary>
    public async Task<JsonDocument> Post(string path, Dictionary<string, object?>? fields = null)
    {
        if (Key is not { } key || !Active) throw new Failure(Localized.L.Errors.NeedsKey);
        return await Call(path, key, fields);
    }

    /// <summary>
    /// Posts a key-signed call with a structured body, for calls that need to carry more than
    /// flat pairs. The fields ride along at the top level next to <c>key</c> and <c>mac</c>,
    /// exactly as <see cref="Post(string, Dictionary{string, object?}?)"/> sends them.
    /// Throws with the message to show; the caller disposes the document.
    /// </summary>
    public async Task<JsonDocument> PostJson(string path, JsonObject? body = null)
    {
        if (Key is not { } key || !Active) throw new Failure(Localized.L.Errors.NeedsKey);

        // When a body is passed, the caller's own object gains key, mac and lang.
        var payload = body ?? new JsonObject();
        payload["key"]  = key;
        payload["mac"]  = Mac.Value;
        payload["lang"] = Languages.Code(Languages.Current);

        using var content = new StringContent(payload.ToJsonString(), Encoding.UTF8, "application/json");
        try
        {
            using var response = await Client.PostAsync(new Uri(Site, path), content);
            var received = await response.Content.ReadAsStringAsync();

            // Failures raised here never carry a full key or set Refused, unlike those from Call.
            if (!response.IsSuccessStatusCode)
            {
                Analytics.Capture("server call failed",
                    new() { ["path"] = path, ["status"] = ((int)response.StatusCode).ToString() });

                var problem = Problem(received);

                throw new Failure(problem ?? Localized.L.Errors.Generic);
            }

            return JsonDocument.Parse(received);
        }
        catch (Failure) { throw; }
        catch (JsonException) { throw new Failure(Localized.L.Errors.Generic); }
        catch { throw new Failure(Localized.L.Errors.Offline); }
    }

    /// <summary>Whether the key belongs to the developer's address, which shows the developer buttons.</summary>
    public bool ShowsDevButtons => string.Equals(Email, "developer@studio.example", StringComparison.OrdinalIgnoreCase);

    /// <summary>Forgets the key on this computer.</summary>
    private void Forget()
    {
        Key = null;
        Active = false;
        Admin = false;
        Seats = null;
        Email = null;
        CanUseOwnEmail = false;
        Family = false;
        Save();
    }

    private void Save()
    {
        Prefs.Set("licenseKey", Key);
        Prefs.Set("licenseActive", Active);
        Prefs.Set("licenseAdmin", Admin);
        Prefs.Set("licenseSeats", Seats);
        Prefs.Set("licenseEmail", Email);
        Prefs.Set("licenseOwn", CanUseOwnEmail);
        Prefs.Set("licenseFamily", Family);
    }

    private static Uri FindSite()
    {
        var custom = Prefs.String("apiBase");
        // The trailing slash is added because a relative path resolves against the base's last
        // segment. Without it, a base ending in "/v1" plus "api/price" would lose "v1".
        return custom is not null && Uri.TryCreate(custom.TrimEnd('/') + "/", UriKind.Absolute, out var uri)
            ? uri
            : new("https://service.example/");
    }

    private static string MakeMac()
    {
        // The machine GUID is preferred. Otherwise a GUID made once and kept in the preferences
        // keeps the value stable across runs.
        var source = MachineGuid() ?? StoredId();
        // Only the 64-character lowercase hex digest is sent. The prefix keeps it from equalling a
        // plain hash of the source.
        return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes("meldafen:" + source))).ToLowerInvariant();
    }

    private static string? MachineGuid()
    {
        try { return Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Cryptography", "MachineGuid", null) as string; }
        catch { return null; }
    }

    private static string StoredId()
    {
        if (Prefs.String("macID") is { } id) return id;
        var guid = Guid.NewGuid().ToString().ToUpperInvariant();
        Prefs.Set("macID", guid);

        return guid;
    }

    /// <summary>Whether a field of the reply is true.</summary>
    private static bool Flag(JsonDocument reply, string name) =>
        reply.RootElement.TryGetProperty(name, out var flag) && flag.ValueKind == JsonValueKind.True;

    /// <summary>The number a field holds, or null. Every count the server sends arrives this way.</summary>
    private static int? Whole(JsonDocument reply, string name) =>
        reply.RootElement.TryGetProperty(name, out var n) && n.TryGetInt32(out var value) ? value : null;

    private static string? Text(JsonDocument reply, string name) =>
        reply.RootElement.TryGetProperty(name, out var text) && text.ValueKind == JsonValueKind.String ? text.GetString() : null;

    /// <summary>
    /// Posts the key and this machine's MAC to the given call and hands back the parsed
    /// reply. Callers keep the document for long enough to read it and dispose it afterwards;
    /// on refusal the failure carries the server's message, and <see cref="Failure.Full"/> the
    /// full key when the server names one.
    /// </summary>
    /// <param name="extra">the call's own fields, lifted to the top level of the body beside key and mac</param>
    /// <param name="slow">the call carries screenshots, so it is given the longer timeout</param>
    private static async Task<JsonDocument> Call(string path, string key, Dictionary<string, object?>? extra = null, bool slow = false)
    {
        // The caller's dictionary itself receives key, mac and lang.
        var fields = extra ?? new Dictionary<string, object?>();
        fields["key"] = key;
        fields["mac"] = Mac.Value;
        fields["lang"] = Languages.Code(Languages.Current); // so the server formats its reply for the language we show
        var payload = JsonSerializer.Serialize(fields);
        using var content = new StringContent(payload, Encoding.UTF8, "application/json");

        try
        {
            using var response = await (slow ? Uploads : Client).PostAsync(new Uri(Site, path), content);
            var received = await response.Content.ReadAsStringAsync();

            if (!response.IsSuccessStatusCode)
                throw new Failure(Problem(received) ?? Localized.L.Errors.Generic, FullOf(received), refused: true);

            try
            {
                return JsonDocument.Parse(received);
            }
            catch (JsonException) // a proxy that returns a web page instead of the license record
            {
                throw new Failure(Localized.L.Errors.Generic);
            }
        }
        catch (Failure)
        {
            throw;
        }
        catch
        {
            // Connection refused, DNS trouble, a timeout: the server could not be reached.
            throw new Failure(Localized.L.Errors.Offline);
        }
    }

    /// <summary>
    /// Null when the body isn't JSON or has no string "error".
    /// </summary>
    private static string? Problem(string text)
    {
        try
        {
            using var reply = JsonDocument.Parse(text);
            return reply.RootElement.TryGetProperty("error", out var message) && message.ValueKind == JsonValueKind.String
                ? message.GetString()
                : null;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>The full key a refusal names, so the app can offer to use it. Null when none is named or the reply does not read.</summary>
    private static FullKey? FullOf(string text)
    {
        try
        {
            using var reply = JsonDocument.Parse(text);
            if (!reply.RootElement.TryGetProperty("full", out var full) || full.ValueKind != JsonValueKind.Object)
                return null;

            // A non-string "email" makes GetString throw, so the whole full key reads as null.
            return new(full.TryGetProperty("email", out var address) ? address.GetString() ?? "" : "",
                       ComputersIn(full));
        }
        catch
        {
            return null;
        }
    }

    /// <summary>The computers a holder lists, or none.</summary>
    private static Computer[] ComputersIn(JsonElement holder) =>
        holder.TryGetProperty("computers", out var list) && list.ValueKind == JsonValueKind.Array
            ? list.EnumerateArray().Select(ComputerItem).OfType<Computer>().ToArray()
            : [];

    /// <summary>One string field of a serialized object, or none when it is absent or not a string.</summary>
    private static string? Field(JsonElement item, string name) =>
        item.TryGetProperty(name, out var text) && text.ValueKind == JsonValueKind.String ? text.GetString() : null;

    /// <summary>When a field holds a timestamp, as an instant; null when it is missing or does not read as one.</summary>
    private static DateTimeOffset? When(JsonElement item, string name) =>
        DateTimeOffset.TryParse(Field(item, name), System.Globalization.CultureInfo.InvariantCulture,
            System.Globalization.DateTimeStyles.None, out var stamp) ? stamp : null;

    /// <summary>
    /// Entries without a string id are skipped. "this" counts only when literally true.
    /// </summary>
    private static Computer? ComputerItem(JsonElement item) => Field(item, "id") is not { } id ? null : new(
        id,
        Field(item, "name"),
        Field(item, "model"),
        Field(item, "platform"),
        When(item, "added"),
        When(item, "lastSeen"),
        item.TryGetProperty("this", out var current) && current.ValueKind == JsonValueKind.True
    );

    /// <summary>
    /// A missing address becomes empty, so Title always has a last resort.
    /// </summary>
    private static FamilyPc? FamilyItem(JsonElement item) => Field(item, "id") is not { } id ? null : new(
        id,
        Field(item, "name"),
        Field(item, "email") ?? "",
        Field(item, "computer"),
        Field(item, "model"),
        Field(item, "platform")
    );

    /// <summary>
    /// The prices as the server formats them: <c>One</c> for one computer, <c>Five</c> for
    /// five, and <c>Upgrade</c> for moving from one computer to five.
    /// </summary>
    public sealed record PriceList(string One, string Five, string Upgrade);

    // INotifyPropertyChanged boilerplate

    private void Changed([CallerMemberName] string name = "") => PropertyChanged?.Invoke(this, new(name));

    /// <summary>
    /// A reply that did not arrive, or a refusal with its reason. <see cref="Full"/> carries the
    /// full key when the server names one, and <see cref="Refused"/> tells whether the server
    /// answered and refused, rather than the line dropping.
    /// </summary>
    public sealed class Failure(string message, FullKey? full = null, bool refused = false) : Exception(message)
    {
        /// <summary>The full key and its computers, when the server named them with its refusal.</summary>
        public FullKey? Full { get; } = full;

        /// <summary>
        /// Whether the server answered and refused, rather than the line dropping before a word.
        /// A transport failure says nothing about the key.
        /// </summary>
        public bool Refused { get; } = refused;
    }

    /// <summary>The key's record on the server: its address, how many seats it covers, its computers and the family computers.</summary>
    public sealed record KeyList(string Email, int Seats, Computer[] List, FamilyPc[] Family);

    /// <summary>
    /// One computer as the server lists it: its id, the name it was given, the model and platform
    /// it reports, when it was added and last seen, and whether it is this computer.
    /// </summary>
    public sealed record Computer(string Id, string? Name, string? Model, string? Platform,
        DateTimeOffset? Added, DateTimeOffset? LastSeen, bool This = false);

    /// <summary>
    /// One computer of the family key as the server lists it: the display name it was given and
    /// the address it belongs to, plus the computer's own name, model and platform.
    /// </summary>
    public sealed record FamilyPc(string Id, string? Name, string Email, string? Computer, string? Model, string? Platform)
    {
        /// <summary>The name when there is one, otherwise the computer's own, otherwise its address.</summary>
        public string Title => Name ?? Computer ?? Email;
    }

    /// <summary>The full key and its computers, as the server reports it when an activation is turned away.</summary>
    public sealed record FullKey(string Email, Computer[] Computers);

    /// <summary>
    /// An activation the server turned away, naming the full key and the computers using it.
    /// </summary>
    public sealed class KeyFull(string key, FullKey full, string message) : Exception(message)
    {
        /// <summary>The key that was typed in and refused.</summary>
        public string Key { get; } = key;

        public FullKey Full { get; } = full;
    }

    /// <summary>Which plan to buy: one computer or five.</summary>
    public enum Plan
    {
        One,

        /// <summary>Five computers, and the family key those five are the seats of.</summary>
        Five,
    }
}
