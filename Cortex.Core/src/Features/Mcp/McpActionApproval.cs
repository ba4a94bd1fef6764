namespace Cortex.Core.Features.Mcp;

/// <summary>
/// One action a connected MCP server wants to run, waiting on the person's OK: the server, the
/// tool and its inputs, when the ask expires, the app's own title for the action (if any), and
/// whether the server marks it as able to delete or overwrite data.
/// </summary>
public sealed record McpActionApproval(
    string Id,
    string Server,
    string Tool,
    string Inputs,
    DateTimeOffset ExpiresAt,
    string ActionTitle,
    bool Destructive);
