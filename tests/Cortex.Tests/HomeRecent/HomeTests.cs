/*
 * Checks the home page's hero slot and the studio hero deck against the latest briefing, the Today
 * data and dismissed nudges. It also covers the small rules for section modes, wheel scrolling and
 * drag settling. Home builds a HomeViewModel on a fixed clock in UTC with account and guest flags,
 * and StudioHeroViewModel reads that view model to choose its slides, dots and lines. Briefings
 * come from an in-process assistant API through BriefingStore, so a fetch changes what the page
 * and the hero show.
 */
using System.Text.Json.Nodes;
using Cortex.App.Modes;
using Cortex.App.Pages.Home;
using Cortex.Core.Features.Briefing;
using Cortex.Core.Features.Privacy;
using Cortex.Core.Features.Today;

namespace Cortex.Tests.HomeRecent;

public class HomeTests
{
    static readonly DateTimeOffset Now = new(2026, 12, 14, 18, 30, 0, TimeSpan.Zero);

    /// <summary>
    /// The date parameter lets a test give a briefing from the day before Now, which counts as
    /// stale.
    /// </summary>
    static JsonObject EveningBriefing(string date = "2026-12-14") => new()
    {
        ["id"] = "b1", ["briefing_date"] = date, ["slot_key"] = "evening", ["status"] = "ready",
        ["generated_at"] = "2026-12-14T18:05:00Z", ["summary"] = "Two replies wait; the Acme call moved to three.",
        ["items"] = new JsonArray(new JsonObject { ["title"] = "Reply to Sarah", ["priority"] = "high" }),
        ["job_id"] = "j-brief",
    };

    /// <summary>
    /// Calendar and email share one connection state and hold no items; the given actions are what
    /// needs the user.
    /// </summary>
    static TodayResponse Day(TodaySourceState connected, params TodayAction[] actions) => new(
        null, null, new TodayCalendar(connected, []), new TodayEmail(connected, [], false), null, actions, null);

    static HomeViewModel Home(BriefingStore briefings, IUserSettings settings, bool account = true, bool guest = false) =>
        new(briefings, settings, () => account, () => guest, _ => { }, () => { }, () => true, new ManualTime(Now), TimeZoneInfo.Utc);

    [Fact]
    public async Task Home_and_the_studio_hero_follow_the_days_briefing_and_what_needs_the_user()
    {
        var server = new AssistantApi { LatestBriefing = EveningBriefing() };
        var briefings = new BriefingStore(server.Client());
        var home = Home(briefings, new InMemoryUserSettings());
        var hero = new StudioHeroViewModel(home, () => ModesEnvironment.None, new ManualTime(Now), TimeZoneInfo.Utc);

        // Signed in, nothing loaded yet: Today shows and the deck offers the Day beside the Island.
        Assert.Equal(HomeHeroSlot.Today, home.HeroSlot);
        Assert.Equal([StudioHeroSlide.Island, StudioHeroSlide.Day], hero.Slides);
        Assert.Equal(StudioHeroSlide.Island, hero.Current);

        await briefings.FetchLatestAsync();
        Assert.True(home.Today.BriefingIsNew);
        // The label's time is accepted in either 24-hour or 12-hour form.
        Assert.Matches("^Evening briefing · (18:05|6:05 PM)$", hero.BriefingLabel);
        Assert.Equal("Two replies wait; the Acme call moved to three.", hero.BriefingLine);
        var dayDot = hero.Dots.Single(dot => dot.Slide == StudioHeroSlide.Day);
        Assert.True(dayDot.HasNews);

        hero.NextCommand.Execute(null);
        Assert.Equal(StudioHeroSlide.Day, hero.Current);
        // Showing the Day slide clears its news dot.
        Assert.False(dayDot.HasNews);

        // Read, the briefing stops asking for a look; a message that wants an answer asks instead.
        await briefings.MarkViewedAsync("b1");
        Assert.Contains("POST v1/briefings/b1/viewed", server.Requests);
        // Once viewed, the briefing no longer makes the Day want a look.
        Assert.False(hero.DayWantsALook);
        home.ShowFixedToday(Day(TodaySourceState.Connected, new TodayAction("a1", "Reply to Sarah", "Before Friday", "email", "m1")));
        Assert.Equal("Reply to Sarah", Assert.Single(home.Today.NeedsYou.Rows).Title);
        Assert.True(hero.DayWantsALook);
    }

    [Fact]
    public void Nothing_connected_offers_the_connect_nudge_until_it_is_dismissed()
    {
        var settings = new InMemoryUserSettings();
        var home = Home(new BriefingStore(new AssistantApi().Client()), settings);
        home.ShowFixedToday(Day(TodaySourceState.NotConnected));
        Assert.Equal(HomeHeroSlot.ConnectNudge, home.HeroSlot);

        var nudges = new ImproveNudges(settings);
        var changes = 0;
        nudges.Changed += () => changes++;
        nudges.DismissConnectNudge();
        // The nudges object is separate from the page; the dismissal reaches the page through the
        // shared settings once Refresh runs.
        home.Refresh();
        Assert.Equal(HomeHeroSlot.Today, home.HeroSlot);
        // The dismissal raises Changed exactly once.
        Assert.Equal(1, changes);
    }

    [Fact]
    public void The_connect_and_briefing_reminders_share_one_treatment_so_dismissing_one_dismisses_both()
    {
        var nudges = new ImproveNudges(new InMemoryUserSettings());
        nudges.Dismiss(ImproveCardKind.ConnectReminder);
        // With the connect reminder dismissed, neither it nor the briefing reminder is offered, so
        // only the verify-phone and add-contact cards remain.
        Assert.Equal([ImproveCardKind.VerifyPhone, ImproveCardKind.AddContact], nudges.Inputs("+15550100", hasAccount: true, phoneVerified: false).Cards);
    }

    [Fact]
    public async Task Guests_get_no_hero_and_a_stale_briefing_is_not_shown()
    {
        var server = new AssistantApi { LatestBriefing = EveningBriefing(date: "2026-12-13") };
        var briefings = new BriefingStore(server.Client());
        var guest = Home(briefings, new InMemoryUserSettings(), guest: true);
        var hero = new StudioHeroViewModel(guest, () => ModesEnvironment.None, new ManualTime(Now), TimeZoneInfo.Utc);
        Assert.Equal(HomeHeroSlot.None, guest.HeroSlot);
        Assert.Equal([StudioHeroSlide.Island], hero.Slides);
        Assert.False(hero.ShowsDots);

        var home = Home(briefings, new InMemoryUserSettings());
        await briefings.FetchLatestAsync();
        Assert.NotNull(home.LatestBriefing);
        // The store holds the previous day's briefing, but Today does not show it.
        Assert.Null(home.Today.Briefing);

        // A briefing still being written says so under its name.
        Assert.Equal(StudioHeroText.BriefingGenerating,
            StudioHeroViewModel.BriefingLineFor(new Briefing("b2", "2026-12-14", "morning", BriefingStatus.Pending)));
    }

    [Fact]
    public void Sections_and_the_card_read_rows_first_and_gestures_turn_the_deck_once()
    {
        // Rows win even while loading with an error; with no rows, loading shows before an error,
        // an error before empty, and an empty section hides only when asked to.
        Assert.Equal(HomeSectionMode.Rows, HomeSections.Mode(loading: true, rowCount: 2, error: "x", hideWhenEmpty: true));
        Assert.Equal(HomeSectionMode.Hidden, HomeSections.Mode(false, 0, null, hideWhenEmpty: true));
        Assert.Equal(HomeSectionMode.Loading, HomeSections.Mode(true, 0, "x", false));
        Assert.Equal(HomeSectionMode.Error, HomeSections.Mode(false, 0, "x", false));
        Assert.Equal(HomeSectionMode.Empty, HomeSections.Mode(false, 0, null, false));

        // Three sideways scrolls of 20 pull the deck along, and the third turns it; the rest of the swipe is ignored.
        var wheel = new StudioHeroWheel();
        Assert.Equal(StudioHeroWheelMove.Pull, wheel.Take(20, sideways: true, atMs: 0));
        Assert.Equal(StudioHeroWheelMove.Pull, wheel.Take(20, true, 10));
        // Three scrolls of 20 make 60, and the third one turns the deck; later scrolls of the same
        // swipe return None.
        Assert.Equal(StudioHeroWheelMove.Next, wheel.Take(20, true, 20));
        Assert.Equal(StudioHeroWheelMove.None, wheel.Take(20, true, 30));

        // A drag settles within the deck however far it went, and an empty deck settles on 0.
        Assert.Equal(2, StudioHeroDrag.Settle(from: 1, count: 3, moved: 900, width: 300, speed: 0));
        // With a count of 0 there is no last index, and the result is 0.
        Assert.Equal(0, StudioHeroDrag.Settle(0, 0, 900, 300, 0));
    }
}
