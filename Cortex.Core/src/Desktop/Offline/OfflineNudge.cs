using Cortex.Core.Desktop;

namespace Cortex.Core.Desktop.Offline;

/// <summary>
/// The offer to work offline, and whether the person has put it away: a dismissal is kept in the
/// settings store for a day, then the offer may come back.
/// </summary>
public sealed class OfflineNudge(IKeyValueStore store, TimeProvider? clock)
{
    public const string DismissedKey = "offline.nudge_dismissed_at";

    /// <summary>How long a dismissal holds.</summary>
    public static readonly TimeSpan DismissedFor = TimeSpan.FromDays(1);

    private readonly TimeProvider _clock = clock ?? TimeProvider.System;

    /// <summary>Whether a dismissal still holds.</summary>
    public bool Dismissed =>
        DateTimeOffset.TryParse(store.GetString(DismissedKey), System.Globalization.CultureInfo.InvariantCulture,
            System.Globalization.DateTimeStyles.RoundtripKind, out var at)
        && _clock.GetUtcNow() - at < DismissedFor;

    /// <summary>Puts the offer away for <see cref="DismissedFor"/>.</summary>
    public void Dismiss() => store.SetString(DismissedKey, _clock.GetUtcNow().ToString("O"));
}
