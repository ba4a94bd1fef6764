namespace Cortex.Core.Sessions.Translate;

/// <summary>The words a translation call is described in.</summary>
public static class TranslateCopy
{
    public const string PillTitle = "Translating";
    public const string ChangeLanguages = "Change languages";
    public const string Repeat = "Repeat";
    public const string RepeatHint = "Say the last translation again";
    public const string Stop = "Stop";
    public const string StopA11y = "Stop translating";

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
