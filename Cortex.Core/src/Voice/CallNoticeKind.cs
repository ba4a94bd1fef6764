namespace Cortex.Core.Voice;

/// <summary>Why the call put up a notice.</summary>
public enum CallNoticeKind
{
    /// <summary>Coding mode could not be turned off.</summary>
    CodingFailed,

    /// <summary>Desktop mode ended after a while without a task.</summary>
    DesktopIdle,

    /// <summary>Desktop mode ended because the machine it drove can't be reached.</summary>
    DesktopPeerOffline,

    /// <summary>Desktop mode ended when the call reconnected.</summary>
    DesktopReconnected,

    /// <summary>Desktop mode could not be turned off.</summary>
    DesktopFailed,

    /// <summary>The microphone has sent only silence for a while.</summary>
    MicSilent,
}
