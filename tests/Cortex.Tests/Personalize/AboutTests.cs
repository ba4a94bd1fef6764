using Cortex.App.Pages.Personalize.About;
using Cortex.Core.Updates;

namespace Cortex.Tests.Personalize;

public class AboutTests
{
    [Fact]
    public async Task The_update_button_checks_then_restarts_into_the_downloaded_version_and_asks_the_app_to_quit()
    {
        var feed = new UpdateFeed("1.3.0");
        using var updates = new UpdateService(feed);
        var quits = 0;
        updates.RestartRequested += () => quits++;
        using var about = new AboutViewModel("1.2", "45", _ => { }, updates);
        about.Start();
        Assert.Equal("cortex 1.2 (45)", about.VersionLine);
        Assert.Equal("Check for updates", about.UpdateActionLabel);

        about.UpdateCommand.Execute(null);
        await Wait.Until(() => about.HasUpdateReady);
        Assert.Equal("Restart to update", about.UpdateActionLabel);
        Assert.Contains("1.3.0", about.UpdateStatus);

        about.UpdateCommand.Execute(null);
        Assert.True(feed.Restarted);
        Assert.Equal(1, quits);
    }

    [Fact]
    public void Without_an_update_service_the_updates_are_hidden_and_the_button_is_off()
    {
        using var about = new AboutViewModel("1.2", "45", _ => { });
        Assert.False(about.ShowsUpdates);
        Assert.False(about.UpdateCommand.CanExecute(null));
    }
}
