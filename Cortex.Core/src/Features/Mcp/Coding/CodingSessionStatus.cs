namespace Cortex.Core.Features.Mcp.Coding;

/// <summary>Whether a coding session is still at work.</summary>
public enum CodingSessionStatus
{
    Running,
    Ended,
}
