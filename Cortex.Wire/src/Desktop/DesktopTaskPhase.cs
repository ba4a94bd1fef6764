namespace Cortex.Wire.Desktop;

/// <summary>Where a desktop task the call started stands.</summary>
public enum DesktopTaskPhase
{
    Planning,
    AwaitingApproval,
    Acting,
    AwaitingDecision,
    Done,
    Failed,
    Stopped,
}
