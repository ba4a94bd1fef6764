namespace Cortex.Core.Sessions.Translate;

/// <summary>
/// A call's ask to translate: the languages it named, either of which may be left for the
/// remembered or system choice.
/// </summary>
public sealed record TranslateRequest(string? Yours, string? Theirs);
