namespace Cortex.App.Island;

/// <summary>What the island's call card shows: the live call, or one of its switchers.</summary>
public enum IslandCallPage
{
    Live,
    Switcher,
    Languages,
    Model,
    Voice = Switcher,
}
