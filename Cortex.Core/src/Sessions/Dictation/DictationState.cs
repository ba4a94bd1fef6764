namespace Cortex.Core.Sessions.Dictation;

/// <summary>One picture of a dictation: its phase, the text so far (what was there plus what was heard), and why it failed.</summary>
public sealed record DictationState
{
    /// <summary>Nothing started.</summary>
    public static DictationState Initial { get; } = new();

    public DictationPhase Phase { get; init; } = DictationPhase.Idle;

    public string Text { get; init; } = "";

    public string? ErrorMessage { get; init; }

    /// <summary>Connecting or listening: the dictation holds the microphone.</summary>
    public bool IsActive => Phase is DictationPhase.Connecting or DictationPhase.Listening;
}
