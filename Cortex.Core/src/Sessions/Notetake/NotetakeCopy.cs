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

    /// <summary>A source of the recording and whether it is captured: "Microphone on".</summary>
    public static string Source(string name, CaptureSourceState state) =>
        name + (state == CaptureSourceState.On ? " on" : " off");

    /// <summary>The line about audio lost from the recording.</summary>
    public static string Gap(int seconds) =>
        seconds == 1
            ? "1 second of audio couldn't be recorded."
            : $"{seconds} seconds of audio couldn't be recorded.";

    /// <summary>
    /// A note's title for its kind: the title as given, except that an untitled meeting reads
    /// as the kind it turned out to be ("Untitled recording").
    /// </summary>
    public static string TitleWithKind(MeetingNotesKind kind, string title) =>
        title == "Untitled meeting" && kind is MeetingNotesKind.Recording or MeetingNotesKind.Memo
            ? "Untitled " + KindTitle(kind).ToLowerInvariant()
            : title;
}
