namespace Cortex.Core.Desktop.PushToTalk;

/// <summary>How a dictation reaches the window it is for.</summary>
public enum PushToTalkPath
{
    /// <summary>No path yet.</summary>
    None,
    /// <summary>Typed in place, where the cursor is.</summary>
    InPlace,
}
