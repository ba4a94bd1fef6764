using System.Text.Json;
using System.Text.Json.Serialization;

namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>A speech server's MANIFEST.json: its version, whether it needs a license, whether its models come separately, and the Ryzen AI Software it was built for.</summary>
public sealed record SpeechServerManifest
{
    public const string FileName = "MANIFEST.json";

    [JsonPropertyName("version")]
    public string Version { get; init; }

    [JsonPropertyName("licensed")]
    public bool Licensed { get; init; }

    [JsonPropertyName("separate_models")]
    public bool SeparateModels { get; init; }

    [JsonPropertyName("ryzen_ai")]
    public string RyzenAi { get; init; }

    /// <summary>The folder the manifest was read from.</summary>
    [JsonIgnore]
    public string Folder { get; init; }

    /// <summary>The manifest in that folder; null when there is none or it can't be read.</summary>
    public static SpeechServerManifest? Read(string folder)
    {
        var path = Path.Combine(folder, FileName);
        if (!File.Exists(path)) return null;
        try
        {
            var read = JsonSerializer.Deserialize<SpeechServerManifest>(File.ReadAllText(path));
            return read is { Version: not null } ? read with { Folder = folder } : null;
        }
        catch (JsonException)
        {
            return null;
        }
    }
}
