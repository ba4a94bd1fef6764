/*
 * Tests the banner shown while Work offline is on but something it needs is missing. Its Detail
 * joins the missing-model line with the no-calls line. The Settings action goes through the
 * callback, and Stop turns Work offline off and hides the banner. When the app is demo locked,
 * both actions are withheld.
 */
using Cortex.App.Settings;
using Cortex.Core.Desktop.Offline;

namespace Cortex.Tests.Offline;

public class OfflineBannerTests
{
    static readonly LocalModelOffer Model = new(new LocalModel("qwen3-1.7b", "Qwen3 1.7B", 1_100_000_000));

    [Fact]
    public void Banner_says_what_is_missing_and_stops_working_offline()
    {
        var settings = new InMemoryDesktopControlSettings { WorkOffline = true, DesktopControlEnabled = true, LocalSpeech = new(true, false, false) };
        int opened = 0;
        using var banner = new OfflineBannerViewModel(settings, new OfflineModelRow([Model], new ModelDisk(), new MemoryStore()), () => opened++);

        Assert.True(banner.IsShown);
        // Detail is the model-needed text for the model's 1,100,000,000 bytes, a period and space,
        // then the meanwhile line.
        Assert.Equal($"{DesktopControlText.OfflineNeedsModel(1_100_000_000)}. {DesktopControlText.OfflineMeanwhileNoCalls}", banner.Detail);
        Assert.True(banner.OffersSettings);
        banner.SettingsCommand.Execute(null);
        Assert.Equal(1, opened);

        banner.StopCommand.Execute(null);
        Assert.False(settings.WorkOffline);
        Assert.False(banner.IsShown);
    }

    [Fact]
    public void Demo_lock_keeps_work_offline_on_and_nothing_heard_is_not_ready()
    {
        // With LocalSpeech null, nothing has been heard, and the banner reports listening as what
        // is missing rather than the model.
        var settings = new InMemoryDesktopControlSettings { WorkOffline = true, DesktopControlEnabled = true, LocalSpeech = null! };
        using var banner = new OfflineBannerViewModel(settings, null!, () => { }) { IsDemoLocked = true };

        Assert.Equal(DesktopControlText.OfflineNeedsListening, banner.Detail);
        // Under the demo lock neither button is offered, and executing Stop anyway leaves
        // WorkOffline on.
        Assert.False(banner.OffersStop || banner.OffersSettings);
        banner.StopCommand.Execute(null);
        Assert.True(settings.WorkOffline);
    }
}
