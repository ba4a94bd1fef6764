using Cortex.App.Modes;

namespace Cortex.App.Call;

/// <summary>
/// The offline command listener, as the call screen drives it.
/// </summary>
public interface IOfflineListening
{
    bool WorkingOffline { get; }

    /// <summary>
    /// Listen(mode) falls back to this unless an implementation overrides it, so a mode-blind
    /// listener only implements this one.
    /// </summary>
    bool Listen();

    void Stop();

    /// <summary>Listens for a mode; by default the same as listening at all.</summary>
    public bool Listen(CortexMode mode) => Listen();
}
