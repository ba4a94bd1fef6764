namespace Cortex.App.ViewModels;

/// <summary>What the status line under the orb is saying, so the page can colour and place it.</summary>
public enum CallLineState
{
    Idle,
    Connecting,
    Live,
    Thinking,
    Playing,
    Reconnecting,
    Offline,
    Error,
    Ended,
}
