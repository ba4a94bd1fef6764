namespace Cortex.Wire;

/// <summary>The desktop a chord or a tool list is meant for.</summary>
public enum DesktopPlatform
{
    Windows,
    Mac,
    Linux,
}
