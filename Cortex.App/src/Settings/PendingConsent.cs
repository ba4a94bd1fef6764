namespace Cortex.App.Settings;

/// <summary>Which switch is waiting on the user's consent before it turns on.</summary>
public enum PendingConsent
{
    None,
    DesktopControl,
    AutoRun,
}
