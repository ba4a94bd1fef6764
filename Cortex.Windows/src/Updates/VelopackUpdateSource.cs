using Cortex.Core.Updates;
using Velopack;
using Velopack.Locators;

namespace Cortex.Windows.Updates;

/// <summary>
/// Updates from the installer's (Velopack's) release feed at <paramref name="feed"/>. A copy the
/// installer did not put there can't update itself, and neither can a run that skipped the
/// installer's start-up hook (screens, bench), which leaves no Velopack locator set.
/// </summary>
public sealed class VelopackUpdateSource(string feed) : IUpdateSource
{
    private UpdateManager? manager;
    private UpdateInfo? downloaded;

    public bool CanUpdate => VelopackLocator.IsCurrentSet && Manager.IsInstalled;

    private UpdateManager Manager => manager ??= new UpdateManager(feed);

    public async Task<string?> DownloadNewerAsync(CancellationToken ct)
    {
        var newer = await Manager.CheckForUpdatesAsync().ConfigureAwait(false);
        if (newer is null)
            return null;
        await Manager.DownloadUpdatesAsync(newer, null, ct).ConfigureAwait(false);
        downloaded = newer;
        return newer.TargetFullRelease.Version.ToString();
    }

    public void ApplyAndRestart()
    {
        // The updater waits for this process to exit, so the app can close down in its own way first.
        if (downloaded is { } update)
            Manager.WaitExitThenApplyUpdates(update.TargetFullRelease, silent: false, restart: true);
    }
}
