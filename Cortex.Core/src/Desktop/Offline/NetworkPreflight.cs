using System.Net.NetworkInformation;

namespace Cortex.Core.Desktop.Offline;

/// <summary>
/// Whether this PC looks offline: no network interface is up. Each check is kept, so a choice made
/// where a fresh check would be too slow can read the last one.
/// </summary>
public static class NetworkPreflight
{
    private static bool? kept;

    /// <summary>Checks now (through <paramref name="available"/>, or the machine's interfaces when null) and keeps the answer.</summary>
    public static bool LooksOffline(Func<bool>? available)
    {
        var offline = !(available ?? NetworkInterface.GetIsNetworkAvailable)();
        kept = offline;
        return offline;
    }

    /// <summary>The kept answer; checks once when there is none yet.</summary>
    public static bool LooksOfflineKept() => kept ?? LooksOffline(null);
}
