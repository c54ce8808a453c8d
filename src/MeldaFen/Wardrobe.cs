using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace MeldaFen;

/// What the snowman and the tree may wear: the free items, the ones the customer owns, or all
/// of them once everything is unlocked. Kept in preferences so it still stands offline, and
/// refreshed from the shop while a license is active.
internal sealed class Wardrobe
{
    public static readonly Wardrobe Shared = new();

    /// Items that are never locked.
    public static readonly HashSet<string> Free = new()
    {
        "hat:topHat", "hat:bobble",
        "face:classic", "face:happy",
        "arms:sticks", "arms:mittens",
        "outfit:scarf", "outfit:bowTie",
        "topper:star", "topper:snowflake",
        "trim:baubles", "trim:lights",
    };

    /// Every item there is, snowman and tree alike.
    public static IReadOnlyList<string> Everything { get; } = (IReadOnlyList<string>)
    [
        .. Enum.GetValues<SnowmanHat>().Select(SnowmanLook.Item),
        .. Enum.GetValues<SnowmanFace>().Select(SnowmanLook.Item),
        .. Enum.GetValues<SnowmanArms>().Select(SnowmanLook.Item),
        .. Enum.GetValues<SnowmanOutfit>().Select(SnowmanLook.Item),
        .. Enum.GetValues<TreeTopper>().Select(Item),
        .. Enum.GetValues<TreeTrim>().Select(Item),
    ];

    public static string Item(TreeTopper topper) => $"topper:{SnowmanLook.Raw(topper)}";
    public static string Item(TreeTrim trim) => $"trim:{SnowmanLook.Raw(trim)}";

    private const string OwnedKey = "ownedItems", AllKey = "allItems";
    private const string GiftDayKey = "itemGiftDay";

    private HashSet<string> _owned;

    /// The price line for unlocking everything, as the shop reports it.
    public string Price { get; private set; } = "$3.99";

    public License? License { get; set; }
    public bool All { get; private set; }
    public IReadOnlySet<string> Owned => _owned;
    public event Action? Changed;

    private Wardrobe()
    {
        All = Prefs.Bool(AllKey);
        _owned = (Prefs.Get<string[]>(OwnedKey) ?? Array.Empty<string>()).ToHashSet();
    }

    /// Can the snowman put this on?
    public bool Has(string item) => All || Free.Contains(item) || _owned.Contains(item);

    /// How many items are still locked. Zero when everything is theirs.
    public int LockedLeft => All ? 0 : Everything.Count(item => !Has(item));

    /// <summary>
    /// This holds only while every Free item also appears in Everything. For example, 30 items with
    /// 12 free gives 18.
    /// </summary>
    public static int LockedCount => Everything.Count - Free.Count;

    /// When the shop was last asked.
    private DateTime _refreshedAt = DateTime.MinValue;

    /// Asks the shop what the license opens, at most every twenty seconds unless asked now.
    public async Task Refresh(bool now = false)
    {
        var license = License;
        if (license is not { Active: true }) return;
        // The check uses <=, so a request exactly twenty seconds after the last one is still
        // skipped.
        if (!now && DateTime.UtcNow - _refreshedAt <= TimeSpan.FromSeconds(20)) return;
        // The time is stamped before the request, so a failed or offline request also counts
        // against the twenty-second limit.
        _refreshedAt = DateTime.UtcNow;
        try
        {
            using var doc = await license.PostJson("api/items", null);
            var root = doc.RootElement;
            var all = root.TryGetProperty("all", out var a) && a.ValueKind == JsonValueKind.True;
            // This is worked out before All is overwritten, so it is true only on a change from
            // false to true, and the card shows once per unlock.
            var opened = all && !All;
            All = all;
            // The owned set is replaced only when the reply carries an array, and entries that are
            // not strings are dropped.
            if (root.TryGetProperty("owned", out var owned) && owned.ValueKind == JsonValueKind.Array)
                _owned = owned.EnumerateArray()
                    .Where(item => item.ValueKind == JsonValueKind.String)
                    .Select(item => item.GetString()!).ToHashSet();
            // What unlocking everything costs, as the shop sells it.
            if (root.TryGetProperty("price", out var price) && price.ValueKind == JsonValueKind.String)
                Price = price.GetString() ?? Price;
            // Saving comes before Changed, so listeners that read preferences see the new state.
            Save();
            Changed?.Invoke();
            if (opened)
            {
                // Whether the unlock arrived while a checkout started here was still being watched.
                Analytics.Capture("items unlocked all", new() { ["after_click"] = _watching is null ? "no" : "yes" });
                UnlockedAllCard.Present();
            }
        }
        catch { /* offline: what's known from before still stands */ }
    }

    /// Asks the shop for one more locked item, free, for today. Returns which item.
    public async Task<string?> ClaimToday()
    {
        var license = License;
        // No request is sent when nothing is left to give.
        if (license is not { Active: true } || All || LockedLeft == 0) return null;
        try
        {
            // The day is the customer's own local day.
            using var doc = await license.PostJson("api/items/gift",
                new JsonObject { ["day"] = Today, ["items"] = 2 });
            if (!doc.RootElement.TryGetProperty("item", out var giftItem) || giftItem.ValueKind != JsonValueKind.String)
                return null;
            var item = giftItem.GetString();
            // Names the app doesn't know are refused, and a null name fails this check too, so
            // item is a known string below.
            if (!Everything.Contains(item)) return null;
            _owned.Add(item!);
            Save();
            // The day is recorded only after the item is stored, so a failed claim leaves
            // ClaimedToday false.
            Prefs.Set(GiftDayKey, Today);
            Changed?.Invoke();
            return item;
        }
        catch { return null; /* offline: nothing given, and never remembered as given */ }
    }

    /// Whether today's gift was already handed out, remembered even offline.
    public bool ClaimedToday => Prefs.String(GiftDayKey) == Today;

    /// <summary>
    /// This is the local calendar day, formatted with the invariant culture so the key reads the
    /// same under any system locale.
    /// </summary>
    public static string Today => DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

    /// The watch started by the last unlock-all click, or null when nobody is waiting for it.
    private CancellationTokenSource? _watching;

    /// Open the shop on the unlock-all offer, and keep looking for the answer afterwards, quietly.
    public async Task UnlockAll(string place)
    {
        var license = License;
        if (license == null) return;
        Analytics.Capture("unlock all clicked", new() { ["from"] = place });
        // Nothing here catches a failed request, so an error ends the call before any watch
        // starts.
        using (var doc = await license.PostJson("api/items/unlock", new JsonObject
        {
            ["from"] = place,
        }))
        {
            if (doc.RootElement.TryGetProperty("url", out var url) && url.ValueKind == JsonValueKind.String)
                Web.Open(url.GetString());
        }
        // Only the newest click polls. An earlier loop sees the cancel at its next delay and
        // returns.
        _watching?.Cancel();
        var watching = new CancellationTokenSource();
        _watching = watching;
        // Ten minutes of five-second checks, then stop.
        for (var step = 0; step < 120; step++)
        {
            try { await Task.Delay(TimeSpan.FromSeconds(5), watching.Token); }
            catch (TaskCanceledException) { return; }
            // now: true bypasses the twenty-second limit. 120 steps of 5 seconds is 600 seconds.
            await Refresh(now: true);
            if (All) break;
        }
        // The field is cleared only if no newer click has replaced this watch.
        if (ReferenceEquals(_watching, watching)) _watching = null;
    }

    private void Save()
    {
        Prefs.Set(AllKey, All);
        // Ordinal sorting keeps the stored array the same whatever order the set holds.
        Prefs.Set(OwnedKey, _owned.OrderBy(item => item, StringComparer.Ordinal).ToArray());
    }
}
