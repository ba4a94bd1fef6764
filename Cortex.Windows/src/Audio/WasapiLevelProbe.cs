using Cortex.Core.Audio.Devices;
using NAudio.CoreAudioApi;

namespace Cortex.Windows.Audio;

/// <summary>Reads how loud a device is right now from Windows' own peak meter, for the device pickers' level bars.</summary>
public sealed class WasapiLevelProbe
{
    /// <summary>The device's peak (0..1): the picked one while listed, else the flow's default; 0 when there is none.</summary>
    public double Peak(AudioFlow flow, string? id)
    {
        using var devices = new MMDeviceEnumerator();
        using var device = WasapiRoles.Open(devices, flow, id, Role.Multimedia);
        return device?.AudioMeterInformation.MasterPeakValue ?? 0;
    }
}
