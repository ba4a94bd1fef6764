namespace Cortex.App.Modes;

/// <summary>Where a call is shown.</summary>
public enum CallSurface
{
    /// <summary>The small panel by the orb.</summary>
    Panel,
    /// <summary>The main window.</summary>
    MainWindow,
    /// <summary>The panel, as the call key names it.</summary>
    Island = Panel,
    /// <summary>The main window, as the call key names it.</summary>
    Window = MainWindow,
}
