/*
 * Holds the glyph strings for the notes pages, and turns a meeting's status icon and the place its
 * recording runs into one of them through the two For overloads.
 */
using Cortex.App.Island;

namespace Cortex.App.Pages.Notes;

public static class NotesGlyphs
{
    public const string Mic = "\uE720";
    public const string MicOff = "\uE74F";
    public const string Send = "\uE724";
    public const string Waveform = "\uE9D9";
    public const string Pencil = "\uE70F";
    public const string NewNote = "\uE70B";
    /// <summary>
    /// Note and NewNote share the same glyph.
    /// </summary>
    public const string Note = "\uE70B";
    public const string Warning = "\uE7BA";
    public const string Bullet = "\uEA3A";
    public const string Delete = "\uE74D";
    public const string Search = "\uE721";

    // The meeting status icons.
    public const string Connecting = "\uE895";
    public const string Thinking = "\uEA80";
    public const string Done = "\uE73E";
    public const string Error = "\uE783";

    // Where a meeting's recording runs.
    public const string OnDevice = "\uE7F8";
    public const string Online = "\uE774";
    /// <summary>
    /// Speaking is the only case without a named constant, and any status not listed falls back to
    /// Mic.
    /// </summary>
    public static string For(MeetingStatusIcon icon) => icon switch
    {
        MeetingStatusIcon.Connecting => Connecting,
        MeetingStatusIcon.Thinking => Thinking,
        MeetingStatusIcon.Speaking => "\uE767",
        MeetingStatusIcon.Done => Done,
        MeetingStatusIcon.NoAudio => NoAudio,
        MeetingStatusIcon.MicOff => MicOff,
        MeetingStatusIcon.Warning => Warning,
        MeetingStatusIcon.Error => Error,
        _ => Mic,
    };
    /// <summary>
    /// Only Device maps to OnDevice; every other value, unlisted ones included, shows Online.
    /// </summary>
    public static string For(MeetingRunsOn runsOn) => runsOn == MeetingRunsOn.Device ? OnDevice : Online;

    /// <summary>Nothing is heard from any audio source.</summary>
    public const string NoAudio = "\uE992";
}
