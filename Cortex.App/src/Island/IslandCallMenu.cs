namespace Cortex.App.Island;

/// <summary>What a live call offers in the island's menu, read off the call as the menu opens.</summary>
public sealed record IslandCallMenu(
    bool CanStop,
    bool Typing,
    bool Translating,
    bool CanType,
    bool CanChangeMode,
    string? TurnOffMode,
    bool TurningOff,
    bool CanChooseDevices,
    bool CanStopTask,
    bool CanShowLook);
