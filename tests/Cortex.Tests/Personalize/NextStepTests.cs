/*
 * Tests the Personalize next-step card and the tree's You leaf over a fake server whose profile
 * has no name, one unconnected connector and one unconnected catalog tool. The card walks the
 * steps in order: add a name, connect the connector, and after Not now offer the catalog tool,
 * each step naming the Personalize page it belongs to. Profile updates reach the card and the
 * tree's account row without reopening them.
 */
using System.Text.Json.Nodes;
using Cortex.App.Pages.Personalize;
using Cortex.App.Pages.Personalize.Adapters;
using Cortex.App.Pages.Personalize.NextStep;
using Cortex.App.Pages.Personalize.Tree;
using Cortex.Core.Features.Connectors;
using Cortex.Core.Features.Mcp;
using Cortex.Core.Features.PersonalizeNextStep;
using Cortex.Core.Features.Profile;

namespace Cortex.Tests.Personalize;

public class NextStepTests
{
    /// <summary>
    /// The empty sms object and missing name make adding a name the first step; each example string
    /// becomes the card's Then ask subtitle.
    /// </summary>
    static AssistantApi Server() => new()
    {
        Profile = new JsonObject { ["sms"] = new JsonObject() },
        Connectors = [new JsonObject { ["id"] = "google_calendar", ["name"] = "Google Calendar", ["is_connected"] = false, ["example"] = "What's on tomorrow?" }],
        Catalog = [new JsonObject { ["id"] = "linear", ["name"] = "Linear", ["is_connected"] = false, ["example"] = "What's assigned to me?" }],
    };

    /// <summary>
    /// Wires the card with a Browser stub that records opened sign-in links and no-op actions, then
    /// refreshes it once; later profile changes reach the card through the shared ProfileStore.
    /// </summary>
    static (PersonalizeNextStepViewModel Card, ProfileStore Profile, Browser Browser) Open(AssistantApi server)
    {
        var http = server.Client();
        var profile = new ProfileStore(http);
        var browser = new Browser();
        var catalog = new McpCatalogStore(http);
        var store = new PersonalizeNextStepStore(profile,
            new ConnectorStore(http, new BrowserOpenerConnectorBridge(browser)), catalog, () => null);
        var actions = new PersonalizeNextStepActions(() => { }, () => { }, () => { },
            _ => Task.FromResult(McpCatalogConnectResult.Cancelled), () => true);
        var card = new PersonalizeNextStepViewModel(store, catalog, actions);
        card.Refresh();
        return (card, profile, browser);
    }

    [Fact]
    public async Task Saving_a_name_moves_the_card_on_and_connecting_opens_sign_in()
    {
        var (card, profile, browser) = Open(Server());
        await Wait.Until(() => card.HasStep);
        Assert.Equal("Add your name", card.Title);
        Assert.Equal(PersonalizeLeaf.You, card.Page);

        // The name is saved through the same store the card reads, so the card moves to the
        // Connect step without another Refresh.
        await profile.UpdateAsync(new ProfileUpdate().Name("Ada"));
        await Wait.Until(() => card.Step == PersonalizeStep.Connect);
        Assert.Equal("Connect Google Calendar", card.Title);
        Assert.Equal("Then ask: “What's on tomorrow?”", card.Subtitle);
        card.ActionCommand.Execute(null);
        await Wait.Until(() => browser.Opened.Count == 1);
        Assert.Equal("https://auth.example/google_calendar", browser.Opened[0].ToString());

        // Skipping the connector moves straight to the Tools step and points to the Apps page.
        card.NotNowCommand.Execute(null);
        Assert.Equal(PersonalizeStep.Tools, card.Step);
        Assert.Equal("Connect Linear", card.Title);
        Assert.Equal(PersonalizeLeaf.Apps, card.Page);
    }

    [Fact]
    public async Task The_you_leaf_leads_with_the_account_and_next_step_of_the_profile_and_follows_its_changes()
    {
        var http = Server().Client();
        var profile = new ProfileStore(http);
        var tree = new PersonalizeTreeViewModel(new PersonalizeHubViewModel(_ => null), new PersonalizeTreeGates(DesktopControl: true, Developer: false));
        var opened = new List<string>();
        tree.FollowProfile(profile, new ConnectorStore(http, new BrowserOpenerConnectorBridge(new Browser())), new McpCatalogStore(http),
            new PersonalizeNextStepActions(() => opened.Add("personal"), () => { }, () => { },
                _ => Task.FromResult(McpCatalogConnectResult.Failed), () => true),
            () => "ada@example.com", action => action());
        // The account row stays null until the tree is shown.
        Assert.Null(tree.Account);

        tree.Shown();
        await Wait.Until(() => tree.NextStep!.HasStep);
        // Three details are counted and none are filled while the profile has no name.
        Assert.Equal(("Add your name", "0 of 3 details filled in"), (tree.NextStep!.Title, tree.Account!.DetailsFilled));
        tree.NextStep.ActionCommand.Execute(null);
        Assert.Equal(["personal"], opened);

        await profile.UpdateAsync(new ProfileUpdate().Name("Ada Lovelace"));
        // After the name is saved the row reads 1 of 3, with a fraction of 1/3 and initials taken
        // from the saved name.
        Assert.Equal(new PersonalizeTreeAccountRow("Ada Lovelace", "ada@example.com", "AL", null, 1 / 3d, "1 of 3 details filled in"), tree.Account);
        await Wait.Until(() => tree.NextStep.Step == PersonalizeStep.Connect);
    }

    [Fact]
    public async Task A_source_that_fails_to_load_shows_the_retry_text()
    {
        var server = Server();
        // Refusing the connectors request fails the card, which then points to the You page and
        // has no step.
        server.Refuse.Add("GET v1/connectors");
        var (card, _, _) = Open(server);
        await Wait.Until(() => card.IsFailed);
        Assert.Equal(PersonalizeLeaf.You, card.Page);
        Assert.False(card.HasStep);
    }
}
