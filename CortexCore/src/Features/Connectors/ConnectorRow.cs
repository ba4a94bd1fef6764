namespace Cortex.Core.Features.Connectors;

/// <summary>
/// One app the assistant can connect to (a calendar, Gmail, Notion...), whether it is connected,
/// and a request to try once it is.
/// </summary>
public sealed record ConnectorRow(string Id, string Name, bool IsConnected, string? Example = null);
