namespace Cortex.Windows.Notifications;

/// <summary>Whether Windows lets this app's toasts through.</summary>
public enum ToastAvailability
{
    /// <summary>Not known: not registered yet, or Windows did not say.</summary>
    Unknown,

    Allowed,

    /// <summary>Turned off for this app or for all apps, by the person or by policy.</summary>
    Disabled,
}
