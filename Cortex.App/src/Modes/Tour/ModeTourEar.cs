namespace Cortex.App.Modes.Tour;

/// <summary>Which listener a tour's keyterms are meant for.</summary>
public enum ModeTourEar
{
    Press,
    Meeting,
    Commands,
    Call,
    Booth,
    Browser,
    Client,
    LocalAgent,
}
