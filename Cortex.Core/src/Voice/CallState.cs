using Cortex.Core.Desktop.Capture;

namespace Cortex.Core.Voice;

/// <summary>
/// One picture of a call engine's call: its phase, the microphone and the voice, the words still
/// being heard, the transcript, and the modes and notices on it.
/// </summary>
public sealed record CallState
{
    /// <summary>No call.</summary>
    public static CallState Idle { get; } = new();

    public CallPhase Phase { get; init; } = CallPhase.Idle;

    /// <summary>The agent is ready and the microphone's audio flows to it.</summary>
    public bool Listening { get; init; }

    public bool AgentSpeaking { get; init; }

    public bool Muted { get; init; }

    /// <summary>Last microphone level (0..1).</summary>
    public double Amplitude { get; init; }

    public string? Error { get; init; }

    /// <summary>The person's words still being heard.</summary>
    public string Transcript { get; init; } = string.Empty;

    /// <summary>The agent's reply still being written.</summary>
    public string AgentText { get; init; } = string.Empty;

    public IReadOnlyList<TranscriptEntry> Entries { get; init; } = [];

    public CallDesktopPresence? DesktopPresence { get; init; }

    /// <summary>The session was minted for a guest.</summary>
    public bool Guest { get; init; }

    /// <summary>The person has spoken and the reply has not begun.</summary>
    public bool AwaitingReply { get; init; }

    /// <summary>The agent runs on this PC.</summary>
    public bool Local { get; init; }

    public DesktopModeState? DesktopMode { get; init; }

    public CodingMode? CodingMode { get; init; }

    public CallNotice? Notice { get; init; }

    /// <summary>The dictation capture, while one runs.</summary>
    public CaptureIndicator? Capture { get; init; }

    /// <summary>The line dropped and could not be brought back.</summary>
    public bool ReconnectFailed { get; init; }

    /// <summary>The microphone could not be opened because access is off.</summary>
    public bool MicDenied { get; init; }

    /// <summary>Who answers the call once the service decided: this PC's edge (true) or the cloud (false); null until then.</summary>
    public bool? EdgeAnswering { get; init; }
}
