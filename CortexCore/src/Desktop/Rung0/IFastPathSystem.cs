namespace Cortex.Core.Desktop.Rung0;

/// <summary>
/// The platform's fast path: the desktop steps it takes without a model. The offline launch-phrase
/// catalogue reads the apps it can open from here.
/// </summary>
public interface IFastPathSystem
{
    /// <summary>The names of the apps this machine can open (on Windows, the Start menu's entries).</summary>
    Task<IReadOnlyList<string>> InstalledAppsAsync(CancellationToken ct);
}
