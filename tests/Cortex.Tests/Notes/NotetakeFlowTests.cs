/*
 * Follows a meeting through NotetakeViewModel: consent, live transcript, and ending as a saved
 * note or as a cancelled one. It also checks the recovery marker kept in the store, a blocked
 * meeting entry, and the wake word stepping aside while a note records. A FakeNotetakeSession
 * supplies the pushed states, and a fake detector stands in for wake-word hearing.
 */
using Cortex.App.Island;
using Cortex.App.Pages.Notes;
using Cortex.App.ViewModels;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Sessions.Notetake;
using Cortex.Core.WakeWord;

namespace Cortex.Tests.Notes;

public sealed class NotetakeFlowTests
{
    /// <summary>
    /// Recovery shares the notes' store; the disclosure key is not set here, so BeginMeeting asks
    /// for consent unless a test stores the key first.
    /// </summary>
    private static (NotetakeViewModel Notes, FakeNotetakeSession Session, MemoryStore Store, MeetingRecovery Recovery) Meeting()
    {
        var session = new FakeNotetakeSession();
        var store = new MemoryStore();
        var recovery = new MeetingRecovery(store);
        var notes = new NotetakeViewModel(() => new FakeNotetakeSession(), store, marshal: run => run(),
            meetings: () => session, meetingEntry: () => MeetingEntry.Begins, recovery: recovery);
        return (notes, session, store, recovery);
    }

    [Fact]
    public async Task A_meeting_starts_after_consent_shows_its_transcript_and_ends_as_a_saved_note()
    {
        var (notes, session, _, recovery) = Meeting();
        var call = new NotesCallSession(notes);
        string? saved = null;
        string? confirmed = null;
        var ended = false;
        notes.MeetingSaved += id => saved = id;
        notes.MeetingStopConfirmed += line => confirmed = line;
        notes.Ended += () => ended = true;

        notes.BeginMeeting();
        Assert.True(notes.NeedsConsent);
        notes.ConsentStartCommand.Execute(null);
        Assert.True(notes.HasMeetingSession);

        session.Push(_ => FakeNotetakeSession.Live("m1") with
        {
            Segments = [new DiarizedSegment("s1", 1, "Ship it Thursday.", true, DateTimeOffset.UnixEpoch)],
            SpeakerNames = new Dictionary<int, string> { [1] = "Priya" },
        });
        // The recovery marker records the session id as soon as a live state arrives.
        Assert.Equal("m1", recovery.Read()?.SessionId);
        var line = Assert.Single(call.Current.Transcript);
        Assert.Equal(("Priya", "Ship it Thursday."), (line.Speaker, line.Text));
        Assert.Equal(CallPhase.Live, call.Current.Phase);

        // Ending with finalize stops with finalize, disposes the session, reports the saved id and
        // a confirmation line, raises Ended, clears recovery and resets the call snapshot.
        await notes.EndAsync(finalize: true);

        Assert.True(session.StoppedWithFinalize);
        Assert.True(session.Disposed);
        Assert.Equal("m1", saved);
        Assert.Equal("Recording stopped. Saving your notes.", confirmed);
        Assert.True(ended);
        Assert.False(notes.HasSession);
        Assert.Null(recovery.Read());
        Assert.Equal(CallSnapshot.Idle, call.Current);
    }

    [Fact]
    public async Task A_cancelled_meeting_keeps_its_recovery_marker_and_offers_no_note()
    {
        var (notes, session, store, recovery) = Meeting();
        store.SetString(NotetakeViewModel.MeetingDisclosureKey, "true");
        string? saved = null;
        notes.MeetingSaved += id => saved = id;

        notes.BeginMeeting();
        session.Push(_ => FakeNotetakeSession.Live("m2"));
        // Ending without finalize saves nothing and keeps the recovery marker.
        await notes.EndAsync(finalize: false);

        Assert.False(session.StoppedWithFinalize);
        Assert.Null(saved);
        Assert.Equal("m2", recovery.Read()?.SessionId);
    }

    [Fact]
    public void A_meeting_does_not_begin_while_its_entry_is_blocked_and_a_blank_question_is_not_asked()
    {
        var session = new FakeNotetakeSession();
        var blocked = new NotetakeViewModel(() => session, new MemoryStore(), marshal: run => run(),
            meetings: () => session, meetingEntry: () => MeetingEntry.Blocked);
        blocked.BeginMeeting();
        Assert.False(blocked.IsMeetingRunning);
        Assert.False(blocked.CanBeginMeeting);

        var (notes, live, store, _) = Meeting();
        store.SetString(NotetakeViewModel.MeetingDisclosureKey, "true");
        notes.BeginMeeting();
        // A whitespace-only question never reaches the session.
        notes.Ask("   ");
        Assert.Empty(live.Asked);
    }

    [Fact]
    public void Declining_consent_starts_nothing_and_closes_the_surface()
    {
        var (notes, _, store, _) = Meeting();
        var ended = false;
        notes.Ended += () => ended = true;

        notes.BeginMeeting();
        // Cancelling consent raises Ended, starts nothing and leaves the disclosure key unset.
        notes.ConsentCancelCommand.Execute(null);

        Assert.True(ended);
        Assert.False(notes.IsRunning);
        Assert.Null(store.GetString(NotetakeViewModel.MeetingDisclosureKey));
    }

    /// <summary>
    /// Hear raises Detected whether or not Start was called, so a test sees whether the listener
    /// itself passes the detection on.
    /// </summary>
    private sealed class Ear : IWakeWordDetector
    {
        public event Action? Detected;
        /// <summary>
        /// Phase changes are accepted and ignored.
        /// </summary>
        public event Action<WakePhase>? PhaseChanged { add { } remove { } }
        public bool Started;
        public void Start() => Started = true;
        public void Stop() => Started = false;
        public void Hear() => Detected?.Invoke();
        public void Dispose() { }
    }

    [Fact]
    public async Task The_wake_word_yields_while_a_note_records_and_returns_after()
    {
        var (notes, _, store, _) = Meeting();
        store.SetString(NotetakeViewModel.MeetingDisclosureKey, "true");
        var ear = new Ear();
        var wake = new WakeWordListener(ear, "Hey Cortex");
        var fired = 0;
        wake.Fired += _ => fired++;
        wake.Activate();
        // Attach ties the listener to the notes, so a recording can make it yield.
        NoteWakeYield.Attach(notes, wake);

        notes.BeginMeeting();
        // While the meeting records, the detector is stopped and a detection does not fire.
        ear.Hear();
        Assert.False(ear.Started);
        Assert.Equal(0, fired);

        await notes.EndAsync(finalize: false);
        // After the meeting ends, the detector restarts and a detection fires once.
        ear.Hear();
        Assert.True(ear.Started);
        Assert.Equal(1, fired);
    }
}
