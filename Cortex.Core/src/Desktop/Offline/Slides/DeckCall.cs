namespace Cortex.Core.Desktop.Offline.Slides;

/// <summary>How a deck tool call went: whether it worked, the sentence to say when it didn't, and the deck as it then stands.</summary>
public sealed record DeckCall(bool Ok, string? Problem, DeckOutline? Deck);
