using System.Text.Json.Nodes;
using Cortex.App.Pages.Personalize.B;
using Cortex.App.Pages.Personalize.NextStep;
using Cortex.App.Pages.Personalize.Tree;
using Cortex.Core.Features.Connectors;
using Cortex.Core.Features.Mcp;
using Cortex.Core.Features.PersonalizeNextStep;
using Cortex.Core.Features.Profile;

namespace Cortex.Tests.Personalize;

public class NextStepTests
{
    static AssistantServer Server() => new()
    {
        Profile = new JsonObject { ["sms"] = new JsonObject() },
        Connectors = [new JsonObject { ["id"] = "google_calendar", ["name"] = "Google Calendar", ["is_connected"] = false, ["example"] = "What's on tomorrow?" }],
        Catalog = [new JsonObject { ["id"] = "linear", ["name"] = "Linear", ["is_connected"] = false, ["example"] = "What's assigned to me?" }],
    };

    static (PersonalizeNextStepViewModel Card, ProfileStore Profile, Browser Browser) Open(AssistantServer server)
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

        await profile.UpdateAsync(new ProfileUpdate().Name("Ada"));
        await Wait.Until(() => card.Step == PersonalizeStep.Connect);
        Assert.Equal("Connect Google Calendar", card.Title);
        Assert.Equal("Then ask: “What's on tomorrow?”", card.Subtitle);
        card.ActionCommand.Execute(null);
        await Wait.Until(() => browser.Opened.Count == 1);
        Assert.Equal("https://auth.example/google_calendar", browser.Opened[0].ToString());

        card.NotNowCommand.Execute(null);
        Assert.Equal(PersonalizeStep.Tools, card.Step);
        Assert.Equal("Connect Linear", card.Title);
        Assert.Equal(PersonalizeLeaf.Apps, card.Page);
    }

    [Fact]
    public async Task A_source_that_fails_to_load_shows_the_retry_text()
    {
        var server = Server();
        server.Refuse.Add("GET v1/connectors");
        var (card, _, _) = Open(server);
        await Wait.Until(() => card.IsFailed);
        Assert.Equal(PersonalizeLeaf.You, card.Page);
        Assert.False(card.HasStep);
    }
}
