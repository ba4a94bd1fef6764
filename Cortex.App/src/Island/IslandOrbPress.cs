namespace Cortex.App.Island;

/// <summary>What a press on the island's orb does: start a call, end the call, or show the meeting.</summary>
public enum IslandOrbPress
{
    StartCall,
    EndCall,
    Meeting,
}
