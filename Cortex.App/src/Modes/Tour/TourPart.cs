namespace Cortex.App.Modes.Tour;

/// <summary>A part of this PC that a tour needs and that may be missing.</summary>
public enum TourPart
{
    /// <summary>The local speech server.</summary>
    SpeechServer,
    /// <summary>The same part, as the tour text names it.</summary>
    LocalSpeech = SpeechServer,
    /// <summary>The same part, as demo mode names it.</summary>
    Speech = SpeechServer,
}
