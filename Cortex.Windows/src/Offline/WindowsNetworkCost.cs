using Windows.Networking.Connectivity;

namespace Cortex.Windows.Offline;

/// <summary>Whether Windows counts the internet connection as metered (a data plan, a phone's hotspot,
/// or one the person marked metered), so a big download waits for another connection.</summary>
public static class WindowsNetworkCost
{
    /// <summary>True when the internet connection has a cost: fixed or variable, roaming, or near or over its
    /// data limit. No connection, or one Windows can't describe, counts as not metered.</summary>
    public static bool IsMetered()
    {
        try
        {
            var cost = NetworkInformation.GetInternetConnectionProfile()?.GetConnectionCost();
            if (cost is null)
            {
                return false;
            }
            return cost.NetworkCostType is NetworkCostType.Fixed or NetworkCostType.Variable
                || cost.Roaming
                || cost.OverDataLimit
                || cost.ApproachingDataLimit;
        }
        catch (Exception error) when (error is System.Runtime.InteropServices.COMException or TypeInitializationException
            or PlatformNotSupportedException or DllNotFoundException)
        {
            // Not on Windows, or the connectivity service can't be reached.
            return false;
        }
    }
}
