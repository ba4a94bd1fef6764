using System.Globalization;
using System.Net.Http.Json;
using Cortex.Core.Audio;

namespace Cortex.Core.Voice;

/// <summary>
/// The assistant's speech over HTTP: <c>POST v1/tts</c> speaks a text in a voice, <c>GET v1/hold-music/{track}/sample</c>
/// fetches a hold-music sample. The answer's content type says how the clip is encoded (WAV, MP3, else raw
/// 16-bit PCM at the rate asked for, or the server's <c>X-Sample-Rate</c>).
/// </summary>
public sealed class TtsClient : ITtsClient
{
    /// <summary>The rate assumed for raw PCM when neither the request nor the answer names one.</summary>
    public const int DefaultSampleRate = 24_000;

    private readonly HttpClient http;

    /// <param name="http">Addressed at the assistant's API (its BaseAddress) and signed in.</param>
    public TtsClient(HttpClient http) => this.http = http;

    public async Task<AudioClip> SpeakAsync(string text, string voice, int? sampleRate = null, SpeakTuning? tuning = null,
        CancellationToken ct = default)
    {
        using var response = await http.PostAsJsonAsync("v1/tts", new Dictionary<string, object?>
        {
            ["text"] = text,
            ["voice"] = voice,
            ["sample_rate"] = sampleRate,
            ["speed"] = (tuning ?? new SpeakTuning()).Speed,
        }, ct).ConfigureAwait(false);
        return await ClipAsync(response, sampleRate, ct).ConfigureAwait(false);
    }

    public async Task<AudioClip> HoldMusicSampleAsync(string track, CancellationToken ct = default)
    {
        using var response = await http.GetAsync("v1/hold-music/" + Uri.EscapeDataString(track) + "/sample", ct)
            .ConfigureAwait(false);
        return await ClipAsync(response, null, ct).ConfigureAwait(false);
    }

    private static async Task<AudioClip> ClipAsync(HttpResponseMessage response, int? asked, CancellationToken ct)
    {
        response.EnsureSuccessStatusCode();
        var bytes = await response.Content.ReadAsByteArrayAsync(ct).ConfigureAwait(false);
        var encoding = response.Content.Headers.ContentType?.MediaType switch
        {
            "audio/wav" or "audio/x-wav" or "audio/wave" => AudioEncoding.Wav,
            "audio/mpeg" or "audio/mp3" => AudioEncoding.Mp3,
            _ => AudioEncoding.Pcm16,
        };
        var rate = response.Headers.TryGetValues("X-Sample-Rate", out var values)
                   && int.TryParse(values.FirstOrDefault(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var told)
            ? told
            : asked ?? DefaultSampleRate;
        return new AudioClip(bytes, encoding, rate);
    }
}
