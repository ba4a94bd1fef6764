namespace Cortex.Core.Desktop.Hands;

/// <summary>Reads the top-level windows on screen.</summary>
public interface IAtomicWindows
{
    /// <summary>The drawn windows, top first.</summary>
    Task<IReadOnlyList<AtomicWindow>> List(CancellationToken ct);
}
