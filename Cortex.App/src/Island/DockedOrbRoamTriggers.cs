namespace Cortex.App.Island;

/// <summary>The roam's triggers: their timing, which of them look behind the Orb,
/// their log names, and which screens the roam may use.</summary>
public static class DockedOrbRoamTriggers
{
    /// <summary>How often the roam re-reads the room on its own.</summary>
    public static readonly TimeSpan TickEvery = TimeSpan.FromSeconds(1);

    /// <summary>How long a change behind the Orb is given to settle.</summary>
    public static readonly TimeSpan BehindSettles = TimeSpan.FromMilliseconds(300);

    /// <summary>How early a due time may be met and still count as due.</summary>
    public static readonly TimeSpan DueSlack = TimeSpan.FromMilliseconds(10);

    /// <summary>
    /// Only foreground and desktop changes look behind the Orb; every other trigger reads the room
    /// without doing so.
    /// </summary>
    public static bool LooksBehind(this DockedOrbRoamTrigger trigger) => trigger is DockedOrbRoamTrigger.Foreground or DockedOrbRoamTrigger.Desktop;

    /// <summary>
    /// These are log names. Any trigger not listed here logs as "due".
    /// </summary>
    public static string Name(this DockedOrbRoamTrigger trigger) => trigger switch
    {
        DockedOrbRoamTrigger.Foreground => "foreground",
        DockedOrbRoamTrigger.Desktop => "desktop",
        DockedOrbRoamTrigger.MouseUp => "mouse-up",
        DockedOrbRoamTrigger.MoveSizeEnd => "move-size-end",
        DockedOrbRoamTrigger.Tick => "tick",
        _ => "due",
    };

    /// <summary>
    /// Any spot that carries a window id reads as "under", whatever the window.
    /// </summary>
    public static string SpotName(this DockedOrbRoam.Spot spot) => spot.Under is null ? "home" : "under";

    /// <summary>Who may be the room: the host's own screen when it is still there,
    /// else every screen.</summary>
    public static IReadOnlyList<IslandDisplay> Allowed(IReadOnlyList<IslandDisplay> displays, string? pinnedId) =>
        pinnedId is { Length: > 0 } && displays.FirstOrDefault(d => d.Id == pinnedId) is { } pinned
            ? [pinned]
            : displays;

    /// <summary>Whether the host's own screen is still there.</summary>
    public static bool Anchored(IReadOnlyList<IslandDisplay> displays, string? pinnedId) =>
        pinnedId is { Length: > 0 } && displays.Any(d => d.Id == pinnedId);
}
