namespace Cortex.Core.Features.Connectors;

/// <summary>
/// One app the assistant can connect to (a calendar, Gmail, Notion...), whether it is connected,
/// and a request to try once it is. <see cref="NeedsReauth"/> marks a connected app that has
/// stopped working and wants signing in again; <see cref="Backend"/> is the service behind it.
/// </summary>
public sealed record ConnectorRow(
    string Id,
    string Name,
    bool IsConnected,
    string? Example = null,
    bool NeedsReauth = false,
    ConnectorBackend? Backend = null);
