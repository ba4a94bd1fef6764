namespace Cortex.App.ViewModels;

/// <summary>Where the call the window shows stands.</summary>
public enum CallPhase
{
    Idle,
    Connecting,
    Live,
    Reconnecting,
    Ended,

    /// <summary>Waiting its turn for a free line before it connects.</summary>
    InQueue,

    /// <summary>Live, as the screens name a connected call.</summary>
    Connected = Live,

    /// <summary>A call turning into a translation: connecting, with the languages set.</summary>
    Transforming = Connecting,
}
