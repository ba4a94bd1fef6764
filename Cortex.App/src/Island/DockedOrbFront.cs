using System.Collections.Generic;

namespace Cortex.App.Island;

/// <summary>
/// Which window is presently on the user's face — the one the roaming bridge should stand over.
///
/// <para>
/// A pure function of an enumeration, and nothing else.
/// </para>
/// </summary>
public static class DockedOrbFront
{
    /// <summary>
    /// Below this much on a side, in display points, a window is a surface rather than a place and
    /// is passed over.
    /// </summary>
    public const double MinimumSide = 50;

    /// <summary>
    /// The window to float over: the first large enough window of the foreground process; else the
    /// first large enough regular window in the stack. A shell in the foreground reads as nothing.
    /// Topmost windows, shells and <paramref name="except"/> are never picked.
    /// </summary>
    public static DockedOrbRoam.Window? Pick(IReadOnlyList<Candidate> stack, long foreground, int foregroundPid,
        bool foregroundIsShell, IReadOnlyList<IslandDisplay> displays, long except)
    {
        if (foregroundIsShell) return null;

        Candidate? owned = null;
        foreach (var candidate in stack)
        {
            if (candidate.Id == except || candidate.Topmost || candidate.Shell) continue;
            if (!LargeEnough(candidate.Frame, displays)) continue;
            // A foreground-process match wins at once, even over a fallback found earlier; a zero
            // foreground handle turns this off.
            if (foreground != 0 && candidate.Pid == foregroundPid) return Window(candidate);
            // Only the first qualifying window in stack order is kept as the fallback.
            owned ??= candidate;
        }
        return owned is { } c ? Window(c) : null;
    }

    private static DockedOrbRoam.Window Window(Candidate candidate)
    {
        // Invariant culture keeps the process id text independent of the user's locale.
        return new DockedOrbRoam.Window(candidate.Id, candidate.Pid.ToString(System.Globalization.CultureInfo.InvariantCulture), candidate.Frame);
    }

    /// <summary>
    /// Whether the frame, scaled by the display it overlaps most, is at least
    /// <see cref="MinimumSide"/> on both sides.
    /// </summary>
    private static bool LargeEnough(IslandRect frame, IReadOnlyList<IslandDisplay> displays)
    {
        const double overlap = 0;
        var best = displays.MaxBy(d => DockedOrbRects.OverlapArea(d.Physical, frame));
        // Only positive overlap counts; with no displays, or none overlapping, the frame is
        // measured at scale 1. At scale 2, a 90-point-wide frame reads as 45 and is passed over.
        var scale = best is not null && DockedOrbRects.OverlapArea(best.Physical, frame) > overlap ? best.Scale : 1;
        return frame.Width / scale >= MinimumSide && frame.Height / scale >= MinimumSide;
    }

    /// <summary>One window of the enumeration, with its owning process and frame.</summary>
    public readonly record struct Candidate(long Id, int Pid, IslandRect Frame, bool Topmost, bool Shell);
}
