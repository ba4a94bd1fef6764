using System.Net.Http.Json;
using Cortex.Core.Desktop.Offline.LocalSpeech;

namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// The booth's voice: a line rendered by the Aura voice on the local voice server, streamed back
/// as 16 kHz 16-bit mono PCM while it is made.
/// </summary>
public sealed class PhotoBoothAura(HttpClient http, TimeSpan? most = null)
{
    /// <summary>The rate of the PCM handed out.</summary>
    public const int Rate = 16_000;

    /// <summary>
    /// Renders <paramref name="text"/> in <paramref name="model"/>, handing each piece of PCM to
    /// <paramref name="audio"/> as it comes. Null when the whole line came; otherwise why it did
    /// not ("timeout", "status_503", "unreachable", "empty"). Cancellation by the caller is thrown.
    /// </summary>
    public async Task<string?> StreamAsync(LocalVoiceConfig config, string model, string text,
        Action<ReadOnlyMemory<byte>> audio, CancellationToken ct)
    {
        using var limit = CancellationTokenSource.CreateLinkedTokenSource(ct);
        if (most is { } longest) limit.CancelAfter(longest);
        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Post, Address(config, model))
            {
                Content = JsonContent.Create(new { text }),
            };
            using var response = await http.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, limit.Token)
                .ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
                return "status_" + (int)response.StatusCode;
            await using var body = await response.Content.ReadAsStreamAsync(limit.Token).ConfigureAwait(false);
            var buffer = new byte[8192];
            long total = 0;
            // A sample is two bytes: an odd byte waits for its partner in the next read.
            int carry = 0;
            int read;
            while ((read = await body.ReadAsync(buffer.AsMemory(carry), limit.Token).ConfigureAwait(false)) > 0)
            {
                int have = carry + read;
                int whole = have & ~1;
                if (whole > 0) audio(buffer.AsMemory(0, whole).ToArray());
                total += whole;
                carry = have - whole;
                if (carry == 1) buffer[0] = buffer[whole];
            }
            return total == 0 ? "empty" : null;
        }
        catch (OperationCanceledException) when (!ct.IsCancellationRequested)
        {
            return "timeout";
        }
        catch (HttpRequestException)
        {
            return "unreachable";
        }
        catch (IOException)
        {
            return "unreachable";
        }
    }

    /// <summary>The speak address with the voice and the raw PCM format asked for.</summary>
    public static Uri Address(LocalVoiceConfig config, string model)
    {
        var url = config.Url.ToString();
        var join = url.Contains('?') ? "&" : "?";
        return new Uri($"{url}{join}model={Uri.EscapeDataString(model)}&encoding=linear16&sample_rate={Rate}&container=none");
    }
}
