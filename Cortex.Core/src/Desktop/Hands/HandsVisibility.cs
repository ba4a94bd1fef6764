namespace Cortex.Core.Desktop.Hands;

/// <summary>How the assistant's pointer shows what it does on screen.</summary>
public enum HandsVisibility
{
    /// <summary>Nothing is drawn over the user's windows; the pointer works behind them.</summary>
    BehindYourWindows,

    /// <summary>The user's own pointer moves to each thing first.</summary>
    ShowMe,

    /// <summary>A second pointer is drawn and the user's is left alone.</summary>
    Ghost,

    Off,
}
