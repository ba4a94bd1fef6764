/*
 * Talks to the assistant's API about interview preferences: loading parses the returned JSON array
 * into PreferenceItem records, saving posts one field's new value marked as coming from the
 * editor, and Describe turns the exceptions those calls throw into short messages. Non-success
 * status codes surface as HttpRequestException from GetStringAsync or EnsureSuccessStatusCode, and
 * Describe reports them with the status number.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Cortex.Core.Features.Interview;

/// <summary>
/// The interview over the assistant's API: <c>GET v1/interview/preferences</c> lists the stored
/// answers, <c>POST v1/interview/answers</c> records an edited one.
/// </summary>
public sealed class InterviewService : IInterviewService
{
    private readonly HttpClient http;

    /// <param name="http">Addressed at the assistant's API (its BaseAddress) and signed in.</param>
    public InterviewService(HttpClient http) => this.http = http;

    public async Task<IReadOnlyList<PreferenceItem>> LoadPreferencesAsync()
    {
        // The whole body is read as a string and parsed; a root that is not an array makes
        // EnumerateArray throw InvalidOperationException, which Describe reports as something
        // unexpected.
        using var document = JsonDocument.Parse(await http.GetStringAsync("v1/interview/preferences").ConfigureAwait(false));
        return document.RootElement.EnumerateArray().Select(Read).ToList();
    }

    public async Task RecordEditorAnswerAsync(string fieldName, AnyJson value)
    {
        var body = new JsonObject
        {
            ["field_name"] = fieldName,
            ["value"] = value.ToJson(),
            ["source"] = "editor",
        };
        using var response = await http.PostAsync("v1/interview/answers",
            new StringContent(body.ToJsonString(), System.Text.Encoding.UTF8, "application/json")).ConfigureAwait(false);
        response.EnsureSuccessStatusCode();
    }

    /// <summary>A failure in words a person can act on.</summary>
    public static string Describe(Exception error) => error switch
    {
        HttpRequestException { StatusCode: { } status } =>
            $"The server couldn't do that right now ({(int)status}). Try again.",
        HttpRequestException => "Couldn't reach the server. Check your connection and try again.",
        TaskCanceledException or TimeoutException => "The server took too long to answer. Try again.",
        JsonException or InvalidOperationException => "The server sent something unexpected. Try again.",
        _ => "Something went wrong. Try again.",
    };

    private static PreferenceItem Read(JsonElement item)
    {
        // validation_json is used only when it is a JSON object; a missing, null or other value
        // falls back to default validation rules.
        var validation = item.TryGetProperty("validation_json", out var rules) && rules.ValueKind == JsonValueKind.Object
            ? rules.Deserialize<PreferenceValidation>(Options)!
            : new PreferenceValidation();
        // field_name is required, and GetProperty throws if it is absent; prompt_text defaults to
        // an empty string, category passes null to PreferenceCategories.Parse when absent, and
        // current_value stays null when absent.
        return new PreferenceItem(
            item.GetProperty("field_name").GetString()!,
            item.TryGetProperty("prompt_text", out var prompt) ? prompt.GetString() ?? "" : "",
            PreferenceCategories.Parse(item.TryGetProperty("category", out var category) ? category.GetString() : null),
            item.TryGetProperty("current_value", out var current) ? AnyJson.From(current) : null,
            validation);
    }

    /// <summary>
    /// Web defaults plus snake_case naming, so the server's snake_case keys map onto
    /// PreferenceValidation's properties.
    /// </summary>
    private static readonly JsonSerializerOptions Options = new(JsonSerializerDefaults.Web)
    {
        PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
    };
}
