/*
 * Checks the meeting island over a recording NotetakeViewModel. A typed question is sent to the
 * session and pinned, showing as thinking until the agent's answer arrives. A question heard aloud
 * is pinned with its own tag and raises AskPinned. The island reads everything from the same notes
 * view model the call session wraps.
 */
using Cortex.App.Island;
using Cortex.App.Pages.Notes;
using Cortex.App.ViewModels;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Sessions.Notetake;

namespace Cortex.Tests.Notes;

public sealed class IslandMeetingViewModelTests
{
    /// <summary>
    /// The disclosure key is stored as accepted, so BeginMeeting starts without asking consent;
    /// marshal runs callbacks inline, and pushing a live state makes the island show.
    /// </summary>
    private static (IslandMeetingViewModel Island, NotetakeViewModel Notes, FakeNotetakeSession Session) Up()
    {
        var session = new FakeNotetakeSession();
        var store = new MemoryStore();
        store.SetString(NotetakeViewModel.MeetingDisclosureKey, "true");
        var notes = new NotetakeViewModel(() => new FakeNotetakeSession(), store, marshal: run => run(),
            meetings: () => session, meetingEntry: () => MeetingEntry.Begins);
        var call = new NotesCallSession(notes);
        var island = new IslandMeetingViewModel(notes, new CallViewModel(call, new InlineContext()), call.SendText, () => { })
        {
            Ui = null,
        };
        notes.BeginMeeting();
        session.Push(_ => FakeNotetakeSession.Live("m1"));
        return (island, notes, session);
    }

    [Fact]
    public void A_typed_question_is_pinned_until_its_answer_arrives_and_the_island_carries_the_recording()
    {
        var (island, _, session) = Up();
        Assert.True(island.IsUp);
        Assert.NotNull(island.Recording);

        island.Draft = "When do we ship?";
        Assert.True(island.Send());
        Assert.Equal(["When do we ship?"], session.Asked);
        // Until an answer arrives, the pinned ask keeps the question and shows as thinking.
        Assert.True(island.PinnedAsk is { Thinking: true, Question: "When do we ship?" });

        session.Push(state => state with { InConversation = true, AgentText = "Thursday." });
        Assert.Equal("Thursday.", island.PinnedAsk!.Answer);
        // Once the agent text arrives, the docked orb reports an Answer kind.
        Assert.Equal(DockedOrbListenKind.Answer, DockedOrbListen.Of(island, DateTimeOffset.UnixEpoch)!.Kind);
    }

    [Fact]
    public void A_question_heard_aloud_is_pinned_and_nothing_is_sent_while_the_box_is_blank()
    {
        var (island, _, session) = Up();
        var came = 0;
        island.AskPinned += () => came++;

        island.Draft = "   ";
        // A whitespace-only draft is not sent, and Send returns false.
        Assert.False(island.Send());

        session.Push(state => state with { HeardQuestion = new HeardQuestion(1, "Who owns the deck?") });
        // A heard question is pinned with its own tag, and AskPinned fires exactly once.
        Assert.True(island.PinnedAsk is { Heard: true, Tag: "Asked aloud" });
        Assert.Equal(1, came);
    }
}
