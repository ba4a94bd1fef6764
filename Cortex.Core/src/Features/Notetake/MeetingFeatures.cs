namespace Cortex.Core.Features.Notetake;

/// <summary>
/// What a meeting offers on this install: a summary with notes, and the audio intelligence that
/// answers aloud.
/// </summary>
public sealed record MeetingFeatures(bool Summarise, bool AudioIntelligence)
{
    /// <summary>Everything offered.</summary>
    public static MeetingFeatures All { get; } = new(true, true);

    /// <summary>Whether the meeting is summarised into notes.</summary>
    public bool Summary => Summarise;

    /// <summary>Whether the meeting's answers can be spoken aloud.</summary>
    public bool SpokenAnswers => AudioIntelligence;
}
