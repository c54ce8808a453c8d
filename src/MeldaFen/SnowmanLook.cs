using System.Text.Json;
using System.Text.Json.Nodes;

namespace MeldaFen;

/// <summary>What a snowman wears: a hat, a face, what it holds and what it has on.</summary>
public sealed record SnowmanLook(SnowmanHat? Hat, SnowmanFace Face, SnowmanArms Arms, SnowmanOutfit? Outfit)
{
    /// <summary>The plain snowman: the classic face, stick arms, nothing on.</summary>
    public static readonly SnowmanLook Classic = new(null, SnowmanFace.Classic, SnowmanArms.Sticks, null);

    /// <summary>The name an item is stored and sent as: "topHat", "starEyes".</summary>
    public static string Raw<T>(T value) where T : struct, Enum
    {
        string name = value.ToString();
        return char.ToLowerInvariant(name[0]) + name[1..];
    }

    public static T? Parse<T>(string? raw) where T : struct, Enum
    {
        foreach (T value in Enum.GetValues<T>())
            if (Raw(value) == raw) return value;
        return null;
    }

    public static string Item(SnowmanHat hat) => "hat:" + Raw(hat);
    public static string Item(SnowmanFace face) => "face:" + Raw(face);
    public static string Item(SnowmanArms arms) => "arms:" + Raw(arms);
    public static string Item(SnowmanOutfit outfit) => "outfit:" + Raw(outfit);

    /// <summary>Worn round the neck, rather than over the body.</summary>
    public static bool OnNeck(SnowmanOutfit outfit) => outfit is SnowmanOutfit.Scarf or SnowmanOutfit.StripedScarf
        or SnowmanOutfit.BowTie or SnowmanOutfit.Tie or SnowmanOutfit.Lights or SnowmanOutfit.Bandana;

    public JsonNode ToJson()
    {
        var json = new JsonObject { ["face"] = Raw(Face), ["arms"] = Raw(Arms) };
        if (Hat is { } hat) json["hat"] = Raw(hat);
        if (Outfit is { } outfit) json["outfit"] = Raw(outfit);
        return json;
    }

    public static SnowmanLook? FromJson(JsonElement json)
    {
        string? Text(string key) =>
            json.TryGetProperty(key, out var value) && value.ValueKind == JsonValueKind.String ? value.GetString() : null;
        return new SnowmanLook(Parse<SnowmanHat>(Text("hat")), Parse<SnowmanFace>(Text("face")) ?? SnowmanFace.Classic,
            Parse<SnowmanArms>(Text("arms")) ?? SnowmanArms.Sticks, Parse<SnowmanOutfit>(Text("outfit")));
    }
}
