namespace Cortex.Core.Notifications;

/// <summary>The kinds of desktop alert, each with its own switch in the preferences.</summary>
public enum NotificationKind
{
    Research,
    Approvals,
    Briefing,
    Threads,
}
