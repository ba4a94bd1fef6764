using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using Cortex.App.Shared;
using Cortex.Core.Desktop;
using Cortex.Core.Updates;

namespace Cortex.Tests.Personalize;

/// <summary>
/// The assistant's server, in memory: it keeps what is written to it and answers reads with it.
/// A route named in <see cref="Refuse"/> answers 500.
/// </summary>
sealed class AssistantServer : HttpMessageHandler
{
    public JsonObject Profile { get; set; } = new() { ["name"] = "Ada", ["phone"] = "+15550100123", ["sms"] = new JsonObject() };
    public JsonArray Preferences { get; set; } = [];
    public string Reach { get; set; } = "briefing_only";
    public JsonArray Connectors { get; set; } = [];
    public JsonArray Catalog { get; set; } = [];
    public JsonObject Flags { get; set; } = [];
    public int Transcripts { get; set; } = 3;
    public HashSet<string> Refuse { get; } = [];
    public List<string> Requests { get; } = [];

    public HttpClient Client() => new(this) { BaseAddress = new Uri("https://assistant.example/") };

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken ct)
    {
        var route = request.Method.Method + " " + request.RequestUri!.AbsolutePath.TrimStart('/');
        Requests.Add(route);
        if (Refuse.Contains(route))
            return new HttpResponseMessage(HttpStatusCode.InternalServerError);
        var body = request.Content is null ? null : JsonNode.Parse(await request.Content.ReadAsStringAsync(ct));
        switch (route)
        {
            case "GET v1/profile": return Json(Profile);
            case "PATCH v1/profile": Merge(Profile, body!); return Json(Profile);
            case "PATCH v1/profile/sms": Merge(Profile["sms"]!.AsObject(), body!); return Json(Profile["sms"]!);
            case "DELETE v1/account": Profile = new JsonObject(); return new HttpResponseMessage(HttpStatusCode.NoContent);
            case "GET v1/interview/preferences": return Json(Preferences);
            case "POST v1/interview/answers":
                var field = Preferences.Single(item => (string)item!["field_name"]! == (string)body!["field_name"]!)!;
                field["current_value"] = body!["value"]!.DeepClone();
                return new HttpResponseMessage(HttpStatusCode.NoContent);
            case "GET v1/reach": return Json(new JsonObject { ["channel"] = Reach });
            case "PUT v1/reach": Reach = (string)body!["channel"]!; return new HttpResponseMessage(HttpStatusCode.NoContent);
            case "GET v1/connectors": return Json(Connectors);
            case "GET v1/mcp/catalog": return Json(Catalog);
            case "GET v1/flags": return Json(Flags);
            case "DELETE v1/transcripts": Transcripts = 0; return new HttpResponseMessage(HttpStatusCode.NoContent);
        }
        if (route.StartsWith("POST v1/connectors/") && route.EndsWith("/connect"))
            return Json(new JsonObject { ["url"] = "https://auth.example/" + route.Split('/')[2] });
        return new HttpResponseMessage(HttpStatusCode.NotFound);
    }

    static void Merge(JsonObject into, JsonNode changes)
    {
        foreach (var (key, value) in changes.AsObject())
            into[key] = value?.DeepClone();
    }

    static HttpResponseMessage Json(JsonNode node) =>
        new(HttpStatusCode.OK) { Content = new StringContent(node.ToJsonString(), Encoding.UTF8, "application/json") };
}


/// <summary>The shell's navigation, remembering where it was sent.</summary>
sealed class Navigator : INavigator
{
    public List<NavTarget> Opened { get; } = [];
    public void Open(NavTarget target) => Opened.Add(target);
}

/// <summary>The installer's update feed: it offers a version (or none) and records a restart.</summary>
sealed class UpdateFeed(string? newer) : IUpdateSource
{
    public bool Restarted { get; private set; }
    public bool CanUpdate => true;
    public Task<string?> DownloadNewerAsync(CancellationToken ct) => Task.FromResult(newer);
    public void ApplyAndRestart() => Restarted = true;
}

/// <summary>The system's notification channel, at a fixed access.</summary>
sealed class Toasts(Cortex.Core.Notifications.NotificationAccess access) : Cortex.Core.Notifications.INotificationChannel
{
    public Cortex.Core.Notifications.NotificationAccess Access => access;
    public void OpenWindowsSettings() { }
}

/// <summary>The system browser, remembering what it opened.</summary>
sealed class Browser : Cortex.Core.Features.Connectors.IBrowserOpener
{
    public List<Uri> Opened { get; } = [];
    public void Open(Uri url) => Opened.Add(url);
}
