using Cortex.Core.Desktop.Offline.LocalSpeech;

namespace Cortex.App.Modes.Tour;

/// <summary>Works out which words of what was said never reached the window.</summary>
/// <remarks>
/// The recognizer's words are aligned with the words that landed, and the longest agreement
/// in order counts as shared. A spoken word outside that agreement is marked dropped, with
/// whatever landed in the same gap offered beside it.
///
/// **Alignment, not position.** Words are compared after keeping letters and digits only,
/// lowercased — so punctuation, casing, and the symbols a writing mode puts in are not
/// mistaken for lost words.
///
/// Refused rather than shown when there is nothing to compare or nothing was lost: no
/// spoken words, more than <see cref="MaxWords"/> on either side, or every word shared.</remarks>
public static class ModeTourCleanup
{
    /// <summary>Longest speech or landing looked at; longer is left to the ordinary answer.</summary>
    private const int MaxWords = 200;

    /// <summary>
    /// What was said and what reached the window, word by word. Null when there is nothing
    /// to show: no spoken words, more than <see cref="MaxWords"/> on either side, or no
    /// word dropped at all.
    /// </summary>
    public static IReadOnlyList<ModeTourWord>? Dropped(string heard, string landed)
    {
        // A null separator splits on any whitespace, and RemoveEmptyEntries drops the empty pieces
        // that runs of spaces or line breaks would leave.
        var said = heard.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries);
        // Landed words that are only symbols or punctuation are discarded before aligning, so a
        // writing mode's inserted marks never open a gap. Spoken words keep their empty keys, so
        // their indices still match the returned list.
        var typed = landed.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries)
            .Where(word => Key(word).Length > 0)
            .ToArray();
        var keptKeys = typed.Select(Key).ToArray();
        // The cap bounds the alignment table at 201 by 201 cells.
        if (said.Length == 0 || said.Length > MaxWords || keptKeys.Length > MaxWords) return null;

        var keys = said.Select(Key).ToArray();
        var (inBoth, keptShared) = Shared(keys, keptKeys);
        // What the host put where the recognizer's words went missing. Only dropped words
        // get one, so the card never offers a correction of what was not lost.
        var fixes = Fixes(keys, inBoth, keptShared, typed);
        // A spoken word with an empty key is never marked dropped. A dropped filler sound is still
        // marked, but it gets no fix.
        var words = said.Select((word, i) => new ModeTourWord(word, keys[i].Length > 0 && !inBoth[i], fixes.GetValueOrDefault(i))).ToList();
        // Every word arrived: nothing to show.
        return words.Any(word => word.Dropped) ? words : null;
    }

    /// <summary>
    /// What the host put where the recognizer dropped something — the right column of each
    /// chip, so the card shows what arrived instead of what went missing.
    /// </summary>
    /// <remarks>
    /// Each gap between shared words pairs its dropped spoken words with the landed words
    /// that were not shared. The runs can differ in length when the writing joined or split
    /// the speech — "text to speech" becomes "TTS" — so a dropped word may have no partner.
    /// </remarks>
    private static Dictionary<int, string> Fixes(string[] keys, bool[] inBoth, bool[] keptShared, string[] typed)
    {
        var fixes = new Dictionary<int, string>();
        // Each pass handles one gap, then steps both indices past the shared pair that ends it.
        // The `<=` makes one more pass run for the gap after the last shared word. Example: keys
        // [a, x, b] and typed [a, y, b] give fixes {1: "y"}.
        for (int said = 0, have = 0; said <= keys.Length && have <= typed.Length; said++, have++)
        {
            var dropped = new List<int>();
            for (; said < keys.Length && !inBoth[said]; said++)
                if (keys[said].Length > 0 && !FillerSounds.Contains(keys[said])) dropped.Add(said);
            var landed = new List<int>();
            while (have < typed.Length && !keptShared[have]) landed.Add(have++);
            // Paired from the end of each gap, so the words nearest the next shared word
            // match up.
            for (int dropAt = dropped.Count - 1, landAt = landed.Count - 1; dropAt >= 0 && landAt >= 0; dropAt--, landAt--)
                fixes[dropped[dropAt]] = typed[landed[landAt]];
        }
        return fixes;
    }

    /// <summary>
    /// Noises a speech-to-text model inserts where a speaker trailed off. Dropping one of
    /// these is not losing what was said, so none of them is given a right column.
    /// </summary>
    private static readonly HashSet<string> FillerSounds = new(StringComparer.Ordinal)
    {
        "um", "uh", "er", "ah", "hmm", "mm", "mhm", "like"
    };

    /// <summary>One canonical form per word: letters and digits only, lowercased.</summary>
    private static string Key(string word)
    {
        var key = new System.Text.StringBuilder(word.Length);
        foreach (var letter in word)
            if (char.IsLetterOrDigit(letter)) key.Append(char.ToLowerInvariant(letter));
        return key.ToString();
    }

    /// <summary>
    /// Which words of the speech have a match in the landing, one flag per speech index and
    /// one flag per landed index. The longest agreement, order kept — anything else credits
    /// the same word twice.
    /// </summary>
    private static (bool[] SpeechKept, bool[] LandingKept) Shared(string[] said, string[] kept)
    {
        // LCS length for every pair of prefixes, then walked back to the words themselves.
        var lengths = new int[said.Length + 1, kept.Length + 1];
        // This fills (said+1) by (kept+1) cells, which is why Dropped refuses more than MaxWords
        // on either side.
        for (var s = 1; s <= said.Length; s++)
            for (var k = 1; k <= kept.Length; k++)
                lengths[s, k] = Same(said[s - 1], kept[k - 1])
                    ? lengths[s - 1, k - 1] + 1
                    : Math.Max(lengths[s - 1, k], lengths[s, k - 1]);

        var speechKept = new bool[said.Length];
        var landingKept = new bool[kept.Length];
        // The walk back marks at most one landed word for each spoken word. On a tie it steps back
        // in the speech first, and that choice decides which of several equally long alignments is
        // kept.
        for (int s = said.Length, k = kept.Length; s > 0 && k > 0;)
        {
            if (Same(said[s - 1], kept[k - 1]))
            {
                speechKept[s - 1] = true;
                landingKept[k - 1] = true;
                s--; k--;
            }
            else if (lengths[s - 1, k] >= lengths[s, k - 1]) s--;
            else k--;
        }
        return (speechKept, landingKept);
    }

    /// <summary>Empty keys belong to no words, and no word matches itself as nothing.</summary>
    private static bool Same(string said, string kept) => said.Length > 0 && said == kept;
}
