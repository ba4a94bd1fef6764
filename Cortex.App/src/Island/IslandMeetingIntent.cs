using System.Text.RegularExpressions;

namespace Cortex.App.Island;

/// <summary>
/// Decides whether a meeting question is asking Cortex for the meeting's action items.
/// </summary>
/// <remarks>
/// A classifier, not a looser answer: it only chooses which section of the meeting gets
/// read back. It runs on a normalised utterance (punctuation dropped) and never examines
/// the words the person said, so the answer stays rendered from the extracted notes.
/// </remarks>
public static partial class IslandMeetingIntent
{
    // A real ask is short. The nine-word ceiling is what keeps a sentence that merely
    // mentions action items from being treated as a request for them.
    private const int MostWords = 9;

    /// <summary>Whether the question names the action items with nothing else attached.</summary>
    /// <param name="question">The thing the person asked, normalised in advance.</param>
    public static bool AsksForActionItems(string question)
    {
        // Splitting on space, tab and newline with empty entries dropped means runs of whitespace
        // count as no word, so "what are  the action items" counts 5.
        var words = question.Split([' ', '\t', '\n'], StringSplitOptions.RemoveEmptyEntries).Length;
        // An empty or whitespace-only question stops here before either pattern runs. A ten-word
        // sentence that mentions action items returns false.
        if (words == 0 || words > MostWords) return false;
        // Both checks must hold. "who owns the action items" matches Names, but "owns" matches
        // Narrows, so it is false.
        return Names().IsMatch(question) && !Narrows().IsMatch(question);
    }

    // Deliberately strict: the WHOLE action-item request is in the word. This used to also
    // accept any "…'s next step", but a generative model BRIDGES omitted ids inside its own
    // drafted imperatives ("Follow up on the Android release" with the [3]/[1][2] dropped), so
    // those were labelled "<n>'s next step" and dumped into Action items as if every item were
    // somebody's. A reasonable fallback for a rare case, costing every meeting a corrupted section.
    [GeneratedRegex(@"\b(action[\s-]?items?|to[\s-]?do(?:e?s)?(?:\s+list)?)\b", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)]
    private static partial Regex Names();

    // Any word that turns a request for the list into a question about one of the items:
    // which section, who owns it, what it pertains to, when it falls due.
    [GeneratedRegex(@"\b(who|when|why|how|where|does|did|should|owns?|owner|assigned|due|deadline)\b", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)]
    private static partial Regex Narrows();
}
