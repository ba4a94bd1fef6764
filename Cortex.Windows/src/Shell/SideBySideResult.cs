using Cortex.Core.Desktop.Rung0;

namespace Cortex.Windows.Shell;

/// <summary>
/// How a window was laid beside Cortex: whether it was, why not when it wasn't (a short token for
/// the log), the monitor's work area and DPI, where both windows were put, and whether the other
/// window really landed there.
/// </summary>
public sealed record SideBySideResult(bool Placed, string? NotPlaced, AtomicRect Work, int Dpi, AtomicRect Other, AtomicRect Cortex, bool Landed)
{
    /// <summary>Nothing was placed, for <paramref name="reason"/>.</summary>
    public static SideBySideResult Not(string reason) => new(false, reason, default, 0, default, default, false);
}
