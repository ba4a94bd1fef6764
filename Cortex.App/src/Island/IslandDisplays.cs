namespace Cortex.App.Island;

/// <summary>The displays as menus name them, and the one the island rests on by default.</summary>
public static class IslandDisplays
{
    /// <summary>Each display with its name, in the order given, numbered from one.</summary>
    public static IReadOnlyList<(IslandDisplay display, string label)> Named(IReadOnlyList<IslandDisplay> displays) =>
        displays.Select((display, index) => (display, IslandCaption.DisplayName(index + 1, display.IsPrimary))).ToList();

    /// <summary>The primary display, or the first where none says so; null with no displays.</summary>
    public static IslandDisplay? Primary(IReadOnlyList<IslandDisplay> displays) =>
        displays.FirstOrDefault(display => display.IsPrimary) ?? displays.FirstOrDefault();
}
