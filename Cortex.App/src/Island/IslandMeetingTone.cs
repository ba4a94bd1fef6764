namespace Cortex.App.Island;

/// <summary>The tone the meeting island's status is drawn in.</summary>
public enum IslandMeetingTone
{
    /// <summary>Quiet: nothing to draw attention to.</summary>
    Quiet,
    /// <summary>The recording well.</summary>
    Recording,
    /// <summary>A warning.</summary>
    Warning,
}
