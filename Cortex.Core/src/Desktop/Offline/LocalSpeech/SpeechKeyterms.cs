namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>
/// The words the speech server is asked to listen out for, with where they came from, so a
/// log line can say whose words they are.
/// </summary>
public sealed record SpeechKeyterms(string Source, IReadOnlyList<string> Terms)
{
    /// <summary>No words asked for.</summary>
    public static readonly SpeechKeyterms None = new("none", []);

    /// <summary>A source's words: blanks dropped, each word once, in order.</summary>
    public static SpeechKeyterms Of(string source, IEnumerable<string> terms)
    {
        var kept = terms.Select(term => term.Trim()).Where(term => term.Length > 0)
            .Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        return kept.Count == 0 ? None : new SpeechKeyterms(source, kept);
    }

    /// <summary>These words, then the other set's words that are not already here.</summary>
    public SpeechKeyterms Then(SpeechKeyterms other)
    {
        if (other.Terms.Count == 0) return this;
        if (Terms.Count == 0) return other;
        return new SpeechKeyterms(Source + "+" + other.Source,
            [.. Terms, .. other.Terms.Where(term => !Terms.Contains(term, StringComparer.OrdinalIgnoreCase))]);
    }

    /// <summary>The set as a log line shows it: its source and how many words.</summary>
    public string Logged => $"keyterms={Source} count={Terms.Count}";
}
