using System.Text.Json;
using System.Text.Json.Nodes;

namespace Cortex.Windows.Storage;

/// <summary>
/// The app's saved settings: one JSON object in a file, values by key. Reads come from memory;
/// every change rewrites the file whole (through a temporary file, so a crash leaves the old one).
/// A missing or unreadable file reads as no settings, and the next change writes a fresh one.
/// </summary>
public sealed class JsonSettingsStore
{
    private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web) { WriteIndented = true };

    private readonly object gate = new();
    private readonly JsonObject values;

    /// <summary>The settings at <paramref name="path"/>, by default <see cref="CortexPaths.Settings"/>.</summary>
    public JsonSettingsStore(string? path = null)
    {
        Path = path ?? CortexPaths.Settings;
        values = Load(Path);
    }

    /// <summary>The settings file.</summary>
    public string Path { get; }

    /// <summary>The value saved under <paramref name="key"/>, or <paramref name="fallback"/> when there is none or it is not a <typeparamref name="T"/>.</summary>
    public T Get<T>(string key, T fallback)
    {
        lock (gate)
        {
            if (values[key] is not { } node)
                return fallback;
            try
            {
                return node.Deserialize<T>(Json) is { } value ? value : fallback;
            }
            catch (Exception e) when (e is JsonException or InvalidOperationException or NotSupportedException or FormatException)
            {
                return fallback;
            }
        }
    }

    /// <summary>Saves <paramref name="value"/> under <paramref name="key"/>; null removes the key.</summary>
    public void Set<T>(string key, T value)
    {
        lock (gate)
        {
            if (value is null)
                values.Remove(key);
            else
                values[key] = JsonSerializer.SerializeToNode(value, Json);
            Save();
        }
    }

    /// <summary>
    /// Whether a translation opens by introducing the assistant: the saved choice under the
    /// translation intro's key ("on" or "off"), else whether <paramref name="fallback"/> greets.
    /// </summary>
    public bool ResolveTranslateIntro(Cortex.Wire.Sessions.SessionIntroStates fallback) =>
        Get<string?>(Cortex.Core.Sessions.Translate.TranslateIntro.Key, null) switch
        {
            "off" => false,
            "on" => true,
            _ => fallback == Cortex.Wire.Sessions.SessionIntroStates.Greeted,
        };

    /// <summary>Forgets <paramref name="key"/>.</summary>
    public void Remove(string key)
    {
        lock (gate)
        {
            if (values.Remove(key))
                Save();
        }
    }

    private static JsonObject Load(string path)
    {
        try
        {
            return File.Exists(path) && JsonNode.Parse(File.ReadAllText(path)) is JsonObject saved ? saved : new JsonObject();
        }
        catch (JsonException)
        {
            return new JsonObject();
        }
    }

    private void Save()
    {
        Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path))!);
        var temporary = Path + ".tmp";
        File.WriteAllText(temporary, values.ToJsonString(Json));
        File.Move(temporary, Path, overwrite: true);
    }
}
