namespace Cortex.App.Island;

/// <summary>What the island's glyph says about the assistant's work and link.</summary>
public enum IslandGlyphState
{
    Idle,
    Working,
    Waiting,
    Busy,
    Listening,
    Down,
    Holding,
}
