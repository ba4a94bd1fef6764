using Cortex.App.Settings;
using Microsoft.UI.Input;
using Windows.System;
using Windows.UI.Core;

namespace Cortex.App.Shared;

/// <summary>Reads a hotkey chord from a key-down: the key with the modifiers held at that moment.</summary>
public static class ChordKeys
{
    /// <summary>Null for a modifier on its own, so a capture waits for the chord's key.</summary>
    public static HotkeyChord? Read(VirtualKey key)
    {
        if (IsModifier(key))
            return null;
        return new HotkeyChord(
            Name(key),
            Ctrl: Down(VirtualKey.Control),
            Alt: Down(VirtualKey.Menu),
            Shift: Down(VirtualKey.Shift),
            Win: Down(VirtualKey.LeftWindows) || Down(VirtualKey.RightWindows));
    }

    private static bool Down(VirtualKey key) =>
        InputKeyboardSource.GetKeyStateForCurrentThread(key).HasFlag(CoreVirtualKeyStates.Down);

    private static bool IsModifier(VirtualKey key) => key is
        VirtualKey.Control or VirtualKey.LeftControl or VirtualKey.RightControl or
        VirtualKey.Menu or VirtualKey.LeftMenu or VirtualKey.RightMenu or
        VirtualKey.Shift or VirtualKey.LeftShift or VirtualKey.RightShift or
        VirtualKey.LeftWindows or VirtualKey.RightWindows;

    /// <summary>The key as the chord names it: "Space", "A", "5", "F5".</summary>
    private static string Name(VirtualKey key) => key switch
    {
        >= VirtualKey.Number0 and <= VirtualKey.Number9 => ((char)key).ToString(),
        _ => key.ToString(),
    };
}
