namespace Cortex.App.Modes.Tour;

/// <summary>What a tour choice can show beside it.</summary>
public enum ModeTourPreview
{
    None,
    Voices,
    Clip,
}
