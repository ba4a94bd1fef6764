/*
 * Defines the item kinds and the immutable item record for the island's quick-actions menu. Each
 * item carries a title, switch and check state, enablement, and an optional shortcut, hint, child
 * list, mode and display id. Alias names on both the enum and the record give second names for the
 * same values.
 */
using System.Collections.Generic;
using Cortex.App.Modes;

namespace Cortex.App.Island;

public enum IslandMenuItemKind
{
    Action,
    Toggle,
    Submenu,
    Separator,
    CallStop, CallType, CallDevices, CallChangeMode, CallTurnOffMode, CallStopTask, CallShowLook, CallShowFull,
    StartIn, StartMode, Shrink, StopDictating, TurnOffDesktopMode,
    OpenCortex, PastRuns, AutoRun, WakeWord, WakeStatus, WakeSettingsLink,
    WorkOffline, ResetPosition, PinTo, PinFollowPointer, PinFrontWindow,
    /// <summary>
    /// Each alias shares its target's value, so Fold == Shrink, and a switch cannot have case
    /// labels for both.
    /// </summary>
    Fold = Shrink, Interrupt = CallStop, Typing = CallType, Devices = CallDevices, Switcher = CallChangeMode,
    CallScreen = CallShowFull, Look = CallShowLook, ModeOff = CallTurnOffMode, StopTask = CallStopTask, Modes = StartIn,
    PinAutomatic = PinFrontWindow, PinDisplay = PinTo, Displays = PinTo,
    HideDesktopMode = TurnOffDesktopMode, OpenSettings = OpenCortex, OpenPastRuns = PastRuns, WakeSetUp = WakeSettingsLink,
}

/// <summary>
/// With no arguments besides Kind, an item is an enabled, unchecked, non-switch item with an empty
/// title.
/// </summary>
public sealed record IslandMenuItem(
    IslandMenuItemKind Kind,
    string Title = "",
    bool IsSwitch = false,
    bool Checked = false,
    bool Enabled = true,
    string? Shortcut = null,
    string? Hint = null,
    IReadOnlyList<IslandMenuItem>? Submenu = null,
    CortexMode? Mode = null,
    string? DisplayId = null)
{
    /// <summary>
    /// These read-only aliases only forward to the positional properties and hold no state of their
    /// own.
    /// </summary>
    public bool IsToggle => IsSwitch;
    public bool IsChecked => Checked;
    public bool IsEnabled => Enabled;
    public string? Gesture => Shortcut;
    public IReadOnlyList<IslandMenuItem>? Children => Submenu;

    /// <summary>
    /// A disabled mode item with a hint reads the hint aloud after the title, as "Title, Hint".
    /// </summary>
    public string AccessibleName =>
        Mode is not null && !IsEnabled && Hint is { Length: > 0 } block
            ? Title + ", " + block
            : Title;
}
