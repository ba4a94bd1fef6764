namespace Cortex.Core.Notifications;

/// <summary>Puts a desktop notification in front of the person.</summary>
public interface INotificationPresenter
{
    /// <summary>False when this presenter could not show it.</summary>
    bool Show(DesktopNotification notification);
}
