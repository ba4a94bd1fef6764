namespace Cortex.Core.CallKey;

/// <summary>What to tell someone before a key takes on a tap job.</summary>
public static class TapKeyWarnings
{
    /// <summary>A binding on no key at all, so that no key acts while a new one is being recorded.</summary>
    public static readonly TapKeyBinding Paused = new(new("", 0, ""), new("", 0, ""), new("", 0, ""));

    /// <summary>
    /// One sentence for each other job already on the key, then one for each use the system has
    /// for it. None means the key can be taken at once.
    /// </summary>
    public static IReadOnlyList<string> For(BoundKey key, TapKey role, TapKeyBinding binding, ITapKeySystemUse system)
    {
        var warnings = new List<string>();
        // Distinct: Call and Desktop are other names of Listen and Send.
        foreach (var other in Enum.GetValues<TapKey>().Distinct())
        {
            if (other != role && binding.KeyOf(other).IsSameKey(key))
                warnings.Add($"{key.Label} is already the {RoleName(other)} key.");
        }

        foreach (var use in system.UsesOf(key, role))
            warnings.Add($"{key.Label} also {use}.");

        return warnings;
    }

    /// <summary>How the copy names a job: "call", "dictation", "desktop mode".</summary>
    public static string RoleName(TapKey role) => role switch
    {
        TapKey.Listen => "call",
        TapKey.Dictation => "dictation",
        _ => "desktop mode",
    };
}
