using Cortex.Core.CallKey;

namespace Cortex.Windows.Shell;

/// <summary>What Windows itself does with a key, for the warnings before a key takes a tap job.</summary>
public sealed class WindowsTapKeyUses : ITapKeySystemUse
{
    public IReadOnlyList<string> UsesOf(BoundKey key, TapKey role) => key.Code switch
    {
        0x5B or 0x5C => ["opens the Start menu"],
        0x5D => ["opens the menu of the item in focus"],
        0xA5 => ["types accented letters on some keyboards (AltGr)"],
        0xA4 or 0x12 => ["opens a window's menu when pressed alone"],
        0x14 => ["turns capital letters on and off"],
        0x90 => ["turns the number pad on and off"],
        0x2C => ["takes a screenshot"],
        0x1B or 0x09 or 0x0D or 0x20 or 0x08 => ["is used for typing in every app"],
        _ => [],
    };
}
