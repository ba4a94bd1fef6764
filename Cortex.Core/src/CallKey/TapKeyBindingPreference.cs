using Cortex.Core.Desktop;

namespace Cortex.Core.CallKey;

/// <summary>
/// Which key each tap job is on, kept across launches as "platform:code:label" per job. A job with
/// nothing stored, or a stored key of another shape, is on its default key.
/// </summary>
public sealed class TapKeyBindingPreference(IKeyValueStore store, TapKeyBinding defaults)
{
    public const string ListenKey = "callkey.key.listen";
    public const string DictationKey = "callkey.key.dictation";
    public const string SendKey = "callkey.key.send";

    /// <summary>The keys as saved, each job falling back to its default.</summary>
    public TapKeyBinding Binding
    {
        get => new(
            BoundKey.Parse(store.GetString(ListenKey)) ?? defaults.Listen,
            BoundKey.Parse(store.GetString(DictationKey)) ?? defaults.Dictation,
            BoundKey.Parse(store.GetString(SendKey)) ?? defaults.Send);
        set
        {
            store.SetString(ListenKey, Stored(value.Listen));
            store.SetString(DictationKey, Stored(value.Dictation));
            store.SetString(SendKey, Stored(value.Send));
        }
    }

    /// <summary>Whether any job is off its default key.</summary>
    public bool Moved => Binding != defaults;

    /// <summary>Puts every job back on its default key.</summary>
    public void Reset()
    {
        store.Remove(ListenKey);
        store.Remove(DictationKey);
        store.Remove(SendKey);
    }

    private static string Stored(BoundKey key) => $"{key.Platform}:{key.Code}:{key.Label}";
}
