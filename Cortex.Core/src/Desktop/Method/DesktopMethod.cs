namespace Cortex.Core.Desktop.Method;

/// <summary>How the assistant finds the things it presses on screen.</summary>
public enum DesktopMethod
{
    /// <summary>No method chosen yet; the assistant asks.</summary>
    AskEachTime,

    /// <summary>The accessibility tree first, Claude vision when nothing is readable.</summary>
    Auto,

    /// <summary>The app's accessibility tree.</summary>
    ElementIndex,

    /// <summary>The accessibility tree, kept mapped by a live observer.</summary>
    ElementIndexObserved,

    /// <summary>The original search.</summary>
    Classic,

    /// <summary>UI-TARS run on this computer.</summary>
    Vision,

    /// <summary>Claude finds each press in a screenshot.</summary>
    ClaudeVision,

    /// <summary>Looks at the screen and clicks, which needs the local Vision model ready.</summary>
    SeeAndClick,
}
