using Cortex.Wire.Meetings;

namespace Cortex.Core.Sessions.Notetake;

/// <summary>The notetake session's own wording, shared by every surface that shows a meeting.</summary>
public static class NotetakeCopy
{
    /// <summary>The reconnecting line while audio is held on this computer until the link is back.</summary>
    public static string ReconnectingHolding(int seconds) =>
        seconds == 1
            ? "Reconnecting… holding 1 second of audio"
            : $"Reconnecting… holding {seconds} seconds of audio";

    /// <summary>What a note of this kind is called as a title.</summary>
    public static string KindTitle(MeetingNotesKind kind) => kind switch
    {
        MeetingNotesKind.Recording => "Recording",
        MeetingNotesKind.Memo => "Memo",
        _ => "Meeting",
    };
}
