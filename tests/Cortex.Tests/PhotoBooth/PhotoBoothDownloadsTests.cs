/*
 * Tests the booth downloads over a temp folder and fake server: a partial file resumes from its
 * length with a range request, too little free disk fails before any request, and cancelling a
 * running download is not a failure and leaves the files missing.
 */
using Cortex.Core.Desktop.Offline.PhotoBooth;

namespace Cortex.Tests.PhotoBooth;

public class PhotoBoothDownloadsTests
{
    [Fact]
    public async Task A_stopped_file_carries_on_where_it_left_off()
    {
        using var folder = new BoothFolder();
        var booth = folder.Files[0];
        // The first 1,500 bytes go into the .part file, so 2,500 of the booth's 4,000 bytes remain
        // and the range request starts at 1,500.
        File.WriteAllBytes(booth.Path + ".part", folder.Server.Files[booth.Url][..1_500]);
        var downloads = folder.Downloads();
        Assert.Equal(2_500, downloads.StillToDownload);

        Assert.True(await downloads.GetAsync(CancellationToken.None));
        Assert.Equal(1_500, folder.Server.Ranges[0]!.Ranges.First().From);
        Assert.Equal(folder.Server.Files[booth.Url], File.ReadAllBytes(booth.Path));
        Assert.Equal(PhotoBoothDownloadPhase.Ready, downloads.State.Phase);
        Assert.Equal(2, downloads.State.Fetched);
    }

    [Fact]
    public async Task Too_little_disk_fails_before_fetching_and_a_cancel_is_not_a_failure()
    {
        using var full = new BoothFolder();
        var downloads = full.Downloads(free: 100);
        Assert.False(await downloads.GetAsync(CancellationToken.None));
        Assert.Equal(PhotoBoothDownloadProblem.DiskFull, downloads.State.Problem);
        Assert.Empty(full.Server.Ranges);

        using var held = new BoothFolder(new FakeServer { Gate = new TaskCompletionSource() });
        var running = held.Downloads();
        var got = running.GetAsync(CancellationToken.None);
        Assert.True(running.State.Runs);
        // Remove refuses while a download is running.
        Assert.False(running.Remove());
        running.Cancel();
        Assert.False(await got);
        Assert.Equal(PhotoBoothDownloadPhase.Missing, running.State.Phase);
    }
}
