using Cortex.Core.Desktop.Hands;

namespace Cortex.Core.Desktop.Rung0;

/// <summary>Looks whether a step the fast path took has landed on screen.</summary>
public interface IFastPathGlance
{
    /// <summary>Whether <paramref name="intent"/>, taken with <paramref name="before"/> in front, shows as done.</summary>
    Task<bool> LandedAsync(FastIntent intent, FrontApp? before, IFastPathSystem paths, IAtomicHands? hands, CancellationToken ct);
}
