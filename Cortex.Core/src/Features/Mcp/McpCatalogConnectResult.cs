namespace Cortex.Core.Features.Mcp;

/// <summary>How connecting a catalog server ended.</summary>
public enum McpCatalogConnectResult
{
    Connected,
    /// <summary>The user backed out of sign-in.</summary>
    Cancelled,
    Failed,
}
