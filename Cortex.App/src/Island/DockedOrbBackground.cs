namespace Cortex.App.Island;

/// <summary>The band of the desktop under the rest orb: dark or light.</summary>
public enum DockedOrbBackground
{
    Dark,
    Light,
}
