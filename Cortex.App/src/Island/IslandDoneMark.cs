namespace Cortex.App.Island;

/// <summary>What an island done line marks: none for a finished write, or a note.</summary>
public enum IslandDoneMark
{
    None,
    Note,
}
