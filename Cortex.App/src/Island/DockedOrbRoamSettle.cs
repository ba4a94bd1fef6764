namespace Cortex.App.Island;

/// <summary>The ease against jitter: a new destination lands only once it has held
/// still for <see cref="After"/>, so a quick lap through windows is not chased on
/// screen.</summary>
public sealed class DockedOrbRoamSettle
{
    public static readonly TimeSpan After = TimeSpan.FromSeconds(0.35);

    private DockedOrbRoam.Destination? _candidate;
    private TimeSpan _since;

    /// <summary>What is on screen; null until the first destination lands.</summary>
    public DockedOrbRoam.Destination? Settled { get; private set; }

    /// <summary>When the waiting candidate would land if nothing outvotes it.</summary>
    public TimeSpan? Due => _candidate is null ? null : _since + After;

    /// <summary>The room's verdict arrived: returns true when the Orb moves now.
    /// <paramref name="atOnce"/> bypasses the ease.</summary>
    public bool Update(DockedOrbRoam.Destination? next, TimeSpan now, bool atOnce = false)
    {
        // A null verdict drops the waiting candidate but leaves Settled as it is.
        if (next is not DockedOrbRoam.Destination destination) { _candidate = null; return false; }
        if (Settled is { } settled && Same(settled, destination)) { _candidate = null; return false; }
        // Only a different destination restarts the clock. Repeats of the same one keep its first
        // time, so steady updates never postpone it.
        if (_candidate is not { } candidate || !Same(candidate, destination)) { _candidate = destination; _since = now; }
        // For example, a candidate first seen at 1.00 s lands on the first update at or after 1.35
        // s.
        if (!atOnce && now - _since < After) return false;
        Settled = destination;
        _candidate = null;
        return true;
    }

    /// <summary>The same place: only a move that shows reads as a change.</summary>
    private static bool Same(DockedOrbRoam.Destination a, DockedOrbRoam.Destination b) =>
        a.Spot == b.Spot && a.Display == b.Display && double.Hypot(a.Point.X - b.Point.X, a.Point.Y - b.Point.Y) < 3d;
}
