/*
 * Checks what the meeting island shows for a recording: its phase and status, the transcript
 * lines, and the participants with their initials, active speaker and grid layout. It also covers
 * how asking a question moves MeetingActivity. Each test begins from a meeting already begun with
 * the disclosure accepted, then pushes session states.
 */
using Cortex.App.Island;
using Cortex.App.Pages.Notes;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Sessions.Notetake;

namespace Cortex.Tests.Notes;

public sealed class MeetingIslandTests
{
    /// <summary>
    /// The disclosure is pre-accepted so BeginMeeting needs no consent, and marshal runs inline so
    /// pushed states apply at once.
    /// </summary>
    private static (NotetakeViewModel Notes, FakeNotetakeSession Session, MemoryStore Store) Recording()
    {
        var session = new FakeNotetakeSession();
        var store = new MemoryStore();
        store.SetString(NotetakeViewModel.MeetingDisclosureKey, "true");
        var notes = new NotetakeViewModel(() => new FakeNotetakeSession(), store, marshal: run => run(),
            meetings: () => session, meetingEntry: () => MeetingEntry.Begins);
        notes.BeginMeeting();
        return (notes, session, store);
    }

    [Fact]
    public void The_meeting_island_shows_its_phase_its_say_back_and_who_is_in_the_room()
    {
        var (notes, session, store) = Recording();
        var faces = new MeetingParticipantsViewModel(notes, new MeetingTilesPreference(store),
            new ManualTime(DateTimeOffset.UnixEpoch.AddSeconds(1)));
        var call = new NotesCallSession(notes);

        // Speaker 1 has a name and speaker 2 does not; speaker 0 is the user, listed first as
        // "You" below.
        session.Push(_ => FakeNotetakeSession.Live("m1") with
        {
            Channels = 2,
            SystemSource = CaptureSourceState.On,
            SpeakerNames = new Dictionary<int, string> { [1] = "Priya Shah" },
            Segments =
            [
                new DiarizedSegment("s1", 0, "Design is done.", true, DateTimeOffset.UnixEpoch),
                new DiarizedSegment("s2", 1, "The page goes live Wednesday.", true, DateTimeOffset.UnixEpoch.AddSeconds(0.5)),
                new DiarizedSegment("s3", 2, "I'll check.", true, DateTimeOffset.UnixEpoch.AddSeconds(0.8)),
            ],
        });

        var phase = IslandMeeting.Phase(notes.State, notes.IsFinishing);
        Assert.Equal(IslandMeetingPhase.Recording, phase);
        Assert.Equal("Listening", IslandMeeting.Status(phase, notes.State, notes.MeetingActivity));
        // The lines leave out the user's own segment, show a named speaker in upper case and show
        // an unnamed one as "SPEAKER 2".
        Assert.Equal(["PRIYA SHAH  The page goes live Wednesday.", "SPEAKER 2  I'll check."],
            IslandMeeting.Lines(call.Current.Transcript).Select(line => line.Tag + "  " + line.Words));

        Assert.Equal(["You", "Priya Shah", "Speaker 2"], faces.Participants.Select(face => face.DisplayName));
        // Initials come from the name's two words, or "S2" for an unnamed speaker.
        Assert.Equal(["PS", "S2"], faces.Participants.Skip(1).Select(face => face.Initials));
        Assert.True(faces.Participants[0].IsYou);
        // Speaker 2 is active because it has the latest segment (0.8 s) and the clock stands at 1
        // s.
        Assert.Equal(MeetingParticipants.IdOf(2), faces.ActiveId);
        // Three participants give this layout.
        Assert.Equal(new ParticipantGridLayout(2, 2, 3, 0), faces.Layout);
    }

    [Fact]
    public void A_question_thinks_until_the_assistant_answers_and_a_dismissal_stops_the_wait()
    {
        var (notes, session, _) = Recording();
        session.Push(_ => FakeNotetakeSession.Live("m1"));

        // The question is trimmed before it is sent, and activity turns to Thinking while the
        // answer is awaited.
        notes.Ask("  When does it ship?  ");
        Assert.Equal(["When does it ship?"], session.Asked);
        Assert.Equal(MeetingActivity.Thinking, notes.MeetingActivity);

        session.Push(state => state with { InConversation = true, AgentText = "Thursday." });
        // An agent answer during the conversation moves activity to Done.
        Assert.Equal(MeetingActivity.Done, notes.MeetingActivity);

        notes.Ask("And the page?");
        Assert.Equal(MeetingActivity.Thinking, notes.MeetingActivity);
        // Dismissing the answer while a second question waits ends the Thinking state.
        notes.DismissAnswer();
        Assert.NotEqual(MeetingActivity.Thinking, notes.MeetingActivity);
    }

    [Fact]
    public void A_question_asked_while_disconnected_is_passed_on_but_not_awaited()
    {
        var (notes, session, _) = Recording();
        // Disconnected and reconnecting: the question is still forwarded, but activity never
        // enters Thinking.
        session.Push(_ => FakeNotetakeSession.Live("m1") with { Connected = false, Reconnecting = true });

        notes.Ask("Who owns the checklist?");

        Assert.Equal(["Who owns the checklist?"], session.Asked);
        Assert.NotEqual(MeetingActivity.Thinking, notes.MeetingActivity);
    }
}
