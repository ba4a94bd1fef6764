using Cortex.Core.Desktop.Rung0;

namespace Cortex.Core.Desktop.Offline;

/// <summary>
/// The apps an offline launch phrase may name: read once from the fast path and kept until the
/// next refresh. Until the first refresh finishes it knows no app.
/// </summary>
public sealed class OfflineAppCatalog
{
    private readonly IFastPathSystem _paths;
    private readonly Action<string> _log;
    private volatile IReadOnlyList<string> _apps = [];

    private OfflineAppCatalog(IFastPathSystem paths, Action<string> log)
    {
        _paths = paths;
        _log = log;
    }

    /// <summary>A catalogue over this fast path.</summary>
    public static OfflineAppCatalog For(IFastPathSystem paths, Action<string> log) => new(paths, log);

    /// <summary>The apps known now.</summary>
    public IReadOnlyList<string> Apps => _apps;

    /// <summary>Reads the apps again; a failed read keeps the previous list.</summary>
    public async Task RefreshAsync(CancellationToken ct = default)
    {
        try
        {
            var apps = await _paths.InstalledAppsAsync(ct).ConfigureAwait(false);
            _apps = apps.Select(app => app.Trim()).Where(app => app.Length > 0)
                .Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
            _log($"[offline] app catalogue: {_apps.Count} apps");
        }
        catch (Exception e) when (e is not OperationCanceledException)
        {
            _log($"[offline] app catalogue read failed: {e.Message}");
        }
    }

    /// <summary>An app of this name is in the catalogue (case-insensitive, with or without ".exe").</summary>
    public bool Knows(string app)
    {
        var name = app.Trim();
        if (name.EndsWith(".exe", StringComparison.OrdinalIgnoreCase)) name = name[..^4];
        return _apps.Any(known => string.Equals(known, name, StringComparison.OrdinalIgnoreCase));
    }
}
