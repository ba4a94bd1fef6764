namespace Cortex.Core.Features.CallHistory;

/// <summary>
/// One finished call as the history keeps it: when it started, which way it went, how it ended
/// (<see cref="Status"/> is <c>completed</c> or <c>error</c>), its title and summary when the server
/// wrote them, and its transcript.
/// </summary>
public sealed record CallRecord(
    Guid Id,
    DateTimeOffset StartTime,
    CallRecordKind Kind,
    string Status,
    IReadOnlyList<CallRecordEntry> Entries,
    string? Title = null,
    string? Summary = null);
