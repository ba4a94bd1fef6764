/*
 * Checks the studio home sections built from the home view model, the connector store and the
 * profile store, each reading one fake server. After both stores refresh, the sections list cards
 * for what needs the user and run each card's own action when Review fires. They also merge pinned
 * and pooled prompts, and switch to the ready state once nothing is outstanding. The static
 * Problems and Ready helpers are tested apart from the stores.
 */
using System.Text.Json.Nodes;
using Cortex.App.Pages.Home;
using Cortex.App.Shell.Studio;
using Cortex.Core.Features.Briefing;
using Cortex.Core.Features.Connectors;
using Cortex.Core.Features.Privacy;
using Cortex.Core.Features.Profile;

namespace Cortex.Tests.HomeRecent;

public class StudioSectionsTests
{
    /// <summary>The system browser, remembering what it was asked to open.</summary>
    sealed class Browser : IConnectorBrowser
    {
        public List<Uri> Opened { get; } = [];
        /// <summary>
        /// Records the URL and completes at once, so no real browser opens.
        /// </summary>
        public Task OpenAsync(Uri url, CancellationToken ct) { Opened.Add(url); return Task.CompletedTask; }
    }

    /// <summary>
    /// A connected app whose id and connector urn use the lowercased name, and whose reauth flag
    /// decides whether it needs the user.
    /// </summary>
    static JsonObject App(string name, bool reauth) => new()
    {
        ["id"] = name.ToLowerInvariant(), ["name"] = name, ["is_connected"] = true, ["needs_reauth"] = reauth,
        ["backend"] = new JsonObject { ["urn"] = "urn:cortex:connector:" + name.ToLowerInvariant() },
    };

    [Fact]
    public async Task Studio_home_lists_what_needs_the_user_and_the_prompts_then_says_all_is_ready()
    {
        var server = new AssistantApi
        {
            Connectors = [App("Gmail", reauth: true), App("Calendar", reauth: false)],
            Profile = new JsonObject { ["name"] = "Ada", ["phone"] = "" },
        };
        var browser = new Browser();
        var connectors = new ConnectorStore(server.Client(), browser);
        var profile = new ProfileStore(server.Client());
        var home = new HomeViewModel(new BriefingStore(server.Client()), new InMemoryUserSettings(), () => true, () => false,
            _ => { }, () => { }, () => true);
        var opened = new List<StudioPage>();
        // Review on the account card lands in opened, and the last delegate runs posted updates
        // inline.
        var sections = new StudioHomeSectionsViewModel(home, connectors, profile, () => true, opened.Add, action => action());

        await Task.WhenAll(connectors.RefreshAsync(), profile.LoadAsync());
        // Gmail needs reauth and the profile lacks a phone, so two cards appear; Calendar is fine
        // and gets none.
        Assert.Equal(["Gmail · signed out", "Account · 1 of 3 details"], sections.NeedsYou.Select(card => card.Eyebrow));
        Assert.Equal("gmail", sections.NeedsYou[0].Logo!.Key);
        Assert.False(sections.ShowsReady);

        // A card's Review runs the card's own way forward.
        home.ReviewPendingCommand.Execute(sections.NeedsYou[0]);
        // The URL carries the Gmail connector urn with its colon percent-encoded as %3A.
        Assert.EndsWith("connector%3Agmail", Assert.Single(browser.Opened).ToString());
        home.ReviewPendingCommand.Execute(sections.NeedsYou[1]);
        Assert.Equal([StudioPage.Account], opened);

        // Pinned prompts lead, and the pool fills in behind them without repeating one.
        home.ShowSuggestions([new SuggestionRow("☀", "Plan my day.")], [new SuggestionRow("✉", "Catch me up on email."), new SuggestionRow("☀", "Plan my day.")]);
        // The pinned Plan my day leads, its pooled duplicate is dropped, and titles shed their
        // trailing period.
        Assert.Equal(["Plan my day", "Catch me up on email"], sections.Prompts.Select(chip => chip.Title));

        server.Connectors = [App("Gmail", reauth: false)];
        server.Profile["phone"] = "+15550100123";
        // Clearing the reauth and filling the phone empties NeedsYou and lets the ready state
        // show.
        await Task.WhenAll(connectors.RefreshAsync(), profile.LoadAsync());
        Assert.Empty(sections.NeedsYou);
        Assert.True(sections.ShowsReady);
    }

    [Fact]
    public void Nothing_is_ready_without_an_account_or_while_the_apps_are_unknown()
    {
        // Without an account no problem cards are built, even with an empty phone.
        Assert.Empty(StudioHomeSectionsViewModel.Problems(false, [], new UserProfile(Phone: ""), "Ada", _ => { }, () => { }));
        // Ready needs an account, apps done loading, appsUnread false and zero problems; each of
        // the first three lines breaks one condition.
        Assert.False(StudioHomeSectionsViewModel.Ready(hasAccount: false, appsLoading: false, appsUnread: false, problems: 0));
        Assert.False(StudioHomeSectionsViewModel.Ready(true, appsLoading: true, appsUnread: false, problems: 0));
        Assert.False(StudioHomeSectionsViewModel.Ready(true, false, appsUnread: true, problems: 0));
        Assert.True(StudioHomeSectionsViewModel.Ready(true, false, false, 0));
    }
}
