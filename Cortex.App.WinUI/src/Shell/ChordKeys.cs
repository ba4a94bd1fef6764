using Cortex.App.Settings;
using Microsoft.UI.Input;
using Windows.System;
using Windows.UI.Core;

namespace Cortex.App.Shell;

/// Turns a key press into a shortcut chord: the key with the modifiers held at that moment.
public static class ChordKeys
{
    /// The chord a press makes, or null while the press is a modifier alone (the chord is not finished).
    public static HotkeyChord? Read(VirtualKey key)
    {
        if (key is VirtualKey.Control or VirtualKey.LeftControl or VirtualKey.RightControl
            or VirtualKey.Menu or VirtualKey.LeftMenu or VirtualKey.RightMenu
            or VirtualKey.Shift or VirtualKey.LeftShift or VirtualKey.RightShift
            or VirtualKey.LeftWindows or VirtualKey.RightWindows)
            return null;

        return new HotkeyChord(
            Name(key),
            Ctrl: Down(VirtualKey.Control),
            Alt: Down(VirtualKey.Menu),
            Shift: Down(VirtualKey.Shift),
            Win: Down(VirtualKey.LeftWindows) || Down(VirtualKey.RightWindows));
    }

    /// "A", "7", "F5", "Space": a digit key is named by its digit, every other key by its VirtualKey name.
    private static string Name(VirtualKey key) => key switch
    {
        >= VirtualKey.Number0 and <= VirtualKey.Number9 => (key - VirtualKey.Number0).ToString(),
        _ => key.ToString(),
    };

    private static bool Down(VirtualKey key) =>
        InputKeyboardSource.GetKeyStateForCurrentThread(key).HasFlag(CoreVirtualKeyStates.Down);
}
