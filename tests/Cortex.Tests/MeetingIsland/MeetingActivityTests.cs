/*
 * MeetingActivities turns a meeting phase and a few flags into an activity, then into an icon, a
 * label and a spoken line. It also reads where the work runs, on device or online, from a
 * NotetakeState. The tests also pin how NotetakeState derives its status, Failed and IsActive.
 */
using Cortex.App.Island;
using Cortex.Core.Sessions.Notetake;

namespace Cortex.Tests.MeetingIsland;

public class MeetingActivityTests
{
    [Fact]
    public void A_recording_meeting_with_an_open_question_reads_thinking_on_this_pc()
    {
        var state = NotetakeState.Initial with { StartedAt = DateTimeOffset.UnixEpoch, Connected = true, ModeActive = true, Local = true };

        // Thinking outranks answered, no audio and speaking when all of them are set.
        var activity = MeetingActivities.Of(IslandMeetingPhase.Recording, thinking: true, answered: true, noAudio: true, speaking: true);
        var label = MeetingActivities.Label(activity);
        var runsOn = MeetingActivities.Where(state);

        Assert.Equal(MeetingActivity.Thinking, activity);
        Assert.Equal(MeetingStatusIcon.Thinking, MeetingActivities.Icon(IslandMeetingPhase.Recording, activity));
        // The spoken line joins the phase and the label with a comma.
        Assert.Equal("Recording, Thinking…", MeetingActivities.Spoken(IslandMeetingPhase.Recording, label!));
        // Local set reads as on device, with a matching hint.
        Assert.Equal("On device", MeetingActivities.Label(runsOn));
        Assert.Equal("Transcribed and noted on this PC", MeetingActivities.Hint(runsOn));
        Assert.True(state.IsActive);
    }

    [Fact]
    public void Phases_other_than_recording_decide_the_icon_and_have_no_activity()
    {
        // Finishing reads as Thinking whatever the flags say.
        Assert.Equal(MeetingActivity.Thinking, MeetingActivities.Of(IslandMeetingPhase.Finishing, false, false));
        // Reconnecting has no activity even while thinking.
        Assert.Equal(MeetingActivity.None, MeetingActivities.Of(IslandMeetingPhase.Reconnecting, true, false));
        // Outside recording the phase picks the icon and the activity is ignored.
        Assert.Equal(MeetingStatusIcon.Warning, MeetingActivities.Icon(IslandMeetingPhase.Reconnecting, MeetingActivity.Done));
        Assert.Equal(MeetingStatusIcon.Error, MeetingActivities.Icon(IslandMeetingPhase.Failed, MeetingActivity.None));
        Assert.Null(MeetingActivities.Label(MeetingActivity.None));
        // The initial state is not local, so it reads Online.
        Assert.Equal("Online", MeetingActivities.Label(MeetingActivities.Where(NotetakeState.Initial)));
    }

    [Fact]
    public void A_session_that_reports_an_error_has_failed_and_is_not_recording()
    {
        var state = NotetakeState.Initial with { StartedAt = DateTimeOffset.UnixEpoch, Connected = true, ModeActive = true, Error = "lost" };

        // Setting an error makes the status Error and the session failed and inactive, even while
        // connected and active.
        Assert.Equal(NotetakeStatus.Error, state.Status);
        Assert.True(state.Failed);
        Assert.False(state.IsActive);
        Assert.Equal(NotetakeStatus.Idle, NotetakeState.Initial.Status);
    }
}
