namespace Cortex.Core.Notifications;

/// <summary>The platform's notification channel: whether it may show, and its settings page.</summary>
public interface INotificationChannel
{
    NotificationAccess Access { get; }

    void OpenWindowsSettings();
}
