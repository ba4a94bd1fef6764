namespace Cortex.Core.Sessions.Translate;

/// <summary>The words a translation call is described in.</summary>
public static class TranslateCopy
{
    /// <summary>
    /// The pair, placed after "Translating": " · English ↔ Spanish". A side still detecting reads
    /// "any language"; one detected reads its language, marked "(detected)".
    /// </summary>
    public static string PlaceSuffix(TranslateLanguagePair pair, bool detected) =>
        $" · {Side(pair.Yours, false)} ↔ {Side(pair.Theirs, detected)}";

    /// <summary>The tip while translating: "Translating English ↔ Spanish".</summary>
    public static string On(TranslateLanguagePair pair, bool detected) =>
        $"Translating {Side(pair.Yours, false)} ↔ {Side(pair.Theirs, detected)}";

    private static string Side(string code, bool detected) =>
        code == TranslateLanguagePair.Detect
            ? "any language"
            : (TranslateLines.Name(code) ?? code) + (detected ? " (detected)" : "");
}
