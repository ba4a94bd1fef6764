using System.Text.Json.Serialization;

namespace Cortex.Wire.Voice;

/// <summary>The showings a call's movie card draws: the film, when, its link and the theaters near by.</summary>
public sealed record MovieCard
{
    [JsonPropertyName("title")]
    public string Title { get; init; } = string.Empty;

    /// <summary>The day or time the showings are for, as the agent says it.</summary>
    [JsonPropertyName("when")]
    public string When { get; init; } = string.Empty;

    [JsonPropertyName("url")]
    public string Url { get; init; } = string.Empty;

    [JsonPropertyName("theaters")]
    public IReadOnlyList<MovieTheater> Theaters { get; init; } = [];
}

/// <summary>One theater of a movie card: its name, how far it is and its showtimes.</summary>
public sealed record MovieTheater
{
    [JsonPropertyName("name")]
    public string Name { get; init; } = string.Empty;

    [JsonPropertyName("distance")]
    public string Distance { get; init; } = string.Empty;

    [JsonPropertyName("showtimes")]
    public IReadOnlyList<string> Showtimes { get; init; } = [];
}
