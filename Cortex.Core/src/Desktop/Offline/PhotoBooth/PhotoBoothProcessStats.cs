namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// Resource use around the booth: this process, the PC's free memory, the speech and model
/// servers' memory and the camera's frame rate. Any figure is null where it can't be read.
/// </summary>
public sealed record PhotoBoothProcessStats(
    long? PrivateMb,
    long? WorkingSetMb,
    int? Threads,
    int? Handles,
    long? AvailableMb)
{
    /// <summary>The speech server's private memory, in MB.</summary>
    public long? SpeechServerPrivateMb { get; init; }

    /// <summary>The speech server's resident memory, in MB.</summary>
    public long? SpeechServerResidentMb { get; init; }

    /// <summary>The model server's private memory, in MB.</summary>
    public long? ModelServerPrivateMb { get; init; }

    /// <summary>Camera frames per second since the last reading.</summary>
    public double? CameraFps { get; init; }
}
