namespace Cortex.App.Island;

/// <summary>What a key means to the mode arc: step back, step on, or pick.</summary>
public enum DockedOrbArcKey
{
    Previous,
    Next,
    Pick,
    Enter = Pick,
    NextKey = Next,
}
