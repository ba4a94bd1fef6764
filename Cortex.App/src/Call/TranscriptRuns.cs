using Cortex.App.ViewModels;

namespace Cortex.App.Call;

/// <summary>
/// Runs of lines from one speaker: a line that continues the run before it is not named again.
/// </summary>
public static class TranscriptRuns
{
    /// <summary>The last line, or null for none.</summary>
    public static TranscriptEntry? Last(IReadOnlyList<TranscriptEntry> lines) =>
        lines.Count == 0 ? null : lines[^1];

    /// <summary>
    /// Whether a line of this role and kind continues the run <paramref name="previous"/> ends:
    /// only words continue words, from the same role, and a line set apart starts its own run.
    /// </summary>
    public static bool Continues(TranscriptEntry? previous, TranscriptRole role, TranscriptKind kind,
        bool apart = false) =>
        !apart
        && previous is not null
        && previous.Role == role
        && previous.Kind == TranscriptKind.Text
        && kind == TranscriptKind.Text
        && !previous.HasSpeaker;

    /// <summary>
    /// Whether a line said by <paramref name="speaker"/> continues the run <paramref name="previous"/>
    /// ends: words after words from the same named speaker, both yours or both someone else's.
    /// </summary>
    public static bool Continues(TranscriptEntry? previous, string speaker, bool mine) =>
        previous is not null
        && previous.Kind == TranscriptKind.Text
        && previous.Speaker == speaker
        && previous.IsMine == mine;
}
