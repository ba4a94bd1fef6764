namespace Cortex.App.Island;

/// <summary>When the island's open panel folds by itself.</summary>
public static class IslandFold
{
    /// <summary>Whether a press or the keyboard going elsewhere folds the open panel: not while desktop
    /// mode is asking the person something there.</summary>
    public static bool OnOutside(IslandState state) => !state.DesktopModeAsks;
}
