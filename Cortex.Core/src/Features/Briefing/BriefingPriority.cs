namespace Cortex.Core.Features.Briefing;

/// <summary>How much a briefing item asks of the user, most urgent first.</summary>
public enum BriefingPriority
{
    Critical,
    High,
    Normal,
    NoAction,
}
