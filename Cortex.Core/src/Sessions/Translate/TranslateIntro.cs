using Cortex.Core.Desktop;

namespace Cortex.Core.Sessions.Translate;

/// <summary>Whether a translation opens by introducing the assistant to the other side; on unless turned off.</summary>
public static class TranslateIntro
{
    public const string Key = "translate.intro";

    public static bool IsOn(IKeyValueStore? store) => store?.GetString(Key) != "off";

    public static void Set(IKeyValueStore? store, bool on) => store?.SetString(Key, on ? "on" : "off");
}
