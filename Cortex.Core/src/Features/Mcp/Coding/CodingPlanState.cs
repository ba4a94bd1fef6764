namespace Cortex.Core.Features.Mcp.Coding;

/// <summary>Where one step of a coding agent's plan is.</summary>
public enum CodingPlanState
{
    Pending,
    Active,
    Done,
}
