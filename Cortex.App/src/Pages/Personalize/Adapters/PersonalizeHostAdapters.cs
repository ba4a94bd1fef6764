using Cortex.Core.Features.Connectors;

namespace Cortex.App.Pages.Personalize.Adapters;

/// <summary>
/// Opens a URL in the system browser — what the Connectors panel's <c>IConnectorBrowser</c>
/// needs.
/// </summary>
public sealed class BrowserOpenerConnectorBridge : IConnectorBrowser
{
    private readonly IBrowserOpener opener;

    public BrowserOpenerConnectorBridge(IBrowserOpener opener)
    {
        this.opener = opener;
    }

    /// <summary>
    /// Open is synchronous and the token is not observed; the task is already complete when it is
    /// returned.
    /// </summary>
    public Task OpenAsync(Uri url, CancellationToken ct)
    {
        opener.Open(url);
        return Task.CompletedTask;
    }
}

/// <summary>
/// Marshals work onto the synchronization context captured at construction — every panel's
/// <c>marshal</c> parameter.
/// </summary>
public sealed class UiThread
{
    /// <summary>
    /// Captured when the instance is created, so it must be built on the UI thread.
    /// </summary>
    private readonly SynchronizationContext? context = SynchronizationContext.Current;

    public void Post(Action action)
    {
        // With no context, or when already on the context, the action runs inline before Post
        // returns.
        if (context is null || context == SynchronizationContext.Current)
        {
            action();
        }
        else
        {
            context.Post(_ => action(), null);
        }
    }
}
