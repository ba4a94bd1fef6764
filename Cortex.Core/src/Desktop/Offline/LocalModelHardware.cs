namespace Cortex.Core.Desktop.Offline;

/// <summary>What this PC has for local models: its memory in gigabytes.</summary>
public sealed record LocalModelHardware(double RamGb)
{
    /// <summary>The memory this process can see, as the runtime reports it.</summary>
    public static LocalModelHardware Survey() =>
        new(Math.Round(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024.0 * 1024 * 1024), 1));
}
