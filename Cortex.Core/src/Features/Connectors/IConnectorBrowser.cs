namespace Cortex.Core.Features.Connectors;

/// <summary>Where a connector's sign-in page opens.</summary>
public interface IConnectorBrowser
{
    Task OpenAsync(Uri url, CancellationToken ct);
}
