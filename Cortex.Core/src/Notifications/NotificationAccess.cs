namespace Cortex.Core.Notifications;

/// <summary>Whether the system lets the app show notifications, and how.</summary>
public enum NotificationAccess
{
    Unknown,
    Allowed,
    /// <summary>The user turned the app's notifications off in Windows Settings.</summary>
    OffInWindowsSettings,
    /// <summary>The system refused the app as a sender.</summary>
    Denied,
    /// <summary>Alerts come from the tray icon instead of system notifications.</summary>
    TrayOnly,
}
