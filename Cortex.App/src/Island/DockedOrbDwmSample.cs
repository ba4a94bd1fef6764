namespace Cortex.App.Island;

/// <summary>One reading of the DWM's composition clock: its refresh rate, the last vblank and the refresh
/// period (in QPC ticks and seconds), and its running counts of refreshes, frames and dropped frames.</summary>
public readonly record struct DockedOrbDwmSample(double Hz, long VBlank, double Period, ulong Refreshes, ulong Frames, ulong Dropped)
{
    /// <summary>The DWM's census between two readings <paramref name="seconds"/> apart: frozen when its
    /// refresh count did not move while time did.</summary>
    public static DockedOrbDwmSpan Between(DockedOrbDwmSample start, DockedOrbDwmSample end, double seconds) => new(
        (int)(end.Frames - start.Frames),
        (int)(end.Dropped - start.Dropped),
        end.Hz,
        Frozen: seconds > 0 && end.Refreshes == start.Refreshes);
}
