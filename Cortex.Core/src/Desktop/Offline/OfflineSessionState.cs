using Cortex.Core.Desktop.Offline.Coding;

namespace Cortex.Core.Desktop.Offline;

/// <summary>
/// One moment of an offline commands session: its phase, what it last heard, the question it
/// asks or why it cannot listen, the modes it is in, and a coding session's turns.
/// </summary>
public sealed record OfflineSessionState(
    OfflineSessionPhase Phase,
    string? Heard,
    string? Question,
    string? Reason,
    bool Dictating,
    bool Missed,
    string? Edit,
    bool TakingNotes,
    int NoteLines,
    bool Coding,
    IReadOnlyList<CodingTurn>? Turns,
    string? Hearing = null)
{
    /// <summary>No session at all.</summary>
    public static OfflineSessionState Idle { get; } =
        new(OfflineSessionPhase.Idle, null, null, null, false, false, null, false, 0, false, null);

    /// <summary>Whether a Slides editing request is running rather than a plain command.</summary>
    public bool Slides { get; init; }

    /// <summary>Whether the session is running and able to listen.</summary>
    public bool IsActive => Phase is not (OfflineSessionPhase.Idle or OfflineSessionPhase.Unavailable);
}
