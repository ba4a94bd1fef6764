namespace Cortex.App.Island;

/// <summary>Where the docked orb is meant to be: resting home, holding a card, or on its own where it was put.</summary>
public enum DockedOrbPlace
{
    Home,
    Card,
    Orb,
}
