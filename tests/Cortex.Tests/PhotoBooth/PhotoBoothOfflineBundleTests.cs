/*
 * Tests how the booth's vision files join the offline model download: turning work offline on
 * offers the bundle and starts the booth download, progress adds the booth's bytes to the model's,
 * leaving the bundle out cancels the booth part, and the offer depends on fitness, the stored
 * choice and whether the files are already here.
 */
using Cortex.App.Settings;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.PhotoBooth;

namespace Cortex.Tests.PhotoBooth;

public class PhotoBoothOfflineBundleTests
{
    [Fact]
    public async Task Vision_support_comes_along_with_work_offline_as_one_download()
    {
        using var folder = new BoothFolder(new FakeServer { Gate = new TaskCompletionSource() });
        var downloads = folder.Downloads();
        Task<bool>? got = null;
        // The fit check answers with no reason, and the start callback begins the held download
        // and keeps its task.
        var bundle = new PhotoBoothOfflineBundle(downloads, new MemoryStore(),
            () => Task.FromResult<string?>(null), () => got = downloads.GetAsync(CancellationToken.None));

        await bundle.WorkOfflineTurnedOnAsync();
        Assert.True(bundle.Offered);
        Assert.True(downloads.State.Runs);

        // A quarter of an 800 MB model plus the booth's 4,000 bytes, none of them here yet.
        var together = bundle.Together(new OfflineModelSnapshot(LocalModelPhase.Downloading, 800_000_000, 0.25));
        Assert.Equal(800_004_000, together!.Total);
        Assert.Equal(200_000_000, together.Done);
        Assert.Equal(4_000, bundle.Remaining);

        // Leaving it out stops the booth's part of the download.
        bundle.Included = false;
        Assert.False(await got!);
        Assert.Equal(PhotoBoothDownloadPhase.Missing, downloads.State.Phase);
        Assert.Null(bundle.Together(null));
    }

    [Fact]
    public async Task The_switch_is_offered_only_where_it_fits_and_is_not_here_yet()
    {
        using var folder = new BoothFolder();
        var downloads = folder.Downloads();
        var store = new MemoryStore();
        var unfit = new PhotoBoothOfflineBundle(downloads, store,
            () => Task.FromResult<string?>("Needs a graphics card."), () => Task.FromResult(false));
        await unfit.CheckAsync();
        Assert.False(unfit.Offered);

        int gets = 0;
        var unread = new PhotoBoothOfflineBundle(downloads, store,
            () => throw new InvalidOperationException(), () => { gets++; return Task.FromResult(false); });
        // With the bundle stored as left out, turning work offline on still offers it but fetches
        // nothing, and a fit check that throws does not hide it.
        store.SetString(PhotoBoothOfflineBundle.IncludedKey, "0");
        await unread.WorkOfflineTurnedOnAsync();
        Assert.True(unread.Offered);
        Assert.Equal(0, gets);

        await downloads.GetAsync(CancellationToken.None);
        // Once the files are downloaded the offer is withdrawn.
        Assert.False(unread.Offered);
    }
}
