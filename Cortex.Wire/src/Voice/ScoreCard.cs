using System.Text.Json.Serialization;

namespace Cortex.Wire.Voice;

/// <summary>The games a call's score card draws.</summary>
public sealed record ScoreCard
{
    [JsonPropertyName("games")]
    public IReadOnlyList<ScoreGame> Games { get; init; } = [];
}

/// <summary>
/// One game of a score card: its status ("live", "final" or "upcoming"), the clock or start time,
/// its date, the winner's name once final, and its teams.
/// </summary>
public sealed record ScoreGame
{
    [JsonPropertyName("status")]
    public string Status { get; init; } = string.Empty;

    [JsonPropertyName("detail")]
    public string Detail { get; init; } = string.Empty;

    [JsonPropertyName("date")]
    public string Date { get; init; } = string.Empty;

    [JsonPropertyName("winner")]
    public string Winner { get; init; } = string.Empty;

    [JsonPropertyName("teams")]
    public IReadOnlyList<ScoreTeam> Teams { get; init; } = [];
}

/// <summary>One team of a game: its name, its score and its place in the standings.</summary>
public sealed record ScoreTeam
{
    [JsonPropertyName("name")]
    public string Name { get; init; } = string.Empty;

    [JsonPropertyName("score")]
    public string Score { get; init; } = string.Empty;

    [JsonPropertyName("rank")]
    public string Rank { get; init; } = string.Empty;
}
