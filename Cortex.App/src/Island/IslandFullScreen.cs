namespace Cortex.App.Island;

/// <summary>What the foreground window takes of the island's display.</summary>
public enum IslandScreenSpace
{
    /// <summary>No app window in front (the desktop, the taskbar, nothing).</summary>
    None,
    /// <summary>An app window that leaves part of the display.</summary>
    Window,
    /// <summary>An app window covering the whole display.</summary>
    FullScreen,
}

/// <summary>
/// The app in front of the island, as the open card treats it: over a full-screen app the card does not
/// take the keyboard on open; with an app window in front the call offers to attach it.
/// </summary>
public readonly record struct IslandFullScreen(IslandScreenSpace Space)
{
    /// <summary>Whether an app covers the whole display under the island.</summary>
    public bool OverOtherApp => Space == IslandScreenSpace.FullScreen;

    /// <summary>Whether opening the card takes the keyboard.</summary>
    public bool TakesKeyboardOnOpen => !OverOtherApp;

    /// <summary>Whether the call offers to attach the app in front.</summary>
    public bool OffersAttach => Space != IslandScreenSpace.None;

    /// <summary>How much of the display (<paramref name="display"/>, physical pixels) the foreground window
    /// (<paramref name="foreground"/>, physical pixels; null for none) takes.</summary>
    public static IslandScreenSpace Read(IslandRect? foreground, IslandRect display) =>
        foreground is not { } front ? IslandScreenSpace.None
        : DockedOrbRects.Contains(front, display) ? IslandScreenSpace.FullScreen
        : IslandScreenSpace.Window;
}
