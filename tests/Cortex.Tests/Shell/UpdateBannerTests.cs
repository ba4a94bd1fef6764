/*
 * Checks that once UpdateService, started over an UpdateFeed that offers a newer version, has
 * downloaded it, the banner appears with that version in its text. Its restart command must both
 * apply the update through the feed and raise RestartRequested once.
 */
using Cortex.App.Shell;
using Cortex.Core.Updates;

namespace Cortex.Tests.Shell;

public class UpdateBannerTests
{
    [Fact]
    public async Task A_downloaded_version_shows_the_banner_whose_restart_hands_it_to_the_installer_and_asks_the_app_to_quit()
    {
        var feed = new UpdateFeed("1.3.0");
        using var updates = new UpdateService(feed);
        var quits = 0;
        updates.RestartRequested += () => quits++;
        using var banner = new UpdateBannerViewModel(updates);
        Assert.False(banner.IsShown);

        updates.Start();
        await Wait.Until(() => banner.IsShown);
        Assert.Contains("1.3.0", banner.Text);

        banner.RestartCommand.Execute(null);
        Assert.True(feed.Restarted);
        Assert.Equal(1, quits);
    }
}

/// <summary>The installer's update feed: it offers a version and records a restart.</summary>
sealed class UpdateFeed(string? newer) : IUpdateSource
{
    /// <summary>
    /// Restarted records that ApplyAndRestart ran. CanUpdate is always true, and the download
    /// returns the given version, where null means nothing newer.
    /// </summary>
    public bool Restarted { get; private set; }
    public bool CanUpdate => true;
    public Task<string?> DownloadNewerAsync(CancellationToken ct) => Task.FromResult(newer);
    public void ApplyAndRestart() => Restarted = true;
}
