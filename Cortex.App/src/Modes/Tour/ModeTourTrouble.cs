namespace Cortex.App.Modes.Tour;

/// <summary>What a hello already found wrong with the tour's Notepad.</summary>
public enum ModeTourTrouble
{
    None,
    NotepadDidNotOpen,
    NotepadLeftOpen,
}
