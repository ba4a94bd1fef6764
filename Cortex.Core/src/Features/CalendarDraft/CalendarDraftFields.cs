namespace Cortex.Core.Features.CalendarDraft;

/// <summary>A calendar draft's fields as the person sees and edits them; times are ISO 8601.</summary>
public sealed record CalendarDraftFields(string Title, string? Location, string? Start, string? End);
