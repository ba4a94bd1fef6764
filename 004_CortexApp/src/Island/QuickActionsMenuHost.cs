using System.Collections.Generic;
using Cortex.App.Modes;

namespace Cortex.App.Island;

public enum IslandMenuItemKind
{
    Action,
    Toggle,
    Submenu,
    Separator,
}

public sealed record IslandMenuItem(
    IslandMenuItemKind Kind,
    string Title,
    bool IsToggle = false,
    bool IsChecked = false,
    bool IsEnabled = true,
    string? Gesture = null,
    string? Hint = null,
    IReadOnlyList<IslandMenuItem>? Children = null,
    CortexMode? Mode = null,
    string? DisplayId = null)
{
    /// <summary>
    /// A disabled mode item with a hint reads the hint aloud after the title, as "Title, Hint".
    /// </summary>
    public string AccessibleName =>
        Mode is not null && !IsEnabled && Hint is { Length: > 0 } block
            ? Title + ", " + block
            : Title;
}
