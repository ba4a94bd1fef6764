namespace Cortex.App.Island;

/// <summary>The glide's one question: how big a window to put around the Orb while
/// it travels - the sweep of where the Orb was just now and where it is
/// going next.</summary>
public static class DockedOrbSweep
{
    public const double Every = 0.04;

    /// <summary>Seconds of the glide behind the clock that the window still covers.</summary>
    public const double Behind = 0.05;

    /// <summary>Seconds of the glide ahead of the clock that the window already
    /// covers.</summary>
    public const double Ahead = 0.12;

    /// <summary>The span of the track's centres from just behind to just ahead of
    /// the glide clock; while the glide is young it is widened by the carried
    /// bounds around the start.</summary>
    /// <param name="track">What the glide is walking.</param>
    /// <param name="elapsed">Where the glide clock stands now.</param>
    /// <param name="carried">The bounds the last repaint was sent with; the floor
    /// while the glide is young, so the start cannot tug the window smaller.</param>
    /// <param name="blend">The elapsed at which the last repaint landed.</param>
    public static IslandRect Span(DockedOrbTrack track, double elapsed, IslandRect? carried = null, double blend = 0)
    {
        var steps = track.Steps;
        var ahead = Math.Clamp(elapsed + Ahead, 0, track.Duration);
        // Steps sit 1/120 s apart. At elapsed 0.5, first = floor(0.45 × 120) = 54 and last =
        // ceil(0.62 × 120) = 75. Taking the min with ahead keeps first from passing last near the
        // track's end. The track needs at least one step, or the clamp range 0..-1 throws.
        var first = Math.Clamp((int)Math.Floor(Math.Min(Math.Max(0, elapsed - Behind), ahead) / DockedOrbTrack.StepTime), 0, steps.Count - 1);
        // Last is floored at first, so the loop always visits at least one step.
        var last = Math.Clamp((int)Math.Ceiling(ahead / DockedOrbTrack.StepTime), first, steps.Count - 1);
        double low = double.MaxValue, top = double.MaxValue, high = double.MinValue, bottom = double.MinValue;
        for (var i = first; i <= last; i++)
        {
            var center = steps[i].Center;
            low = Math.Min(low, center.X);
            top = Math.Min(top, center.Y);
            high = Math.Max(high, center.X);
            bottom = Math.Max(bottom, center.Y);
        }

        var span = new IslandRect(low, top, high - low, bottom - top);
        // Once the clock is Behind seconds past the last repaint, the carried bounds no longer
        // hold the window open.
        if (carried is not { } held || elapsed >= blend + Behind) return span;
        var start = steps[0].Center;
        // How far the carried bounds reach past the start centre on each side is added to the
        // span's edges. The union with them keeps the result at least as large as the carried
        // bounds.
        return DockedOrbRects.Union(new IslandRect(
            span.MinX + Math.Min(0, held.MinX - start.X),
            span.MinY + Math.Min(0, held.MinY - start.Y),
            span.Width + Math.Max(0, held.MaxX - start.X) - Math.Min(0, held.MinX - start.X),
            span.Height + Math.Max(0, held.MaxY - start.Y) - Math.Min(0, held.MinY - start.Y)), held);
    }

    /// <summary>Whether the track has ground left to walk.</summary>
    public static bool LooksAgain(DockedOrbTrack track, double elapsed) => elapsed < track.Duration;
}
