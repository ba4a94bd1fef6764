namespace Cortex.Core.Desktop.Rung0;

/// <summary>
/// The platform's fast path: the desktop steps it takes without a model. The offline launch-phrase
/// catalogue reads the apps it can open from here.
/// </summary>
public interface IFastPathSystem
{
    /// <summary>The names of the apps this machine can open (on Windows, the Start menu's entries).</summary>
    Task<IReadOnlyList<string>> InstalledAppsAsync(CancellationToken ct);

    /// <summary>The app and window in front; null when there is none.</summary>
    Task<FrontApp?> FrontAsync(CancellationToken ct);

    /// <summary>Takes one step; false when this system cannot take it.</summary>
    Task<bool> TakeAsync(FastIntent intent, CancellationToken ct);
}
