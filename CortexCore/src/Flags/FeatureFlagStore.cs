using System.Net.Http.Json;

namespace Cortex.Core.Flags;

/// <summary>
/// The feature flags the assistant's server turns on for this user (<c>v1/flags</c>: the names of
/// the flags that are on). Every flag is off until the first refresh. Changed fires after a refresh
/// that changed any flag, on whatever thread finished it.
/// </summary>
public sealed class FeatureFlagStore
{
    private readonly HttpClient http;
    private volatile IReadOnlySet<string> enabled = new HashSet<string>();

    /// <param name="http">Addressed at the assistant's API (its BaseAddress) and signed in.</param>
    public FeatureFlagStore(HttpClient http) => this.http = http;

    public event Action? Changed;

    public bool IsEnabled(string flag) => enabled.Contains(flag);

    /// <summary>Re-reads the flags; a failed read leaves them as they were and throws.</summary>
    public async Task RefreshAsync()
    {
        var names = await http.GetFromJsonAsync<List<string>>("v1/flags").ConfigureAwait(false) ?? [];
        var next = new HashSet<string>(names, StringComparer.Ordinal);
        if (next.SetEquals(enabled)) return;
        enabled = next;
        Changed?.Invoke();
    }
}
