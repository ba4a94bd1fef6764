using System.Text.Json;
using Cortex.Core.Net;

namespace Cortex.Core.Features.Mcp;

/// <summary>The assistant server's MCP actions: the person's decision on an action waiting for their OK.</summary>
public sealed class McpService(ApiClient api)
{
    /// <summary>Sends the person's decision on one waiting action.</summary>
    public Task DecideActionAsync(string actionId, bool approve) =>
        api.PostAsync<JsonElement>("v1/mcp/actions/" + Uri.EscapeDataString(actionId) + "/decision", new { approve });
}
