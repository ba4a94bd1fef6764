using System.Text.Json.Serialization;

namespace Cortex.Wire.Voice;

/// <summary>
/// A calendar change the call drafted for the person to check: create, move or delete, at a
/// revision the server counts up each time it changes the draft. Times are ISO 8601.
/// </summary>
public sealed record CalendarDraft
{
    [JsonPropertyName("id")]
    public string Id { get; init; } = string.Empty;

    /// <summary>"create", "move" or "delete".</summary>
    [JsonPropertyName("action")]
    public string Action { get; init; } = string.Empty;

    [JsonPropertyName("revision")]
    public int Revision { get; init; }

    [JsonPropertyName("title")]
    public string Title { get; init; } = string.Empty;

    [JsonPropertyName("start")]
    public string? Start { get; init; }

    [JsonPropertyName("end")]
    public string? End { get; init; }

    [JsonPropertyName("location")]
    public string? Location { get; init; }

    [JsonPropertyName("guests")]
    public int? Guests { get; init; }

    /// <summary>Whether the event has a video meeting.</summary>
    [JsonPropertyName("meet")]
    public bool Meet { get; init; }

    /// <summary>Where a moved event was before; null for other actions.</summary>
    [JsonPropertyName("was")]
    public CalendarDraftSpan? Was { get; init; }
}

/// <summary>A start and end, ISO 8601.</summary>
public sealed record CalendarDraftSpan
{
    [JsonPropertyName("start")]
    public string Start { get; init; } = string.Empty;

    [JsonPropertyName("end")]
    public string End { get; init; } = string.Empty;
}

/// <summary>The server put up, or changed, a calendar draft.</summary>
public sealed record CalendarDraftFrame : ServerFrame
{
    [JsonPropertyName("draft")]
    public CalendarDraft Draft { get; init; } = new();
}
