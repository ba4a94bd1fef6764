/*
 * Checks the demo-mode rules: which shell pages may be shown in demo mode, and when an open page
 * goes back home by itself.
 */
using Cortex.App.DemoMode;
using Cortex.App.ViewModels;

namespace Cortex.Tests.DemoMode;

public class DemoModeRulesTests
{
    [Fact]
    public void Demo_mode_shows_home_and_only_the_tour_meeting_page()
    {
        Assert.True(DemoModeRules.Allows(ShellDestination.Home, isTourMeetingPage: false));
        Assert.True(DemoModeRules.Allows(ShellDestination.Detail, isTourMeetingPage: true));
        Assert.False(DemoModeRules.Allows(ShellDestination.Detail, isTourMeetingPage: false));
        Assert.False(DemoModeRules.Allows(ShellDestination.Personalize, isTourMeetingPage: true));
    }

    [Fact]
    public void The_page_goes_home_only_when_left_alone_on_both_clocks()
    {
        // IdleBack is given as the idle time on both clocks, so the page is exactly at its limit.
        // The page being in front, or only five seconds on either clock, keeps it from going home.
        var idle = DemoModeRules.IdleBack;
        Assert.True(DemoModeRules.GoesHome(idle, idle, onFront: false));
        Assert.False(DemoModeRules.GoesHome(idle, idle, onFront: true));
        Assert.False(DemoModeRules.GoesHome(idle, TimeSpan.FromSeconds(5), onFront: false));
        Assert.False(DemoModeRules.GoesHome(TimeSpan.FromSeconds(5), idle, onFront: false));
    }
}
