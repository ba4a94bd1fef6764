/*
 * Runs local meetings through the real session, engines, recognizer, notes and store, with a fake
 * llama-server answering the per-utterance transcriptions as well as the notes and question
 * requests. Meeting builds a session over a microphone side and a system-audio side, each with its
 * own engine and recognizer but sharing one model. The queued llama lines are therefore used up in
 * the order utterances and questions reach the model. Tests feed loud samples then quiet ones to
 * end an utterance, wait until the store has it, and stop with finalize so the notes and note file
 * get written. Each test writes into its own temporary folder, removed on dispose.
 */
using Cortex.App.Pages.Notes;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Sessions.Notetake;

namespace Cortex.Tests.Dictation;

/// <summary>
/// A meeting recorded and noted on this PC as AppServices.CreateLocalMeetingSession joins it (an engine and a
/// recognizer per side, the notes, the store), with the microphone, the PC's sound and the local model's
/// llama.cpp process outside. Built here as it joins them: AppServices starts the model's real llama-server, which
/// has no stand-in seam (AppServicesTests begins a meeting through AppServices itself).
/// </summary>
public sealed class LocalMeetingTests : IAsyncLifetime
{
    /// <summary>
    /// A fresh folder per test instance, so stores from tests running side by side never share
    /// files.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "cortex-meetings-" + Guid.NewGuid().ToString("N"));
    readonly FakeLlama llama = new();
    readonly LlamaServer model;
    readonly LocalMeetingStore store;
    readonly FakeNotes noteFiles = new();
    readonly List<LocalMeeting> saved = [];

    public LocalMeetingTests()
    {
        // The factory gives the server binary, model file, model name and context size that
        // LlamaServer starts with; the fake takes its requests.
        model = new LlamaServer(() => new LlamaFiles("llama-server", "notes.gguf", "tiny-notes", 4096), llama);
        store = new LocalMeetingStore(folder);
    }

    LocalMeetingSession Meeting(Microphone mic, FakeSystemAudio system, LlamaServer? on = null)
    {
        var profile = LocalMeetingProfile.Baked;
        // The late-answer test passes its own server with a one-second HTTP timeout; the rest
        // share the default model.
        var used = on ?? model;
        // Called once per side, so the microphone and the PC's sound each get their own engine and
        // a recognizer reading that side's capture.
        LocalMeetingEngine Side(Cortex.Core.Audio.IAudioCaptureSource side) =>
            new(used, used, profile, recognizerFor: engine => new LocalMeetingRecognizer(side, engine, [], ""));
        return new LocalMeetingSession(mic, system, null, Side, Side,
            new LocalMeetingNotes(used, profile, profile.Budget(16), _ => { }), store, noteFiles,
            new LocalMeetingOptions("person-1") { Saved = saved.Add, AskedAfter = OfflineWakePhrase.Alone("Hey Cortex", 0.2) }, profile);
    }

    [Fact]
    public async Task Each_line_heard_is_kept_at_once_and_the_stop_writes_the_notes_and_the_note_file()
    {
        var mic = new Microphone();
        var system = new FakeSystemAudio();
        await using var meeting = Meeting(mic, system);
        llama.Lines.Enqueue("Let's ship on Friday.");
        llama.Lines.Enqueue("Friday works for us.");
        llama.Notes = """{"kind":"meeting","summary":"The release ships on Friday.","key_points":[],"steps":["Ship on Friday"]}""";

        Assert.True(await meeting.StartAsync());
        var id = meeting.MeetingId!;
        // A spoken line, then a second of quiet: the utterance ends and is written down.
        mic.Say(3200, 0.5);
        mic.Say(32000, 0.0);
        await Wait.Until(() => store.Load(id)?.Segments.Count == 1);
        // The line is in the store before the stop, with the meeting still marked unstopped, so
        // what was heard is written as it comes.
        Assert.Equal(LocalMeetingStatus.Unstopped, store.Load(id)!.Status);

        // The other side's line is still being spoken when the meeting stops.
        system.Say(3200, 0.5);
        // The stop drains the system side's unfinished line, which is why it is kept as speaker 1
        // after the microphone's speaker 0.
        await meeting.StopAndDrainAsync(finalize: true);

        var kept = store.Load(id)!;
        Assert.Equal(LocalMeetingStatus.Kept, kept.Status);
        Assert.Equal([(0, "Let's ship on Friday."), (1, "Friday works for us.")], kept.Segments.Select(s => (s.Speaker, s.Text)));
        Assert.Equal("The release ships on Friday.", kept.Notes?.Summary);
        Assert.Equal(["Ship on Friday"], kept.Notes!.Steps);
        var (_, text) = Assert.Single(noteFiles.Saved);
        // The microphone side is written as You in the note file, and each step as a list item.
        Assert.Contains("**You:** Let's ship on Friday.", text);
        Assert.Contains("- Ship on Friday", text);
        Assert.Equal(id, Assert.Single(saved).Id);
    }

    [Fact]
    public async Task A_meeting_with_only_silence_is_kept_as_no_audio_and_one_whose_microphone_is_refused_is_not_kept()
    {
        var mic = new Microphone();
        await using (var quiet = Meeting(mic, new FakeSystemAudio()))
        {
            Assert.True(await quiet.StartAsync());
            // Sound this faint never makes an utterance, so the meeting ends with no segments and
            // no notes request.
            mic.Say(32000, 0.001);
            await quiet.StopAndDrainAsync(finalize: true);
            Assert.Equal(LocalMeetingStatus.NoAudioCaptured, store.Load(quiet.MeetingId!)!.Status);
            Assert.True(quiet.State.NoAudio);
        }

        await using (var refused = Meeting(new Microphone { Refuses = true }, new FakeSystemAudio()))
        {
            Assert.False(await refused.StartAsync());
            Assert.StartsWith("Couldn't open the microphone", refused.State.Error);
        }
        // Only the quiet meeting is in the store; the refused one was never saved.
        Assert.Single(store.All());

        Assert.Empty(noteFiles.Saved);
        Assert.Empty(saved);
        Assert.Equal(0, llama.NotesAsked);
    }

    [Fact]
    public async Task A_line_or_notes_the_model_answers_too_late_are_left_out_and_the_meeting_is_still_kept()
    {
        // The model's requests give up after the second they are given (AppServices gives the notes model's ten minutes);
        // the late ones are never answered.
        using var http = new HttpClient { Timeout = TimeSpan.FromSeconds(1) };
        await using var slow = new LlamaServer(() => new LlamaFiles("llama-server", "notes.gguf", "tiny-notes", 4096), llama, http);
        // The first clip and the notes request go unanswered, so only one queued line is needed,
        // for the second utterance.
        llama.LateClips = 1;
        llama.LateNotes = true;
        llama.Lines.Enqueue("Friday works for us.");
        var mic = new Microphone();
        await using var meeting = Meeting(mic, new FakeSystemAudio(), slow);

        Assert.True(await meeting.StartAsync());
        var id = meeting.MeetingId!;
        // Two lines: the model gives up on the first; the second is still written down.
        mic.Say(3200, 0.5);
        mic.Say(32000, 0.0);
        mic.Say(3200, 0.5);
        mic.Say(32000, 0.0);
        // The first utterance's transcription times out and is dropped, so the second becomes the
        // first segment.
        await Wait.Until(() => store.Load(id)?.Segments.Count == 1);
        await meeting.StopAndDrainAsync(finalize: true);

        var kept = store.Load(id)!;
        Assert.Equal(LocalMeetingStatus.Kept, kept.Status);
        Assert.Equal("Friday works for us.", Assert.Single(kept.Segments).Text);
        // No notes, yet the meeting is kept and its note file is still written from the
        // transcript.
        Assert.Null(kept.Notes);
        Assert.Single(noteFiles.Saved);
        Assert.Equal(id, Assert.Single(saved).Id);
    }

    [Fact]
    public async Task A_question_typed_into_the_meeting_is_heard_and_answered_by_the_notes_model_from_what_was_said()
    {
        await using var meeting = Meeting(new Microphone(), new FakeSystemAudio());
        var settings = new MemoryStore();
        settings.SetString(NotetakeViewModel.MeetingDisclosureKey, "true");
        // The marshal runs work inline, and both factories hand back the same session.
        var notes = new NotetakeViewModel(() => meeting, settings, marshal: run => run(), meetings: () => meeting,
            meetingEntry: () => MeetingEntry.Begins);
        notes.BeginMeeting();
        await Wait.Until(() => notes.State.Connected);
        // Queued after connecting: with nothing spoken, the next model request is the question, so
        // this line becomes its answer.
        llama.Lines.Enqueue("They ship on Friday.");

        notes.Ask("When do we ship?");

        await Wait.Until(() => notes.State.AgentText.Length > 0);
        Assert.Equal(new HeardQuestion(1, "When do we ship?"), notes.State.HeardQuestion);
        Assert.Equal("They ship on Friday.", notes.State.AgentText);
        // The question reaches the model in the second chat message, after the Question: prefix.
        Assert.Contains("Question: When do we ship?", (string?)llama.Asked?["messages"]?[1]?["content"]);
    }

    [Fact]
    public async Task The_persons_line_opening_with_the_wake_phrase_or_said_while_the_ask_window_is_open_is_asked()
    {
        var mic = new Microphone();
        await using var meeting = Meeting(mic, new FakeSystemAudio());
        Assert.True(await meeting.StartAsync());
        llama.Lines.Enqueue("I'll send the demo by Wednesday.");
        llama.Lines.Enqueue("Hey Cortex, what did they decide?");
        llama.Lines.Enqueue("To ship on Friday.");

        // Two utterances use the first two queued lines; the third answers the question the second
        // utterance carries.
        mic.Say(3200, 0.5);
        mic.Say(32000, 0.0);
        mic.Say(3200, 0.5);
        mic.Say(32000, 0.0);

        await Wait.Until(() => meeting.State.AgentText.Length > 0);
        // The wake phrase and the trailing question mark are stripped and this is question 1; the
        // line that asked still counts as a segment.
        Assert.Equal(new HeardQuestion(1, "what did they decide"), meeting.State.HeardQuestion);
        Assert.Equal("To ship on Friday.", meeting.State.AgentText);
        Assert.Equal(2, meeting.State.Segments.Count);

        // With the ask window open, the next line is the question, and it closes the window.
        meeting.OpenAskWindow();
        Assert.NotNull(meeting.State.AskWindow);
        llama.Lines.Enqueue("When is the demo?");
        llama.Lines.Enqueue("On Wednesday.");
        mic.Say(3200, 0.5);
        mic.Say(32000, 0.0);

        await Wait.Until(() => meeting.State.AgentText == "On Wednesday.");
        Assert.Equal(new HeardQuestion(2, "When is the demo?"), meeting.State.HeardQuestion);
        Assert.Null(meeting.State.AskWindow);
    }

    public Task InitializeAsync() => Task.CompletedTask;

    public async Task DisposeAsync()
    {
        await model.DisposeAsync();
        // An IOException while deleting the folder is ignored, so cleanup never fails the test.
        try { Directory.Delete(folder, recursive: true); } catch (IOException) { }
    }
}
