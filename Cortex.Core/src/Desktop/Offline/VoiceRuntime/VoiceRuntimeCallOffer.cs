namespace Cortex.Core.Desktop.Offline.VoiceRuntime;

/// <summary>What a call that found no voice runtime offers to do about it.</summary>
public enum VoiceRuntimeCallOffer
{
    None,
    /// <summary>Start the assistant's own runtime.</summary>
    Start,
    /// <summary>Its folder needs setting up first.</summary>
    SetUp,
    /// <summary>A start is already under way.</summary>
    Starting,
    /// <summary>It answers now, so the call can be tried again.</summary>
    CallAgain,
    /// <summary>Start it, and retry the call once it answers.</summary>
    StartAndRetry,
    /// <summary>Start it, or install it where it is missing.</summary>
    StartOrInstall,
    /// <summary>Install it again.</summary>
    Reinstall,
    /// <summary>Your own runtime isn't answering; only you can start it.</summary>
    Unreachable,
}
