using Cortex.App.Pages.Details;
using Cortex.Core.Features.CallHistory;

namespace Cortex.App.Pages.Recent;

/// <summary>A past call, opened from Recent: when it was, its summary and what each side said.</summary>
public sealed class CallDetailViewModel : RecordDetailViewModel
{
    private readonly CallHistoryStore calls;
    private CallRecord? call;

    public CallDetailViewModel(CallHistoryStore calls, string id, Action<Action>? post = null) : base(id, post)
        => this.calls = calls;

    public CallRecord? Call => call;

    public override string Title => call?.Title is { Length: > 0 } title ? title : "Call";

    public override string Subtitle => call is null ? "" : When(call.StartTime);

    public override string? Summary => call?.Summary;

    public override IReadOnlyList<string> Lines => call is null ? [] : LinesOf(call);

    /// <summary>A call's transcript, one "speaker: text" line an entry.</summary>
    public static IReadOnlyList<string> LinesOf(CallRecord call) =>
        call.Entries.Select(entry => $"{entry.Speaker}: {entry.Text}").ToList();

    protected override bool Find()
    {
        // A call a search found may lie beyond the pages paged in.
        call = calls.Records.Concat(calls.Found).FirstOrDefault(record => record.Id.ToString() == Id);
        return call is not null;
    }

    protected override Task FetchAsync() => calls.FetchFromServerAsync();
}
