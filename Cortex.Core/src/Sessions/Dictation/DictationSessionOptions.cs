namespace Cortex.Core.Sessions.Dictation;

/// <summary>How a dictation reaches the voice agent, and what it checks before it starts.</summary>
public sealed record DictationSessionOptions(Uri VoiceAgentUrl)
{
    /// <summary>Whether a call holds the microphone; a dictation does not start while one does.</summary>
    public Func<bool>? CallInProgress { get; init; }

    /// <summary>The languages the person speaks, read when the dictation starts and sent with its start.</summary>
    public Func<IReadOnlyList<string>>? SpokenLanguages { get; init; }
}
