namespace Cortex.App.Modes.Tour;

/// <summary>Why a tour ended.</summary>
public enum ModeTourEndWhy
{
    EndTour,
    TryAnother,
    Done,
    CallEnded,
    Finished,
    Quit,
}
