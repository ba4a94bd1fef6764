using Cortex.Core.Features.TicketForm;
using Cortex.Core.Voice;
using Cortex.Wire.Desktop;
using Cortex.Wire.Voice;

namespace Cortex.App.ViewModels;

/// <summary>
/// The rules for the cards in a transcript: what kind a line is, which card is pinned above the
/// composer, which line is held above the transcript, which are hidden, and which cards settle.
/// </summary>
public static class TranscriptCards
{
    /// <summary>
    /// A line's kind from what the engine carried: a form makes a ticket, a known card its kind,
    /// a status line is said rather than written, anything else is words.
    /// </summary>
    public static TranscriptKind KindOf(bool status, string? formId, object? card) =>
        formId is not null ? TranscriptKind.TicketForm
        : card switch
        {
            JobCardRef => TranscriptKind.Job,
            DesktopTaskFrame => TranscriptKind.DesktopTask,
            ResultLinkRef => TranscriptKind.ResultLink,
            VideoCardsRef => TranscriptKind.Video,
            CallPictureRef => TranscriptKind.Media,
            WeatherCard => TranscriptKind.Weather,
            EmailCard => TranscriptKind.Email,
            CalendarCard => TranscriptKind.Calendar,
            MovieCard => TranscriptKind.Movie,
            ScoreCard => TranscriptKind.Score,
            _ => status ? TranscriptKind.Say : TranscriptKind.Text,
        };

    /// <summary>The ticket form still being filled in, latest first: the card the composer carries.</summary>
    public static TranscriptEntry? Pinned(IReadOnlyList<TranscriptEntry> entries) =>
        entries.LastOrDefault(entry => entry.Kind == TranscriptKind.TicketForm && entry.Card is { IsFormShown: true });

    /// <summary>The notes block sits above the transcript rather than in it.</summary>
    public static bool HeldAbove(TranscriptEntry entry) => entry.Kind == TranscriptKind.Notes;

    /// <summary>
    /// Said status lines are spoken, not shown; a ticket line without its card has nothing to draw.
    /// </summary>
    public static bool IsHidden(TranscriptEntry entry) =>
        entry.Kind == TranscriptKind.Say
        || entry.Kind == TranscriptKind.TicketForm && entry.Card is null;

    /// <summary>Cards that run for a while and then settle: jobs, desktop tasks and ticket forms.</summary>
    public static bool Settles(TranscriptEntry entry) =>
        entry.Kind is TranscriptKind.Job or TranscriptKind.DesktopTask or TranscriptKind.TicketForm;

    /// <summary>Whether a settling card is still running.</summary>
    public static bool IsActive(TranscriptEntry entry) => entry.Payload switch
    {
        JobLineViewModel job => job.IsActive,
        DesktopTaskLineViewModel task => task.IsActive,
        JobCardRef job => !job.IsFinished,
        DesktopTaskFrame frame => DesktopTaskLineViewModel.Running(frame.Phase),
        _ => entry.Card is { Phase: not (TicketFormPhase.Created or TicketFormPhase.Cancelled or TicketFormPhase.Interrupted) },
    };
}
