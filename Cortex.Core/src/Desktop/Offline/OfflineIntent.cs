namespace Cortex.Core.Desktop.Offline;

/// <summary>Whether the app should act as offline right now.</summary>
public static class OfflineIntent
{
    /// <summary>The network is down, so nothing that needs it is tried.</summary>
    public static bool OfflineEnough(NetworkWatch network) => !network.IsUp;
}
