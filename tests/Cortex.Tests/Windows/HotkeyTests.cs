/*
 * Checks how HotkeyStore saves and loads a chord through JsonSettingsStore, and which window
 * messages GlobalHotkey accepts as its press.
 */
using Cortex.App.Settings;
using Cortex.Windows.Shell;
using Cortex.Windows.Storage;

namespace Cortex.Tests.Windows;

public sealed class HotkeyTests : IDisposable
{
    private readonly string folder = Directory.CreateTempSubdirectory("cortex-hotkey-").FullName;

    public void Dispose() => Directory.Delete(folder, true);

    [Fact]
    public void A_saved_chord_is_read_back_and_an_unusable_one_reads_as_the_default()
    {
        var file = Path.Combine(folder, "settings.json");
        var settings = new JsonSettingsStore(file);
        // An empty settings file loads the default chord.
        Assert.Equal(HotkeyChord.Default, HotkeyStore.Load(settings));

        HotkeyStore.Save(settings, new HotkeyChord("K", Ctrl: true, Shift: true));
        // The chord is read through a fresh store on the same file, so it must have reached disk.
        // Its display lists the modifiers before the key.
        Assert.Equal("Ctrl+Shift+K", HotkeyStore.Load(new JsonSettingsStore(file)).Display);

        // A bare K with no modifier is written straight under the key, bypassing Save, and it
        // loads back as the default.
        settings.Set(HotkeyStore.Key, new HotkeyChord("K"));
        Assert.Equal(HotkeyChord.Default, HotkeyStore.Load(settings));
    }

    [Fact]
    public void Only_this_hotkeys_message_counts_as_a_press()
    {
        var hotkey = new GlobalHotkey(0, 1);
        var presses = 0;
        hotkey.Pressed += () => presses++;

        // Only message 0x0312 carrying the same 1 the hotkey was built with counts and raises
        // Pressed. Another value or another message is left unhandled.
        Assert.True(hotkey.TryHandleMessage(0x0312, 1));
        Assert.False(hotkey.TryHandleMessage(0x0312, 2));
        Assert.False(hotkey.TryHandleMessage(0x0100, 1));
        Assert.Equal(1, presses);
    }
}
