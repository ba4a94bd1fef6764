using Cortex.Core.Sessions.Notetake;

namespace Cortex.App.Island;

/// One meeting's conversational activity. Distinct from phase (the pipeline's state): a live
/// meeting becomes Speaking when it answers.
public enum MeetingActivity
{
    /// Not recording: Preview, Saved, failed.
    None,

    /// Live, nothing happening.
    Listening,

    /// A question is open and the answer has not arrived.
    Thinking,

    /// The assistant is speaking its answer.
    Speaking,

    /// The question was answered.
    Done,

    /// Nothing was heard.
    NoAudio,
}

/// The status vocabulary.
public static class MeetingActivities
{
    public static MeetingActivity Of(
        IslandMeetingPhase phase, bool thinking, bool answered, bool noAudio = false, bool speaking = false)
    {
        // Checked before the Recording test so that a meeting winding down reads Thinking, not
        // None.
        if (phase == IslandMeetingPhase.Finishing)
        {
            return MeetingActivity.Thinking;
        }

        if (phase != IslandMeetingPhase.Recording)
        {
            return MeetingActivity.None;
        }
        // Precedence: an open question beats speaking, which beats no audio, which beats answered.
        if (thinking)
        {
            return MeetingActivity.Thinking;
        }
        if (speaking)
        {
            return MeetingActivity.Speaking;
        }
        if (noAudio)
        {
            return MeetingActivity.NoAudio;
        }
        return answered ? MeetingActivity.Done : MeetingActivity.Listening;
    }

    /// The status icon's state.
    public static MeetingStatusIcon Icon(IslandMeetingPhase phase, MeetingActivity activity)
    {
        // Each listed phase decides the icon by itself; only the rest, Recording among them, defer
        // to the activity, where None falls to Listening.
        return phase switch
        {
            IslandMeetingPhase.Starting => MeetingStatusIcon.Connecting,
            IslandMeetingPhase.MicOff => MeetingStatusIcon.MicOff,
            IslandMeetingPhase.Reconnecting => MeetingStatusIcon.Warning,
            IslandMeetingPhase.Failed => MeetingStatusIcon.Error,
            IslandMeetingPhase.Finishing => MeetingStatusIcon.Thinking,
            _ => activity switch
            {
                MeetingActivity.Thinking => MeetingStatusIcon.Thinking,
                MeetingActivity.Speaking => MeetingStatusIcon.Speaking,
                MeetingActivity.Done => MeetingStatusIcon.Done,
                MeetingActivity.NoAudio => MeetingStatusIcon.NoAudio,
                _ => MeetingStatusIcon.Listening,
            },
        };
    }

    public static MeetingRunsOn Where(NotetakeState state)
    {
        return state.Local ? MeetingRunsOn.Device : MeetingRunsOn.Online;
    }

    /// The running line's word.
    public static string Label(MeetingRunsOn runsOn)
    {
        // Anything but Device reads as Online.
        return runsOn == MeetingRunsOn.Device ? "On device" : "Online";
    }

    /// The full provenance line.
    public static string Hint(MeetingRunsOn runsOn)
    {
        return runsOn == MeetingRunsOn.Device
            ? "Transcribed and noted on this PC"
            : "Transcribed and noted by the assistant online";
    }

    /// The readout's accessibility text.
    public static string Spoken(IslandMeetingPhase phase, string status)
    {
        // The "Recording, " prefix is added only in the Recording phase.
        return phase == IslandMeetingPhase.Recording ? "Recording, " + status : status;
    }

    /// The short line under the status.
    public static string? Label(MeetingActivity activity)
    {
        // None, and any unlisted value, has no line.
        return activity switch
        {
            MeetingActivity.Listening => "Listening",
            MeetingActivity.Thinking => "Thinking…",
            MeetingActivity.Speaking => "Speaking",
            MeetingActivity.Done => "Done",
            MeetingActivity.NoAudio => "No audio",
            _ => null,
        };
    }
}
