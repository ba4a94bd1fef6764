namespace Cortex.Core.Desktop;

/// <summary>The user's desktop control switch, kept in the settings store.</summary>
public sealed class DesktopSettings(IKeyValueStore store)
{
    const string ControlKey = "desktop.control_enabled";

    public bool DesktopControlEnabled
    {
        get => store.GetString(ControlKey) == "true";
        set => store.SetString(ControlKey, value ? "true" : "false");
    }
}
