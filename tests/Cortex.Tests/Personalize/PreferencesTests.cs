/*
 * Tests the Preferences page over an in-memory server: the reach channel and ride app are saved
 * and read back by a second page, a refused profile save keeps the old ride app and shows the save
 * error, and failing both loads stops the loading state with a load error.
 */
using Cortex.App.Pages.Personalize.Preferences;
using Cortex.Core.Features.Profile;
using Cortex.Core.Features.Reach;

namespace Cortex.Tests.Personalize;

public class PreferencesTests
{
    /// <summary>
    /// Builds the page over one client, with the reach store sharing the profile store, and starts
    /// loading.
    /// </summary>
    static (PreferencesViewModel Page, ProfileStore Profile) Open(AssistantApi server)
    {
        var http = server.Client();
        var profile = new ProfileStore(http);
        var page = new PreferencesViewModel(new ReachStore(http, profile), profile, navigator: new Navigator());
        page.Start();
        return (page, profile);
    }

    [Fact]
    public async Task Reach_and_ride_app_are_saved_and_read_back()
    {
        var server = new AssistantApi();
        var (page, _) = Open(server);
        await Wait.Until(() => page.IsReachLoaded && page.IsRideAppLoaded);
        // The fake server starts with a ride app already chosen, and the refused-save test expects
        // that choice to survive.
        Assert.Equal("uber", page.SelectedRideApp!.Value);

        page.SelectedReach = PreferencesViewModel.ReachChoices.Single(o => o.Channel == ReachChannel.TextMessage);
        page.SelectedRideApp = PreferencesViewModel.RideAppChoices.Single(o => o.Value == "lyft");
        await Wait.Until(() => page.SelectedReach.Channel == ReachChannel.TextMessage && page.SelectedRideApp!.Value == "lyft");

        var (again, _) = Open(server);
        await Wait.Until(() => again.IsReachLoaded && again.IsRideAppLoaded);
        Assert.Equal(ReachChannel.TextMessage, again.SelectedReach.Channel);
        Assert.Equal("lyft", again.SelectedRideApp!.Value);
        // With text message chosen, the page asks for phone verification and shows the reach
        // disclosure.
        Assert.True(again.ShowsReachDisclosure);
        Assert.True(again.ShowsVerifyPhone);
        Assert.Equal("Verify your phone number so the assistant can text you.", again.ReachHint);
    }

    [Fact]
    public async Task A_refused_ride_app_shows_the_save_error_and_keeps_the_old_one()
    {
        var server = new AssistantApi();
        // Ride app choices are saved with a profile PATCH, so refusing it makes the choice fail
        // and snap back.
        server.Refuse.Add("PATCH v1/profile");
        var (page, _) = Open(server);
        await Wait.Until(() => page.IsRideAppLoaded);

        page.SelectedRideApp = PreferencesViewModel.RideAppChoices.Single(o => o.Value == "waymo");
        await Wait.Until(() => page.HasSaveError);
        Assert.Equal(ProfileStore.SaveFailed, page.SaveError);
        Assert.Equal("uber", page.SelectedRideApp!.Value);
    }

    [Fact]
    public async Task Nothing_loading_shows_the_load_error()
    {
        var server = new AssistantApi();
        // Both sources the page loads from are refused, and the page must also stop reporting
        // IsLoading.
        server.Refuse.UnionWith(["GET v1/profile", "GET v1/reach"]);
        var (page, _) = Open(server);
        await Wait.Until(() => page.HasLoadError);
        Assert.False(page.IsLoading);
    }
}
