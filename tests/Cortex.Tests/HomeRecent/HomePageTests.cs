/*
 * Builds the home page the way the shell does, over an in-process assistant API, a local meeting
 * store and the history stores, and checks the Recent, Notes, Improve and Today sections.
 * HomeOnShell.Build joins the page to the shell, so See all, sign-out and suggestions show up as
 * shell destinations and call-start requests. Fetched results reach the UI thread through the
 * marshal argument. Where that argument discards the work, the test calls Tick to show the rows;
 * where it runs the work inline, rows appear as soon as the store changes. Now fixes the moment
 * the fixtures' times are read against.
 */
using System.Text.Json.Nodes;
using Cortex.App.Call;
using Cortex.App.Modes;
using Cortex.App.Pages.Home;
using Cortex.App.Shared;
using Cortex.App.ViewModels;
using Cortex.Core.Features.Briefing;
using Cortex.Core.Features.CallHistory;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Features.Privacy;
using Cortex.Core.Features.Profile;
using Cortex.Core.Sessions.Notetake;
using Cortex.Tests.CallSession;

namespace Cortex.Tests.HomeRecent;

public class HomePageTests
{
    /// <summary>
    /// The meetings are dated from this moment, so the ones two hours and one hour earlier fall at
    /// 16:30 and 17:30.
    /// </summary>
    static readonly DateTimeOffset Now = new(2026, 12, 14, 18, 30, 0, TimeSpan.Zero);

    [Fact]
    public async Task Home_as_the_program_builds_it_lists_the_recent_calls_and_starts_a_call_from_a_suggestion()
    {
        var server = new AssistantApi();
        server.Calls.Add(new JsonObject
        {
            ["id"] = Guid.NewGuid(), ["start_time"] = "2026-12-14T09:00:00Z", ["kind"] = "outgoing", ["status"] = "completed",
            ["entries"] = new JsonArray(new JsonObject { ["speaker"] = "user", ["text"] = "Book a table for two" }),
            ["summary"] = "Booked for 8pm",
        });
        // This call has no entries, so it is the one Recent leaves out.
        server.Calls.Add(new JsonObject
        {
            ["id"] = Guid.NewGuid(), ["start_time"] = "2026-12-14T10:00:00Z", ["kind"] = "incoming", ["status"] = "completed", ["entries"] = new JsonArray(),
        });
        server.Notes.Add(new JsonObject { ["id"] = "n1", ["title"] = "Launch sync", ["status"] = "ended", ["started_at"] = "2026-12-14T17:00:00Z" });
        var meetings = new LocalMeetingStore(Directory.CreateTempSubdirectory("cortex-home-").FullName);
        meetings.Save(new LocalMeeting("m1", "u1", Now.AddHours(-2), "Design review"));
        // A meeting with no owner is not the signed-in person's, so Notes does not show it.
        meetings.Save(new LocalMeeting("m2", null, Now.AddHours(-1), "Recorded signed out"));
        var shell = new ShellViewModel(new CallViewModel(new PhotoBoothChatSession(), new InlineContext()));
        var starts = new List<CallStartRequest>();
        shell.CallStartRequested += starts.Add;
        var calls = new CallHistoryStore(server.Client());
        var notes = new NotetakeHistoryStore(new NotetakeService(server.Api()));
        // What the fetches hand to the UI thread is left undone: the test is that thread, and its Tick shows the rows.
        var home = shell.Home = HomeOnShell.Build(shell, new BriefingStore(server.Client()), new InMemoryUserSettings(),
            () => true, () => true, calls, meetings, _ => { }, owner: () => "u1", notes: notes);

        home.Start();
        // The call store signals when it has loaded; the notes store has no such signal, so it is
        // polled.
        await calls.Loaded.WaitAsync(TimeSpan.FromSeconds(10));
        await Wait.Until(() => notes.Recent.Count > 0, "the notes");
        home.Tick();

        // A call with nothing said is left out, as Recent leaves it out.
        var call = Assert.Single(home.Recent.Rows);
        Assert.Equal(("Book a table for two", "Booked for 8pm"), (call.Heading, call.Outcome));
        Assert.Equal("user: Book a table for two", home.CopyTranscript(call));
        home.Recent.SeeAllCommand.Execute(null);
        Assert.Equal(ShellDestination.Recent, shell.Destination);
        // Notes shows the notes service's sessions and the signed-in person's kept meetings, newest first, with no See
        // all, as no page holds the notes list.
        Assert.Equal(["Launch sync", "Design review"], home.Notes.Rows.Select(row => row.Text));
        Assert.False(home.Notes.ShowsSeeAll);

        home.SuggestCommand.Execute(new SuggestionRow("☀", "Plan my day."));
        // Choosing a suggestion asks the shell to start a call with the suggestion's text, tagged
        // as coming from home.
        Assert.Equal(("home", "Plan my day."), (Assert.Single(starts).Source, starts[0].Prompt));
    }

    [Fact]
    public async Task A_recent_call_is_deleted_from_the_history_once_the_user_says_yes_and_stays_gone()
    {
        // A call through the stand-in service, which keeps it in the history once its line closes.
        await using var rig = new CallRig();
        // The call is made and ended for real, so the history holds one record with both sides of
        // the exchange.
        var call = await rig.LiveAsync();
        call.Draft = "Plan the offsite";
        call.SendCommand.Execute(null);
        await CallRig.Until(() => call.Transcript.Count == 2, "the reply");
        await call.EndAsync(CallEndSource.Button);
        using var http = new HttpClient { BaseAddress = rig.Server.Base };
        var calls = new CallHistoryStore(http);
        var shell = new ShellViewModel(new CallViewModel(new PhotoBoothChatSession(), new InlineContext()));
        var home = HomeOnShell.Build(shell, new BriefingStore(http), new InMemoryUserSettings(),
            () => true, () => false, calls, null, work => work());
        // The call is kept only after its line closes, so the store is refetched until a record
        // shows up.
        await Wait.Until(async () =>
        {
            await calls.FetchFromServerAsync();
            return calls.Records.Count > 0;
        }, "the kept call");
        var row = Assert.Single(home.Recent.Rows);
        Assert.Equal("user: Plan the offsite\nassistant: You said: Plan the offsite", home.CopyTranscript(row));

        home.DeleteCallCommand.Execute(row);
        Assert.True(home.IsConfirmingDelete);
        // Cancelling the prompt leaves the row in place.
        home.CancelDeleteCommand.Execute(null);
        Assert.False(home.IsConfirmingDelete);
        Assert.Single(home.Recent.Rows);

        home.DeleteCallCommand.Execute(row);
        home.ConfirmDeleteCommand.Execute(null);
        // The row goes as soon as the delete is confirmed, before the server answers; the wait
        // below checks that the delete reached the store.
        Assert.Empty(home.Recent.Rows);
        Assert.True(home.ShowsEmptyState);
        await CallRig.Until(() => calls.Records.Count == 0, "the delete");
        // A refetch and a Tick show that the call stays gone on the server too.
        await calls.FetchFromServerAsync();
        home.Tick();
        Assert.Empty(home.Recent.Rows);
    }

    [Fact]
    public async Task Improve_shows_the_cards_the_profile_and_account_decide_until_one_is_dismissed()
    {
        var server = new AssistantApi
        {
            Profile = new JsonObject { ["sms"] = new JsonObject { ["phone_verified"] = false, ["sms_reply_number"] = "+15550100" } },
        };
        var settings = new InMemoryUserSettings();
        var shell = new ShellViewModel(new CallViewModel(new PhotoBoothChatSession(), new InlineContext()));
        var profile = new ProfileStore(server.Client());
        var home = HomeOnShell.Build(shell, new BriefingStore(server.Client()), settings, () => true, () => false,
            new CallHistoryStore(server.Client()), null, work => work(), profile: profile);
        // Before the profile loads, only the briefing card is known.
        Assert.Equal(["Daily briefing"], home.Improve.Rows.Select(card => card.Title));

        await profile.LoadAsync();
        // The unverified phone puts the verify card in front, and the SMS reply number adds a card
        // to text it.
        Assert.Equal(["Verify phone number", "Daily briefing", "Text +15550100"], home.Improve.Rows.Select(card => card.Title));
        home.OpenImproveCommand.Execute(home.Improve.Rows[2]);
        Assert.Equal(ShellDestination.Personalize, shell.Destination);

        // A dismissed card is shown no more, on this page or the next one built over the same settings.
        home.DismissImproveCommand.Execute(home.Improve.Rows[0]);
        Assert.Equal(["Daily briefing", "Text +15550100"], home.Improve.Rows.Select(card => card.Title));
        home.Tick();
        Assert.Equal(2, home.Improve.Rows.Count);
        // A second view model over the same settings leaves the dismissed card out as well.
        var next = new HomeViewModel(new BriefingStore(server.Client()), settings, () => true, () => false, _ => { }, () => { },
            () => false, profile: profile);
        Assert.Equal(2, next.Improve.Rows.Count);

        // Signing out offers it again to whoever signs in next.
        shell.ConfirmSignOutCommand.Execute(null);
        // Sign-out clears the dismissal, so the page shows all three cards again.
        Assert.Equal(3, home.Improve.Rows.Count);
    }

    [Fact]
    public async Task A_failed_briefing_shows_on_the_today_card_with_a_retry()
    {
        var server = new AssistantApi
        {
            LatestBriefing = new JsonObject
            {
                ["id"] = "b1", ["briefing_date"] = "2026-12-14", ["slot_key"] = "evening", ["status"] = "error",
                ["generated_at"] = "2026-12-14T18:05:00Z", ["summary"] = "", ["items"] = new JsonArray(), ["job_id"] = "j",
            },
        };
        var briefings = new BriefingStore(server.Client());
        var home = new HomeViewModel(briefings, new InMemoryUserSettings(),
            () => true, () => false, _ => { }, () => { }, () => true, new ManualTime(Now), TimeZoneInfo.Utc);
        // The date line comes from the clock before any briefing arrives.
        Assert.Equal(TodayRows.DateLine(Now.UtcDateTime), home.Today.DateLine);
        Assert.False(home.Today.ShowsStatus);

        await briefings.FetchLatestAsync();
        // A briefing with error status shows its status and a retry, but no briefing body.
        Assert.True(home.Today.ShowsStatus);
        Assert.True(home.Today.ShowsRetry);
        Assert.False(home.Today.ShowsBriefing);

        home.Today.RetryCommand.Execute(null);
        // Retry fetches the latest briefing again, which makes two requests in all.
        Assert.Equal(2, server.Requests.Count(request => request == "GET v1/briefings/latest"));
    }
}
