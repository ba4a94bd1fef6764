namespace Cortex.Core.Features.Briefing;

/// <summary>One briefing in the history listing: its slot, state, summary and top priority, without its items.</summary>
public sealed record BriefingListEntry(
    string Id,
    string BriefingDate,
    string SlotKey,
    BriefingStatus Status,
    string? GeneratedAt,
    int ItemCount,
    string? Summary,
    string? ViewedAt,
    BriefingPriority? TopPriority)
{
    public DateTimeOffset? GeneratedDate => WireTimestamp.Parse(GeneratedAt);

    public bool IsUnread => ViewedAt is null;
}
