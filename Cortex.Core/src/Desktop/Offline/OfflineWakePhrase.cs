namespace Cortex.Core.Desktop.Offline;

/// <summary>
/// The rule that a spoken command counts only after the wake phrase: the phrase opening an
/// utterance (heard within a tolerance, since recognizers mishear names) makes the rest of it the
/// command, and the phrase said alone makes the next utterance the command.
/// </summary>
public sealed class OfflineWakePhrase
{
    private readonly string[] _phrase;

    private OfflineWakePhrase(string phrase, double tolerance)
    {
        Phrase = phrase;
        Tolerance = tolerance;
        _phrase = OfflineCommands.Words(phrase).Split(' ', StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>The wake phrase.</summary>
    public string Phrase { get; }

    /// <summary>The share of the phrase's letters that may be misheard (0..1).</summary>
    public double Tolerance { get; }

    /// <summary>
    /// Only the wake phrase is evidence of address: with the mic open for hours, words without it
    /// are not taken as a command.
    /// </summary>
    public static OfflineWakePhrase Alone(string phrase, double tolerance) => new(phrase, tolerance);

    /// <summary>
    /// The command after the wake phrase that opens <paramref name="heard"/>: empty when the phrase
    /// was said alone, null when the utterance does not open with it.
    /// </summary>
    public string? CommandAfter(string heard)
    {
        var words = OfflineCommands.Words(heard).Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (_phrase.Length == 0 || words.Length < _phrase.Length) return null;
        var said = string.Join(' ', words.Take(_phrase.Length));
        var wanted = string.Join(' ', _phrase);
        if (Distance(said, wanted) > Tolerance * wanted.Length) return null;
        return string.Join(' ', words.Skip(_phrase.Length));
    }

    /// <summary>Levenshtein distance between two strings.</summary>
    private static int Distance(string a, string b)
    {
        var previous = new int[b.Length + 1];
        var current = new int[b.Length + 1];
        for (var j = 0; j <= b.Length; j++) previous[j] = j;
        for (var i = 1; i <= a.Length; i++)
        {
            current[0] = i;
            for (var j = 1; j <= b.Length; j++)
            {
                var cost = a[i - 1] == b[j - 1] ? 0 : 1;
                current[j] = Math.Min(Math.Min(current[j - 1] + 1, previous[j] + 1), previous[j - 1] + cost);
            }
            (previous, current) = (current, previous);
        }
        return previous[b.Length];
    }
}
