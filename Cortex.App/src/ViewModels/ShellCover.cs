namespace Cortex.App.ViewModels;

/// <summary>What covers the shell's window in full: nothing, the call, Meeting Notes, or the booth.</summary>
public enum ShellCover
{
    None,
    Call,
    Notes,
    Booth,
}
