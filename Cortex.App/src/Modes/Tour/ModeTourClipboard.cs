namespace Cortex.App.Modes.Tour;

/// <summary>
/// The clipboard's text and its sequence number when it was read.
/// </summary>
public sealed record ModeTourClipboard(string Text, long Sequence);
