namespace Cortex.App.ViewModels;

/// <summary>A desktop-control surface the shell asks the window to show.</summary>
public enum DesktopSurface
{
    Main,
    DesktopControl,
    CommandBar,
    Task,
    History,
    Dictation,
}
