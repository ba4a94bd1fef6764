using Cortex.Core.Desktop;

namespace Cortex.Core.Desktop.PushToTalk;

/// <summary>Whether a quick tap of the dictation key keeps the microphone open (hands-free), kept
/// across launches. On until it is turned off.</summary>
public sealed class HandsFreePreference(IKeyValueStore store)
{
    public const string Key = "dictation.hands_free";

    public bool Enabled
    {
        // Anything but exactly "false", including no stored value, reads as on.
        get => store.GetString(Key) != "false";
        set => store.SetString(Key, value ? "true" : "false");
    }
}
