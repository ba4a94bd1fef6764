namespace Cortex.Core.Features.Mcp;

/// <summary>Where an action approval card is: waiting on a decision, sending one, or settled.</summary>
public enum McpActionApprovalPhase
{
    Pending,
    Deciding,
    Finished,
}
