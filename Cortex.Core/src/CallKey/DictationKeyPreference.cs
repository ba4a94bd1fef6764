using Cortex.Core.Desktop;

namespace Cortex.Core.CallKey;

/// <summary>Whether the dictation key held is push to talk, kept across launches. On until it is turned off.</summary>
public sealed class DictationKeyPreference(IKeyValueStore store)
{
    public const string Key = "callkey.dictation_enabled";

    public bool Enabled
    {
        get => store.GetString(Key) != "false";
        set => store.SetString(Key, value ? "true" : "false");
    }
}
