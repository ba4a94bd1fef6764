using System.Net.Http.Json;
using System.Text;
using System.Text.Json.Nodes;

namespace Cortex.Core.Desktop.Offline.VoiceRuntime;

/// <summary>
/// The language model the voice runtime on this PC serves, asked over its OpenAI-style HTTP
/// endpoint. It counts as available once a check has found the runtime answering with a model.
/// </summary>
public sealed class RuntimeModel(HttpClient http, Uri endpoint, Action<string>? log = null) : ILocalModelEngine
{
    readonly Action<string> log = log ?? (_ => { });
    volatile string? model;

    /// <summary>
    /// The runtime's OpenAI-style base address for its agent address: the same host and port over
    /// HTTP, under /v1/.
    /// </summary>
    public static Uri For(Uri agentUrl)
    {
        var scheme = agentUrl.Scheme == "wss" || agentUrl.Scheme == "https" ? "https" : "http";
        return new UriBuilder(scheme, agentUrl.Host, agentUrl.Port, "/v1/").Uri;
    }

    public bool IsAvailable => model is not null;

    public string? ModelId => model;

    /// <summary>Asks the runtime which model it serves; none, or no answer, leaves it unavailable.</summary>
    public async Task CheckAsync(CancellationToken ct = default)
    {
        try
        {
            var answer = await http.GetFromJsonAsync<JsonObject>(new Uri(endpoint, "models"), ct).ConfigureAwait(false);
            model = answer?["data"]?[0]?["id"]?.GetValue<string>();
            log($"[runtime-model] check outcome={(model is null ? "none" : "ready")}");
        }
        catch (Exception e) when (e is HttpRequestException or TaskCanceledException or System.Text.Json.JsonException)
        {
            model = null;
            log($"[runtime-model] check outcome=failed reason={e.GetType().Name}");
        }
    }

    /// <summary>The runtime keeps its own model loaded; a check is all there is to prepare.</summary>
    public void Prepare() => _ = CheckAsync();

    public async Task<string?> CompleteAsync(JsonObject request, CancellationToken ct)
    {
        if (model is { } id && request["model"] is null)
            request["model"] = id;
        using var content = new StringContent(request.ToJsonString(), Encoding.UTF8, "application/json");
        using var response = await http.PostAsync(new Uri(endpoint, "chat/completions"), content, ct).ConfigureAwait(false);
        response.EnsureSuccessStatusCode();
        var answer = JsonNode.Parse(await response.Content.ReadAsStringAsync(ct).ConfigureAwait(false));
        return answer?["choices"]?[0]?["message"]?["content"]?.GetValue<string>();
    }

    /// <summary>The runtime owns its model's lifetime; holding changes nothing.</summary>
    public IDisposable Hold() => LocalModelHold.None;
}
