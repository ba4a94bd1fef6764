/*
 * Drives the Recent page view model against an in-process fake assistant server, a fixed clock and
 * a temporary local meeting folder, then checks what lands in each section of the feed. Each test
 * seeds the server's job, briefing, call and approval lists, builds the view model with Recent(),
 * calls RefreshAsync, and checks InProgress, Unread, History, Approvals, the flattened Feed and
 * the requests the server recorded. Refused and hanging routes on the server drive the failure
 * cases. xUnit builds a fresh class instance per test, so no server state or folder is shared
 * between tests.
 */
using System.Text.Json.Nodes;
using Cortex.App.Pages.Recent;
using Cortex.App.Shared;
using Cortex.Core.Features.Approvals;
using Cortex.Core.Features.Briefing;
using Cortex.Core.Features.CallHistory;
using Cortex.Core.Features.ResearchJobs;
using Cortex.Core.Features.Schedules;
using Cortex.Core.Sessions.Notetake;

namespace Cortex.Tests.HomeRecent;

public sealed class RecentTests : IDisposable
{
    /// <summary>
    /// A fixed instant that every clock in these tests reports. Against it, the running job started
    /// at 18:20 shows a trailing age of 10m, and an approval expiring at 18:00 is already past.
    /// </summary>
    static readonly DateTimeOffset Now = new(2026, 12, 14, 18, 30, 0, TimeSpan.Zero);

    /// <summary>
    /// A fresh folder name per instance keeps each test's saved meetings apart, and Dispose deletes
    /// it.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "cortex-recent-" + Guid.NewGuid().ToString("N"));
    readonly AssistantApi server = new();
    readonly Navigator navigator = new();
    readonly ApprovalStore approvals;
    readonly LocalMeetingStore meetings;

    public RecentTests()
    {
        approvals = new ApprovalStore(server.Client());
        meetings = new LocalMeetingStore(folder);
    }

    public void Dispose()
    {
        if (Directory.Exists(folder)) Directory.Delete(folder, recursive: true);
    }

    static JsonObject Job(string id, string type, string status, string title, string started, string? completed = null, string? viewed = null) => new()
    {
        ["id"] = id, ["type"] = type, ["status"] = status, ["title"] = title,
        ["started_at"] = started, ["completed_at"] = completed, ["viewed_at"] = viewed,
    };

    static JsonObject Approval(string id, string expires) => new()
    {
        ["id"] = id, ["job_id"] = "j-run", ["kind"] = "call", ["title"] = "Call Dr. Lee's office", ["expires_at"] = expires,
    };

    /// <summary>
    /// Builds the view model with the fixed clock, UTC display, and marshal and defer delegates
    /// that run work inline, so state is settled once RefreshAsync returns. It also takes the
    /// shared approval store and meeting folder, and owner u1, which decides whose local meetings
    /// are shown. Passing a SchedulesStore lets a test swap in one over a client with a short
    /// timeout.
    /// </summary>
    RecentViewModel Recent(SchedulesStore? schedules = null) => new(
        new ResearchJobsStore(server.Client(), new ManualTime(Now)), approvals, new CallHistoryStore(server.Client()),
        new BriefingStore(server.Client()), navigator, schedules ?? new SchedulesStore(server.Client()), new ManualTime(Now), TimeZoneInfo.Utc,
        marshal: action => action(), defer: action => action(), localMeetings: meetings, owner: () => "u1");

    [Fact]
    public async Task Recent_groups_jobs_briefings_calls_and_meetings_under_the_live_approvals()
    {
        var running = Job("j-run", "phone_call", "running", "Call the dentist", "2026-12-14T18:20:00Z");
        running["steps"] = new JsonArray(
            new JsonObject { ["step_name"] = "Plan", ["status"] = "done" },
            new JsonObject { ["step_name"] = "Dialing", ["status"] = "running" });
        server.InProgress.Add(running);
        server.Jobs.Add(Job("j-new", "order", "done", "Order pizza", "2026-12-14T17:00:00Z", "2026-12-14T17:20:00Z"));
        server.Jobs.Add(Job("j-old", "search_web", "done", "Find a plumber", "2026-12-14T11:00:00Z", "2026-12-14T12:00:00Z", viewed: "2026-12-14T12:05:00Z"));
        // The job that produced the morning briefing shows only as the briefing.
        var pointer = Job("j-brief", "daily_briefing", "done", "Morning briefing", "2026-12-14T06:55:00Z", "2026-12-14T07:00:00Z");
        pointer["result_type"] = "daily_briefing";
        pointer["structured_result"] = new JsonObject { ["briefingId"] = "b0" };
        server.Jobs.Add(pointer);
        server.Briefings.Add(new JsonObject
        {
            ["id"] = "b0", ["briefing_date"] = "2026-12-14", ["slot_key"] = "morning", ["status"] = "ready",
            ["generated_at"] = "2026-12-14T07:00:00Z", ["item_count"] = 3, ["top_priority"] = "high",
        });
        server.Calls.Add(new JsonObject
        {
            ["id"] = Guid.NewGuid(), ["start_time"] = "2026-12-13T09:00:00Z", ["kind"] = "outgoing", ["status"] = "completed",
            ["entries"] = new JsonArray(new JsonObject { ["speaker"] = "user", ["text"] = "Book a table for two" }),
            ["summary"] = "Booked for 8pm",
        });
        // An incoming call with no entries and no summary, which does not appear in History.
        server.Calls.Add(new JsonObject
        {
            ["id"] = Guid.NewGuid(), ["start_time"] = "2026-12-14T08:00:00Z", ["kind"] = "incoming", ["status"] = "completed", ["entries"] = new JsonArray(),
        });
        server.Approvals.Add(Approval("a1", "2026-12-14T19:00:00Z"));
        // Expired half an hour before Now, so only a1 is expected among the approvals.
        server.Approvals.Add(Approval("a-gone", "2026-12-14T18:00:00Z"));
        meetings.Save(new LocalMeeting("m1", "u1", Now.AddHours(-8), "Design review", new LocalNotesReading("Ship Thursday")));
        // Saved under another owner, so the owner delegate keeps it out of History.
        meetings.Save(new LocalMeeting("m2", "someone-else", Now.AddHours(-7), "Not mine"));
        using var recent = Recent();

        await recent.RefreshAsync();

        var live = Assert.Single(recent.InProgress);
        // One of two steps is done, so the count reads 1/2, the running step's name becomes the
        // subtitle, and 18:30 minus 18:20 gives 10m.
        Assert.Equal(("Call the dentist", "Dialing", "1/2", "10m"), (live.Title, live.Subtitle, live.StepCount, live.Trailing));
        Assert.Equal(["Order pizza", "Morning briefing"], recent.Unread.Select(row => row.Title));
        // History runs newest first: the viewed plumber job from 11:00 to 12:00, then the meeting
        // at Now minus 8 hours (10:30), then the call from the day before, titled by its user's
        // line rather than its summary.
        Assert.Equal(["Find a plumber", "Design review", "Book a table for two"], recent.History.Select(row => row.Title));
        Assert.Equal("a1", Assert.Single(recent.Approvals).Id);
        // One live approval, plus the unread order and its briefing counted once with its job.
        Assert.Equal(3, recent.UnreadBadgeCount);
        Assert.IsType<ApprovalCardViewModel>(recent.Feed[0]);
        Assert.Equal(new RecentHeader("in progress", RecentGap.Section, false), recent.Feed[1]);
        // Ten entries in all, so adding or removing a row or header anywhere in the feed changes
        // this count.
        Assert.Equal(10, recent.Feed.Count);

        // Opening an unread job navigates to it, tells the server it was viewed, and drops it from
        // Unread at once without another refresh.
        recent.Open(recent.Unread[0]);
        Assert.Equal(new NavTarget("job", "j-new"), navigator.Opened.Single());
        Assert.Contains("POST v1/jobs/j-new/viewed", server.Requests);
        Assert.Equal(["Morning briefing"], recent.Unread.Select(row => row.Title));

        await recent.Approvals[0].DecideAsync(approve: true);
        Assert.Contains("POST v1/approvals/a1/approve", server.Requests);
        Assert.Empty(recent.Approvals);
    }

    [Fact]
    public async Task An_expired_approval_is_neither_listed_nor_answerable()
    {
        // Expires at 18:00, before the fixed Now of 18:30.
        var expired = new Cortex.Core.Features.Approvals.Approval("a-gone", "j-run", "order", "Order pizza", null, "2026-12-14T18:00:00Z");
        var card = new ApprovalCardViewModel(expired, approvals, Now);

        // Both the command and a direct DecideAsync call are blocked, so no approve route reaches
        // the server.
        Assert.False(card.ConfirmCommand.CanExecute(null));
        await card.DecideAsync(approve: true);
        Assert.DoesNotContain(server.Requests, route => route.Contains("approve"));

        // The same expired approval served by the server is filtered out on refresh and adds
        // nothing to the badge.
        server.Approvals.Add(Approval("a-gone", "2026-12-14T18:00:00Z"));
        using var recent = Recent();
        await recent.RefreshAsync();
        Assert.Empty(recent.Approvals);
        Assert.Equal(0, recent.UnreadBadgeCount);
    }

    [Fact]
    public async Task An_empty_feed_waits_for_the_first_load_then_says_there_is_nothing()
    {
        using var recent = Recent();
        // Before the first load ends the page is neither loaded nor empty, so the empty state is
        // not shown too early.
        Assert.True(recent.IsFirstLoad);
        Assert.False(recent.IsEmpty);

        await recent.RefreshAsync();
        Assert.False(recent.IsFirstLoad);
        Assert.True(recent.IsEmpty);
        Assert.Empty(recent.Feed);
        // With no rows there is nothing to mark read.
        Assert.False(recent.MarkAllReadCommand.CanExecute(null));
    }

    [Fact]
    public async Task A_failed_source_shows_the_load_error_instead_of_the_empty_state()
    {
        // Refusing one source is enough for the whole refresh to report the load error rather than
        // an empty feed.
        server.Refuse.Add("GET v1/approvals/pending");
        using var recent = Recent();

        await recent.RefreshAsync();
        Assert.Equal(RecentText.LoadFailed, recent.LoadError);
        Assert.True(recent.HasLoadError);
        Assert.False(recent.IsEmpty);
    }

    [Fact]
    public async Task Local_news_starts_from_a_city_and_a_refused_start_says_so()
    {
        // Seeded as already running, so that a successful start can be seen in InProgress.
        server.InProgress.Add(Job("j-news", "local_news_brief", "running", "Local news for Austin", "2026-12-14T18:30:00Z"));
        server.Refuse.Add("POST v1/schedules");
        using var recent = Recent();

        await recent.StartLocalNewsAsync("Austin");
        Assert.Equal(RecentText.LocalNewsFailed, recent.Toast);
        Assert.False(recent.IsSettingUp);

        // A start that times out leaves the city form usable.
        server.Refuse.Clear();
        // The hanging route plus a 100 ms client timeout makes the start throw an
        // OperationCanceledException. The view model lets it through only after clearing
        // IsSettingUp.
        server.Hang.Add("POST v1/schedules");
        var slow = server.Client();
        slow.Timeout = TimeSpan.FromMilliseconds(100);
        using (var timedOut = Recent(new SchedulesStore(slow)))
        {
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => timedOut.StartLocalNewsAsync("Austin"));
            Assert.False(timedOut.IsSettingUp);
        }

        server.Hang.Clear();
        // The city padded with spaces still starts the brief, and the seeded job then shows in
        // InProgress.
        await recent.StartLocalNewsAsync("  Austin ");
        Assert.Equal(RecentText.LocalNewsStarted, recent.Toast);
        Assert.Equal("Local news for Austin", Assert.Single(recent.InProgress).Title);
    }
}
