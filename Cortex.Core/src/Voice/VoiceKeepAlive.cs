namespace Cortex.Core.Voice;

/// <summary>How often a voice socket pings the agent, and how long it waits for the pong before it counts the line as dead.</summary>
public static class VoiceKeepAlive
{
    public static readonly TimeSpan Interval = TimeSpan.FromSeconds(15);

    public static readonly TimeSpan PongDeadline = TimeSpan.FromSeconds(10);
}
