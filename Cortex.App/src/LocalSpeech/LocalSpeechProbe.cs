using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.LocalSpeech;

namespace Cortex.App.LocalSpeech;

/// <summary>
/// Finds out which ways this PC can listen and speak on its own: the on-device model, and the
/// speech and voice servers on this computer. A server that refuses the connection is a definite
/// no; one that does not answer within <see cref="Wait"/> gives no verdict.
/// </summary>
public static class LocalSpeechProbe
{
    /// <summary>How long one server may take to answer.</summary>
    public static readonly TimeSpan Wait = TimeSpan.FromSeconds(3);

    private static readonly HttpClient Shared = new();

    /// <summary>
    /// Asks the listening server, then the speaking one (the same answer when both share an
    /// address). <paramref name="http"/> null uses a client of the probe's own.
    /// </summary>
    public static async Task<LocalSpeechPaths> CheckAsync(
        LocalSpeechSettings speech,
        string language,
        LocalVoiceConfig? voice,
        Func<bool> deviceModelInstalled,
        HttpClient? http,
        CancellationToken cancel)
    {
        var client = http ?? Shared;
        var answers = await AnswersAsync(client, speech.Url, cancel).ConfigureAwait(false);
        var speaks = voice is null
            ? false
            : voice.Url == speech.Url
                ? answers == true
                : await AnswersAsync(client, voice.Url, cancel).ConfigureAwait(false) == true;
        return new LocalSpeechPaths(deviceModelInstalled(), answers == true, speaks, answers);
    }

    /// <summary>True when the server answers at all, false when it refuses, null when it stays silent.</summary>
    private static async Task<bool?> AnswersAsync(HttpClient client, Uri url, CancellationToken cancel)
    {
        using var wait = CancellationTokenSource.CreateLinkedTokenSource(cancel);
        wait.CancelAfter(Wait);
        try
        {
            using var response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, wait.Token)
                .ConfigureAwait(false);
            return true;
        }
        catch (HttpRequestException)
        {
            return false;
        }
        catch (OperationCanceledException) when (!cancel.IsCancellationRequested)
        {
            return null;
        }
    }
}
