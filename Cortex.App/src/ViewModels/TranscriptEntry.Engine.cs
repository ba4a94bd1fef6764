using Cortex.App.Call.TicketForm;

namespace Cortex.App.ViewModels;

public sealed partial record TranscriptEntry
{
    /// <summary>
    /// A line built the call adapter's way, with its arguments named by the engine's entry: the
    /// marker is the form a ticket line refers to, the original is the object the line carries
    /// (a job, a forecast, a desktop task) and the duration is where it landed in the call.
    /// </summary>
    public TranscriptEntry(
        string Id,
        TranscriptRole Role,
        TranscriptKind Kind,
        string Text,
        string? FormId,
        string? MarkerText,
        object? Embedded,
        object? Original,
        TimeSpan? Duration)
        : this(Id, Role, Kind, Text, null, FormId ?? MarkerText, Embedded as TicketFormCardViewModel,
            Original, Duration)
    {
    }
}
