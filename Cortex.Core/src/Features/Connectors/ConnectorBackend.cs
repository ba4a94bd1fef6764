namespace Cortex.Core.Features.Connectors;

/// <summary>
/// The service behind a connector: its URN (<c>urn:cortex:connector:gmail</c>), its icon when the
/// server has one, and its provider (<c>google</c>) when the server names it.
/// </summary>
public sealed record ConnectorBackend(string Urn, string? IconUrl = null, string? Provider = null);
