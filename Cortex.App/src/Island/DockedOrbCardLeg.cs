namespace Cortex.App.Island;

/// <summary>One leg of an answer card's toss: out of the orb, or back into it.</summary>
public enum DockedOrbCardLeg
{
    Out,
    Back,
    Rise = Out,
    Fold = Back,
}
