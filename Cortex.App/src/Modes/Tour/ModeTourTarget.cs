namespace Cortex.App.Modes.Tour;

/// <summary>Where a tour step's pointing gesture lands.</summary>
public enum ModeTourTarget
{
    None,
    Notepad,
    CallView,
    CodingView,
    MeetingView,
    Island,
    NotesSummary,
    PhotoBooth,
    Field,
}
