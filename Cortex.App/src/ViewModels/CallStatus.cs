namespace Cortex.App.ViewModels;

/// <summary>What the call is doing, in the words and tones the status line and the orb use.</summary>
public enum CallStatusState
{
    Idle,
    Connecting,
    Listening,
    Speaking,
    Muted,
    Playing,
    Reconnecting,
    Ended,
    Failed,
}

/// <summary>The orb's three states, which the bar's status dot shares.</summary>
public enum CallStatusTone
{
    Idle,
    Live,
    Error,
}

/// <summary>
/// A snapshot's status: one state, the word that names it and the tone it is drawn in. The status
/// line is built from it with the error and the wait for a reply.
/// </summary>
public sealed record CallStatus(CallStatusState State, string Label)
{
    /// <summary>Reads the status off a snapshot; a muted microphone wins over listening.</summary>
    public static CallStatus Of(CallSnapshot snapshot)
    {
        var state = snapshot.Phase switch
        {
            CallPhase.Connecting => CallStatusState.Connecting,
            CallPhase.Reconnecting => CallStatusState.Reconnecting,
            CallPhase.Ended => snapshot.ErrorMessage is null ? CallStatusState.Ended : CallStatusState.Failed,
            CallPhase.Live when snapshot.IsPlayingClip => CallStatusState.Playing,
            CallPhase.Live when snapshot.IsAgentSpeaking => CallStatusState.Speaking,
            CallPhase.Live when snapshot.IsMuted => CallStatusState.Muted,
            CallPhase.Live => CallStatusState.Listening,
            _ => CallStatusState.Idle,
        };
        return new CallStatus(state, LabelOf(state));
    }

    private static string LabelOf(CallStatusState state) => state switch
    {
        CallStatusState.Connecting => "Connecting…",
        CallStatusState.Listening => "Listening",
        CallStatusState.Speaking => "Speaking",
        CallStatusState.Muted => "Muted",
        CallStatusState.Playing => "Playing",
        CallStatusState.Reconnecting => "Reconnecting…",
        CallStatusState.Ended => "Call ended",
        CallStatusState.Failed => "Call failed",
        _ => "Ready",
    };

    /// <summary>Failed is red, anything in a call is live, the rest is idle.</summary>
    public CallStatusTone DotTone => State switch
    {
        CallStatusState.Failed or CallStatusState.Reconnecting => CallStatusTone.Error,
        CallStatusState.Idle or CallStatusState.Ended => CallStatusTone.Idle,
        _ => CallStatusTone.Live,
    };

    /// <summary>The words sit in the wave's band while someone is talking.</summary>
    public bool WordInWaveBand => State is CallStatusState.Listening or CallStatusState.Speaking;

    /// <summary>The line's state; a live call waiting on the reply reads as thinking.</summary>
    public CallLineState LineState(bool awaitingReply) => State switch
    {
        CallStatusState.Connecting => CallLineState.Connecting,
        CallStatusState.Reconnecting => CallLineState.Reconnecting,
        CallStatusState.Failed => CallLineState.Error,
        CallStatusState.Ended => CallLineState.Ended,
        CallStatusState.Playing => CallLineState.Playing,
        CallStatusState.Idle => CallLineState.Idle,
        _ => awaitingReply ? CallLineState.Thinking : CallLineState.Live,
    };

    /// <summary>The line's words: the error of a failed call, the wait for a reply, or the label.</summary>
    public string Line(string? error, bool awaitingReply) =>
        State == CallStatusState.Failed && error is not null ? error
        : awaitingReply && LineState(true) == CallLineState.Thinking ? "Thinking…"
        : Label;

    /// <summary>Whether the line says the call is up and talking.</summary>
    public static bool IsLive(CallLineState state) =>
        state is CallLineState.Live or CallLineState.Thinking or CallLineState.Playing;

    /// <summary>A live line names where the call runs when it runs on this PC.</summary>
    public static string Placed(string line, CallLineState state, bool isLocal) =>
        isLocal && IsLive(state) ? line + " · on this PC" : line;
}
