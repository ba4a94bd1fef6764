namespace Cortex.Core.Desktop.Capture;

/// <summary>Finds where dictation would land: the program in front and whether it can be typed into.</summary>
public interface ICaptureReach
{
    /// <summary>The target in front; null when nothing is in front.</summary>
    Task<CaptureTarget?> ReachAsync(CancellationToken ct);
}
