using Cortex.App.Settings;
using Cortex.Windows.Storage;

namespace Cortex.Windows.Shell;

/// <summary>The shortcut that calls the assistant, kept in the saved settings; a missing or unusable one reads as <see cref="HotkeyChord.Default"/>.</summary>
public static class HotkeyStore
{
    /// <summary>The settings key the chord is saved under.</summary>
    public const string Key = "hotkey";

    public static HotkeyChord Load(JsonSettingsStore settings) =>
        settings.Get<HotkeyChord?>(Key, null) is { IsValid: true } saved ? saved : HotkeyChord.Default;

    public static void Save(JsonSettingsStore settings, HotkeyChord chord) => settings.Set(Key, chord);
}
