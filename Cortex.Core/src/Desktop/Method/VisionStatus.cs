namespace Cortex.Core.Desktop.Method;

/// <summary>Where the local Vision model stands. The phases before NotInstalled are shown only once Vision is asked for.</summary>
public enum VisionPhase
{
    /// <summary>This computer has no way to install it.</summary>
    NoInstaller,

    /// <summary>The installer has been opened and the install has not finished.</summary>
    InstallPending,

    NotInstalled,
    Downloading,
    Verifying,
    Failed,
    Ready,
}

/// <summary>The Vision model's phase, its download size and progress, and why it is where it is.</summary>
public sealed record VisionStatus(VisionPhase Phase, long Bytes = 0, double? Fraction = null, string? Reason = null);
