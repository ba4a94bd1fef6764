using Cortex.Core.Desktop;

namespace Cortex.Core.Analytics;

/// <summary>
/// Marks kept between launches: whether the first session was already claimed, and whether the
/// last run crashed.
/// </summary>
public sealed class LaunchMarkers(IKeyValueStore store)
{
    const string FirstSessionKey = "launch.first_session";
    const string CrashKey = "launch.crashed";

    /// <summary>True only the first time it is ever called on this store.</summary>
    public bool ClaimFirstSession()
    {
        if (store.GetString(FirstSessionKey) is not null)
            return false;
        store.SetString(FirstSessionKey, DateTimeOffset.UtcNow.ToString("O"));
        return true;
    }

    /// <summary>Notes that this run ended in an unhandled exception.</summary>
    public void RecordCrash() => store.SetString(CrashKey, DateTimeOffset.UtcNow.ToString("O"));
}
