using Cortex.Core.Desktop;

namespace Cortex.Core.CallKey;

/// <summary>Whether a tap of the desktop-mode key starts and stops desktop mode, kept across launches. On until it is turned off.</summary>
public sealed class DesktopModeKeyPreference(IKeyValueStore store)
{
    public const string Key = "callkey.desktop_mode_enabled";

    public bool Enabled
    {
        get => store.GetString(Key) != "false";
        set => store.SetString(Key, value ? "true" : "false");
    }
}
