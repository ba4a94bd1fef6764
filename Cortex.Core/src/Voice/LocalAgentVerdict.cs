namespace Cortex.Core.Voice;

/// <summary>What a check of the local voice agent found at its address.</summary>
public enum LocalAgentVerdict
{
    /// <summary>It answered as the voice agent and is ready for a call.</summary>
    Confirmed,
    /// <summary>It is up but still loading its models.</summary>
    Slow,
    /// <summary>It is starting.</summary>
    Starting,
    /// <summary>It answered but no longer works.</summary>
    Broken,
    /// <summary>It is running without its conversations.</summary>
    Elsewhere,
    /// <summary>It is running but its voice is missing.</summary>
    Busy,
    /// <summary>Something answers, but not clearly the voice agent.</summary>
    Uncertain,
    /// <summary>Nothing listens at the address.</summary>
    NoListener,
    /// <summary>Something listens, but serves no voice agent.</summary>
    NoService,
    /// <summary>The check itself could not reach the address.</summary>
    Unreachable,
}
