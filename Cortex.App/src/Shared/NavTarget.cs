namespace Cortex.App.Shared;

/// <summary>
/// A place the shell can open: a kind (<c>"note"</c>, <c>"personalize"</c>, <c>"job"</c>, ...)
/// and, where the kind needs one, the id of what it shows.
/// </summary>
public sealed record NavTarget(string Kind, string? Id = null);
