namespace Cortex.App.ViewModels;

/// <summary>Where the shell's content frame is.</summary>
public enum ShellDestination
{
    Home,
    Recent,
    Search,
    Detail,
    Personalize,
    CortexComputer,
    DesktopControl,
    PastRuns,
    /// <summary>Same as <see cref="DesktopControl"/>: the head's spelling.</summary>
    Desktop = DesktopControl,
    /// <summary>Same as <see cref="PastRuns"/>: the head's spelling.</summary>
    History = PastRuns,
    /// <summary>Same as <see cref="Personalize"/>: the head's spelling.</summary>
    Settings = Personalize,
}
