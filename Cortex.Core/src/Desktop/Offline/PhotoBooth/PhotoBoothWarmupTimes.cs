using System.Text.Json;

namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// How long the last warm-up took to each step, in ms from the window opening: the camera, the
/// model's prefill, the face look, the voice, and ready. The next warm-up's progress is measured
/// against them.
/// </summary>
public sealed record PhotoBoothWarmupTimes(long CameraMs, long PrefillMs, long LookMs, long VoiceMs, long ReadyMs)
{
    /// <summary>The times assumed before any warm-up was saved.</summary>
    public static readonly PhotoBoothWarmupTimes Default = new(3_000, 20_000, 5_000, 10_000, 25_000);

    private static readonly JsonSerializerOptions Json = new() { WriteIndented = true };

    /// <summary>The times saved in <paramref name="path"/>; <see cref="Default"/> when there are none or they can't be read.</summary>
    public static PhotoBoothWarmupTimes Load(string path)
    {
        try
        {
            if (!File.Exists(path))
                return Default;
            var times = JsonSerializer.Deserialize<PhotoBoothWarmupTimes>(File.ReadAllText(path));
            // A file with no ready time holds nothing to measure against.
            return times is { ReadyMs: > 0 } ? times : Default;
        }
        catch (Exception error) when (error is IOException or UnauthorizedAccessException or JsonException)
        {
            return Default;
        }
    }

    /// <summary>Writes the times to <paramref name="path"/>, making its folder.</summary>
    public void Save(string path)
    {
        if (Path.GetDirectoryName(path) is { Length: > 0 } folder)
            Directory.CreateDirectory(folder);
        File.WriteAllText(path, JsonSerializer.Serialize(this, Json));
    }
}
