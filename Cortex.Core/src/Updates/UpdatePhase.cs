namespace Cortex.Core.Updates;

/// <summary>Where the app's self-update stands.</summary>
public enum UpdatePhase
{
    /// <summary>This build doesn't update itself (not installed, or a developer build).</summary>
    Disabled,
    Idle,
    Checking,
    UpToDate,
    /// <summary>A newer version is downloaded and waits for a restart.</summary>
    Ready,
    Failed,
}
