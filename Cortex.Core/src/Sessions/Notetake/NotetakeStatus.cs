namespace Cortex.Core.Sessions.Notetake;

/// <summary>Where a notetake session's connection is.</summary>
public enum NotetakeStatus
{
    /// <summary>No session has started.</summary>
    Idle,
    /// <summary>Started, and not yet recording.</summary>
    Connecting,
    /// <summary>Recording.</summary>
    Active,
    /// <summary>The session reported an error.</summary>
    Error,
}
