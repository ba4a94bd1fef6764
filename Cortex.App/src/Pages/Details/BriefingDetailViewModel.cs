/*
 * Shows one briefing by id: the store's latest briefing when its id matches, otherwise the
 * matching entry in the store's history. Find sets latest or entry, never both, and each text
 * property reads latest first, then entry. When Find misses on start, the base class awaits
 * FetchAsync, which refreshes the latest briefing and then the history, and calls Find again.
 */
using Cortex.Core.Features.Briefing;

namespace Cortex.App.Pages.Details;

/// <summary>
/// A briefing, opened from Recent or a notification: its day, summary and items (the latest briefing
/// has its items; an older one in the history only its summary).
/// </summary>
public sealed class BriefingDetailViewModel : RecordDetailViewModel
{
    private readonly BriefingStore briefings;
    private Briefing? latest;
    private BriefingListEntry? entry;

    public BriefingDetailViewModel(BriefingStore briefings, string id, Action<Action>? post = null) : base(id, post)
        => this.briefings = briefings;

    public override string Title => latest is { } shown ? $"Briefing · {shown.BriefingDate} {shown.SlotKey}"
        : entry is { } listed ? $"Briefing · {listed.BriefingDate} {listed.SlotKey}" : "Briefing";

    public override string Subtitle => (latest?.GeneratedDate ?? entry?.GeneratedDate) is { } at ? When(at) : "";

    public override string? Summary => latest?.Summary ?? entry?.Summary;

    /// <summary>
    /// A history entry gives no lines; only the latest briefing's items are listed, in the order
    /// Briefing.OrderedForFeed returns.
    /// </summary>
    public override IReadOnlyList<string> Lines =>
        latest?.Items is { } items ? Briefing.OrderedForFeed(items).Select(item => item.Title).ToList() : [];

    protected override bool Find()
    {
        var state = briefings.State;
        latest = state.Latest?.Id == Id ? state.Latest : null;
        // Setting entry to null when latest matches clears any entry left from an earlier Find.
        entry = latest is null ? state.History.FirstOrDefault(listed => listed.Id == Id) : null;
        return latest is not null || entry is not null;
    }

    protected override async Task FetchAsync()
    {
        await briefings.FetchLatestAsync().ConfigureAwait(false);
        await briefings.FetchHistoryAsync().ConfigureAwait(false);
    }
}
