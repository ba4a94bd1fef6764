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
    Desktop,
    History,
    Settings,
}
