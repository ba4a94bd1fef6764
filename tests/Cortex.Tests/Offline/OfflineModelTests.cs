/*
 * Tests OfflineModelRow and its view model through the download lifecycle, using ModelDisk, whose
 * download holds at half until Gate is released. Choosing an option in the view model selects the
 * row's model. The single action moves from Download, to Cancel while downloading and Remove once
 * installed. It becomes Retry after a failure and Resume after a cancel.
 */
using Cortex.App.Settings;
using Cortex.Core.Desktop.Offline;

namespace Cortex.Tests.Offline;

public class OfflineModelTests
{
    static readonly LocalModelOffer Small = new(new LocalModel("qwen3-1.7b", "Qwen3 1.7B", 1_100_000_000));
    static readonly LocalModelOffer Large = new(new LocalModel("qwen3-4b", "Qwen3 4B", 2_500_000_000));

    [Fact]
    public async Task Row_downloads_the_chosen_size_then_removes_it()
    {
        var disk = new ModelDisk();
        var row = new OfflineModelRow([Small, Large], disk, new MemoryStore());
        using var model = new OfflineModelViewModel(row);
        model.Start();

        // Each label pairs the display name with the size in decimal gigabytes: 2,500,000,000
        // bytes shows as 2.5 GB.
        Assert.Equal(["Qwen3 1.7B · 1.1 GB", "Qwen3 4B · 2.5 GB"], model.Options.Select(option => option.Label));
        model.Selected = model.Options[1];
        Assert.Equal("qwen3-4b", row.Selected.Model.Id);
        Assert.Equal("Download", row.ActionLabel);

        model.ActionCommand.Execute(null);
        Assert.Equal(LocalModelPhase.Downloading, row.Phase);
        // ModelDisk has reported half the bytes and is waiting on Gate, so the fraction is 0.5 and
        // the size choice is hidden.
        Assert.Equal(0.5, row.Fraction);
        Assert.False(model.ShowsChoice);
        Assert.Equal(OfflineModelAction.Cancel, row.Action);

        disk.Gate.SetResult();
        await Wait.Until(() => row.Phase == LocalModelPhase.Installed);
        Assert.Equal(OfflineModelAction.Remove, row.Action);

        // Once installed, the same command removes the model and the row returns to Missing.
        model.ActionCommand.Execute(null);
        Assert.Equal(LocalModelPhase.Missing, row.Phase);
        Assert.False(disk.IsPresent(Large.Model));
    }

    [Fact]
    public async Task Failed_and_cancelled_downloads_offer_retry_and_resume()
    {
        var disk = new ModelDisk { Fails = new HttpRequestException("No internet") };
        var row = new OfflineModelRow([Small], disk, new MemoryStore());

        // Act starts the download; releasing the gate lets it throw, and the exception message
        // becomes the error with Retry offered.
        var download = row.Act();
        disk.Gate.SetResult();
        await download;
        Assert.Equal(LocalModelPhase.Failed, row.Phase);
        Assert.Equal((OfflineModelAction.Retry, "No internet"), (row.Action, row.Status.Error));

        disk.Fails = null;
        // The first Act starts again and waits at the gate. The second Act, made while
        // downloading, cancels it, so the first ends Canceled with Resume offered.
        var resumed = row.Act();
        await row.Act();
        await resumed;
        Assert.Equal(LocalModelPhase.Canceled, row.Phase);
        Assert.Equal(OfflineModelAction.Resume, row.Action);
    }

    [Fact]
    public void Pinned_status_shows_until_released_and_unsupported_has_no_action()
    {
        var row = new OfflineModelRow([Small], new ModelDisk(), new MemoryStore());

        // A pinned status with false leaves no action and no snapshot. ShowFixed(null) releases
        // it, giving Download and a snapshot of Missing with the model's 1,100,000,000 bytes.
        row.ShowFixed(new LocalModelStatus(LocalModelPhase.Missing, 0, 0, null, default), false);
        Assert.Equal(OfflineModelAction.None, row.Action);
        Assert.Null(OfflineModelSnapshot.From(row));

        row.ShowFixed(null);
        Assert.Equal(OfflineModelAction.Download, row.Action);
        Assert.Equal(new OfflineModelSnapshot(LocalModelPhase.Missing, 1_100_000_000, null), OfflineModelSnapshot.From(row));
    }
}
