namespace Cortex.Core.Desktop.PushToTalk;

/// <summary>The moments of a press that get a sound of their own.</summary>
public enum PushToTalkCue
{
    /// <summary>The microphone is live.</summary>
    Start,
    /// <summary>The microphone closed and the words are on their way.</summary>
    Stop,
    /// <summary>The press was cancelled and nothing lands.</summary>
    Cancel,
    /// <summary>The press failed.</summary>
    Error,
}
