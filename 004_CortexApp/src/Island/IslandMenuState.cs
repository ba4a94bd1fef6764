using System.Collections.Generic;
using Cortex.App.Modes;
using Cortex.App.Settings;

namespace Cortex.App.Island;

/// <summary>What is true right now for the island's menus: the switches, desktop mode, dictation,
///   the next call's modes, where the island sits and, while one is going, the call.</summary>
public sealed record IslandMenuState(
    bool AutoRun,
    bool WakeWordEnabled,
    bool WakeWordAvailable,
    string? WakeStatus,
    string? WakeSettingsLinkTitle,
    string WakePhrase,
    bool DesktopModeOn,
    bool DesktopModeTurningOff,
    bool CanStopDictating,
    bool WorkOffline,
    IReadOnlyList<ModeRow>? StartModes,
    bool AtTopEdge,
    IReadOnlyList<IslandMenuDisplay>? Displays,
    string? PinnedDisplayId,
    string? StopTitle,
    IslandCallMenu? Call,
    bool DemoLocked)
{
    /// <summary>The state when nothing provides one: everything off, nothing listed.</summary>
    public static IslandMenuState Unbound { get; } = new(
        false, false, false, null, null, DesktopControlText.WakePhrase, false, false, false, false,
        null, false, null, null, null, null, false);

    // The orb fills these in on its own copy as its menu opens.
    public IslandCallMenu? Call { get; set; } = Call;
    public IReadOnlyList<IslandMenuDisplay>? Displays { get; set; } = Displays;
    public string? PinnedDisplayId { get; set; } = PinnedDisplayId;
}
