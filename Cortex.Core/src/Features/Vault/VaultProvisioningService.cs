using Cortex.Core.Desktop;

namespace Cortex.Core.Features.Vault;

/// <summary>
/// Makes sure the signed-in person's vault exists on the assistant's server (<c>POST v1/vault/provision</c>),
/// once per person on this PC: a person whose vault was provisioned is remembered in the settings store and
/// not asked for again.
/// </summary>
public sealed class VaultProvisioningService
{
    const string KeyPrefix = "vault.provisioned.";

    private readonly HttpClient http;
    private readonly IKeyValueStore store;
    private readonly Action<string> log;
    private readonly SemaphoreSlim line = new(1, 1);

    /// <param name="http">Addressed at the assistant's API (its BaseAddress) and signed in.</param>
    /// <param name="store">Where provisioned people are remembered.</param>
    public VaultProvisioningService(HttpClient http, IKeyValueStore store, Action<string> log)
    {
        this.http = http;
        this.store = store;
        this.log = log;
    }

    /// <summary>
    /// Provisions <paramref name="userId"/>'s vault unless it was already; nobody signed in (null) does nothing.
    /// A failed request is logged and tried again at the next sign-in; it never throws.
    /// </summary>
    public async Task ProvisionIfNeededAsync(string? userId)
    {
        if (string.IsNullOrEmpty(userId))
            return;
        await line.WaitAsync().ConfigureAwait(false);
        try
        {
            if (store.GetString(KeyPrefix + userId) == "true")
                return;
            using var response = await http.PostAsync("v1/vault/provision", null).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
            store.SetString(KeyPrefix + userId, "true");
            log("[vault] provisioned outcome=ok");
        }
        catch (Exception e) when (e is HttpRequestException or TaskCanceledException)
        {
            log("[vault] provision outcome=failed error=" + e.GetType().Name);
        }
        finally
        {
            line.Release();
        }
    }
}
