namespace Cortex.Core.Features.ResearchJobs;

/// <summary>
/// One piece of work the assistant does for the user in the background (an order, a call, a brief,
/// a watch...), as the server reports it. <see cref="Status"/> is the wire word: <c>running</c>,
/// <c>waiting_approval</c>, <c>done</c>, <c>cancelled</c>, <c>unconfirmed</c> or <c>error</c>.
/// </summary>
public sealed record ResearchJob(
    string Id,
    string Type,
    string Status,
    string? Title = null,
    string? Query = null,
    string? Summary = null,
    string? StartedAt = null,
    string? CompletedAt = null,
    string? ViewedAt = null,
    string? ScheduleId = null,
    IReadOnlyList<ResearchJobStep>? Steps = null,
    string? ResultType = null,
    StructuredResult? StructuredResult = null)
{
    /// <summary>What the job is called: its title, else what was asked.</summary>
    public string Label => !string.IsNullOrWhiteSpace(Title) ? Title : Query ?? Type;

    /// <summary>The line under the label when no step is shown: the result's summary.</summary>
    public string? SubtitleSource => Summary;

    public DateTimeOffset StartDate => WireTimestamp.Parse(StartedAt) ?? DateTimeOffset.MinValue;
    public DateTimeOffset? CompletedDate => WireTimestamp.Parse(CompletedAt);

    public bool IsRunning => Status == "running";
    public bool IsWaitingApproval => Status == "waiting_approval";
    public bool IsDone => Status == "done";
    public bool IsCancelled => Status == "cancelled";

    /// <summary>Finished without the other side confirming it; a kind of error.</summary>
    public bool IsUnconfirmed => Status == "unconfirmed";
    public bool IsError => Status == "error" || IsUnconfirmed;

    public bool IsTerminal => IsDone || IsCancelled || IsError;

    /// <summary>A finished result (done or failed) the user has not opened.</summary>
    public bool IsUnreadResult => (IsDone || IsError) && ViewedAt is null;
}
