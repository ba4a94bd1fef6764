/*
 * Opens records through the shell the way the running program does, by giving the shell a
 * DetailFactory built from DetailTargets over stores that share one fake server client. It then
 * checks the detail view models that come back. The Open helper navigates, requires a
 * RecordDetailViewModel, and calls Start to begin the load. Tests then poll with Wait.Until
 * because loading finishes asynchronously. The cases cover a record fetched on demand, a call
 * reached from search beyond the first page, a failed load followed by a retry, and a record the
 * server lacks.
 */
using System.Text.Json.Nodes;
using Cortex.App.Call;
using Cortex.App.Pages.Details;
using Cortex.App.Pages.Recent;
using Cortex.App.Pages.Search;
using Cortex.App.Shared;
using Cortex.App.ViewModels;
using Cortex.Core.Features.Approvals;
using Cortex.Core.Features.Briefing;
using Cortex.Core.Features.CallHistory;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Features.ResearchJobs;
using Cortex.Core.Sessions.Notetake;

namespace Cortex.Tests.HomeRecent;

/// <summary>A job, a past call, a briefing or an approval opened as the program sets the shell's detail factory.</summary>
public sealed class RecordDetailTests
{
    readonly AssistantApi server = new();
    readonly ShellViewModel shell = new(new CallViewModel(new PhotoBoothChatSession(), new InlineContext()));
    /// <summary>
    /// Kept so the search test can read from the same call history store the details use.
    /// </summary>
    readonly CallHistoryStore calls;

    public RecordDetailTests()
    {
        var http = server.Client();
        // The final delegate runs dispatched work inline.
        shell.DetailFactory = new DetailTargets(new NotetakeService(server.Api()),
            new LocalMeetingStore(Directory.CreateTempSubdirectory("cortex-details-").FullName), new ResearchJobsStore(http),
            calls = new CallHistoryStore(http), new BriefingStore(http), new ApprovalStore(http), shell, run => run()).Open;
    }

    RecordDetailViewModel Open(string kind, string id)
    {
        // Navigating hands the target to the detail factory, and Start is called afterwards so the
        // detail's load begins.
        shell.Open(new NavTarget(kind, id));
        var detail = Assert.IsAssignableFrom<RecordDetailViewModel>(shell.Detail);
        detail.Start();
        return detail;
    }

    [Fact]
    public async Task A_record_the_store_does_not_hold_yet_is_fetched_and_shown()
    {
        server.Jobs.Add(new JsonObject
        {
            ["id"] = "j1", ["type"] = "search_web", ["status"] = "done", ["title"] = "Find a plumber",
            ["started_at"] = "2026-12-14T11:00:00Z", ["completed_at"] = "2026-12-14T12:00:00Z", ["summary"] = "Two came back",
        });
        var id = Guid.NewGuid();
        server.Calls.Add(new JsonObject
        {
            ["id"] = id, ["start_time"] = "2026-12-14T09:00:00Z", ["kind"] = "outgoing", ["status"] = "completed",
            ["entries"] = new JsonArray(new JsonObject { ["speaker"] = "user", ["text"] = "Book a table for two" }),
        });

        var job = Assert.IsType<JobDetailViewModel>(Open("job", "j1"));
        await Wait.Until(() => !job.IsLoading && job.Job is not null);
        // Title and summary come from the job record, and a clean load leaves Problem null.
        Assert.Equal(("Find a plumber", "Two came back", null), (job.Title, job.Summary, job.Problem));

        var call = Assert.IsType<CallDetailViewModel>(Open("call", id.ToString()));
        await Wait.Until(() => call.Lines.Count > 0);
        // Each transcript line reads as speaker, colon, then text.
        Assert.Equal(["user: Book a table for two"], call.Lines);
        Assert.Null(call.Problem);
    }

    [Fact]
    public async Task A_call_the_search_found_beyond_the_first_page_opens_its_record()
    {
        // Fills a whole page with newer calls on the day before, so the dentist call exists only
        // past the first page. The hours stay valid clock times only while PageSize is 24 or less.
        for (var hour = 0; hour < CallHistoryStore.PageSize; hour++)
            server.Calls.Add(new JsonObject
            {
                ["id"] = Guid.NewGuid(), ["start_time"] = $"2026-12-13T{hour:00}:00:00Z", ["kind"] = "outgoing",
                ["status"] = "completed", ["entries"] = new JsonArray(), ["title"] = "Weather",
            });
        var old = Guid.NewGuid();
        server.Calls.Add(new JsonObject
        {
            ["id"] = old, ["start_time"] = "2026-11-02T09:00:00Z", ["kind"] = "outgoing", ["status"] = "completed",
            ["entries"] = new JsonArray(new JsonObject { ["speaker"] = "user", ["text"] = "Book the dentist" }), ["title"] = "Dentist booking",
        });
        // The Search page over the call history the details read, as App shares it.
        var search = new GlobalSearchViewModel([], calls: calls);
        // Setting Query starts the search, and one section means only the call history matched.
        search.Query = "dentist";
        await Wait.Until(() => search.Sections.Count == 1);

        // TargetOf turns the search hit into a navigation target the shell can open.
        shell.Open(GlobalSearchViewModel.TargetOf(search.Sections[0].Items[0])!);
        var call = Assert.IsType<CallDetailViewModel>(shell.Detail);
        call.Start();
        await Wait.Until(() => call.Call is not null || call.Problem is not null);
        // The opened record is the old call, so the detail found it beyond the first page.
        Assert.Equal((old, "Dentist booking", null), (call.Call?.Id, call.Title, call.Problem));
    }

    [Fact]
    public async Task A_load_that_fails_says_so_and_retry_fetches_again()
    {
        // Expiry is set against the real clock, since these stores get no fixed one, so the
        // approval stays live.
        server.Approvals.Add(new JsonObject
        {
            ["id"] = "a1", ["job_id"] = "j-run", ["kind"] = "call", ["title"] = "Call Dr. Lee's office",
            ["expires_at"] = DateTimeOffset.UtcNow.AddHours(1).ToString("O"),
        });
        // Refusing the pending-approvals route makes the first load fail.
        server.Refuse.Add("GET v1/approvals/pending");

        var approval = Assert.IsType<ApprovalsViewModel>(Open("approvals", "a1"));
        await Wait.Until(() => approval.Problem is not null);
        Assert.Equal(DetailsText.LoadFailed, approval.Problem);
        Assert.False(approval.IsLoading);

        server.Refuse.Clear();
        // Retry runs a new fetch once the route is allowed again, which fills the card and clears
        // Problem.
        approval.RetryCommand.Execute(null);
        await Wait.Until(() => approval.Card is not null);
        Assert.Equal("Call Dr. Lee's office", approval.Title);
        Assert.Null(approval.Problem);
    }

    [Fact]
    public async Task A_record_the_server_no_longer_has_is_gone()
    {
        // b-old was never added to the server, so the load ends as Gone and the title falls back
        // to the generic Briefing.
        var briefing = Assert.IsType<BriefingDetailViewModel>(Open("briefing", "b-old"));
        await Wait.Until(() => briefing.Problem is not null);
        Assert.Equal(DetailsText.Gone, briefing.Problem);
        Assert.Equal("Briefing", briefing.Title);
    }
}
