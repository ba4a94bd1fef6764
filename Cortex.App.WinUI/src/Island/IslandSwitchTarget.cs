namespace Cortex.App.Island;

/// <summary>Where the island's call card switches to when the call view asks for a change.</summary>
public enum IslandSwitchTarget
{
    Languages,
    Translate,
    Modes,
    Model,
}
