namespace Cortex.Tests.Personalize;

/// <summary>The system's notification channel, at a fixed access.</summary>
sealed class Toasts(Cortex.Core.Notifications.NotificationAccess access) : Cortex.Core.Notifications.INotificationChannel
{
    public Cortex.Core.Notifications.NotificationAccess Access => access;
    public void OpenWindowsSettings() { }
}

/// <summary>The system browser, remembering what it opened.</summary>
sealed class Browser : Cortex.Core.Features.Connectors.IBrowserOpener
{
    public List<Uri> Opened { get; } = [];
    public void Open(Uri url) => Opened.Add(url);
}
