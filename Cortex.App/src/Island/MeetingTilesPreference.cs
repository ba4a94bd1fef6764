using Cortex.Core.Desktop;

namespace Cortex.App.Island;

/// Whether you are hidden from your own meeting tiles, kept across launches.
public sealed class MeetingTilesPreference(IKeyValueStore store)
{
    public const string Key = "meeting.hide_participants";

    public bool Hidden
    {
        // Anything but exactly "true", including no stored value, reads as not hidden.
        get => store.GetString(Key) == "true";
        set => store.SetString(Key, value ? "true" : "false");
    }
}
