namespace Cortex.App.ViewModels;

/// <summary>Where a running meeting is shown: nowhere yet, the main window's screen, or the island.</summary>
public enum MeetingSurface
{
    None,
    Screen,
    Island,
}
