using System.Net;
using Cortex.App.Settings;
using Cortex.App.Shared;
using Cortex.Core.Desktop.Offline.PhotoBooth;

namespace Cortex.Tests.PhotoBooth;

public class VisionSupportTests
{
    [Fact]
    public async Task Vision_support_downloads_and_is_removed_from_its_row()
    {
        using var folder = new BoothFolder();
        var downloads = folder.Downloads();
        Task<bool>? got = null;
        using var row = new VisionSupportViewModel(downloads, () => true, () => got = downloads.GetAsync(CancellationToken.None));
        row.Start();
        Assert.Equal("Get it now", row.ActionLabel);
        Assert.Equal(VisionSupportText.OneTime(4_000), row.StatusLine);

        row.ActionCommand.Execute(null);
        Assert.True(await got!);
        await Eventually.Until(() => row.ActionLabel == "Remove");
        Assert.Equal(VisionSupportText.Ready, row.StatusLine);
        Assert.Equal(Tone.Success, row.StatusTone);
        Assert.Equal(folder.Server.Files[folder.Files[0].Url], File.ReadAllBytes(folder.Files[0].Path));

        row.ActionCommand.Execute(null);
        Assert.True(row.ConfirmingRemove);
        Assert.False(row.HasAction);
        row.ConfirmRemoveCommand.Execute(null);
        Assert.False(File.Exists(folder.Files[0].Path));
        Assert.Equal("Get it now", row.ActionLabel);
    }

    [Fact]
    public async Task A_download_that_cannot_be_reached_offers_a_retry()
    {
        using var folder = new BoothFolder(new FakeServer { Status = HttpStatusCode.NotFound });
        var downloads = folder.Downloads();
        Task<bool>? got = null;
        using var row = new VisionSupportViewModel(downloads, () => true, () => got = downloads.GetAsync(CancellationToken.None));
        row.Start();

        row.ActionCommand.Execute(null);
        Assert.False(await got!);
        await Eventually.Until(() => row.ActionLabel == "Retry");
        Assert.Equal(VisionSupportText.Unreachable, row.StatusLine);
        Assert.Equal(Tone.Warning, row.StatusTone);
    }

    [Fact]
    public void Offline_or_on_an_unfit_pc_the_row_offers_no_download()
    {
        using var folder = new BoothFolder();
        var downloads = folder.Downloads(online: false);
        using var offline = new VisionSupportViewModel(downloads, () => false, () => Task.FromResult(false));
        offline.Start();
        Assert.False(offline.HasAction);
        Assert.Equal(VisionSupportText.Connect, offline.StatusLine);

        using var unfit = new VisionSupportViewModel(downloads, () => true, () => Task.FromResult(false),
            unfit: () => Task.FromResult<string?>("This PC has no graphics card for it."));
        unfit.Start();
        Assert.False(unfit.Shows);
        Assert.Equal("This PC has no graphics card for it.", unfit.StatusLine);

        // Models left on disk can still be removed; a fit check that throws hides nothing.
        File.WriteAllBytes(folder.Files[0].Path, new byte[3_000]);
        unfit.Refresh();
        Assert.True(unfit.Shows);
        Assert.Equal("Remove", unfit.ActionLabel);
        using var unread = new VisionSupportViewModel(downloads, () => true, () => Task.FromResult(false),
            unfit: () => throw new InvalidOperationException());
        unread.Start();
        Assert.True(unread.Shows);
    }
}

public class PhotoBoothDownloadsTests
{
    [Fact]
    public async Task A_stopped_file_carries_on_where_it_left_off()
    {
        using var folder = new BoothFolder();
        var booth = folder.Files[0];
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
        Assert.False(running.Remove());
        running.Cancel();
        Assert.False(await got);
        Assert.Equal(PhotoBoothDownloadPhase.Missing, running.State.Phase);
    }
}
