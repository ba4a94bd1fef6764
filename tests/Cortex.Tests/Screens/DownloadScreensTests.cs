using Cortex.App.Screens;
using Cortex.App.Settings;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.LocalSpeech;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Cortex.Tests.Offline;

namespace Cortex.Tests.Screens;

/// <summary>The download fixtures: each shot stands its real row in the state it names.</summary>
public sealed class SpeechServerDownloadScreensTests
{
    [Fact]
    public async Task The_download_holds_part_way_until_hidden_and_an_unknown_state_is_refused()
    {
        Assert.StartsWith("unknown speech server download state 'nope'", SpeechServerDownloadScreens.Show("nope", null));
        Assert.Null(SpeechServerDownloadScreens.Shown);

        Assert.Null(SpeechServerDownloadScreens.Show("downloading", null));
        var download = SpeechServerDownloadScreens.Shown;
        using var row = new SpeechServerDownloadViewModel(download, SpeechServerDownloadScreens.Store);
        await Wait.Until(() => download.State.Done == 122_943_056);
        Assert.Equal((SpeechServerDownloadStep.Downloading, 47d, true), (row.Step, row.Percent, row.CanCancel));

        SpeechServerDownloadScreens.Hide(null);
        await Wait.Until(() => download.State.Step == SpeechServerDownloadStep.NotInstalled);
        Assert.Null(SpeechServerDownloadScreens.Shown);

        Assert.Null(SpeechServerDownloadScreens.Show("not-enabled", null));
        await Wait.Until(() => SpeechServerDownloadScreens.Shown.State.Step == SpeechServerDownloadStep.NotEnabled);
        SpeechServerDownloadScreens.Hide(null);
    }
}

public sealed class OfflineModelScreensTests
{
    [Fact]
    public void A_shot_pins_the_row_and_hiding_hands_it_back()
    {
        var row = new OfflineModelRow([new LocalModelOffer(new LocalModel("qwen3-1.7b", "Qwen3 1.7B", 1_100_000_000))], new ModelDisk(), new MemoryStore());
        Assert.StartsWith("unknown offline model state", OfflineModelScreens.Show("nope", row));

        Assert.Null(OfflineModelScreens.Show("downloading", row));
        Assert.Equal((LocalModelPhase.Downloading, 0.42, OfflineModelAction.Cancel), (row.Phase, row.Fraction, row.Action));
        Assert.Null(OfflineModelScreens.Show("unsupported", row));
        Assert.Equal(OfflineModelAction.None, row.Action);

        OfflineModelScreens.Hide();
        Assert.Equal((LocalModelPhase.Missing, OfflineModelAction.Download), (row.Phase, row.Action));
    }
}

public sealed class PhotoBoothModelsScreensTests
{
    [Fact]
    public void Vision_support_shows_the_fixed_progress_and_the_bundle_counts_it_with_the_model()
    {
        Assert.StartsWith("unknown vision support state", PhotoBoothModelsScreens.Show("nope", null));

        Assert.Null(PhotoBoothModelsScreens.Show("downloading", null));
        using var row = new VisionSupportViewModel(PhotoBoothModelsScreens.Shown, () => true, () => Task.FromResult(true));
        Assert.Equal((true, "Cancel"), (row.IsBusy, row.ActionLabel));
        Assert.Null(PhotoBoothModelsScreens.Bundle);

        Assert.Null(PhotoBoothModelsScreens.Show(PhotoBoothModelsScreens.BundleDownloading, null));
        var bundle = PhotoBoothModelsScreens.Bundle;
        Assert.True(bundle.Offered);
        var together = bundle.Together(new OfflineModelSnapshot(LocalModelPhase.Downloading, 1_000_000_000, 0.5));
        Assert.Equal((PhotoBoothDownloadPhase.Downloading, 900_000_000L, 1_000_000_000L + PhotoBoothModelsScreens.Total),
            (together.Phase, together.Done, together.Total));

        PhotoBoothModelsScreens.Hide(null);
        Assert.Null(PhotoBoothModelsScreens.Bundle);
    }
}
