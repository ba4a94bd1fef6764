namespace Cortex.App.Island;

/// <summary>The last exchange of a call: the latest words, what was heard before them, and whether the words are the assistant's.</summary>
public sealed record IslandTalk(string Words, string? Heard, bool FromCortex);
