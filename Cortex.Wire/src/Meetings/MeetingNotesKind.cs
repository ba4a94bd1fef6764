namespace Cortex.Wire.Meetings;

/// <summary>What kind of note a recording has been taken for.</summary>
public enum MeetingNotesKind
{
    /// <summary>Not decided yet.</summary>
    Undecided,
    Meeting,
    Recording,
    Memo,
}
