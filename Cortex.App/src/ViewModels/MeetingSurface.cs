namespace Cortex.App.ViewModels;

/// <summary>Where a running meeting is shown: nowhere yet, the main window's screen, or the island.</summary>
public enum MeetingSurface
{
    None,
    Screen,
    Island,

    /// <summary>The main window's screen, as the island names it.</summary>
    MainWindow = Screen,
}
