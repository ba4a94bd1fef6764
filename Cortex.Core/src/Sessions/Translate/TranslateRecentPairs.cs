using Cortex.Core.Desktop;

namespace Cortex.Core.Sessions.Translate;

/// <summary>The language pairs used before, latest first, kept in the settings store.</summary>
public static class TranslateRecentPairs
{
    public const string Key = "translate.recent_pairs";

    /// <summary>How many pairs are kept.</summary>
    public const int Kept = 5;

    /// <summary>The pairs stored, latest first; none without a store.</summary>
    public static IReadOnlyList<TranslateLanguagePair> Load(IKeyValueStore? store) =>
        (store?.GetString(Key) ?? "")
            .Split(';', StringSplitOptions.RemoveEmptyEntries)
            .Select(TranslateLanguagePair.Parse)
            .OfType<TranslateLanguagePair>()
            .Distinct()
            .Take(Kept)
            .ToArray();

    /// <summary>Moves a pair to the head of the list, dropping the oldest past <see cref="Kept"/>.</summary>
    public static void Use(TranslateLanguagePair pair, IKeyValueStore? store)
    {
        if (store is null) return;
        var pairs = Load(store).Where(kept => kept != pair).Prepend(pair).Take(Kept);
        store.SetString(Key, string.Join(';', pairs.Select(kept => kept.Yours + "," + kept.Theirs)));
    }
}
