namespace Cortex.App.Modes;

/// <summary>Where a mode stands right now.</summary>
public enum ModeState
{
    /// <summary>Set up and free to start.</summary>
    Ready,
    /// <summary>Running now.</summary>
    On,
    /// <summary>Something has to be set up first.</summary>
    NeedsSetup,
    /// <summary>Working offline, and the mode has no offline path yet.</summary>
    NotOfflineYet,
    /// <summary>At rest: the page shows no state beside its name.</summary>
    Waiting,
    /// <summary>The running state, as the Modes view colours it.</summary>
    Live = On,
    /// <summary>The needs-setup state, as the Modes view colours it.</summary>
    Absent = NeedsSetup,
    /// <summary>The held-offline state, as the Modes view colours it.</summary>
    BringBack = NotOfflineYet,
}
