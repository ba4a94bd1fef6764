/*
 * Checks how IslandMenu turns an IslandMenuState into rows, and which picks hand the keyboard back
 * on Esc. States start from IslandMenuState.Unbound and override only what a test needs. Items
 * builds the full menu for a panel-up flag, CallItems and OrbItems build parts of it, and rows are
 * compared by the order of their Kind.
 */
using Cortex.App.Island;
using Cortex.App.Modes;
using Cortex.Core.Features.Notetake;

namespace Cortex.Tests.IslandMenu;

/// <summary>The island's menus: the rows for what is true right now, and the keys that close them.</summary>
public sealed class IslandMenuTests
{
    /// <summary>
    /// A call menu that can stop, type and change mode, with a label for turning off its mode; the
    /// other switches are off.
    /// </summary>
    private static readonly IslandCallMenu Call = new(
        CanStop: true, Typing: false, Translating: false, CanType: true, CanChangeMode: true,
        TurnOffMode: "Turn off coding", TurningOff: false, CanChooseDevices: false, CanStopTask: false, CanShowLook: false);

    [Fact]
    public void A_call_with_desktop_mode_on_lists_its_rows_first_then_the_next_calls_modes_and_shrink_only_with_the_panel_up()
    {
        // WorkOffline is not positional, so it is set in the initializer.
        var offline = new ModesEnvironment(TranslateOn: true, MeetingEntry.Closed, DesktopControlOn: true, CodingAgentConnected: true) { WorkOffline = true };
        var state = IslandMenuState.Unbound with
        {
            Call = Call,
            DesktopModeOn = true,
            StartModes = CortexModes.Rows(offline, ModesCall.Idle),
        };

        // The same state is built with the panel both up and down, so only that flag differs.
        var up = App.Island.IslandMenu.Items(panelUp: true, state);
        var down = App.Island.IslandMenu.Items(panelUp: false, state);

        // The call rows and their separator come first, then StartIn, and then Shrink because the
        // panel is up.
        Assert.Equal(
        [
            IslandMenuItemKind.CallStop, IslandMenuItemKind.CallType, IslandMenuItemKind.CallChangeMode,
            IslandMenuItemKind.CallShowFull, IslandMenuItemKind.Separator, IslandMenuItemKind.StartIn,
            IslandMenuItemKind.Shrink, IslandMenuItemKind.TurnOffDesktopMode, IslandMenuItemKind.OpenCortex,
            IslandMenuItemKind.PastRuns, IslandMenuItemKind.AutoRun, IslandMenuItemKind.WakeWord,
            IslandMenuItemKind.WorkOffline, IslandMenuItemKind.ResetPosition,
        ], up.Select(item => item.Kind));
        Assert.DoesNotContain(down, item => item.Kind == IslandMenuItemKind.Shrink);
        var modes = up.Single(item => item.Kind == IslandMenuItemKind.StartIn).Children!;
        // The StartIn children follow CortexModes.Rows in order, and each one is enabled exactly
        // when its row can be picked.
        Assert.Equal(CortexModes.Rows(offline, ModesCall.Idle).Select(row => (row.Mode, row.CanBePicked)),
            modes.Select(item => ((CortexMode)item.Mode!, item.IsEnabled)));
        Assert.Equal("Ctrl+M", up.Single(item => item.Kind == IslandMenuItemKind.Shrink).Gesture);
    }

    [Fact]
    public void The_call_rows_always_close_with_the_full_call_and_a_separator_and_the_orb_keeps_the_calls_turn_off_row()
    {
        // Everything off and no turn-off label leaves only the full-call row and its separator.
        var bare = new IslandCallMenu(false, false, false, false, false, null, false, false, false, false);
        Assert.Equal([IslandMenuItemKind.CallShowFull, IslandMenuItemKind.Separator],
            App.Island.IslandMenu.CallItems(bare).Select(item => item.Kind));

        var translating = App.Island.IslandMenu.CallItems(Call with { Translating = true, Typing = true });
        // Translating hides the type row even while typing, and the change-mode row is titled for
        // languages.
        Assert.DoesNotContain(translating, item => item.Kind == IslandMenuItemKind.CallType);
        Assert.Equal("Change languages", translating.Single(item => item.Kind == IslandMenuItemKind.CallChangeMode).Title);
        Assert.Equal(IslandMenuItemKind.Separator, translating[^1].Kind);

        var orb = App.Island.IslandMenu.OrbItems(IslandMenuState.Unbound with { Call = Call with { TurningOff = true }, DesktopModeOn = true });
        // While the mode is turning off, the orb keeps the turn-off row but disables it.
        Assert.False(orb.Single(item => item.Kind == IslandMenuItemKind.CallTurnOffMode).IsEnabled);
    }

    [Fact]
    public void A_locked_demo_drops_the_switches_but_keeps_the_pin_rows_and_a_stale_pin_follows_the_pointer()
    {
        var state = IslandMenuState.Unbound with
        {
            AtTopEdge = true,
            DemoLocked = true,
            Displays = [new IslandMenuDisplay("d1", "Display 1"), new IslandMenuDisplay("d2", "Display 2")],
            PinnedDisplayId = "gone",
        };

        var items = App.Island.IslandMenu.Items(panelUp: true, state);

        // A locked demo at the top edge keeps only OpenCortex and the PinTo row.
        Assert.Equal([IslandMenuItemKind.OpenCortex, IslandMenuItemKind.PinTo], items.Select(item => item.Kind));
        // Two displays give three children. The pinned id matches neither display, so only the
        // first child is checked, the one the test name calls following the pointer.
        Assert.Equal([true, false, false], items[^1].Children!.Select(item => item.IsChecked));
    }

    [Fact]
    public void Esc_after_a_pick_hands_back_except_from_the_rows_that_open_something_of_their_own()
    {
        // No pick hands back, and so do full call and type while not typing.
        Assert.True(DockedOrbMenuKeys.HandsBack(null, typing: false));
        Assert.True(DockedOrbMenuKeys.HandsBack(IslandMenuItemKind.CallShowFull, typing: false));
        Assert.True(DockedOrbMenuKeys.HandsBack(IslandMenuItemKind.CallType, typing: false));
        Assert.False(DockedOrbMenuKeys.HandsBack(IslandMenuItemKind.CallType, typing: true));
        // The device and wake-settings rows open something of their own, so Esc does not hand back
        // from them.
        Assert.False(DockedOrbMenuKeys.HandsBack(IslandMenuItemKind.CallDevices, typing: false));
        Assert.False(DockedOrbMenuKeys.HandsBack(IslandMenuItemKind.WakeSettingsLink, typing: false));
    }
}
