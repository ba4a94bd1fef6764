namespace Cortex.Core.Sessions.Translate;

/// <summary>How a translation session reaches the voice agent, and what it tells it.</summary>
public sealed record TranslateSessionOptions(Uri VoiceAgentUrl)
{
    /// <summary>The voice the translation speaks in; the service's own when null.</summary>
    public string? Voice { get; init; }

    /// <summary>Whether something else still holds the microphone as the translation opens it.</summary>
    public Func<bool>? MicBusy { get; init; }

    /// <summary>Whether the translation opens by introducing the assistant to the other side, read at each start.</summary>
    public Func<bool>? Introduce { get; init; }
}
