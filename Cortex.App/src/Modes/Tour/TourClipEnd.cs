namespace Cortex.App.Modes.Tour;

/// <summary>How a tour clip ended, for a timer waiting on one.</summary>
public enum TourClipEnd
{
    Ended,
    Failed,
    NeverStarted,
    TookTooLong,
}
