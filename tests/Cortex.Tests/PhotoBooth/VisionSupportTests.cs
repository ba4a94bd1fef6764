/*
 * Tests the vision support row over a temp folder and fake server. The row's single action button
 * walks through get, retry and remove, with the status line and tone following the download state;
 * a remove needs a confirm, and the row hides on an unfit PC unless files are already on disk to
 * remove.
 */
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
        // The second argument reports being online, and the third starts the download and keeps
        // its task so the test can await it.
        using var row = new VisionSupportViewModel(downloads, () => true, () => got = downloads.GetAsync(CancellationToken.None));
        row.Start();
        Assert.Equal("Get it now", row.ActionLabel);
        // Before anything is fetched the status offers a one-time download of 4,000 bytes.
        Assert.Equal(VisionSupportText.OneTime(4_000), row.StatusLine);

        row.ActionCommand.Execute(null);
        Assert.True(await got!);
        await Wait.Until(() => row.ActionLabel == "Remove");
        Assert.Equal(VisionSupportText.Ready, row.StatusLine);
        Assert.Equal(Tone.Success, row.StatusTone);
        Assert.Equal(folder.Server.Files[folder.Files[0].Url], File.ReadAllBytes(folder.Files[0].Path));

        row.ActionCommand.Execute(null);
        // The first Remove only asks for confirmation and hides the action button meanwhile.
        Assert.True(row.ConfirmingRemove);
        Assert.False(row.HasAction);
        row.ConfirmRemoveCommand.Execute(null);
        Assert.False(File.Exists(folder.Files[0].Path));
        Assert.Equal("Get it now", row.ActionLabel);
    }

    [Fact]
    public async Task A_download_that_cannot_be_reached_offers_a_retry()
    {
        // The fake server answers 404, so the download fails and the row offers Retry.
        using var folder = new BoothFolder(new FakeServer { Status = HttpStatusCode.NotFound });
        var downloads = folder.Downloads();
        Task<bool>? got = null;
        using var row = new VisionSupportViewModel(downloads, () => true, () => got = downloads.GetAsync(CancellationToken.None));
        row.Start();

        row.ActionCommand.Execute(null);
        Assert.False(await got!);
        await Wait.Until(() => row.ActionLabel == "Retry");
        Assert.Equal(VisionSupportText.Unreachable, row.StatusLine);
        Assert.Equal(Tone.Warning, row.StatusTone);
    }

    [Fact]
    public void Offline_or_on_an_unfit_pc_the_row_offers_no_download()
    {
        using var folder = new BoothFolder();
        // When the row is told it is offline there is no action, only a prompt to connect.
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
