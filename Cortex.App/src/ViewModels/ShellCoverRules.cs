namespace Cortex.App.ViewModels;

/// <summary>How the shell's cover changes when a call or Meeting Notes comes up or ends.</summary>
public static class ShellCoverRules
{
    /// <summary>A presented call covers the window.</summary>
    public static ShellCover WhenCallPresented(ShellCover cover) => ShellCover.Call;

    /// <summary>Presented notes cover the window.</summary>
    public static ShellCover WhenNotesPresented(ShellCover cover) => ShellCover.Notes;

    /// <summary>
    /// An ended call's cover gives way to the notes still running under it, or to nothing. Any
    /// other cover stays.
    /// </summary>
    public static ShellCover AfterCallEnded(ShellCover cover, bool notesRunning) =>
        cover == ShellCover.Call ? notesRunning ? ShellCover.Notes : ShellCover.None : cover;

    /// <summary>Ended notes take their cover down; any other cover stays.</summary>
    public static ShellCover AfterNotesEnded(ShellCover cover) =>
        cover == ShellCover.Notes ? ShellCover.None : cover;
}
