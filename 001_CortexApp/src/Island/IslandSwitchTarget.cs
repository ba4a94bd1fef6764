namespace Cortex.App.Island;

/// <summary>Which switcher a call's own buttons ask the island's card to open in place: the call's languages,
/// the translation's, or the model's.</summary>
public enum IslandSwitchTarget
{
    Languages,
    Translate,
    Model,
}
