namespace Cortex.Core.Notifications;

/// <summary>What a notification opens when it is clicked.</summary>
public enum NotificationLinkKind
{
    /// <summary>A research job's detail.</summary>
    Job,

    /// <summary>The approvals waiting for the person.</summary>
    Approvals,

    /// <summary>A briefing's detail.</summary>
    Briefing,

    /// <summary>The feed, optionally at one item.</summary>
    Feed,

    /// <summary>A note's page.</summary>
    Note,

    /// <summary>A meeting to record, started by the link.</summary>
    Meeting,
}
