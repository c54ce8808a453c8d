using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace MeldaFen;

/// <summary>
/// Everything the app remembers, as one JSON file of keys and values in this user's data folder.
/// Safe from any thread; every change is written at once. Setting a key to null removes it.
/// </summary>
public static class Prefs
{
    static readonly object Gate = new();
    static readonly JsonSerializerOptions Options = new() { IncludeFields = true };
    static JsonObject _values = new();

    static Prefs() => Open(Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MeldaFen"));

    public static string DataFolder { get; private set; } = "";

    static string File_ => Path.Combine(DataFolder, "prefs.json");

    /// <summary>Read the values kept in a folder, and keep them there from now on.</summary>
    public static void Open(string folder)
    {
        lock (Gate)
        {
            DataFolder = folder;
            try { _values = JsonNode.Parse(File.ReadAllText(File_)) as JsonObject ?? new(); }
            catch { _values = new(); }
        }
    }

    public static string? String(string key) =>
        Get<JsonElement?>(key) is { ValueKind: JsonValueKind.String } text ? text.GetString() : null;

    public static bool Bool(string key) => Get<JsonElement?>(key) is { ValueKind: JsonValueKind.True };

    public static double? Number(string key) =>
        Get<JsonElement?>(key) is { ValueKind: JsonValueKind.Number } number ? number.GetDouble() : null;

    public static T? Get<T>(string key)
    {
        lock (Gate)
        {
            try { return _values[key] is { } node ? node.Deserialize<T>(Options) : default; }
            catch (Exception) { return default; }
        }
    }

    public static void Set(string key, string? value) => Set<string?>(key, value);

    public static void Set<T>(string key, T value)
    {
        lock (Gate)
        {
            if (value is null) _values.Remove(key);
            else _values[key] = value is DateTime time
                ? JsonValue.Create(time.ToUniversalTime())
                : JsonSerializer.SerializeToNode(value, Options);
            try
            {
                Directory.CreateDirectory(DataFolder);
                string temporary = File_ + ".new";
                File.WriteAllText(temporary, _values.ToJsonString());
                File.Move(temporary, File_, overwrite: true);
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }
    }
}
