/*
 * Checks that WindowsKeys.SideOf splits a key code shared by both sides of the keyboard into a
 * left or right key, using the scan code and the extended flag.
 */
using Cortex.Windows.Shell;

namespace Cortex.Tests.Windows;

public sealed class WindowsKeysTests
{
    [Fact]
    public void A_shared_modifier_code_is_told_apart_by_side_and_named()
    {
        // The extended flag selects Right Alt here, while Right Shift comes from its scan code
        // with no flag. A code without sides still names F5.
        Assert.Equal("Right Alt", WindowsKeys.Key(WindowsKeys.SideOf(0x12, 0x38, extended: true)).Label);
        Assert.Equal("Left Ctrl", WindowsKeys.Key(WindowsKeys.SideOf(0x11, 0x1D, extended: false)).Label);
        Assert.Equal("Right Shift", WindowsKeys.Key(WindowsKeys.SideOf(0x10, 0x36, extended: false)).Label);
        Assert.Equal("F5", WindowsKeys.Key(WindowsKeys.SideOf(0x74, 0x3F, extended: false)).Label);
        // The default dictation key must match key 0xA5.
        Assert.True(WindowsKeys.Defaults.Dictation.IsSameKey(WindowsKeys.Key(0xA5)));
    }
}
