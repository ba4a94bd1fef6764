namespace Cortex.Core.Desktop.Hands;

/// <summary>The smallest desktop acts the runner and the fast path build on: here, the windows on screen.</summary>
public interface IAtomicHands
{
    /// <summary>The top-level windows; null where they cannot be read.</summary>
    IAtomicWindows? Windows { get; }
}
