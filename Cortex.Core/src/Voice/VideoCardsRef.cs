namespace Cortex.Core.Voice;

/// <summary>A turn's video results, drawn as a row of video cards.</summary>
public sealed record VideoCardsRef(IReadOnlyList<ResultLinkRef> Videos);
