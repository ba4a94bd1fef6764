using System.Text.Json;
using System.Text.Json.Nodes;
using Cortex.Core.Desktop.Relay;
using Cortex.Core.Voice.ClientTools;

namespace Cortex.Core.Features.Mcp;

/// <summary>
/// One tool of a running local MCP server, offered to a call under the tool's own name: each call of
/// it waits for the person's answer before the server runs it (<see cref="LocalMcpRelay.CallAsync"/>).
/// </summary>
public sealed class LocalMcpServerTool(string name, LocalMcpRelay relay) : IClientTool
{
    public string Name => name;

    public async Task<string> ExecuteAsync(string argumentsJson, CancellationToken ct)
    {
        try
        {
            var arguments = JsonNode.Parse(argumentsJson) as JsonObject ?? new JsonObject();
            return (await relay.CallAsync(name, arguments, ct).ConfigureAwait(false)).ToJsonString();
        }
        catch (LocalMcpException e)
        {
            return JsonSerializer.Serialize(new { error = e.Message });
        }
    }
}
