/*
 * Tests Work offline from the tray item and from the consent hook. Turning it on also turns
 * desktop control on. Turning it off leaves control on. Switching on logs the reason only once.
 */
using Cortex.App.Settings;

namespace Cortex.Tests.DesktopControl;

public class WorkOfflineTests
{
    [Fact]
    public void The_tray_item_turns_working_offline_on_with_desktop_control_and_back_off_without_it()
    {
        var settings = new InMemoryDesktopControlSettings();
        Assert.False(WorkOfflineMenuItem.For(settings).IsChecked);

        // Toggling on sets WorkOffline and desktop control; toggling again clears only
        // WorkOffline.
        WorkOfflineMenuItem.Toggle(settings);
        Assert.True(WorkOfflineMenuItem.For(settings).IsChecked);
        Assert.True(settings.DesktopControlEnabled);

        WorkOfflineMenuItem.Toggle(settings);
        Assert.False(settings.WorkOffline);
        Assert.True(settings.DesktopControlEnabled);
    }

    [Fact]
    public void Switching_offline_on_turns_desktop_control_on_once_and_says_why()
    {
        var settings = new InMemoryDesktopControlSettings();
        var log = new List<string>();

        // The false switch does nothing. Of the two true switches, only the first logs, since
        // control is already on for the second.
        WorkOfflineConsent.Switching(settings, workOffline: false, log.Add);
        WorkOfflineConsent.Switching(settings, workOffline: true, log.Add);
        WorkOfflineConsent.Switching(settings, workOffline: true, log.Add);

        Assert.True(settings.DesktopControlEnabled);
        Assert.Equal(["[offline] desktop_control on why=work_offline"], log);
    }
}
