/*
 * Loads a saved note from a fake AssistantApi through NotetakeService into NoteDetailViewModel and
 * checks the formatted sections. It covers renaming a speaker with a PUT and rolling back when a
 * PATCH is refused. It also checks the error state when loading fails, and how the shell's
 * DetailFactory routes "note" targets, including a note kept on this PC. Callbacks are posted
 * inline and times are shown in UTC, so the results depend only on the JSON below.
 */
using System.Text.Json.Nodes;
using Cortex.App.Call;
using Cortex.App.Composition;
using Cortex.App.Pages.Details;
using Cortex.App.Pages.Notes;
using Cortex.App.Shared;
using Cortex.App.ViewModels;
using Cortex.Core.Features.Approvals;
using Cortex.Core.Features.Briefing;
using Cortex.Core.Features.CallHistory;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Features.ResearchJobs;
using Cortex.Core.Sessions.Notetake;

namespace Cortex.Tests.Notes;

public sealed class NoteDetailTests
{
    /// <summary>
    /// The server path for the note; the rename and toggle requests extend it.
    /// </summary>
    private const string Path = "v1/notetake/sessions/n1";

    /// <summary>
    /// Speaker 1 has a name and speaker 0 has none, so speaker 0 is shown as "You"; the action
    /// item's content carries spaces that the view trims.
    /// </summary>
    private const string Note = """
        {
          "id": "n1", "title": "Launch review", "status": "ended", "capture": "system_loopback",
          "started_at": "2026-12-01T10:02:00Z", "ended_at": "2026-12-01T10:46:00Z",
          "final_summary": "Launch to 10% on Monday.",
          "speakers": [ { "speaker_index": 1, "name": "Maya" } ],
          "segments": [
            { "id": "s1", "speaker": 1, "seq": 1, "start_ms": 12000, "content": "Where is onboarding?" },
            { "id": "s2", "speaker": 1, "seq": 2, "start_ms": 18000, "content": "It is in staging." },
            { "id": "s3", "speaker": 0, "seq": 3, "start_ms": 62000, "content": "Then Monday." }
          ],
          "action_items": [ { "id": "a1", "content": " Write the help article ", "speaker": 1, "status": "open", "at_ms": 18000 } ],
          "notes": { "decisions": [ { "content": "Launch Monday", "speaker": 0, "at_ms": 62000 } ] }
        }
        """;

    /// <summary>
    /// A navigator that only records the targets it is asked to open.
    /// </summary>
    private sealed class Nowhere : INavigator
    {
        public readonly List<NavTarget> Opened = [];
        public void Open(NavTarget target) => Opened.Add(target);
    }

    /// <summary>
    /// Start begins an asynchronous load, so the helper polls until loading ends; the UTC zone
    /// keeps the eyebrow's times equal to the JSON times.
    /// </summary>
    private static async Task<(NoteDetailViewModel Note, AssistantApi Server)> Open(AssistantApi? server = null)
    {
        server ??= new AssistantApi { Notes = [JsonNode.Parse(Note)] };
        var service = new NotetakeService(server.Api());
        var note = new NoteDetailViewModel(service, new NotetakeHistoryStore(service), "n1", new Nowhere(),
            post: run => run(), zone: TimeZoneInfo.Utc);
        note.Start();
        await Wait.Until(() => !note.IsLoading);
        return (note, server);
    }

    [Fact]
    public async Task A_saved_note_shows_its_sections_and_a_speaker_can_be_renamed()
    {
        var (note, server) = await Open();

        // Start and end are 44 minutes apart (10:02 to 10:46), which gives "44 MIN".
        Assert.Equal("MEETING · TUE, DEC 1 · 10:02–10:46 AM · 44 MIN", note.Eyebrow);
        Assert.Equal("Launch to 10% on Monday.", note.Summary);
        var row = Assert.Single(note.ActionRows);
        // The content is trimmed, the owner comes from speaker 1's name, and at_ms 18000 is shown
        // as 00:00:18.
        Assert.Equal(("Write the help article", "Maya", "00:00:18"), (row.Content, row.Owner, row.SaidAt));
        Assert.True(row.CanCheck);
        Assert.Equal(("Launch Monday", "You"), (note.Decisions[0].Text, note.Decisions[0].Who));
        // Consecutive segments from the same speaker merge into one turn.
        Assert.Equal(["Maya: Where is onboarding? It is in staging.", "You: Then Monday."],
            note.Turns.Select(turn => $"{turn.Name}: {turn.Text}"));
        Assert.Equal("You and Maya", note.People);

        // Renaming a speaker seeds the draft with the current name.
        note.RenameSpeakerCommand.Execute(note.Speakers.Single(speaker => speaker.Speaker == 1));
        Assert.Equal("Maya", note.Draft);
        note.Draft = "Maya Chen";
        note.SaveEditCommand.Execute(null);

        // After the PUT is sent, the new name shows in both the speaker list and the transcript
        // turns.
        await Wait.Until(() => server.Requests.Contains("PUT " + Path + "/speakers/1"));
        Assert.Equal("Maya Chen", note.Speakers.Single(speaker => speaker.Speaker == 1).Name);
        Assert.Equal("Maya Chen", note.Turns[0].Name);
        Assert.False(note.HasActionError);
    }

    [Fact]
    public async Task A_refused_change_is_put_back_with_a_reason_and_a_failed_load_offers_retry()
    {
        var (note, server) = await Open();
        // Both the rename request and the action-item toggle request will now be refused.
        server.Refuse.UnionWith(["PATCH " + Path, "PATCH " + Path + "/action-items/a1"]);

        await note.ToggleActionItemAsync(note.ActionRows[0]);
        // A refused toggle is put back to not done, with a reason shown.
        Assert.False(note.ActionRows[0].Done);
        Assert.Equal("Couldn't save that. Try again.", note.ActionError);

        note.RenameCommand.Execute(null);
        note.Draft = "   ";
        // A whitespace-only draft cannot be saved.
        Assert.False(note.SaveEditCommand.CanExecute(null));
        note.Draft = "New name";
        note.SaveEditCommand.Execute(null);
        await Wait.Until(() => note.ActionError == NotetakeText.RenameFailed);
        // After the rename fails, the old title stays.
        Assert.Equal("Launch review", note.Title);

        // A server with no notes makes the load fail: the error shows and there is no detail.
        var (failed, _) = await Open(new AssistantApi());
        Assert.True(failed.HasError);
        Assert.False(failed.HasDetail);
    }

    [Fact]
    public async Task A_note_target_opens_the_detail_of_that_note_as_the_program_sets_the_shells_factory()
    {
        var server = new AssistantApi { Notes = [JsonNode.Parse(Note)] };
        var http = server.Client();
        var shell = new ShellViewModel(new CallViewModel(new PhotoBoothChatSession(), new InlineContext()));
        // The shell's factory is wired the same way the program sets it up.
        shell.DetailFactory = new DetailTargets(new NotetakeService(server.Api()),
            new LocalMeetingStore(Directory.CreateTempSubdirectory("cortex-notes-").FullName), new ResearchJobsStore(http),
            new CallHistoryStore(http), new BriefingStore(http), new ApprovalStore(http), shell, run => run()).Open;

        // A "note" target opens a NoteDetailViewModel and moves the shell to the Detail
        // destination.
        shell.Open(new NavTarget("note", "n1"));
        var note = Assert.IsType<NoteDetailViewModel>(shell.Detail);
        note.Start();
        await Wait.Until(() => !note.IsLoading);
        Assert.Equal((ShellDestination.Detail, "n1", "Launch review", false), (shell.Destination, note.Id, note.Title, note.IsLocal));

        // A note kept on this PC opens over the kept notes.
        shell.Open(new NavTarget("note", LocalMeetingNote.Prefix + "m1"));
        Assert.True(Assert.IsType<NoteDetailViewModel>(shell.Detail).IsLocal);
    }
}
