namespace Cortex.App.Theme;

/// <summary>Where the pointer is with respect to the orb: away from it, over it, or pressing it.</summary>
public enum OrbPointer
{
    Away,
    Over,
    Down,
}
