using System.Net.Http.Json;
using Cortex.Core.Net;
using Cortex.Wire.SpeechServer;

namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>
/// The cloud's side of the speech server download over the assistant's API: the bundle for this
/// PC (<c>GET speech-server/bundle?platform=win-x64</c>; a refusal comes back with its reason) and the
/// download's reports (<c>POST speech-server/bundle/events</c>).
/// </summary>
public sealed class SpeechServerBundleApi(ApiClient api) : ISpeechServerBundleApi
{
    public async Task<SpeechServerBundle> BundleAsync(CancellationToken ct)
    {
        using var response = await api.SendAsync(HttpMethod.Get,
            Path("bundle") + "?platform=" + SpeechServerWire.WinX64, null, ct).ConfigureAwait(false);
        if (response.IsSuccessStatusCode)
        {
            return (await response.Content.ReadFromJsonAsync<SpeechServerBundle>(ct).ConfigureAwait(false))!;
        }
        // A refusal names its reason; any other failure is the service's and throws as one.
        SpeechServerRefusal? refusal = null;
        if ((int)response.StatusCode is >= 400 and < 500)
        {
            try
            {
                refusal = await response.Content.ReadFromJsonAsync<SpeechServerRefusal>(ct).ConfigureAwait(false);
            }
            catch (System.Text.Json.JsonException)
            {
                // No reason given.
            }
        }
        if (refusal is null)
        {
            response.EnsureSuccessStatusCode();
        }
        throw new SpeechServerBundleRefused(Refusal(refusal!.Reason));
    }

    public async Task PostAsync(SpeechServerDownloadEventRequest sent, CancellationToken ct)
    {
        using var response = await api.SendAsync(HttpMethod.Post, Path("events"), sent, ct).ConfigureAwait(false);
        response.EnsureSuccessStatusCode();
    }

    /// <summary>The wire's route by name, as a path under the API's base address.</summary>
    private static string Path(string route) => SpeechServerWire.Routes[route].Split(' ', 2)[1].TrimStart('/');

    /// <summary>The wire's refusal reason as the download reads it; an unknown one reads as unavailable.</summary>
    public static SpeechServerBundleRefusal Refusal(string reason) => reason switch
    {
        "invalid" => SpeechServerBundleRefusal.Invalid,
        "not_enabled" => SpeechServerBundleRefusal.NotForYou,
        "no_bundle" => SpeechServerBundleRefusal.NoBundle,
        "not_issued" => SpeechServerBundleRefusal.NotIssued,
        _ => SpeechServerBundleRefusal.Unavailable,
    };
}
