/*
 * Exercises NotificationGate, which decides from the preferences and the shell whether a desktop
 * notification may show. It also turns a click on a notification into shell navigation plus a call
 * to the given show action. Preferences carry a master switch and per-kind switches, and the event
 * lock and demo mode override both. Every drop is reported through the log delegate, which the
 * last assert reads in order.
 */
using Cortex.App.Composition;
using Cortex.App.ViewModels;
using Cortex.Core.Notifications;
using Cortex.Tests.CallSession;
using Cortex.Tests.Modes;

namespace Cortex.Tests.Shell;

/// <summary>Which alerts may show, and where a click on one leads.</summary>
public sealed class NotificationGateTests
{
    [Fact]
    public async Task Alerts_follow_their_switches_and_a_click_opens_its_place_unless_a_demo_or_event_holds_the_window()
    {
        await using var rig = new CallRig();
        var shell = ShellNavigationTests.Shell(rig);
        var preferences = new NotificationPreferences(new MemoryStore());
        var log = new List<string>();
        var gate = new NotificationGate(shell, preferences, log.Add);
        var research = new DesktopNotification(NotificationKind.Research, "Research done", "Your report is ready", NotificationLink.Job("42"));
        var shown = 0;

        Assert.True(gate.Allows(research));
        preferences.Research = false;
        Assert.False(gate.Allows(research));
        preferences.Research = true;
        preferences.Enabled = false;
        // The master switch wins over a kind's own switch: Approvals is still on, yet nothing is
        // allowed while Enabled is false.
        Assert.False(gate.Allows(research with { Kind = NotificationKind.Approvals }));
        preferences.Enabled = true;

        gate.Clicked(NotificationLink.Job("42"), () => shown++);
        Assert.Equal((1, ShellDestination.Detail, "job 42"), (shown, shell.Destination, shell.Detail));
        gate.Clicked(NotificationLink.Approvals, () => shown++);
        // The approvals link names no one approval: it opens Recent, which lists the pending ones.
        Assert.Equal((2, ShellDestination.Recent), (shown, shell.Destination));

        // While the event lock holds the window, an alert whose switches are all on is still
        // refused. The first expected log line records that refusal.
        shell.IsEventLocked = true;
        Assert.False(gate.Allows(research));
        shell.IsEventLocked = false;
        shell.DemoAllows = (_, _) => true;
        // Once demo mode holds the window, a click is dropped before it reaches the show action,
        // so shown stays at 2 and the log names the briefing kind.
        gate.Clicked(NotificationLink.Briefing("b1"), () => shown++);
        Assert.Equal(2, shown);
        Assert.Equal(["[notify] dropped in demo mode Research", "[demo] notification click dropped kind=briefing"], log);
    }
}
