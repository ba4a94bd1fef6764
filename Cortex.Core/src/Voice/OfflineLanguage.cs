using Cortex.Wire.Voice;

namespace Cortex.Core.Voice;

/// <summary>Names a language for offline lines.</summary>
public static class OfflineLanguage
{
    /// <summary>The listed English name ("es" gives "Spanish"); the tag itself when it isn't listed.</summary>
    public static string Name(string tag) =>
        TranslationLanguages.Language(tag) is { } code && TranslationLanguages.Find(code) is { } info
            ? info.Name
            : tag;
}
