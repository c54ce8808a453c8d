/*
 * Converts delivery records to and from JSON: each record's ToJson builds a System.Text.Json node
 * tree, and its static From or Parse reads a JsonElement back. Delivery.Parse hands "cargo" to
 * Cargo.From, which passes "tree" and "snowman" to SentTree.From and SentSnowman.From. Fields that
 * are missing or of the wrong kind fall back to defaults or are clamped. Only a few missing parts
 * make a reader return null for the whole item.
 */
namespace MeldaFen;

using System.Text.Json;

using Nodes = System.Text.Json.Nodes;

/// A tree the friend sent: the same proportions, re-poured at their window. Plus everything else
/// the pour needed, so the unsave reassembles *this* tree exactly.
internal sealed record SentTree(TreeLook Look, ulong Seed, byte[] Depths, byte Cap)
{
    public Nodes.JsonObject ToJson()
    {
        var look = new Nodes.JsonObject { ["level"] = Look.Level };
        // The topper is written only when set, and From reads an absent topper as null.
        if (Look.Topper is { } t) look["topper"] = SnowmanLook.Raw(t);
        look["trims"] = new Nodes.JsonArray(Look.Trims.Select(trim => (Nodes.JsonNode?)SnowmanLook.Raw(trim)).ToArray());
        return new() {
            ["look"] = look,
            ["seed"] = Seed,
            ["depths"] = new Nodes.JsonArray(Depths.Select(depth => (Nodes.JsonNode?)(int)depth).ToArray()),
            ["cap"] = (int)Cap
        };
    }

    public static SentTree? From(JsonElement json)
    {
        if (json.ValueKind != JsonValueKind.Object
            || !json.TryGetProperty("look", out var look)
            || look.ValueKind != JsonValueKind.Object)
        {
            return null;
        }
        // The level is clamped to a valid index of TreeLook.Heights, so with five heights a sent 9
        // becomes 4. A missing or non-integer level gives 2.
        var level = look.TryGetProperty("level", out var l) && l.TryGetInt32(out var n)
            ? Math.Clamp(n, 0, TreeLook.Heights.Length - 1)
            : 2;
        TreeTopper? topper = look.TryGetProperty("topper", out var t) && t.ValueKind == JsonValueKind.String
            ? SnowmanLook.Parse<TreeTopper>(t.GetString())
            : null;
        // Items that are not strings, or that Parse gives no TreeTrim for, are dropped. Duplicates
        // are removed and the rest sorted, so the sent order does not matter.
        var trims = look.TryGetProperty("trims", out var tr) && tr.ValueKind == JsonValueKind.Array
            ? tr.EnumerateArray()
                .Select(item => item.ValueKind == JsonValueKind.String ? SnowmanLook.Parse<TreeTrim>(item.GetString()) : null)
                .OfType<TreeTrim>()
                .Distinct()
                .OrderBy(trim => trim)
                .ToArray()
            : [];
        // A seed that is missing, negative or not an integer becomes 1.
        var seed = json.TryGetProperty("seed", out var s) && s.TryGetUInt64(out var u) ? u : 1UL;
        // A non-integer item becomes 0 rather than being dropped, so the array keeps its sent
        // length. Values are clamped to a byte, so 300 becomes 255 and -4 becomes 0.
        var depths = json.TryGetProperty("depths", out var d) && d.ValueKind == JsonValueKind.Array
            ? d.EnumerateArray().Select(item => item.TryGetInt32(out var v) ? (byte)Math.Clamp(v, 0, 255) : (byte)0).ToArray()
            : [];
        var cap = json.TryGetProperty("cap", out var c) && c.TryGetInt32(out var k) ? (byte)Math.Clamp(k, 0, 255) : (byte)0;
        return new SentTree(new TreeLook { Level = level, Topper = topper, Trims = trims }, seed, depths, cap);
    }
}

/// A snowman the friend sent.
internal sealed record SentSnowman(double[] Radii, ulong[]? Seeds, double[]? Angles, SnowmanLook? Look)
{
    public Nodes.JsonObject ToJson()
    {
        var obj = new Nodes.JsonObject { ["radii"] = new Nodes.JsonArray(Radii.Select(radius => (Nodes.JsonNode?)radius).ToArray()) };
        if (Seeds is { } s) obj["seeds"] = new Nodes.JsonArray(s.Select(seed => (Nodes.JsonNode?)seed).ToArray());
        if (Angles is { } a) obj["angles"] = new Nodes.JsonArray(a.Select(angle => (Nodes.JsonNode?)angle).ToArray());
        if (Look is { } l) obj["look"] = l.ToJson();
        return obj;
    }

    public static SentSnowman? From(JsonElement json)
    {
        if (json.ValueKind != JsonValueKind.Object
            || !json.TryGetProperty("radii", out var r)
            || r.ValueKind != JsonValueKind.Array)
        {
            return null;
        }
        // Non-numbers are skipped, each radius is clamped to 3..300, and at most the first 12 are
        // kept. For example, [1, "x", 500] becomes [3, 300].
        var radii = r.EnumerateArray().Where(item => item.ValueKind == JsonValueKind.Number)
            .Select(item => Math.Clamp(item.GetDouble(), 3.0, 300.0))
            .Take(12).ToArray();
        // A snowman with no usable radius is rejected.
        if (radii.Length == 0) return null;
        // Unlike radii, seeds and angles are neither clamped nor cut to 12, so their lengths can
        // differ from the radii count. A bad seed becomes 1 and a bad angle 0.
        ulong[]? seeds = json.TryGetProperty("seeds", out var s) && s.ValueKind == JsonValueKind.Array
            ? s.EnumerateArray().Select(item => item.TryGetUInt64(out var v) ? v : 1UL).ToArray()
            : null;
        double[]? angles = json.TryGetProperty("angles", out var a) && a.ValueKind == JsonValueKind.Array
            ? a.EnumerateArray().Select(item => item.ValueKind == JsonValueKind.Number ? item.GetDouble() : 0.0).ToArray()
            : null;
        var look = json.TryGetProperty("look", out var l) && l.ValueKind == JsonValueKind.Object ? SnowmanLook.FromJson(l) : null;
        return new SentSnowman(radii, seeds, angles, look);
    }

    /// <summary>
    /// Compares radii only, element by element and in order. Seeds, angles and look are ignored.
    /// </summary>
    public bool SameShape(SentSnowman other) => Radii.SequenceEqual(other.Radii);
}

/// Everything an unsave carries: the scene's note plus at most one tree, at most one snowman.
internal sealed record Cargo(string? Note = null, SentTree? Tree = null, SentSnowman? Snowman = null)
{
    public bool IsEmpty => Note is null && Tree is null && Snowman is null;

    public Nodes.JsonObject ToJson()
    {
        var obj = new Nodes.JsonObject();
        if (Note is { } note) obj["note"] = note;
        if (Tree is { } tree) obj["tree"] = tree.ToJson();
        if (Snowman is { } sm) obj["snowman"] = sm.ToJson();
        return obj;
    }

    public static Cargo From(JsonElement json)
    {
        if (json.ValueKind != JsonValueKind.Object) return new Cargo();
        var note = json.TryGetProperty("note", out var n) && n.ValueKind == JsonValueKind.String ? n.GetString() : null;
        // A tree or snowman that fails to parse becomes null without discarding the rest of the
        // cargo.
        var tree = json.TryGetProperty("tree", out var t) ? SentTree.From(t) : null;
        var snowman = json.TryGetProperty("snowman", out var s) ? SentSnowman.From(s) : null;
        // An empty or whitespace-only note is stored as null, so a cargo carrying only "  " counts
        // as IsEmpty.
        return new Cargo(string.IsNullOrWhiteSpace(note) ? null : note, tree, snowman);
    }
}

/// One parsed delivery.
internal sealed record Delivery(int Id, string From, Cargo Cargo)
{
    public Nodes.JsonObject ToJson() => new() { ["id"] = Id, ["from"] = From, ["cargo"] = Cargo.ToJson() };

    public static Delivery? Parse(JsonElement json)
    {
        // The id must be an integer that fits in an int. Otherwise the whole delivery is rejected.
        if (json.ValueKind != JsonValueKind.Object
            || !json.TryGetProperty("id", out var id) || !id.TryGetInt32(out var n))
        {
            return null;
        }
        return new Delivery(
            n,
            Text(json, "from") ?? "",
            json.TryGetProperty("cargo", out var cargo) ? MeldaFen.Cargo.From(cargo) : new Cargo());
    }

    /// <summary>
    /// Returns null when the property is absent or is not a string.
    /// </summary>
    public static string? Text(JsonElement json, string name) =>
        json.TryGetProperty(name, out var item) && item.ValueKind == JsonValueKind.String ? item.GetString() : null;
}
