namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>One finished utterance the photo booth heard; a revision corrects the one before it.</summary>
public sealed record PhotoBoothHeard(string Text, bool Revises = false);
