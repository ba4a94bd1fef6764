namespace Cortex.Core.Features.Notetake;

/// <summary>
/// Which way a meeting begins: on this PC when the local path is preferred; otherwise only when
/// signed in, on the live worker while the meeting recorder is on, else here.
/// </summary>
public static class MeetingRecorder
{
    public static MeetingEntry Entry(bool signedIn, bool recorderOn, bool localPreferred)
    {
        if (localPreferred)
            return MeetingEntry.Begins;
        if (!signedIn)
            return MeetingEntry.Closed;
        return recorderOn ? MeetingEntry.LiveWorker : MeetingEntry.Begins;
    }
}
