namespace Cortex.Core.Features.Briefing;

/// <summary>Where a briefing is: still being written, ready to read, or failed.</summary>
public enum BriefingStatus
{
    Pending,
    Ready,
    Error,
}
