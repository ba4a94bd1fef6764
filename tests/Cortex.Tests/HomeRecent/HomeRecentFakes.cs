using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using Cortex.App.Shared;
using Cortex.Core.Features.CallHistory;

namespace Cortex.Tests.HomeRecent;

/// <summary>
/// The assistant's server, in memory: briefings, jobs, approvals, calls, schedules, connected apps,
/// the notes' sessions and the profile. It
/// answers reads with what it holds and records every request. A route named in
/// <see cref="Refuse"/> answers 500.
/// </summary>
sealed class AssistantServer : HttpMessageHandler
{
    public JsonObject? LatestBriefing { get; set; }
    public JsonArray Briefings { get; set; } = [];
    public JsonArray Jobs { get; set; } = [];
    public JsonArray InProgress { get; set; } = [];
    public JsonArray Approvals { get; set; } = [];
    public JsonArray Calls { get; set; } = [];
    public JsonArray Connectors { get; set; } = [];
    public JsonArray Notes { get; set; } = [];
    public JsonObject Profile { get; set; } = new();
    public HashSet<string> Refuse { get; } = [];
    public List<string> Requests { get; } = [];

    public HttpClient Client() => new(this) { BaseAddress = new Uri("https://assistant.example/") };

    protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken ct)
    {
        var route = request.Method.Method + " " + request.RequestUri!.AbsolutePath.TrimStart('/');
        lock (Requests) Requests.Add(route);
        if (Refuse.Contains(route))
            return Task.FromResult(new HttpResponseMessage(HttpStatusCode.InternalServerError));
        var reply = route switch
        {
            "GET v1/briefings/latest" => LatestBriefing is null ? new HttpResponseMessage(HttpStatusCode.NotFound) : Json(LatestBriefing),
            "GET v1/briefings" => Json(Briefings),
            "GET v1/jobs" => Json(new JsonObject
            {
                ["jobs"] = Jobs.DeepClone(),
                ["in_progress"] = InProgress.DeepClone(),
                ["unread_count"] = Jobs.Count(job => job!["viewed_at"] is null && (string)job["status"]! == "done"),
            }),
            "GET v1/approvals/pending" => Json(Approvals),
            // The first page of the calls, and the calls whose title holds the query.
            "GET v1/calls" => Json(new JsonObject { ["calls"] = new JsonArray([.. Calls.Take(CallHistoryStore.PageSize).Select(call => call!.DeepClone())]) }),
            "GET v1/calls/search" => Json(new JsonObject { ["calls"] = new JsonArray([.. Calls.Where(call => ((string?)call!["title"])?.Contains(
                System.Web.HttpUtility.ParseQueryString(request.RequestUri.Query)["q"]!, StringComparison.OrdinalIgnoreCase) == true).Select(call => call!.DeepClone())]) }),
            "GET v1/connectors" => Json(Connectors),
            "GET v1/notetake/sessions" => Json(Notes),
            "GET v1/profile" => Json(Profile),
            _ when route.StartsWith("POST v1/connectors/", StringComparison.Ordinal) => Json(new JsonObject { ["url"] = "https://auth.example/" + route.Split('/')[2] }),
            "POST v1/schedules" => Json(new JsonObject { ["schedule_id"] = "s1", ["job_id"] = "j-news" }),
            _ when route.StartsWith("POST ", StringComparison.Ordinal) => new HttpResponseMessage(HttpStatusCode.NoContent),
            _ => new HttpResponseMessage(HttpStatusCode.NotFound),
        };
        return Task.FromResult(reply);
    }

    static HttpResponseMessage Json(JsonNode node) =>
        new(HttpStatusCode.OK) { Content = new StringContent(node.ToJsonString(), Encoding.UTF8, "application/json") };
}

/// <summary>A clock stopped at one moment, in UTC.</summary>
sealed class StoppedClock(DateTimeOffset now) : TimeProvider
{
    public override DateTimeOffset GetUtcNow() => now;
    public override TimeZoneInfo LocalTimeZone => TimeZoneInfo.Utc;
}

/// <summary>The shell's navigation, remembering where it was sent.</summary>
sealed class Navigator : INavigator
{
    public List<NavTarget> Opened { get; } = [];
    public void Open(NavTarget target) => Opened.Add(target);
}
