namespace Cortex.Core.Desktop;

/// <summary>Where the link between this computer and the account stands.</summary>
public enum LinkPhase
{
    Off,
    Connecting,

    /// <summary>Dropped, and waiting to try again.</summary>
    Waiting,
    Linked,
}

/// <summary>The link's phase, and while it waits, how long until it tries again.</summary>
public sealed record LinkState(LinkPhase Phase, int RetryInSeconds = 0)
{
    public static readonly LinkState Off = new(LinkPhase.Off);
}
