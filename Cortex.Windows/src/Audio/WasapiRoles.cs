using Cortex.Core.Audio.Devices;
using NAudio.CoreAudioApi;

namespace Cortex.Windows.Audio;

/// <summary>
/// Which of Windows' default devices a flow falls back to when nothing is picked, and how the
/// app's flows map onto Windows' data flows.
/// </summary>
public static class WasapiRoles
{
    /// <summary>A call routed to the headset uses the communications default; anything else the console one.</summary>
    public static Role For(CallOutputRoute route) => route == CallOutputRoute.Headset ? Role.Communications : Role.Console;

    public static DataFlow DataFlowOf(AudioFlow flow) => flow == AudioFlow.Render ? DataFlow.Render : DataFlow.Capture;

    /// <summary>
    /// The device to open: the picked one while Windows lists it as active, otherwise the default
    /// for the role; null when Windows has no device of that flow at all.
    /// </summary>
    internal static MMDevice? Open(MMDeviceEnumerator devices, AudioFlow flow, string? picked, Role role)
    {
        var dataFlow = DataFlowOf(flow);
        if (picked is not null)
        {
            try
            {
                var device = devices.GetDevice(picked);
                if (device.State == DeviceState.Active)
                    return device;
                device.Dispose();
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                // Unplugged or never known: the default takes over.
            }
        }
        return devices.HasDefaultAudioEndpoint(dataFlow, role) ? devices.GetDefaultAudioEndpoint(dataFlow, role) : null;
    }
}
