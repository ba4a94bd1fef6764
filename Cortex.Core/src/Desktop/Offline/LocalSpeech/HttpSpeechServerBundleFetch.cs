/*
 * Opens the bundle download as a stream, sending a Range header from the given byte when part of
 * it is already on disk. A refusal is returned as a value carrying the status code and reason
 * phrase rather than thrown. On success the response is left open, because the returned body reads
 * from it.
 */
using System.Net;
using System.Net.Http.Headers;

namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>Gets the bundle's bytes over HTTP, asking for the rest of the file when some of it is already here.</summary>
public sealed class HttpSpeechServerBundleFetch(HttpClient http) : ISpeechServerBundleFetch
{
    public async Task<SpeechServerFetch> OpenAsync(Uri url, long from, CancellationToken ct)
    {
        using var ask = new HttpRequestMessage(HttpMethod.Get, url);
        // An open-ended range: everything from this byte to the end of the file.
        if (from > 0) ask.Headers.Range = new RangeHeaderValue(from, null);
        // Returns once the headers arrive, so the body streams instead of being held in memory.
        var answer = await http.SendAsync(ask, HttpCompletionOption.ResponseHeadersRead, ct).ConfigureAwait(false);
        var status = (int)answer.StatusCode;
        if (!answer.IsSuccessStatusCode)
        {
            var reason = answer.ReasonPhrase;
            answer.Dispose();
            return new(SpeechServerFetchAnswer.Refused, null, 0, status, reason);
        }
        // For 206 the total comes from Content-Range, or else from the start byte plus the part's
        // length: resuming at 1000 with a length of 4000 gives 5000. For any other success it is
        // the whole body's length, or 0 when that is not given.
        var total = answer.StatusCode == HttpStatusCode.PartialContent
            ? answer.Content.Headers.ContentRange?.Length ?? from + (answer.Content.Headers.ContentLength ?? 0)
            : answer.Content.Headers.ContentLength ?? 0;
        var body = await answer.Content.ReadAsStreamAsync(ct).ConfigureAwait(false);
        return new(SpeechServerFetchAnswer.Served, body, total, status, null);
    }
}
