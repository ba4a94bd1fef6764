namespace Cortex.App.Island;

/// <summary>The mark beside the docked orb's line: a finished write, or a plain note.</summary>
public enum DockedOrbDoneMark
{
    Done,
    Note,
    Succeeded,
}
