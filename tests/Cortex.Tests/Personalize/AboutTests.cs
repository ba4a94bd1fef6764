/*
 * Checks the About page's update button as a two-step flow over a fake feed: the first press
 * checks and downloads, and the second restarts into the new version and raises RestartRequested
 * exactly once.
 */
using Cortex.App.Pages.Personalize.About;
using Cortex.Core.Updates;
using Cortex.Tests.Shell;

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
        using var about = new AboutViewModel("1.2.0", "0", _ => { }, updates);
        about.Start();
        Assert.True(about.ShowsUpdates);
        Assert.Equal("Check for updates", about.UpdateActionLabel);

        about.UpdateCommand.Execute(null);
        // The check runs asynchronously, so the test polls until an update is ready before
        // pressing the button again.
        await Wait.Until(() => about.HasUpdateReady);
        Assert.Equal("Restart to update", about.UpdateActionLabel);
        Assert.Contains("1.3.0", about.UpdateStatus);

        about.UpdateCommand.Execute(null);
        Assert.True(feed.Restarted);
        Assert.Equal(1, quits);
    }
}
