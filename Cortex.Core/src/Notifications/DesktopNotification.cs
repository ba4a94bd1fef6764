namespace Cortex.Core.Notifications;

/// <summary>One desktop alert: its kind, its words, and where clicking it leads.</summary>
public sealed record DesktopNotification(NotificationKind Kind, string Title, string Body, NotificationLink? Link);
