namespace Cortex.App.Modes.Tour;

/// <summary>How opening the tour's Notepad came out.</summary>
public enum ModeTourOpen
{
    Opened,
    Failed,
    Ended,
}
