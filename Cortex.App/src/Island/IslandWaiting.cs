namespace Cortex.App.Island;

/// <summary>What holds the call for the person, as an orb card.</summary>
public enum IslandWaiting
{
    Offline,
    MicOff,
    CallFailed,
    ToolApproval,
    DesktopTask,
    Connect,
}

/// <summary>Which waiting wins when several hold the call at once.</summary>
public static class IslandWaitings
{
    /// <summary>
    /// The first that holds, in this order: offline, microphone off, a failed call, a tool
    /// approval, a desktop task deciding, a connect request. Null when none does.
    /// </summary>
    public static IslandWaiting? From(bool offline, bool micOff, bool failed, bool toolApproval, bool deciding, bool connecting) =>
        offline ? IslandWaiting.Offline
        : micOff ? IslandWaiting.MicOff
        : failed ? IslandWaiting.CallFailed
        : toolApproval ? IslandWaiting.ToolApproval
        : deciding ? IslandWaiting.DesktopTask
        : connecting ? IslandWaiting.Connect
        : null;

    /// <summary>Whether the card waiting on this takes the keyboard: a tool approval and a connect request
    /// are answered there; the others wait on something elsewhere.</summary>
    public static bool TakesKeyboard(IslandWaiting waiting) => waiting is IslandWaiting.ToolApproval or IslandWaiting.Connect;
}
