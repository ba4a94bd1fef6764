namespace Cortex.Core.Appearance.Orb;

/// <summary>The colour of the glow around the orb's rim.</summary>
public enum OrbGlow
{
    Off,
    White,
    Quartz,
    Azure,
    SpringGreen,
    Orange,
    OffWhite,
    Indigo,
    Amber,
    Green,
    Crimson,
}
