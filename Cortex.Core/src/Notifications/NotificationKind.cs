namespace Cortex.Core.Notifications;

/// <summary>The kinds of desktop alert, each with its own switch in the preferences.</summary>
public enum NotificationKind
{
    Research,
    Approvals,
    Briefing,
    Threads,

    /// <summary>Alerts from this PC itself (a sound device gone, a desktop task or meeting notes done, a meeting offer); only the master switch governs them.</summary>
    Desktop,
}
