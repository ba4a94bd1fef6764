namespace Cortex.Core.Sessions.Translate;

/// <summary>Where a translation session stands.</summary>
public enum TranslatePhase
{
    Initial,
    Connecting,
    Running,
    Ended,
    Failed,
}

/// <summary>What a running translation is doing right now.</summary>
public enum TranslateStatus
{
    Connecting,
    Listening,
    Translating,
    Speaking,
}
