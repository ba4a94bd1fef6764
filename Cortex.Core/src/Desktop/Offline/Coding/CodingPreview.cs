namespace Cortex.Core.Desktop.Offline.Coding;

/// <summary>
/// A page the coding assistant made, to be shown: its address, the title its window carries,
/// and whether it opens in a window of its own (an app window, as a game does) or as a browser page.
/// </summary>
public sealed record CodingPreview(Uri Address, string Title, bool OwnWindow);
