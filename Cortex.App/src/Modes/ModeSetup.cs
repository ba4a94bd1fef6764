namespace Cortex.App.Modes;

/// <summary>The setting a mode needs before it can start, if any.</summary>
public enum ModeSetup
{
    None,
    DesktopControl,
    CodingAgent,
    OfflineModel,
}
