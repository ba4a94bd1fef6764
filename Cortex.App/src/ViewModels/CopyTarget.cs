namespace Cortex.App.ViewModels;

/// <summary>What the shell asks the window to put on the clipboard.</summary>
public enum CopyTarget
{
    SpokenAnswer,
    LatestResult,
}
