using System.Text.Json.Nodes;

namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// The booth's model as its call asks it: every request goes to the booth's server, and a request
/// that finds the server dead (not loaded, not starting) has it restarted, once per death.
/// </summary>
public sealed class PhotoBoothModelWatch(LlamaServer server, Action restart, Action<string> log)
{
    private int restarting;

    /// <summary>Whether the model is loaded now.</summary>
    public bool IsLoaded => server.IsLoaded;

    /// <summary>One chat completion: the answer's text.</summary>
    public Task<string> CompleteAsync(JsonObject request, CancellationToken ct) =>
        WatchedAsync(() => server.CompleteAsync(request, ct), ct);

    /// <summary>Reads <paramref name="prompt"/> into the server's cache ahead of the first turn.</summary>
    public Task<string> PrefillAsync(string prompt, CancellationToken ct) =>
        WatchedAsync(() => server.CompleteAsync(prompt, ct), ct);

    private async Task<string> WatchedAsync(Func<Task<string>> ask, CancellationToken ct)
    {
        try
        {
            var answer = await ask().ConfigureAwait(false);
            Interlocked.Exchange(ref restarting, 0);
            return answer;
        }
        catch (Exception e) when (e is HttpRequestException or InvalidOperationException or TimeoutException
                                      && !ct.IsCancellationRequested)
        {
            if (!server.IsLoaded && !server.IsStarting && Interlocked.Exchange(ref restarting, 1) == 0)
            {
                log($"[photo-booth] model lost error={e.GetType().Name} restarting");
                restart();
            }
            throw;
        }
    }
}
