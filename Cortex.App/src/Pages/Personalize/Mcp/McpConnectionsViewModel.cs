using Cortex.Core.Desktop.Relay;
using Cortex.Core.Features.Mcp;

namespace Cortex.App.Pages.Personalize.Mcp;

/// <summary>The MCP connections page: its section for the servers on this computer.</summary>
public sealed class McpConnectionsViewModel(LocalMcpStore store, LocalMcpRelay relay)
{
    public string Title => PersonalizeText.McpConnections;

    public string Hint => PersonalizeText.McpConnectionsHint;

    /// <summary>The "On this computer" section.</summary>
    public LocalMcpViewModel Local { get; } = new(store, relay);
}
