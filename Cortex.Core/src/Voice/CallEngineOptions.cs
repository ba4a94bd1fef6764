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

    /// <summary>The client tools this client offers the agent, by name.</summary>
    public IReadOnlyList<string>? ClientTools { get; init; }

    /// <summary>
    /// Whether the host answers a tool of this name; a call for a tool it does not answer is
    /// answered "unavailable" by the engine itself. Null: the host answers every tool.
    /// </summary>
    public Func<string, bool>? HostHandles { get; init; }

    /// <summary>The voice settings a session is minted with, read at each start.</summary>
    public Func<Cortex.Core.Features.VoiceStyle.MintVoiceSettings>? VoiceSettings { get; init; }

    /// <summary>Where the call's AI runs, read at each start.</summary>
    public Func<CallAIConfiguration>? AIConfiguration { get; init; }

    public Cortex.Core.Analytics.IAnalytics? Analytics { get; init; }

    /// <summary>
    /// Sends the person's decision on an MCP action through the server's API; null sends it on the
    /// call's line.
    /// </summary>
    public Func<string, bool, Task>? DecideMcpAction { get; init; }

    /// <summary>Claims this as the person's first session ever; true only the first time.</summary>
    public Func<bool>? ClaimFirstEver { get; init; }

    /// <summary>What started the call ("icon", "hotkey", ...).</summary>
    public string? LaunchSource { get; init; }

    /// <summary>Desktop mode as the person set it on this machine.</summary>
    public Cortex.Core.Desktop.Runner.DesktopModeOverride? DesktopMode { get; init; }

    /// <summary>Reads the text around the person's focus for the agent's context.</summary>
    public Func<CancellationToken, Task<string?>>? ReadScreenContext { get; init; }

    /// <summary>Keeps the local think server loaded while this PC's edge answers the call; disposing lets it go.</summary>
    public Func<IDisposable>? HoldLocalThink { get; init; }

    /// <summary>Stops the desktop run on this PC when desktop mode ends.</summary>
    public Action? StopLocalRun { get; init; }

    /// <summary>Opens the microphone briefly before a session is minted, to learn whether it can be opened at all.</summary>
    public Func<CancellationToken, Task<Cortex.Core.Desktop.Access.MicProbeResult>>? ProbeMic { get; init; }

    /// <summary>How many times the microphone has changed hands so far; read at the start and end of a call.</summary>
    public Func<int>? MicSwitches { get; init; }
}
