using System.Net.Http.Json;
using Cortex.Core.Desktop;

namespace Cortex.Core.Flags;

/// <summary>
/// The feature flags the assistant's server sets (<c>v1/flags</c>: each flag's name with true for on,
/// false for turned off). A flag the server does not name is neither enabled nor disabled. Before
/// sign-in the flags are the ones for this install's anonymous id; once signed in, the person's own.
/// Changed fires after a read that changed any flag, on whatever thread finished it.
/// </summary>
public sealed class FeatureFlagStore
{
    const string AnonymousIdKey = "flags.anonymous_id";

    private readonly HttpClient http;
    private readonly IKeyValueStore store;
    private readonly object gate = new();
    private IReadOnlyDictionary<string, bool> flags = new Dictionary<string, bool>();
    private IReadOnlyDictionary<string, bool> anonymous = new Dictionary<string, bool>();
    private Task? anonymousSync;

    /// <param name="http">Addressed at the assistant's API (its BaseAddress) and signed in.</param>
    /// <param name="store">Where this install's anonymous id is kept.</param>
    public FeatureFlagStore(HttpClient http, IKeyValueStore store)
    {
        this.http = http;
        this.store = store;
    }

    public event Action? Changed;

    /// <summary>Whether the server turned the flag on.</summary>
    public bool IsEnabled(string flag) => flags.TryGetValue(flag, out var on) && on;

    /// <summary>Whether the server turned the flag off (a kill switch); a flag it never named is not disabled.</summary>
    public bool IsDisabled(string flag) => flags.TryGetValue(flag, out var on) && !on;

    /// <summary>
    /// Reads the anonymous flags once for this store; later calls wait on that first read. A failed
    /// read leaves every flag unset, so the app starts offline as it would with no flags.
    /// </summary>
    public Task EnsureAnonymousSyncAsync()
    {
        lock (gate)
            return anonymousSync ??= SyncAnonymousAsync();
    }

    /// <summary>Reads the signed-in person's flags over the anonymous ones; a failed read leaves the flags as they were.</summary>
    public async Task RefreshUserAsync()
    {
        try
        {
            var read = await http.GetFromJsonAsync<Dictionary<string, bool>>("v1/flags").ConfigureAwait(false);
            Apply(read ?? []);
        }
        catch (Exception e) when (e is HttpRequestException or TaskCanceledException or System.Text.Json.JsonException)
        {
            // Kept as they were: the next sign-in or refresh reads them again.
        }
    }

    /// <summary>Forgets the person's flags (signed out): the anonymous ones apply again.</summary>
    public void Reset() => Apply(anonymous);

    private async Task SyncAnonymousAsync()
    {
        try
        {
            var read = await http.GetFromJsonAsync<Dictionary<string, bool>>(
                "v1/flags?anonymous_id=" + Uri.EscapeDataString(AnonymousId())).ConfigureAwait(false) ?? [];
            anonymous = read;
            Apply(read);
        }
        catch (Exception e) when (e is HttpRequestException or TaskCanceledException or System.Text.Json.JsonException)
        {
            // No flags yet: everything stays unset.
        }
    }

    /// <summary>This install's anonymous id, made and kept on first use.</summary>
    private string AnonymousId()
    {
        if (store.GetString(AnonymousIdKey) is { Length: > 0 } id)
            return id;
        id = Guid.NewGuid().ToString("N");
        store.SetString(AnonymousIdKey, id);
        return id;
    }

    private void Apply(IReadOnlyDictionary<string, bool> next)
    {
        var same = next.Count == flags.Count
                   && next.All(pair => flags.TryGetValue(pair.Key, out var on) && on == pair.Value);
        if (same) return;
        flags = new Dictionary<string, bool>(next, StringComparer.Ordinal);
        Changed?.Invoke();
    }
}
