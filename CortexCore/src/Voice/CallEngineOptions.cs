namespace Cortex.Core.Voice;

/// <summary>How a call engine reaches the voice agent, and what it tells it.</summary>
public sealed record CallEngineOptions(Uri VoiceAgentUrl)
{
    /// <summary>The name the agent greets the person by.</summary>
    public string? DisplayName { get; init; }

    /// <summary>Where the engine writes what it did.</summary>
    public Action<string>? Log { get; init; }

    /// <summary>How long a dropped line is given to come back before the call ends.</summary>
    public TimeSpan ReconnectWithin { get; init; } = TimeSpan.FromSeconds(10);
}
