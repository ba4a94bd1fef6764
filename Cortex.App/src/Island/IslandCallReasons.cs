namespace Cortex.App.Island;

/// <summary>Why a call wants the person to look: each reason a flag, and one flag set whenever any is.</summary>
[Flags]
public enum IslandCallReasons
{
    None = 0,
    /// <summary>The call is working offline.</summary>
    Offline = 1,
    /// <summary>An approval waits.</summary>
    Approval = 2,
    /// <summary>The task waits on the person.</summary>
    AwaitingPerson = 4,
    /// <summary>A card waits to be read.</summary>
    Card = 8,
    /// <summary>Set with any reason above: the call screen should stay up.</summary>
    HoldsCallScreen = 16,
}

/// <summary>What a call's reasons are read from: its transcript, whether it is offline, approvals waiting,
/// the task waiting on the person, and a card waiting.</summary>
public sealed record IslandCallFacts(
    IReadOnlyList<Cortex.App.ViewModels.TranscriptEntry> Transcript,
    bool ShowsOffline,
    bool Approvals,
    bool AwaitingPerson = false,
    bool CardWaiting = false);
