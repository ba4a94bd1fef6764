namespace Cortex.Core.Features.Mcp;

/// <summary>How a decided action settled.</summary>
public enum McpActionOutcome
{
    /// <summary>Approved, and the server ran it.</summary>
    Sent,

    /// <summary>Approved, but it is not known whether it reached the server.</summary>
    Unconfirmed,

    /// <summary>Denied.</summary>
    Refused,
}
