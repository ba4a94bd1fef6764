namespace Cortex.Core.Features.Mcp;

/// <summary>
/// An action a local coding server wants taken, held until the person decides: its id, the
/// server's label, the tool and its arguments, when the ask runs out, and its status
/// ("pending", "approved", "denied").
/// </summary>
public sealed record LocalMcpJob(string Id, string ServerLabel, string Tool, string Arguments, DateTimeOffset ExpiresAt,
    string Status = "pending");
