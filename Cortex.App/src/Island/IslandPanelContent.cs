namespace Cortex.App.Island;

/// <summary>What the island's open panel holds.</summary>
public enum IslandPanelContent
{
    Answer,
    Call = Answer,
    Modes,
    Meeting,
    Status = Answer,
    Dictation = Meeting,
    Idle,
    Help,
    ModeMenu = Modes,
    Assistant = Answer,
}
