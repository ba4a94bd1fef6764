namespace Cortex.Core.Voice;

/// <summary>Where a talk started now would run, or why it cannot run on this PC.</summary>
public enum TalkPath
{
    /// <summary>Through the service, as a normal call.</summary>
    Cloud,
    /// <summary>On this PC's own voice runtime.</summary>
    ThisPc,
    /// <summary>On this PC, but its commands may not run (signed out, or desktop control off).</summary>
    NotAllowed,
    /// <summary>On this PC, but the voice runtime's last check found it not ready.</summary>
    RuntimeDown,
}
