namespace Cortex.App.ViewModels;

/// <summary>Where the call the window shows stands.</summary>
public enum CallPhase
{
    Idle,
    Connecting,
    Live,
    Reconnecting,
    Ended,
}
