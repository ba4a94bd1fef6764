using Cortex.Core.Desktop;

namespace Cortex.Core.Notifications;

/// <summary>
/// The user's notification switches, kept on this device: the master switch and one per kind of
/// alert. Every switch starts on.
/// </summary>
public sealed class NotificationPreferences
{
    private readonly IKeyValueStore store;

    public NotificationPreferences(IKeyValueStore store) => this.store = store;

    public bool Enabled { get => Get("notifications.enabled"); set => Put("notifications.enabled", value); }

    public bool Research { get => Get("notifications.research"); set => Put("notifications.research", value); }

    public bool Approvals { get => Get("notifications.approvals"); set => Put("notifications.approvals", value); }

    public bool Briefing { get => Get("notifications.briefing"); set => Put("notifications.briefing", value); }

    public bool Threads { get => Get("notifications.threads"); set => Put("notifications.threads", value); }

    /// <summary>Whether an alert of this kind may show: the master switch and the kind's own.</summary>
    public bool Allows(NotificationKind kind) => Enabled && kind switch
    {
        NotificationKind.Research => Research,
        NotificationKind.Approvals => Approvals,
        NotificationKind.Briefing => Briefing,
        NotificationKind.Desktop => true,
        _ => Threads,
    };

    private bool Get(string key) => store.GetString(key) != "false";

    private void Put(string key, bool value) => store.SetString(key, value ? "true" : "false");
}
