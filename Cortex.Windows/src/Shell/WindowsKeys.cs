using Cortex.Core.CallKey;

namespace Cortex.Windows.Shell;

/// <summary>
/// Windows key codes as the tap keys see them: the default binding, the sided code of a shared
/// modifier code, and a key's name as a person reads it.
/// </summary>
public static class WindowsKeys
{
    /// <summary>The platform name stored with each Windows key.</summary>
    public const string Platform = "windows";

    private const uint Shift = 0x10;
    private const uint Control = 0x11;
    private const uint Menu = 0x12;
    private const uint LeftShift = 0xA0;
    private const uint RightShift = 0xA1;
    private const uint LeftControl = 0xA2;
    private const uint RightControl = 0xA3;
    private const uint LeftMenu = 0xA4;
    private const uint RightMenu = 0xA5;
    private const uint RightShiftScanCode = 0x36;

    /// <summary>Right Ctrl calls, Right Alt dictates, Right Shift is desktop mode.</summary>
    public static readonly TapKeyBinding Defaults = new(Key(RightControl), Key(RightMenu), Key(RightShift));

    /// <summary>
    /// The left or right code for a shared Shift, Ctrl or Alt code, told by the scan code (Shift)
    /// or the extended flag (Ctrl, Alt); any other code as it is.
    /// </summary>
    public static uint SideOf(uint virtualKey, uint scanCode, bool extended) => virtualKey switch
    {
        Shift => scanCode == RightShiftScanCode ? RightShift : LeftShift,
        Control => extended ? RightControl : LeftControl,
        Menu => extended ? RightMenu : LeftMenu,
        _ => virtualKey,
    };

    /// <summary>The key with this code, named.</summary>
    public static BoundKey Key(uint virtualKey) => new(Platform, (int)virtualKey, Label(virtualKey));

    private static string Label(uint vk) => vk switch
    {
        LeftShift => "Left Shift",
        RightShift => "Right Shift",
        LeftControl => "Left Ctrl",
        RightControl => "Right Ctrl",
        LeftMenu => "Left Alt",
        RightMenu => "Right Alt",
        Shift => "Shift",
        Control => "Ctrl",
        Menu => "Alt",
        0x5B => "Left Windows",
        0x5C => "Right Windows",
        0x5D => "Menu",
        0x08 => "Backspace",
        0x09 => "Tab",
        0x0D => "Enter",
        0x13 => "Pause",
        0x14 => "Caps Lock",
        0x1B => "Esc",
        0x20 => "Space",
        0x21 => "Page Up",
        0x22 => "Page Down",
        0x23 => "End",
        0x24 => "Home",
        0x25 => "Left",
        0x26 => "Up",
        0x27 => "Right",
        0x28 => "Down",
        0x2C => "Print Screen",
        0x2D => "Insert",
        0x2E => "Delete",
        0x90 => "Num Lock",
        0x91 => "Scroll Lock",
        >= 0x30 and <= 0x39 => ((char)vk).ToString(),
        >= 0x41 and <= 0x5A => ((char)vk).ToString(),
        >= 0x60 and <= 0x69 => $"Num {vk - 0x60}",
        >= 0x70 and <= 0x87 => $"F{vk - 0x6F}",
        _ => $"Key {vk}",
    };
}
