/*
 * Checks how SpeechServerBundleApi turns the assistant API's answers into results, with a handler
 * that replays a fixed list of status and body pairs in order and records each requested URI. Four
 * asks walk the list. Two 403 answers with a known reason become SpeechServerBundleRefused. A 403
 * with no body, and a 503 even with a reason, come out as HttpRequestException.
 */
using System.Net;
using System.Text;
using Cortex.Core.Desktop.Offline.LocalSpeech;
using Cortex.Core.Net;

namespace Cortex.Tests.Dictation;

public sealed class SpeechServerBundleApiTests
{
    /// <summary>The assistant's API over the network: answers every ask with the next status and body.</summary>
    sealed class Api(params (HttpStatusCode Status, string Body)[] answers) : HttpMessageHandler
    {
        /// <summary>
        /// Index of the next answer; each ask advances it, so a fifth ask would run past the four
        /// answers.
        /// </summary>
        int next;
        public List<Uri> Asked { get; } = [];

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken ct)
        {
            Asked.Add(request.RequestUri!);
            var (status, body) = answers[next++];
            return Task.FromResult(new HttpResponseMessage(status)
            {
                Content = new StringContent(body, Encoding.UTF8, "application/json"),
            });
        }
    }

    [Fact]
    public async Task A_refusal_reads_as_its_reason_and_a_failure_without_one_throws_as_the_services()
    {
        var answers = new Api(
            (HttpStatusCode.Forbidden, """{"reason":"not_enabled"}"""),
            (HttpStatusCode.Forbidden, """{"reason":"rate_limited"}"""),
            (HttpStatusCode.Forbidden, ""),
            (HttpStatusCode.ServiceUnavailable, """{"reason":"no_bundle"}"""));
        using var http = new HttpClient(answers);
        var api = new SpeechServerBundleApi(new ApiClient(http, new Uri("https://api.example/v1/")));

        Assert.Equal(SpeechServerBundleRefusal.NotForYou,
            (await Assert.ThrowsAsync<SpeechServerBundleRefused>(() => api.BundleAsync(CancellationToken.None))).Reason);
        Assert.Equal(SpeechServerBundleRefusal.Unavailable,
            (await Assert.ThrowsAsync<SpeechServerBundleRefused>(() => api.BundleAsync(CancellationToken.None))).Reason);
        await Assert.ThrowsAsync<HttpRequestException>(() => api.BundleAsync(CancellationToken.None));
        await Assert.ThrowsAsync<HttpRequestException>(() => api.BundleAsync(CancellationToken.None));

        // The base URI ends with a slash, so the relative bundle path is appended under v1 instead
        // of replacing it.
        Assert.Equal(new Uri("https://api.example/v1/speech-server/bundle?platform=win-x64"), answers.Asked[0]);
    }
}
