namespace Cortex.Core.Desktop.PushToTalk;

/// <summary>How the dictation key was used.</summary>
public enum PushToTalkWay
{
    /// <summary>Held while talking.</summary>
    Hold,
    /// <summary>Tapped once for hands-free.</summary>
    HandsFree,
}
