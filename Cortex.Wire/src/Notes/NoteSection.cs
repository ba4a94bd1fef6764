/*
 * Defines the JSON shapes for a note section and a calendar event. Every string property defaults
 * to an empty string and the attendee list defaults to an empty array, so a payload that omits
 * those keys still deserializes without nulls.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Cortex.Wire.Notes;

public sealed record NoteSection
{
	[JsonPropertyName("id")] public string Id { get; init; } = "";
	[JsonPropertyName("title")] public string Title { get; init; } = "";
	[JsonPropertyName("status")] public NoteSectionStatus Status { get; init; }
	[JsonPropertyName("text")] public string Text { get; init; } = "";
}

public sealed record NoteCalendarEvent
{
	[JsonPropertyName("id")] public string Id { get; init; } = "";
	[JsonPropertyName("title")] public string Title { get; init; } = "";
	[JsonPropertyName("attendees")] public IReadOnlyList<string> Attendees { get; init; } = Array.Empty<string>();
	[JsonPropertyName("start")] public string Start { get; init; } = "";
	[JsonPropertyName("end")] public string End { get; init; } = "";
}
