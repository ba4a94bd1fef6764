using System.Net.Http.Json;

namespace Cortex.Core.Features.Schedules;

/// <summary>
/// The user's scheduled jobs on the assistant's server (<c>v1/schedules</c>). Creating a schedule
/// also runs it once at once; the server answers with that first run's job id.
/// </summary>
public sealed class SchedulesStore
{
    /// <summary>The job type of the daily local news brief.</summary>
    public const string LocalNewsType = "local_news_brief";

    private readonly HttpClient http;

    /// <param name="http">Addressed at the assistant's API (its BaseAddress) and signed in.</param>
    public SchedulesStore(HttpClient http) => this.http = http;

    /// <summary>Schedules the daily local news brief for a city; the first run's job id, or null when the server gave none. Throws when the request fails.</summary>
    public async Task<string?> StartLocalNewsAsync(string city)
    {
        using var response = await http.PostAsJsonAsync(
            "v1/schedules", new ScheduleRequest(LocalNewsType, city), FeatureJson.Options).ConfigureAwait(false);
        response.EnsureSuccessStatusCode();
        var created = await response.Content.ReadFromJsonAsync<ScheduleCreated>(FeatureJson.Options).ConfigureAwait(false);
        return created?.JobId;
    }

    private sealed record ScheduleRequest(string Type, string City);

    private sealed record ScheduleCreated(string? ScheduleId, string? JobId);
}
