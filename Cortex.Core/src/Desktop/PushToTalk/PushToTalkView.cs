namespace Cortex.Core.Desktop.PushToTalk;

/// <summary>
/// What the dictation key is doing now: its phase and path, the turn and what is heard so
/// far, the outcome line once it finished, and whether the microphone is live.
/// </summary>
public sealed record PushToTalkView(
    PushToTalkPhase Phase,
    PushToTalkPath Path,
    int Turn,
    string LiveText,
    string? Outcome,
    bool MicLive)
{
    /// <summary>Nothing happening.</summary>
    public static readonly PushToTalkView Idle = new(PushToTalkPhase.Idle, PushToTalkPath.None, 0, "", null, false);
}
