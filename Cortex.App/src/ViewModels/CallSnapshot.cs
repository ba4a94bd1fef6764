using Cortex.App.Pages.Notes;
using Cortex.Core.Features.Mcp;
using Cortex.Core.Sessions.Translate;
using Cortex.Core.Voice;

namespace Cortex.App.ViewModels;

/// <summary>
/// One consistent picture of a call as the window shows it: its phase, the microphone and the
/// voice, the transcript, and whatever modes and notices ride on it. Every session (the real call,
/// a translation, notes, the photo booth, the screens) publishes these.
/// </summary>
public sealed record CallSnapshot
{
    /// <summary>
    /// The call's own fields in order. The names are the ones the notes session passes them by;
    /// the thirteenth says whether the caller is a guest and the fourteenth which desktop the call
    /// can reach.
    /// </summary>
    public CallSnapshot(
        CallPhase phase,
        bool Reachable,
        bool Reconnecting,
        bool UserSpeaking,
        bool AgentSpeaking,
        bool Muted,
        bool SpeakerMuted,
        double Level,
        string? Error,
        string LiveTranscript,
        string AgentTranscript,
        IReadOnlyList<TranscriptEntry> Transcript,
        bool StreamingAgent = false,
        DesktopPresence? Preview = null)
    {
        Phase = phase;
        IsConnected = Reachable;
        IsReconnecting = Reconnecting;
        IsListening = UserSpeaking;
        IsAgentSpeaking = AgentSpeaking;
        IsMuted = Muted;
        Amplitude = Level;
        ErrorMessage = Error;
        InterimUserText = LiveTranscript;
        StreamingAgentText = AgentTranscript;
        this.Transcript = Transcript;
        IsGuest = StreamingAgent;
        Desktop = Preview;
    }

    /// <summary>No call: nothing said, nothing on.</summary>
    public static CallSnapshot Idle { get; } =
        new(CallPhase.Idle, false, false, false, false, false, false, 0, null, string.Empty, string.Empty,
            Array.Empty<TranscriptEntry>());

    public CallPhase Phase { get; init; }
    public bool IsConnected { get; init; }
    public bool IsReconnecting { get; init; }
    public bool IsListening { get; init; }
    public bool IsAgentSpeaking { get; init; }
    public bool IsMuted { get; init; }

    /// <summary>Last normalised microphone level (0..1).</summary>
    public double Amplitude { get; init; }

    public string? ErrorMessage { get; init; }

    /// <summary>The user's words still being heard.</summary>
    public string InterimUserText { get; init; } = string.Empty;

    /// <summary>The agent's words still being written.</summary>
    public string StreamingAgentText { get; init; } = string.Empty;

    public IReadOnlyList<TranscriptEntry> Transcript { get; init; } = Array.Empty<TranscriptEntry>();

    public bool IsGuest { get; init; }

    /// <summary>The desktop the call can reach, when the call reports one.</summary>
    public DesktopPresence? Desktop { get; init; }

    public bool AwaitingReply { get; init; }

    /// <summary>Whether the call runs on this PC rather than the cloud.</summary>
    public bool IsLocal { get; init; }

    /// <summary>A recorded clip is playing without a live turn.</summary>
    public bool IsPlayingClip { get; init; }

    /// <summary>When the call began, when the session knows.</summary>
    public DateTimeOffset? StartedAt { get; init; }

    public bool DesktopModeOn { get; set; }
    public string? DesktopModeMachine { get; set; }
    public bool DesktopModeHere { get; set; }
    public bool DesktopModeTurningOff { get; set; }

    public CodingMode? CodingMode { get; init; }

    public string? Notice { get; init; }

    /// <summary>The shorter notice the island shows, when it differs.</summary>
    public string? IslandNotice { get; init; }

    public bool NoticeAboutMic { get; init; }

    /// <summary>The capture's status line, while the microphone is captured for dictation.</summary>
    public string? CaptureLine { get; init; }

    public bool ReconnectFailed { get; init; }

    public bool MicDenied { get; init; }

    public IReadOnlyList<McpActionApprovalCard> McpApprovals { get; init; } = Array.Empty<McpActionApprovalCard>();

    public TranslateLanguagePair? Translation { get; init; }
    public bool CanRepeatTranslation { get; init; }
    public bool TranslationDetected { get; init; }
    public TranslateCaptions? TranslationCaptions { get; init; }

    /// <summary>Who is speaking the interim line, where more than one voice is heard.</summary>
    public string? InterimSpeaker { get; init; }

    /// <summary>Every line still being heard, one per voice.</summary>
    public IReadOnlyList<TranscriptEntry> Interims { get; init; } = Array.Empty<TranscriptEntry>();

    /// <summary>The notes being taken on this call, for a notes call.</summary>
    public NotesOnCall? Notes { get; init; }

    /// <summary>Connecting, live or reconnecting: the call holds the microphone.</summary>
    public bool IsActive => Phase is CallPhase.Connecting or CallPhase.Live or CallPhase.Reconnecting;

    /// <summary>What the status line and orb say about this snapshot.</summary>
    public CallStatus Status => CallStatus.Of(this);
}
