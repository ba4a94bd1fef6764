namespace Cortex.App.Island;

/// <summary>The docked orb's settings: always at the top edge, its pin kept by the settings it wraps.</summary>
public sealed class DockedOrbIslandSettings(IIslandSettings inner) : IIslandSettings
{
    public bool AtTopEdge => true;

    public string? PinnedDisplayId
    {
        get => inner.PinnedDisplayId;
        set => inner.PinnedDisplayId = value;
    }
}
