namespace Cortex.App.Modes.Tour;

/// <summary>Which key state the tour card points at while dictation runs.</summary>
public enum ModeTourPress
{
    None,
    Holding,
    HandsFree,
    Typing,
    /// <summary>The same state as <see cref="Holding"/>, as the orb hint and the screens name it.</summary>
    Hold = Holding,
}
