namespace Cortex.App.Island;

/// <summary>What a click on the orb opens the panel on.</summary>
public static class IslandPanelOpening
{
    /// <summary>The call's status while there is a call; at the top edge a meeting that is up; else the modes.</summary>
    public static IslandPanelContent For(bool atTopEdge, bool call, bool meetingUp) =>
        call ? IslandPanelContent.Status
        : atTopEdge && meetingUp ? IslandPanelContent.Meeting
        : IslandPanelContent.Modes;
}
