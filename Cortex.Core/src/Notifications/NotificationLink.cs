namespace Cortex.Core.Notifications;

/// <summary>Where clicking a notification leads: a kind of place and, where it has one, the item's id.</summary>
public sealed record NotificationLink(NotificationLinkKind Kind, string? Id)
{
    /// <summary>The approvals list.</summary>
    public static readonly NotificationLink Approvals = new(NotificationLinkKind.Approvals, null);

    /// <summary>One research job.</summary>
    public static NotificationLink Job(string id) => new(NotificationLinkKind.Job, id);

    /// <summary>Starts recording a meeting.</summary>
    public static readonly NotificationLink Meeting = new(NotificationLinkKind.Meeting, null);

    /// <summary>One note.</summary>
    public static NotificationLink Note(string id) => new(NotificationLinkKind.Note, id);

    /// <summary>One briefing.</summary>
    public static NotificationLink Briefing(string id) => new(NotificationLinkKind.Briefing, id);
}
