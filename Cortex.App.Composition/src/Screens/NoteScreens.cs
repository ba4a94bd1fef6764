/*
 * Builds one fixed sample meeting note and opens it in the shell's note detail page, on either the
 * notes or the transcript tab. Show checks the tab and builds a NoteDetailViewModel whose service
 * and history store share one SampleNotes instance, which serves the sample. It briefly swaps the
 * shell's DetailFactory so the sample's navigation target resolves to that view model, then
 * restores the factory. For the transcript tab, a one-shot PropertyChanged handler moves the
 * transcript to a fixed moment once the note has one. Show returns null on success or a message
 * saying what went wrong.
 */
namespace Cortex.App.Screens;

using Cortex.App.Pages.Notes;
using Cortex.App.Shared;
using Cortex.App.ViewModels;
using Cortex.Core.Features.Notetake;
using Cortex.Wire;
using Cortex.Wire.Meetings;

/// <summary>
/// A sample note for screenshots, handed to the note's detail page through the doors
/// the page already has (<see cref="INotetakeService"/> and <see cref="NotetakeHistoryStore"/>),
/// the same ones a real note reaches.
/// </summary>
public static class NoteScreens
{
    public const string Kind = "note-sample";

    public const string NotesTab = "notes";
    public const string TranscriptTab = "transcript";

    private const string SampleId = "screens-sample-note";

    /// <summary>
    /// One shared instance, returned by FetchSessionAsync for every id; its transcript segments
    /// come from Said, so each lasts five seconds.
    /// </summary>
    private static readonly NotetakeSessionDetail Sample = new()
    {
        Id = SampleId,
        Title = "Onboarding launch review",
        Status = "ended",
        Capture = WireEnum<MeetingCapture>.Name(MeetingCapture.DisplayName),
        StartedAt = "2026-12-01T10:02:00Z",
        EndedAt = "2026-12-01T10:46:00Z",
        FinalSummary =
            "The team agreed to launch the new onboarding to 10% of new sign-ups on Monday " +
            "and widen it after a week if completion holds. Most of the time went on phone " +
            "verification, the step that loses the most people today; Maya will test moving " +
            "it after the first call. Support needs the help article before the rollout starts.",
        Speakers =
        [
            new NotetakeSpeaker { SpeakerIndex = 1, Name = "Maya Chen" },
            new NotetakeSpeaker { SpeakerIndex = 2, Name = "Daniel Ortiz" },
        ],
        Segments =
        [
            Said(1, 0, 12, "Let's start with where onboarding is. Daniel, do you want to take it?"),
            Said(2, 2, 18, "Sure. The new flow is finished and in staging. On the internal test more people got through it than the old one, mostly because voice setup is shorter now."),
            Said(3, 1, 62, "The step I'm still worried about is phone verification. That's where we lose the most people today."),
            Said(4, 0, 75, "Could it come after the first call instead of before it?"),
            Said(5, 1, 81, "Maybe. I'd want to test that before we commit to it. I can set it up this week."),
            Said(6, 3, 100, "Support will need the help article before anything goes out, or we'll get the same tickets as last time."),
            Said(7, 2, 125, "I'll write it. I can have a draft by Friday."),
            Said(8, 0, 134, "Good. Then the question is how big the first step is. I'd rather start small and widen it once we've seen a week of numbers."),
            Said(9, 1, 151, "Ten percent of new sign-ups is enough to see a difference in a week. Anything less and we're guessing."),
        ],
        ActionItems =
        [
            new NotetakeActionItem { Id = "a1", Content = "Test moving phone verification after the first call", Speaker = 1, Status = "open", DueDate = "2026-12-04", AtMs = 81000 },
            new NotetakeActionItem { Id = "a2", Content = "Write the help article for the new onboarding", Speaker = 2, Status = "open", DueDate = "2026-12-04", AtMs = 125000, ExternalLink = new NotetakeExternalLink { Provider = "linear", Key = "LIN-482", Url = "https://linear.app" } },
            new NotetakeActionItem { Id = "a3", Content = "Turn the rollout flag to 10% on Monday morning", Speaker = 0, Status = "open", DueDate = "2026-12-07", AtMs = 520000 },
            new NotetakeActionItem { Id = "a4", Content = "Share last month's completion numbers in #onboarding", Speaker = 3, Status = "done", AtMs = 312000 },
        ],
        Notes = new NotetakeNotes
        {
            Decisions =
            [
                new NotetakeNoteLine { Content = "Launch the new onboarding to 10% of new sign-ups on Monday", AtMs = 495000 },
                new NotetakeNoteLine { Content = "People already partway through keep the old flow", Speaker = 2, AtMs = 542000 },
            ],
            OpenQuestions =
            [
                new NotetakeNoteLine { Content = "Do team accounts need their own flow?", Speaker = 1, AtMs = 647000 },
                new NotetakeNoteLine { Content = "Who watches completion over the first weekend?", AtMs = 750000 },
            ],
        },
    };

    /// <summary>
    /// 81000 ms is 81 s, the start of the fifth segment and the AtMs of the first action item, so
    /// the transcript lands on a spoken line.
    /// </summary>
    private const int MomentMs = 81000;

    /// <summary>
    /// Opens that note on the requested tab, the one a real recording's history
    /// row opens at.
    /// </summary>
    /// <remarks>
    /// The page is built here rather than left to the shell's registered factory, which
    /// is stood in for only while the note opens.
    /// </remarks>
    public static string? Show(string tab, ShellViewModel shell)
    {
        // Any other tab returns a message naming the two valid ones, before anything is built or
        // any shell state is touched.
        if (tab != NotesTab && tab != TranscriptTab)
            return $"unknown note tab '{tab}' ({NotesTab}, {TranscriptTab})";

        var source = new SampleNotes();
        // Passing the same SampleNotes to both the view model and the history store means every
        // read reaches the sample.
        var note = new NoteDetailViewModel(source, new NotetakeHistoryStore(source), SampleId, shell, null, TimeZoneInfo.Utc);

        // Subscribed before shell.Open, so a property change raised while the page opens is not
        // missed.
        if (tab == TranscriptTab)
            OpenAtMomentOnceLoaded(note);

        var previous = shell.DetailFactory;
        // Only the sample's id gets the prebuilt note; any other target goes to the previous
        // factory, or yields null if there was none.
        shell.DetailFactory = target => target.Id == SampleId ? note : previous?.Invoke(target);
        try
        {
            shell.Open(new NavTarget("note", SampleId));
        }
        finally
        {
            shell.DetailFactory = previous;
        }

        // Success is judged by identity: the shell must now show exactly this view model, not
        // merely some note page.
        return ReferenceEquals(shell.Detail, note) ? null : "the sample note did not open";
    }

    /// <summary>Puts the transcript on a real moment of the note once it has one.</summary>
    private static void OpenAtMomentOnceLoaded(NoteDetailViewModel note)
    {
        void Handler(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Property changes are ignored until the note reports a transcript; until then the
            // handler stays subscribed.
            if (!note.HasTranscript)
                return;

            // Unsubscribing before ShowMoment means property changes that ShowMoment itself raises
            // do not run the handler again.
            note.PropertyChanged -= Handler;
            note.ShowMoment(MomentMs);
        }

        note.PropertyChanged += Handler;
    }

    /// <summary>
    /// Times are given in seconds and stored in milliseconds; for example, Said(3, 1, 62, …) gives
    /// Id "s3", StartMs 62000 and EndMs 67000.
    /// </summary>
    private static NotetakeSegment Said(int seq, int speaker, int startS, string text) => new()
    {
        Id = $"s{seq}",
        Speaker = speaker,
        Seq = seq,
        StartMs = startS * 1000,
        EndMs = (startS + 5) * 1000,
        Content = text,
    };

    /// <summary>A notes service that serves the sample and never reaches the cloud.</summary>
    private sealed class SampleNotes : INotetakeService
    {
        /// <summary>
        /// History listing is empty, so only the opened detail page shows the sample.
        /// </summary>
        public Task<IReadOnlyList<NotetakeSessionSummary>> FetchSessionsAsync(string query = "", CancellationToken ct = default) =>
            Task.FromResult<IReadOnlyList<NotetakeSessionSummary>>([]);

        /// <summary>
        /// The id is ignored; whatever id is asked for, the same sample comes back.
        /// </summary>
        public Task<NotetakeSessionDetail> FetchSessionAsync(string id, CancellationToken ct = default) =>
            Task.FromResult(Sample);

        /// <summary>
        /// Deleting, like the renames and updates below, completes without changing the sample, so
        /// it looks the same on every open.
        /// </summary>
        public Task DeleteSessionAsync(string id, CancellationToken ct = default) => Task.CompletedTask;

        /// <summary>
        /// Creating a session throws NotSupportedException instead of returning a task.
        /// </summary>
        public Task<string> CreateSessionAsync(MeetingCreateRequest? request = null, CancellationToken ct = default) =>
            throw new NotSupportedException();

        public Task RenameSessionAsync(string id, string title, CancellationToken ct = default) => Task.CompletedTask;

        public Task RenameSpeakerAsync(string id, int speakerIndex, string name, CancellationToken ct = default) =>
            Task.CompletedTask;

        /// <summary>
        /// Every export format yields an empty string.
        /// </summary>
        public Task<string> ExportSessionAsync(string id, MeetingExportFormat format, CancellationToken ct = default) =>
            Task.FromResult(string.Empty);

        public Task FinalizeSessionAsync(string id, CancellationToken ct = default) => Task.CompletedTask;

        public Task SetActionItemAsync(string id, string itemId, bool done, CancellationToken ct = default) =>
            Task.CompletedTask;
    }
}
