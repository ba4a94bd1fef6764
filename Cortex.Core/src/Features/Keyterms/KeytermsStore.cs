using System.Net.Http.Json;

namespace Cortex.Core.Features.Keyterms;

/// <summary>
/// The user's own words for speech to listen out for, as the assistant's server keeps them
/// (<c>v1/keyterms</c>). Empty until the first load lands; one load runs at a time.
/// </summary>
public sealed class KeytermsStore
{
    private readonly HttpClient http;
    private readonly Action<string>? log;
    private Task? loading;

    /// <param name="http">Addressed at the assistant's API (its BaseAddress) and signed in.</param>
    public KeytermsStore(HttpClient http, Action<string>? log = null)
    {
        this.http = http;
        this.log = log;
    }

    /// <summary>The words as last loaded.</summary>
    public IReadOnlyList<Keyterm> Keyterms { get; private set; } = [];

    /// <summary>Whether a load is running.</summary>
    public bool IsLoading => loading is { IsCompleted: false };

    /// <summary>Loads the words; a call while a load runs joins it. A failed load keeps the words held before.</summary>
    public Task LoadAsync()
    {
        lock (http)
        {
            if (loading is { IsCompleted: false } running) return running;
            return loading = FetchAsync();
        }
    }

    private async Task FetchAsync()
    {
        try
        {
            var answer = await http.GetFromJsonAsync<KeytermsAnswer>("v1/keyterms", FeatureJson.Options).ConfigureAwait(false);
            Keyterms = answer?.Keyterms ?? [];
        }
        catch (Exception e) when (e is HttpRequestException or TaskCanceledException or System.Text.Json.JsonException)
        {
            log?.Invoke("[keyterms] load failed error=" + e.GetType().Name);
        }
    }

    private sealed record KeytermsAnswer(IReadOnlyList<Keyterm>? Keyterms);
}
