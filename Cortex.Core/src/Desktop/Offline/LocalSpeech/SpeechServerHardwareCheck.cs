namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>Reads a survey of the PC as what it means for the speech server.</summary>
public static class SpeechServerHardwareCheck
{
    /// <summary>The AMD NPUs new enough for the server, by the device part of their id.</summary>
    private static readonly string[] Newer = ["DEV_17F0"];

    /// <summary>
    /// Checked in the order the server meets them: an AMD NPU new enough, its driver, the NPU
    /// working, then AMD's software.
    /// </summary>
    public static SpeechServerHardware Of(SpeechServerMachineFacts facts)
    {
        var npu = facts.Npus.FirstOrDefault(device =>
            string.Equals(device.Manufacturer, "AMD", StringComparison.OrdinalIgnoreCase)
            && Newer.Any(part => device.InstanceId.Contains(part, StringComparison.OrdinalIgnoreCase)));
        if (npu is null) return SpeechServerHardware.TooOld;
        if (string.IsNullOrWhiteSpace(npu.DriverVersion)) return SpeechServerHardware.NoDriver;
        if (!npu.Working) return SpeechServerHardware.VaiqResidentFailed;
        if (!facts.RyzenAi) return SpeechServerHardware.NoSoftware;
        return SpeechServerHardware.Supported;
    }

    /// <summary>Whether the server could run here once what's missing is installed: never on an NPU too old or without a power profile.</summary>
    public static bool CouldRun(SpeechServerHardware hardware)
        => hardware is not (SpeechServerHardware.TooOld or SpeechServerHardware.NoPowerProfile);
}
