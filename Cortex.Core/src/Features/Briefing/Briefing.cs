using System.Globalization;

namespace Cortex.Core.Features.Briefing;

/// <summary>
/// One morning or evening briefing as the server keeps it. Dates and times stay as the wire text
/// (<see cref="BriefingDate"/> is <c>yyyy-MM-dd</c>); <see cref="GeneratedDate"/> parses the time it
/// was written.
/// </summary>
public sealed record Briefing(
    string Id,
    string BriefingDate,
    string SlotKey,
    BriefingStatus Status,
    string? GeneratedAt = null,
    IReadOnlyList<BriefingItem>? Items = null,
    string? Summary = null,
    string? ViewedAt = null,
    string? JobId = null)
{
    public DateTimeOffset? GeneratedDate => WireTimestamp.Parse(GeneratedAt);

    /// <summary>Not yet opened by the user.</summary>
    public bool IsUnread => ViewedAt is null;

    /// <summary>Whether this is the briefing for the given day.</summary>
    public bool IsFreshOn(DateOnly today)
        => DateOnly.TryParseExact(BriefingDate, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var day)
            && day == today;

    /// <summary>Most urgent first: Critical, High, Normal, then no action.</summary>
    public static int PriorityRank(BriefingPriority priority) => (int)priority;

    /// <summary>The items in the order the feed shows them: by priority, keeping the server's order within one.</summary>
    public static IReadOnlyList<BriefingItem> OrderedForFeed(IEnumerable<BriefingItem> items)
        => items.OrderBy(item => PriorityRank(item.Priority)).ToList();
}
