using System.Text.Json.Serialization;

namespace Cortex.Wire.Voice;

/// <summary>The calendar a call read out: its state, what span it covers and the events in it.</summary>
public sealed record CalendarCard
{
    [JsonPropertyName("id")]
    public string Id { get; init; } = string.Empty;

    /// <summary>"ready" once the events are in.</summary>
    [JsonPropertyName("state")]
    public string State { get; init; } = string.Empty;

    /// <summary>The span read: "day" for one day.</summary>
    [JsonPropertyName("kind")]
    public string Kind { get; init; } = string.Empty;

    /// <summary>The first day read, "yyyy-MM-dd".</summary>
    [JsonPropertyName("from")]
    public string? From { get; init; }

    [JsonPropertyName("events")]
    public IReadOnlyList<CalendarCardEvent> Events { get; init; } = [];
}

/// <summary>One event of a calendar card; times are ISO 8601.</summary>
public sealed record CalendarCardEvent
{
    [JsonPropertyName("title")]
    public string Title { get; init; } = string.Empty;

    [JsonPropertyName("start")]
    public string Start { get; init; } = string.Empty;

    [JsonPropertyName("end")]
    public string End { get; init; } = string.Empty;

    [JsonPropertyName("meet_link")]
    public string? MeetLink { get; init; }

    [JsonPropertyName("guests")]
    public int? Guests { get; init; }
}
