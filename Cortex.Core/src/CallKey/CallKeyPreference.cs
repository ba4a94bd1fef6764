using Cortex.Core.Desktop;

namespace Cortex.Core.CallKey;

/// <summary>Whether a tap of the call key starts and ends a call, kept across launches. On until it is turned off.</summary>
public sealed class CallKeyPreference(IKeyValueStore store)
{
    public const string Key = "callkey.enabled";

    public bool Enabled
    {
        get => store.GetString(Key) != "false";
        set => store.SetString(Key, value ? "true" : "false");
    }
}
