namespace Cortex.App.Island;

/// <summary>A notice at a card's foot: its words, its tone, and a link with its label when it offers one.</summary>
public sealed record IslandCardNotice(string Text, IslandCardTone Tone, Uri? Link, string? LinkLabel);
