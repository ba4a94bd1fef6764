namespace Cortex.Core.Notifications;

/// <summary>What the person is looking at when a notification lands.</summary>
/// <param name="WindowActive">The app's window is the active one.</param>
/// <param name="Feed">The feed is on screen.</param>
/// <param name="Detail">The link matching the detail view that is open, or null.</param>
public sealed record Viewing(bool WindowActive, bool Feed, NotificationLink? Detail);
