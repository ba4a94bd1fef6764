namespace Cortex.Core.Voice;

/// <summary>A notice the call puts up: what happened, and the machine or audio device it concerns when it names one.</summary>
public sealed record CallNotice(CallNoticeKind Kind, string Machine = null, string Device = null)
{
    /// <summary>Whether the notice is about the microphone, so the call offers to switch it.</summary>
    public bool IsAboutMic => Kind == CallNoticeKind.MicSilent;
}
