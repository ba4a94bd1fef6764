namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// One finished utterance the photo booth heard; a revision corrects the one before it, and a
/// typed line was typed into the booth rather than said.
/// </summary>
public sealed record PhotoBoothHeard(string Text, bool Revises = false, bool Typed = false);
