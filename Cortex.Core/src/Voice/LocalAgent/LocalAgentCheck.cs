using System.Net;
using System.Net.Sockets;
using System.Text.Json;

namespace Cortex.Core.Voice.LocalAgent;

/// <summary>
/// Asks the local voice agent whether it is ready for a call: a GET of /health at the agent's
/// address (a ws:// address is asked over http://). Nothing listening, no voice agent there (404),
/// a failing agent (5xx other than 503), one still loading (503) and the health reply's own status
/// ("ready", "starting", "loading"; "conversations": false, "voice": false) each give their verdict.
/// </summary>
public sealed class LocalAgentCheck(HttpClient http)
{
    /// <summary>How long a check waits for an answer when the caller gives no limit.</summary>
    public static readonly TimeSpan DefaultTimeout = TimeSpan.FromSeconds(3);

    public async Task<LocalAgentCheckResult> RunAsync(Uri agentUrl, TimeSpan? timeout = null, CancellationToken ct = default)
    {
        var health = HealthUrl(agentUrl);
        using var limit = CancellationTokenSource.CreateLinkedTokenSource(ct);
        limit.CancelAfter(timeout ?? DefaultTimeout);
        HttpResponseMessage response;
        try
        {
            response = await http.GetAsync(health, limit.Token).ConfigureAwait(false);
        }
        catch (HttpRequestException e) when (e.InnerException is SocketException { SocketErrorCode: SocketError.ConnectionRefused })
        {
            return new(LocalAgentVerdict.NoListener, $"nothing listens at {health.Authority}");
        }
        catch (HttpRequestException e)
        {
            return new(LocalAgentVerdict.Unreachable, e.Message);
        }
        catch (OperationCanceledException) when (!ct.IsCancellationRequested)
        {
            return new(LocalAgentVerdict.Unreachable, $"no answer within {(timeout ?? DefaultTimeout).TotalSeconds:0.#}s");
        }

        using (response)
        {
            var status = (int)response.StatusCode;
            if (response.StatusCode == HttpStatusCode.NotFound)
                return new(LocalAgentVerdict.NoService, $"{health.Authority} serves no voice agent");
            if (response.StatusCode == HttpStatusCode.ServiceUnavailable)
                return new(LocalAgentVerdict.Slow, "loading its models");
            if (status >= 500)
                return new(LocalAgentVerdict.Broken, $"HTTP {status}");
            if (!response.IsSuccessStatusCode)
                return new(LocalAgentVerdict.Uncertain, $"HTTP {status}");
            var body = await response.Content.ReadAsStringAsync(ct).ConfigureAwait(false);
            return FromHealth(body);
        }
    }

    /// <summary>The verdict a health reply gives.</summary>
    public static LocalAgentCheckResult FromHealth(string body)
    {
        JsonElement root;
        try
        {
            root = JsonDocument.Parse(body).RootElement;
        }
        catch (JsonException)
        {
            return new(LocalAgentVerdict.Uncertain, "the health reply is not JSON");
        }
        if (root.ValueKind != JsonValueKind.Object || !root.TryGetProperty("status", out var statusProperty))
            return new(LocalAgentVerdict.Uncertain, "the health reply has no status");
        var status = statusProperty.ValueKind == JsonValueKind.String ? statusProperty.GetString() : null;
        if (root.TryGetProperty("conversations", out var conversations) && conversations.ValueKind == JsonValueKind.False)
            return new(LocalAgentVerdict.Elsewhere, "running without its conversations");
        if (root.TryGetProperty("voice", out var voice) && voice.ValueKind == JsonValueKind.False)
            return new(LocalAgentVerdict.Busy, "its voice is missing");
        return status switch
        {
            "ready" or "ok" => new(LocalAgentVerdict.Confirmed, "ready"),
            "starting" => new(LocalAgentVerdict.Starting, "starting"),
            "loading" => new(LocalAgentVerdict.Slow, "loading its models"),
            "error" => new(LocalAgentVerdict.Broken, root.TryGetProperty("detail", out var detail) ? detail.ToString() : "error"),
            _ => new(LocalAgentVerdict.Uncertain, $"status {status}"),
        };
    }

    /// <summary>The agent's /health address: same host and port, over http(s).</summary>
    public static Uri HealthUrl(Uri agentUrl)
    {
        var scheme = agentUrl.Scheme switch
        {
            "ws" => Uri.UriSchemeHttp,
            "wss" => Uri.UriSchemeHttps,
            _ => agentUrl.Scheme,
        };
        return new UriBuilder(scheme, agentUrl.Host, agentUrl.Port, "/health").Uri;
    }
}
