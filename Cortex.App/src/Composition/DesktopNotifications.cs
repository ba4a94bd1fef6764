using Cortex.App.Persistence.Features;
using Cortex.App.ViewModels;
using Cortex.Core.Desktop;
using Cortex.Core.Notifications;

namespace Cortex.App.Composition;

/// <summary>
/// The desktop alerts Cortex raises itself: a desktop task that finished after its call, a
/// meeting stopped and its notes ready, a meeting app that could be recorded. Each goes through
/// the notification gate (demo and event modes stay silent, the person's switches decide), and
/// none shows while the main window is in front, where the person already sees it.
/// </summary>
public sealed class DesktopNotifications : IDisposable
{
    private readonly NotificationGate gate;
    private readonly Func<bool> mainWindowActive;
    private readonly INotificationPresenter presenter;
    private readonly Action<string> log;
    private bool signedOut;
    private bool disposed;

    /// <param name="features">The feature stores (as App hands them over).</param>
    /// <param name="preferences">The person's notification switches.</param>
    /// <param name="keyValues">The settings store (as App hands it over).</param>
    /// <param name="shell">The shell, for demo and event locks.</param>
    /// <param name="mainWindowActive">Whether the main window is in front.</param>
    /// <param name="presenter">What puts a notification on screen.</param>
    public DesktopNotifications(FeatureStores features, NotificationPreferences preferences, IKeyValueStore keyValues,
        ShellViewModel shell, Func<bool> mainWindowActive, INotificationPresenter presenter, Action<string> log)
    {
        gate = new NotificationGate(shell, preferences, log);
        this.mainWindowActive = mainWindowActive;
        this.presenter = presenter;
        this.log = log;
    }

    /// <summary>Whether the meeting being stopped is a guided tour's, which raises no alert.</summary>
    public Func<bool>? MeetingStopIsTours { get; set; }

    /// <summary>A desktop task finished after its call had ended.</summary>
    public void ShowOutlivedTask(string callId, string result) =>
        Show(new DesktopNotification(NotificationKind.Desktop, "Your desktop task finished", Shorten(result), null),
            "outlived_task");

    /// <summary>The person stopped a meeting; its notes are being written.</summary>
    public void MeetingStopped(string line)
    {
        signedOut = false;
        if (MeetingStopIsTours?.Invoke() == true)
        {
            return;
        }
        Show(new DesktopNotification(NotificationKind.Desktop, "Meeting stopped", Shorten(line), null), "meeting_stopped");
    }

    /// <summary>A meeting recorded on this PC has its notes; one with notes off only has its recording.</summary>
    public void MeetingNotesReady(string noteId, string title, bool notesOff)
    {
        // A meeting that ends after its owner signed out is not named on screen.
        if (signedOut)
        {
            log("[notify] meeting notes ready after sign-out; not shown");
            return;
        }
        Show(new DesktopNotification(NotificationKind.Desktop,
            notesOff ? "Your meeting recording is saved" : "Your meeting notes are ready",
            title, NotificationLink.Note(noteId)), "meeting_notes");
    }

    /// <summary>A meeting app started: offers to record the meeting, which its link starts.</summary>
    public void ShowMeetingOffer(string app) =>
        Show(new DesktopNotification(NotificationKind.Desktop, "Record this meeting?",
            $"{app} is in a meeting. Open the assistant to take notes.",
            NotificationLink.Meeting), "meeting_offer");

    /// <summary>The person signed out: notes of meetings still finishing are no longer announced.</summary>
    public void SignedOut() => signedOut = true;

    public void Dispose() => disposed = true;

    private void Show(DesktopNotification notification, string what)
    {
        if (disposed || mainWindowActive() || !gate.Allows(notification))
        {
            return;
        }
        log("[notify] " + what + (presenter.Show(notification) ? " shown" : " not shown"));
    }

    private static string Shorten(string text) => text.Length <= 200 ? text : text[..199] + "…";
}
