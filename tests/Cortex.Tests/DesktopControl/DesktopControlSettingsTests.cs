/*
 * Drives DesktopControlSettingsViewModel over in-memory settings and reads results back from both
 * the pane and the store. The tests cover several behaviours: turning control on waits for
 * consent, the method menu writes the chosen method, and a hotkey is accepted only while
 * capturing. They also cover a failed access check, a parked task resuming once control is on, and
 * the vision status line. Start over resets the switches.
 */
using Cortex.App.Settings;
using Cortex.Core.Desktop;
using Cortex.Core.Desktop.Method;

namespace Cortex.Tests.DesktopControl;

public class DesktopControlSettingsTests
{
    /// <summary>
    /// This support is shared by the tests that assert the method menu and the vision line.
    /// </summary>
    private static readonly DesktopMethodSupport Support = new(IndexByDefault: true);

    [Fact]
    public void Desktop_control_turns_on_only_after_consent_and_the_method_menu_stores_the_choice()
    {
        var settings = new InMemoryDesktopControlSettings { DesktopMethodSupport = Support };
        var pane = new DesktopControlSettingsViewModel(settings, _ => { });

        // Turning the switch on only records a pending consent; the store stays off until
        // ConfirmConsentCommand runs.
        pane.DesktopControlEnabled = true;
        Assert.False(settings.DesktopControlEnabled);
        Assert.Equal(PendingConsent.DesktopControl, pane.PendingConsentKind);

        pane.ConfirmConsentCommand.Execute(null);
        Assert.True(settings.DesktopControlEnabled);
        Assert.False(pane.HasPendingConsent);

        // The menu's labels and their order are checked exactly, so adding or renaming a method
        // changes this list.
        Assert.Equal(["Claude vision (recommended)", "Automatic", "Element index", "Element index + live observer", "Classic", "Vision (UI-TARS, local)"],
            pane.MethodChoices);
        pane.MethodChoice = "Element index";
        Assert.Equal(DesktopMethod.ElementIndex, settings.DesktopMethod);
        Assert.StartsWith("Reads the app's accessibility tree", pane.MethodDetail);

        // Turning it off needs no consent.
        pane.DesktopControlEnabled = false;
        Assert.False(settings.DesktopControlEnabled);
    }

    [Fact]
    public void A_hotkey_is_rebound_only_while_capturing_and_only_when_it_is_allowed()
    {
        var settings = new InMemoryDesktopControlSettings();
        var taken = new HotkeyChord("K", Ctrl: true);
        settings.TakenChords.Add(taken);
        var pane = new DesktopControlSettingsViewModel(settings, _ => { });

        // Before BeginRebindCommand the pane is not capturing, so even an allowed Ctrl chord comes
        // back Invalid.
        Assert.Equal(HotkeyRebindResult.Invalid, pane.SubmitChord(new HotkeyChord("J", Ctrl: true)));

        pane.BeginRebindCommand.Execute(null);
        // Shift alone is not a modifier that counts; the refusal message in HotkeyMessage names
        // the keys that do.
        Assert.Equal(HotkeyRebindResult.Invalid, pane.SubmitChord(new HotkeyChord("J", Shift: true)));
        Assert.Equal("Add Ctrl, Alt or Win to the key.", pane.HotkeyMessage);
        // A chord already in TakenChords is refused as ChordTaken, and capturing continues so
        // another chord can be tried.
        Assert.Equal(HotkeyRebindResult.ChordTaken, pane.SubmitChord(taken));
        Assert.True(pane.IsCapturingHotkey);

        // An allowed, free chord ends capturing. The display lists Ctrl before Alt, then the key.
        Assert.Equal(HotkeyRebindResult.Rebound, pane.SubmitChord(new HotkeyChord("J", Ctrl: true, Alt: true)));
        Assert.False(pane.IsCapturingHotkey);
        Assert.Equal("Ctrl+Alt+J", pane.HotkeyDisplay);
    }

    [Fact]
    public void A_failed_access_check_shows_an_alert_and_leaves_the_check_available()
    {
        var settings = new InMemoryDesktopControlSettings();
        // The access probe throws. The pane shows its generic message instead and keeps the check
        // available.
        settings.Setup = new DesktopSetup(
            () => Task.FromException<DesktopAccess>(new InvalidOperationException("capture failed")),
            () => settings.DesktopControlEnabled,
            _ => Task.CompletedTask);
        var pane = new DesktopControlSettingsViewModel(settings, _ => { });

        pane.CheckDesktopAccessCommand.Execute(null);

        Assert.Equal("The task could not continue. Check desktop access and try the task again.", pane.DesktopAccessDetail);
        Assert.True(pane.CanCheckDesktopAccess);
    }

    [Fact]
    public void A_parked_task_continues_once_control_is_on_and_access_is_found()
    {
        var settings = new InMemoryDesktopControlSettings();
        var ran = new List<string>();
        settings.Setup = new DesktopSetup(
            () => Task.FromResult(DesktopControlText.WindowsAccess(captureSupported: true)),
            () => settings.DesktopControlEnabled,
            goal => { ran.Add(goal); return Task.CompletedTask; });
        var pane = new DesktopControlSettingsViewModel(settings, _ => { });
        // The goal is parked before the check. With control still off, the check asks for control
        // first and the task cannot continue.
        settings.Setup.Park("file the expenses");

        pane.CheckDesktopAccessCommand.Execute(null);
        Assert.False(pane.CanContinueSetupTask);
        Assert.Equal("Turn on Desktop Control first.", pane.DesktopAccessDetail);

        // Setting the store alone flips CanContinueSetupTask, because the setup reads
        // DesktopControlEnabled through its second delegate.
        settings.DesktopControlEnabled = true;
        Assert.True(pane.CanContinueSetupTask);
        pane.ContinueSetupTaskCommand.Execute(null);

        // Continuing hands the parked goal once to the third delegate and clears it from the pane.
        Assert.Equal(["file the expenses"], ran);
        Assert.False(pane.HasSetupTask);
    }

    [Fact]
    public void The_vision_line_shows_its_download_and_the_pending_switch_and_a_started_over_pane_forgets_the_switches()
    {
        var settings = new InMemoryDesktopControlSettings
        {
            DesktopMethodSupport = Support,
            Vision = new VisionStatus(VisionPhase.Downloading, 4_000_000_000, 0.5),
            VisionPending = true,
            DesktopControlEnabled = true,
            AutoRun = true,
        };
        var pane = new DesktopControlSettingsViewModel(settings, _ => { });

        Assert.Equal("Downloading UI-TARS… 50% The assistant switches to Vision when it's ready.", pane.VisionLine);

        // Start over is two steps. Only after the confirm are desktop control and auto-run both
        // off.
        pane.StartOverCommand.Execute(null);
        pane.ConfirmStartOverCommand.Execute(null);
        Assert.False(settings.DesktopControlEnabled);
        Assert.False(pane.AutoRun);
    }
}
