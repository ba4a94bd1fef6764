using Cortex.Wire.Voice;

namespace Cortex.Core.Sessions.Translate;

/// <summary>Lays a session's turns out as lines, naming each side's language from the pair.</summary>
public static class TranslateLines
{
    /// <summary>
    /// One line per turn with words heard. Your turns are heard in your language and translated
    /// into theirs; theirs the other way, in the language detected when the pair detects it.
    /// </summary>
    public static IEnumerable<TranslateLine> For(IReadOnlyList<TranslateTurn> turns, TranslateLanguagePair pair)
    {
        foreach (var turn in turns)
        {
            if (turn.Heard.Length == 0) continue;
            var heard = turn.Language ?? (turn.FromYou ? pair.Yours : pair.Theirs);
            var into = turn.FromYou ? pair.Theirs : pair.Yours;
            yield return new TranslateLine(
                turn.Id,
                turn.FromYou,
                turn.FromCortex ? "Assistant" : Name(heard),
                turn.Heard,
                turn.Translated is null ? null : Name(into),
                turn.Translated,
                !turn.Final,
                turn.FromCortex);
        }
    }

    /// <summary>A code's language name; a detected side with nothing detected yet has none.</summary>
    public static string? Name(string code) =>
        code == TranslateLanguagePair.Detect ? null : TranslationLanguages.Find(code)?.Name ?? code;
}
