namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>An NPU as the PC lists it: its device id, maker, name, whether it works, and its driver's version (null without one).</summary>
public sealed record NpuDevice(string InstanceId, string Manufacturer, string Name, bool Working, string? DriverVersion);
