namespace Cortex.Core.Features.Notetake;

/// <summary>
/// One meeting-notes session as the server lists it. Times and status are wire text: a session is
/// <c>live</c> until it has <c>ended</c>, <c>completed</c> or <c>failed</c>.
/// </summary>
public sealed record NotetakeSessionSummary
{
    public required string Id { get; init; }
    public string? Title { get; init; }
    public string? Status { get; init; }
    public string? StartedAt { get; init; }
    public string? EndedAt { get; init; }

    /// <summary>The summary kept up while the meeting runs.</summary>
    public string? RollingSummary { get; init; }

    /// <summary>The summary written once the meeting is over.</summary>
    public string? FinalSummary { get; init; }

    /// <summary>The session's title, or "Untitled meeting" when it has none.</summary>
    public string DisplayTitle => string.IsNullOrWhiteSpace(Title) ? "Untitled meeting" : Title.Trim();
}
