namespace Cortex.Core.Sessions.Translate;

/// <summary>
/// One translated line as the call shows it: who said it, what was heard in which language, and
/// what it means in the other; an interim line is still being heard.
/// </summary>
public sealed record TranslateLine(
    string Id,
    bool IsYours,
    string? HeardLanguage,
    string HeardText,
    string? TranslatedLanguage,
    string? TranslatedText,
    bool IsInterim,
    bool IsCortex)
{
    /// <summary>The id the session knows the line's turn by, for a line action.</summary>
    public string ActionId => Id;

    /// <summary>
    /// What the line offers: nothing while it is still heard or the call can't act; otherwise say
    /// it again and clearer, and the other way once it has a translation.
    /// </summary>
    public IReadOnlyList<TranslationLineAction> ActionsWhile(bool canAct)
    {
        if (!canAct || IsInterim) return [];
        return TranslatedText is null
            ? [TranslationLineAction.SayAgain, TranslationLineAction.SayClearer]
            : [TranslationLineAction.SayAgain, TranslationLineAction.TranslateOtherWay, TranslationLineAction.SayClearer];
    }
}
