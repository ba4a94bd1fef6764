using System.Net.Http.Json;
using Cortex.Core.Audio;

namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>
/// Speaks a line with Aura on the voice server on this computer: a Deepgram-style
/// <c>POST v1/speak?model=…</c> with the text, answered with the spoken line as a WAV clip.
/// </summary>
public sealed class LocalAuraClient(HttpClient http)
{
    /// <summary>The Aura voice used when the settings name none.</summary>
    public const string DefaultModel = "aura-2-thalia-en";

    /// <summary>The sample rate the server is asked to speak at.</summary>
    public const int SampleRate = 24_000;

    /// <summary>
    /// The Aura model for a voice setting: an Aura model name as it is, a plain voice name as its
    /// English Aura 2 model ("orion" is "aura-2-orion-en"), and none or the default voice as <see cref="DefaultModel"/>.
    /// </summary>
    public static string ModelFor(string? voice)
    {
        var name = voice?.Trim().ToLowerInvariant();
        if (string.IsNullOrEmpty(name) || name == "default") return DefaultModel;
        return name.StartsWith("aura-", StringComparison.Ordinal) ? name : $"aura-2-{name}-en";
    }

    /// <summary>The line spoken in <paramref name="model"/>'s voice; a failure says why instead of throwing.</summary>
    public async Task<LocalAuraSpeech> SpeakAsync(LocalVoiceConfig config, string model, string line, CancellationToken ct)
    {
        var url = new Uri(config.Url,
            $"v1/speak?model={Uri.EscapeDataString(model)}&encoding=linear16&container=wav&sample_rate={SampleRate}");
        try
        {
            using var response = await http.PostAsJsonAsync(url, new { text = line }, ct).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
                return new LocalAuraSpeech(null, $"status={(int)response.StatusCode}");
            var bytes = await response.Content.ReadAsByteArrayAsync(ct).ConfigureAwait(false);
            return bytes.Length == 0
                ? new LocalAuraSpeech(null, "empty")
                : new LocalAuraSpeech(new AudioClip(bytes, AudioEncoding.Wav, SampleRate), null);
        }
        catch (HttpRequestException e)
        {
            return new LocalAuraSpeech(null, "unreachable " + e.Message);
        }
        catch (TaskCanceledException) when (!ct.IsCancellationRequested)
        {
            return new LocalAuraSpeech(null, "timeout");
        }
    }
}

/// <summary>A line Aura spoke: its clip, or why there is none.</summary>
public sealed record LocalAuraSpeech(AudioClip? Clip, string? Failure);
