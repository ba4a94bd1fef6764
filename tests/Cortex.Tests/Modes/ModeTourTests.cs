/*
 * Walks each mode tour (dictation, coding, live audio and photo booth) through one ModeTourStore.
 * Each test feeds the store the events or adapter callbacks its current step waits for, then
 * checks the step, line, title and recap. The store and the idle helper share a ManualTime, so
 * timed steps move only when a test advances that clock and then calls Tick. Actions the store
 * asks the host to perform collect in a list, so a test can assert which side effect a step
 * triggered.
 */
using Cortex.App.Modes.Tour;
using Cortex.Core.Desktop.Offline.Coding;
using Cortex.Core.Desktop.PushToTalk;
using Cortex.Core.Sessions.Notetake;

namespace Cortex.Tests.Modes;

/// <summary>Each mode's tour, walked from its first step to its end on the events that drive it.</summary>
public sealed class ModeTourTests
{
    /// <summary>
    /// The single clock shared by the store and the idle helper; no time passes unless Wait
    /// advances it.
    /// </summary>
    private readonly ManualTime clock = new();
    /// <summary>
    /// Every action the store requests, in order; actions[^1] is the most recent one.
    /// </summary>
    private readonly List<ModeTourAction> actions = [];
    private readonly List<string> log = [];
    private readonly ModeTourStore store;
    private readonly ModeTourIdle idle;

    /// <summary>
    /// A context in which every tour can run; tests derive variants with `with`, such as
    /// DictationKeyOn false, which makes the dictation tour open on its turn-on-key step.
    /// </summary>
    private static readonly ModeTourContext Ready = new(SignedIn: true, DictationKeyOn: true, LocalSpeechAnswers: true, MeetingRecording: false)
    {
        WorkOffline = true,
    };

    public ModeTourTests()
    {
        // Built here rather than in a field initializer because it needs the instance lists' Add
        // methods and the clock.
        store = new ModeTourStore(actions.Add, log.Add, clock);
        idle = new ModeTourIdle(clock);
    }

    /// <summary>
    /// Advancing the clock alone fires nothing; Tick makes the store compare its deadlines with the
    /// new time.
    /// </summary>
    private void Wait(TimeSpan span)
    {
        clock.Advance(span);
        store.Tick();
    }

    /// <summary>
    /// Only phase, turn and heard text vary; the path is always InPlace and the other fields are
    /// fixed.
    /// </summary>
    private static PushToTalkView View(PushToTalkPhase phase, int turn, string heard = "") =>
        new(phase, PushToTalkPath.InPlace, turn, heard, null, true);

    /// <summary>
    /// Every landing reports Applied after 400 ms, and that latency is the one the dictation recap
    /// later shows.
    /// </summary>
    private static PushToTalkLanded Landed(int turn, PushToTalkWay way, string heard, string typed) =>
        new(turn, PushToTalkPath.InPlace, way, LandingOutcome.Applied, TimeSpan.FromMilliseconds(400), typed, heard);

    [Fact]
    public void Dictation_runs_from_turning_on_the_key_through_hold_and_hands_free_to_its_recap()
    {
        var dictation = new ModeTourDictation(store, idle, log.Add);
        // With the key off, the first requested action is OpenNotepad and the current step waits
        // for the key to be turned on.
        store.Start(ModeTours.Dictation(Ready with { DictationKeyOn = false }));
        Assert.Equal([ModeTourAction.OpenNotepad], actions);
        Assert.Equal(ModeTourAction.TurnOnDictationKey, store.Step!.Action);

        store.Handle(ModeTourEvent.DictationKeyOn);
        // A Listening view for turn 1 puts the store's press indicator into Holding.
        dictation.Changed(View(PushToTalkPhase.Listening, 1, "so all of this"));
        Assert.Equal(ModeTourPress.Holding, store.Press);
        dictation.Landed(Landed(1, PushToTalkWay.Hold, "so all of this runs here", "So all of this runs here."));
        // The hold landing moves the tour to its third of four steps, which the title reports.
        Assert.Equal("Dictation · 3 of 4", store.Title);

        dictation.Changed(View(PushToTalkPhase.LockedListening, 2));
        dictation.Landed(Landed(2, PushToTalkWay.HandsFree, "um I like it", "I like it."));
        // A hands-free landing does not end the tour; the store still waits for HandsFreeStopped,
        // which the Idle view below supplies.
        Assert.Equal(ModeTourEvent.HandsFreeStopped, store.Awaits);
        dictation.Changed(PushToTalkView.Idle);

        Assert.True(store.IsDone);
        Assert.Equal(ModeTourText.DictationDone, store.Line);
        // The 2 turns and 9 words match the two typed texts (6 words plus 3), and 400 ms is the
        // fixed latency from Landed; the store derives the remaining fields.
        Assert.Equal(new ModeTourRecap(2, 9, 1, TimeSpan.FromMilliseconds(400), false), store.Recap);
    }

    [Fact]
    public void Coding_runs_on_the_coding_call_and_its_game_turns_to_the_undo()
    {
        var coding = new ModeTourCoding(store, idle, log.Add);
        store.Start(ModeTours.Coding(Ready));
        // Starting the coding tour first asks the host to warm coding.
        Assert.Equal([ModeTourAction.WarmCoding], actions);

        // Reporting coding as on lets the tour reach its game step, and each game turn after that
        // advances it.
        coding.Changed(codingNow: true, writing: false, lastHeard: null, endedBy: null);
        coding.Turned(new GameTurn(GameTurnKind.Made, TimeSpan.FromSeconds(3)));
        Assert.Equal(ModeTourText.CodingMade, store.Line);
        // NextText names the next thing the user should do.
        Assert.Equal("Change it", store.NextText);

        coding.Turned(new GameTurn(GameTurnKind.Refreshed, TimeSpan.FromSeconds(2), BallsAdded: 1));
        Assert.Equal(ModeTourText.CodingChanged, store.Line);
        coding.Turned(new GameTurn(GameTurnKind.Styled, TimeSpan.FromMilliseconds(50)));
        Assert.Equal(ModeTourText.CodingRestyled, store.Line);
        // The undo turn finishes the tour, and the adapter still reports coding as on afterwards.
        coding.Turned(new GameTurn(GameTurnKind.Undid, TimeSpan.FromMilliseconds(50)));

        Assert.True(store.IsDone);
        Assert.True(coding.CodingOn);
    }

    [Fact]
    public void Live_audio_follows_the_sample_meeting_to_its_notes_and_ends_when_its_card_goes()
    {
        var live = new ModeTourLiveAudio(store, idle, log.Add);
        var at = clock.GetUtcNow();
        // A connected, active recording that started at the clock's current time; each step swaps
        // in different segments or answers.
        var recording = NotetakeState.Initial with { StartedAt = at, Connected = true, ModeActive = true };
        // The speaker number is the only thing that varies; the segment id reuses the text and
        // every segment is marked final.
        DiarizedSegment Line(int speaker, string text) => new(text, speaker, text, true, at);
        store.Start(ModeTours.LiveAudio(Ready));
        Assert.Equal([ModeTourAction.PlayOpeningTurns], actions);

        live.Changed(recording with { Segments = [Line(1, "Morning."), Line(2, "Let's plan the launch.")] }, true, "m1");
        // Each LiveAudioReadFor wait gives the user time to read the current line before the tour
        // moves on.
        Wait(ModeTours.LiveAudioReadFor);
        live.SamplePaused();
        Wait(ModeTours.LiveAudioReadFor);
        // After the sample pauses and the reading time passes, the tour waits for the user to
        // speak; the speaker-0 segment that follows satisfies it.
        Assert.Equal(ModeTourEvent.YouSpoke, store.Awaits);
        live.Changed(recording with { Segments = [Line(1, "Morning."), Line(0, "I'll send the video.")] }, true, "m1");
        live.TurnOver();
        live.SampleFinished();
        Wait(ModeTours.LiveAudioReadFor);
        // A heard question with agent text moves the tour to its answered line.
        live.Changed(recording with { HeardQuestion = new(1, "what did they decide?"), AgentText = "To ship Friday." }, true, "m1");
        Assert.Equal(ModeTourText.LiveAudioAnswered, store.Line);
        Wait(ModeTours.LiveAudioAnswerReadFor);
        // Once the answer has had its reading time, the tour asks the host to end the meeting.
        Assert.Equal(ModeTourAction.EndMeeting, actions[^1]);

        live.EndRequested();
        // The tour completes only after the end request, an empty inactive state and the Kept
        // status; after DoneShownFor it stops running.
        live.Changed(NotetakeState.Initial, false, "m1");
        live.Kept(LocalMeetingStatus.Kept);
        Assert.True(store.IsDone);
        Wait(ModeTourStore.DoneShownFor);
        Assert.False(store.IsRunning);
    }

    [Fact]
    public void Photo_booth_runs_from_the_camera_through_the_talk_to_the_photo()
    {
        store.Start(ModeTours.PhotoBooth(Ready));
        Assert.Equal([ModeTourAction.StartPhotoBooth], actions);

        // The photo booth needs no adapter: events go straight to the store, with Answered
        // arriving three times and LookedCloser between the first two.
        foreach (var happened in new[]
        {
            ModeTourEvent.BoothOpened, ModeTourEvent.CallStarted, ModeTourEvent.Answered,
            ModeTourEvent.LookedCloser, ModeTourEvent.Answered, ModeTourEvent.Answered, ModeTourEvent.PhotoTaken,
        })
            store.Handle(happened);
        Assert.Equal(ModeTourText.PhotoBoothTaken, store.Line);
        // The photo stays on screen for PhotoLookFor before the tour switches to its done line.
        Wait(ModeTours.PhotoLookFor);

        Assert.True(store.IsDone);
        Assert.Equal(ModeTourText.PhotoBoothDone, store.Line);
    }
}
