using System.Net.NetworkInformation;
using Cortex.Core.Desktop.Offline;

namespace Cortex.Windows.Net;

/// <summary>The PC's network as Windows reports it: up when any interface other than loopback or a tunnel is up.</summary>
public static class WindowsNetwork
{
    /// <summary>Whether a real network interface is up now.</summary>
    public static bool IsUp()
    {
        try
        {
            return NetworkInterface.GetIsNetworkAvailable() && NetworkInterface.GetAllNetworkInterfaces().Any(card =>
                card.OperationalStatus == OperationalStatus.Up
                && card.NetworkInterfaceType is not (NetworkInterfaceType.Loopback or NetworkInterfaceType.Tunnel));
        }
        catch (NetworkInformationException)
        {
            return false;
        }
    }

    /// <summary>A watch fed by Windows' network change events until it is disposed.</summary>
    public static NetworkWatch Watch()
    {
        var watch = new NetworkWatch(IsUp);
        watch.Source = new Feed(watch);
        return watch;
    }

    private sealed class Feed : IDisposable
    {
        private readonly NetworkWatch watch;

        public Feed(NetworkWatch watch)
        {
            this.watch = watch;
            NetworkChange.NetworkAvailabilityChanged += OnAvailability;
            NetworkChange.NetworkAddressChanged += OnAddress;
        }

        private void OnAvailability(object? sender, NetworkAvailabilityEventArgs e) => watch.Check();

        private void OnAddress(object? sender, EventArgs e) => watch.Check();

        public void Dispose()
        {
            NetworkChange.NetworkAvailabilityChanged -= OnAvailability;
            NetworkChange.NetworkAddressChanged -= OnAddress;
        }
    }
}
