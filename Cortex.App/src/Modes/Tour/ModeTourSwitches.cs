using Cortex.Core.Desktop;

namespace Cortex.App.Modes.Tour;

/// <summary>
/// Which steeply switches the Tour flipped on and which of them it found already on — a rider is
/// returned only to what it itself left off.
/// </summary>
public readonly record struct ModeTourFlip(ModeTourSwitch Switch, bool Was);

/// <summary>
/// The store shape for the steeply switches a pre-alpha mode reaches past — the dictation key,
/// talking on this PC and working offline.
/// </summary>
public static class ModeTourSwitches
{
    public const string Key = "tour.switches";

    private static readonly ModeTourSwitch[] All = Enum.GetValues<ModeTourSwitch>();

    public static string Name(ModeTourSwitch which) => which switch
    {
        ModeTourSwitch.DictationKey => "dictation_key",
        ModeTourSwitch.TalkOnThisPc => "talk_on_this_pc",
        ModeTourSwitch.WorkOffline => "work_offline",
        _ => throw new ArgumentOutOfRangeException(nameof(which), which, null)
    };

    public static IReadOnlyList<ModeTourFlip> Read(IKeyValueStore settings)
    {
        var flips = new List<ModeTourFlip>();
        // Stored as name=was pairs joined by commas, such as
        // "dictation_key=false,work_offline=true"; a missing key reads as no flips.
        var token = settings.GetString(Key) ?? "";
        foreach (var part in token.Split(',', StringSplitOptions.RemoveEmptyEntries))
        {
            var kv = part.Split('=');
            // A pair without exactly one '=' or with a value bool.TryParse rejects is skipped, so
            // one bad pair does not stop the rest.
            if (kv.Length != 2 || !bool.TryParse(kv[1], out var was)) continue;
            var known = All.Where(which => Name(which) == kv[0])
                .Select(which => (ModeTourSwitch?)which)
                .FirstOrDefault();
            // Unknown names are dropped and a repeated switch keeps its first value, so each
            // switch appears at most once.
            if (known is { } switched && flips.All(flip => flip.Switch != switched))
                flips.Add(new ModeTourFlip(switched, was));
        }
        return flips;
    }

    public static void Write(IKeyValueStore settings, IReadOnlyList<ModeTourFlip> flips)
    {
        // An empty list removes the key rather than storing an empty token; Read returns an empty
        // list either way.
        if (flips.Count == 0)
        {
            settings.Remove(Key);
            return;
        }
        settings.SetString(Key, string.Join(',', flips.Select(flip =>
            Name(flip.Switch) + "=" + (flip.Was ? "true" : "false"))));
    }
}
