using Cortex.App.Pages.Personalize.Notifications;
using Cortex.Core.Notifications;
using Cortex.Windows.Notifications;
using Cortex.Windows.Shell;

namespace Cortex.App.Composition;

/// <summary>
/// The live notifications channel: whether toasts can be shown at all, and a way to the system
/// settings that own the switches that answer no. It is the only place the Notifications
/// sub-page learns about the platform.
/// </summary>
public sealed class ToastChannel(WindowsToasts toasts) : INotificationChannel
{
    /// <summary>Where Windows keeps its notification switches.</summary>
    public const string SettingsUri = "ms-settings:notifications";

    /// <inheritdoc />
    public NotificationAccess Access => toasts.Availability switch
    {
        ToastAvailability.Allowed => NotificationAccess.Allowed,
        ToastAvailability.Disabled => NotificationAccess.Denied,
        _ => NotificationAccess.Unknown,
    };

    /// <inheritdoc />
    public void OpenWindowsSettings() => BrowserLauncher.Open(new Uri(SettingsUri));
}
