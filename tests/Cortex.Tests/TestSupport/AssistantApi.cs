/*
 * Serves the assistant's HTTP API from an HttpMessageHandler, so an HttpClient or ApiClient built
 * by Client or Api talks to memory instead of the network. SendAsync turns each request into a
 * route made of method and path, logs it and applies Refuse and Hang. It then answers from the
 * public collections, which tests seed beforehand and inspect afterwards. Writes change those same
 * collections, so a later read sees them. Collections are deep-cloned into responses because a
 * System.Text.Json node can have only one parent.
 */
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using Cortex.Core.Features.CallHistory;
using Cortex.Core.Net;

namespace Cortex.Tests;

/// <summary>
/// The assistant's API, in memory, for the pages that read and write it: briefings, jobs, approvals, calls,
/// connected apps, the notes' sessions, the profile, preferences, reach, flags and transcripts. It keeps what is
/// written to it, answers reads with what it holds and records every request. A route named in
/// <see cref="Refuse"/> answers 500, one in <see cref="Hang"/> never answers.
/// </summary>
sealed class AssistantApi : HttpMessageHandler
{
    /// <summary>
    /// While this is null, the latest-briefing route answers 404.
    /// </summary>
    public JsonObject? LatestBriefing { get; set; }
    public JsonArray Briefings { get; set; } = [];
    public JsonArray Jobs { get; set; } = [];
    public JsonArray InProgress { get; set; } = [];
    public JsonArray Approvals { get; set; } = [];
    public JsonArray Calls { get; set; } = [];
    public JsonArray Notes { get; set; } = [];
    public JsonObject Profile { get; set; } = new() { ["name"] = "Ada", ["phone"] = "+15550100123", ["sms"] = new JsonObject() };
    public JsonArray Preferences { get; set; } = [];
    public string Reach { get; set; } = "briefing_only";
    public JsonArray Connectors { get; set; } = [];
    public JsonArray Catalog { get; set; } = [];
    public JsonObject Flags { get; set; } = [];
    /// <summary>
    /// Only a count. DELETE v1/transcripts sets it to 0.
    /// </summary>
    public int Transcripts { get; set; } = 3;
    public HashSet<string> Refuse { get; } = [];
    /// <summary>Routes that never answer, so the caller's timeout ends them.</summary>
    public HashSet<string> Hang { get; } = [];
    /// <summary>
    /// Routes are logged as "METHOD path", without the leading slash or the query.
    /// </summary>
    public List<string> Requests { get; } = [];

    /// <summary>
    /// Every client shares this handler, so all of them see and change the same state.
    /// </summary>
    public HttpClient Client() => new(this) { BaseAddress = new Uri("https://assistant.example/") };

    /// <summary>The assistant's API over this server, as the notes service takes it.</summary>
    public ApiClient Api() => new(Client(), new Uri("https://assistant.example/"));

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken ct)
    {
        // For example, GET /v1/calls/search?q=x becomes "GET v1/calls/search", because
        // AbsolutePath leaves out the query.
        var route = request.Method.Method + " " + request.RequestUri!.AbsolutePath.TrimStart('/');
        // Locked because clients may send requests concurrently.
        lock (Requests) Requests.Add(route);
        // The request is logged first. Refuse is checked before Hang, so a route in both answers
        // 500.
        if (Refuse.Contains(route))
            return new HttpResponseMessage(HttpStatusCode.InternalServerError);
        if (Hang.Contains(route))
            await Task.Delay(Timeout.Infinite, ct);
        // A body that is not JSON makes the parse throw.
        var body = request.Content is null ? null : JsonNode.Parse(await request.Content.ReadAsStringAsync(ct));
        // "GET v1/notetake/sessions/abc" splits on '/' into "GET v1", "notetake", "sessions" and
        // "abc", so index 3 is the id. An unknown id answers 404.
        if (route.StartsWith("GET v1/notetake/sessions/", StringComparison.Ordinal))
            return Notes.FirstOrDefault(note => (string?)note!["id"] == route.Split('/')[3]) is { } note
                ? Json(note.DeepClone()) : new HttpResponseMessage(HttpStatusCode.NotFound);
        switch (route)
        {
            case "GET v1/briefings/latest": return LatestBriefing is null ? new HttpResponseMessage(HttpStatusCode.NotFound) : Json(LatestBriefing);
            case "GET v1/briefings": return Json(Briefings);
            // unread_count counts done jobs with no viewed_at, whether that key is missing or
            // holds JSON null.
            case "GET v1/jobs":
                return Json(new JsonObject
                {
                    ["jobs"] = Jobs.DeepClone(),
                    ["in_progress"] = InProgress.DeepClone(),
                    ["unread_count"] = Jobs.Count(job => job!["viewed_at"] is null && (string)job["status"]! == "done"),
                });
            case "GET v1/approvals/pending": return Json(Approvals);
            // The first page of the calls, and the calls whose title holds the query.
            case "GET v1/calls": return Json(new JsonObject { ["calls"] = new JsonArray([.. Calls.Take(CallHistoryStore.PageSize).Select(call => call!.DeepClone())]) });
            case "GET v1/calls/search":
                // A search with no q returns every call, not only the first page.
                return Json(new JsonObject { ["calls"] = new JsonArray([.. Calls.Where(call => Holds(call, request)).Select(call => call!.DeepClone())]) });
            case "GET v1/notetake/sessions": return Json(new JsonArray([.. Notes.Where(note => Holds(note, request)).Select(note => note!.DeepClone())]));
            case "GET v1/profile": return Json(Profile);
            // A shallow merge: each top-level key in the body replaces the profile's key of the
            // same name.
            case "PATCH v1/profile": Merge(Profile, body!); return Json(Profile);
            case "PATCH v1/profile/sms": Merge(Profile["sms"]!.AsObject(), body!); return Json(Profile["sms"]!);
            // The profile becomes an empty object, so later reads return {}, and the sms patch,
            // which expects an sms object, throws.
            case "DELETE v1/account": Profile = new JsonObject(); return new HttpResponseMessage(HttpStatusCode.NoContent);
            case "GET v1/interview/preferences": return Json(Preferences);
            case "POST v1/interview/answers":
                // Single throws unless exactly one preference has the posted field name.
                var field = Preferences.Single(item => (string)item!["field_name"]! == (string)body!["field_name"]!)!;
                field["current_value"] = body!["value"]!.DeepClone();
                return new HttpResponseMessage(HttpStatusCode.NoContent);
            case "GET v1/reach": return Json(new JsonObject { ["channel"] = Reach });
            case "PUT v1/reach": Reach = (string)body!["channel"]!; return new HttpResponseMessage(HttpStatusCode.NoContent);
            case "GET v1/connectors": return Json(Connectors);
            case "GET v1/mcp/catalog": return Json(Catalog);
            case "GET v1/flags": return Json(Flags);
            case "DELETE v1/transcripts": Transcripts = 0; return new HttpResponseMessage(HttpStatusCode.NoContent);
            // The ids are fixed, whatever the body says.
            case "POST v1/schedules": return Json(new JsonObject { ["schedule_id"] = "s1", ["job_id"] = "j-news" });
        }
        // "POST v1/connectors/x" splits so that index 2 is the connector's name, and the returned
        // auth URL ends in that name.
        if (route.StartsWith("POST v1/connectors/", StringComparison.Ordinal))
            return Json(new JsonObject { ["url"] = "https://auth.example/" + route.Split('/')[2] });
        // Any route not handled above answers 404 for a read and 204 for any other method.
        return route.StartsWith("GET ", StringComparison.Ordinal)
            ? new HttpResponseMessage(HttpStatusCode.NotFound)
            : new HttpResponseMessage(HttpStatusCode.NoContent);
    }

    /// <summary>Whether an item's title holds the request's query; with no query, every item does.</summary>
    static bool Holds(JsonNode? item, HttpRequestMessage request) =>
        System.Web.HttpUtility.ParseQueryString(request.RequestUri!.Query)["q"] is not { } query
        || ((string?)item!["title"])?.Contains(query, StringComparison.OrdinalIgnoreCase) == true;

    static void Merge(JsonObject into, JsonNode changes)
    {
        // Only top-level keys are merged, and a key set to null in the body is stored as null
        // rather than removed.
        foreach (var (key, value) in changes.AsObject())
            into[key] = value?.DeepClone();
    }

    /// <summary>
    /// The node is serialized to a string, so the response never attaches it to a new parent.
    /// </summary>
    static HttpResponseMessage Json(JsonNode node) =>
        new(HttpStatusCode.OK) { Content = new StringContent(node.ToJsonString(), Encoding.UTF8, "application/json") };
}
