namespace Cortex.Core.Features.Briefing;

/// <summary>What the briefing store holds: the latest briefing and the history listing.</summary>
public sealed record BriefingState(Briefing? Latest, IReadOnlyList<BriefingListEntry> History)
{
    public static readonly BriefingState Empty = new(null, []);
}
