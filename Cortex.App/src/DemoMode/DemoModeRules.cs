namespace Cortex.App.DemoMode;

using System;
using Cortex.App.ViewModels;

/// <summary>The pure middle of demo mode: what it may show, and when to give the page back.</summary>
public static class DemoModeRules
{
    /// <summary>
    /// How long the page is left alone before demo mode itself puts it back at the top.
    /// </summary>
    public static readonly TimeSpan IdleBack = TimeSpan.FromSeconds(45);

    /// <summary>
    /// How long the exit button has to be held to leave demo mode.
    /// </summary>
    public static readonly TimeSpan HoldToLeave = TimeSpan.FromSeconds(3);

    /// <summary>
    /// Whether the app may show a page at all: Home always, and the one carve-out the tours need —
    /// the Meeting Notes page, and only while a meeting tour is waiting to record.
    /// </summary>
    public static bool Allows(ShellDestination to, bool isTourMeetingPage) =>
        to == ShellDestination.Home || (to == ShellDestination.Detail && isTourMeetingPage);

    /// <summary>
    /// Whether demo mode may put the page back at the top now: both no one has been here and
    /// nothing has been busy for the idle time, each kept on its own clock.
    /// </summary>
    public static bool LeftAlone(TimeSpan sinceInput, TimeSpan sinceBusy) =>
        sinceInput >= IdleBack && sinceBusy >= IdleBack;

    /// <summary>
    /// Whether the page gets put back at the top now: not already there, and left alone — no one
    /// here, no work going on — for long enough.
    /// </summary>
    public static bool GoesHome(TimeSpan sinceInput, TimeSpan sinceBusy, bool onFront) =>
        !onFront && LeftAlone(sinceInput, sinceBusy);
}
