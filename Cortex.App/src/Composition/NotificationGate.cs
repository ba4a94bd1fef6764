using Cortex.App.Shared;
using Cortex.App.ViewModels;
using Cortex.Core.Notifications;

namespace Cortex.App.Composition;

// Whether a desktop notification is allowed to fire, and what clicking one does.
// - demo and event modes stay silent;
// - a click reaching here while either mode is on is dropped - the toast can
//   outlive the mode, and honouring it would be a quiet way back in.
public sealed class NotificationGate(ShellViewModel shell, NotificationPreferences preferences, Action<string> log)
{
    public bool Allows(DesktopNotification notification)
    {
        if (shell.IsDemoLocked || shell.IsEventLocked)
        {
            log($"[notify] dropped in demo mode {notification.Kind}");
            return false;
        }
        // Outside both modes, the per-kind preference decides.
        return preferences.Allows(notification.Kind);
    }

    public void Clicked(NotificationLink link, Action showWindow)
    {
        if (shell.IsDemoLocked || shell.IsEventLocked)
        {
            log("[demo] notification click dropped kind=" + link.Kind.ToString().ToLowerInvariant());
            return;
        }
        showWindow();
        // When the link routes nowhere, the click only brings the window up.
        if (CortexLinks.Route(CortexLinks.For(link)) is { } target)
            shell.Open(target);
    }
}
