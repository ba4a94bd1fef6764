using System;

namespace Cortex.App.Island;

/// <summary>
/// The curves the island's motions follow. Each is the closed-form solution of a damped
/// spring, scaled so a sampled animation ends exactly where its duration runs out.
/// </summary>
public readonly record struct SpringMotion(double Response, double Damping)
{
    /// <summary>The island taking the cursor.</summary>
    public static readonly SpringMotion Grow = new(0.45, 0.82);

    /// <summary>The island giving the cursor back.</summary>
    public static readonly SpringMotion Shrink = new(0.36, 1.0);

    /// <summary>The island answering a hover, in and out.</summary>
    public static readonly SpringMotion HoverIn = new(0.30, 0.86);
    public static readonly SpringMotion HoverOut = new(0.26, 1.0);

    /// <summary>The island appearing.</summary>
    public static readonly SpringMotion Appear = new(0.40, 0.75);

    /// <summary>How far the island has moved at <paramref name="progress"/> (0–1) of its
    /// duration: 0 at the start, 1 at the end, with the spring in between. Without a
    /// duration the progress is returned as it is.</summary>
    public double Sample(double progress, double durationSeconds)
    {
        progress = Math.Clamp(progress, 0, 1);
        if (durationSeconds <= 0) return progress;
        var settled = Raw(durationSeconds);
        // Dividing by the spring's value at the full duration makes the last sample exactly 1. If
        // Raw(duration) is 0.98, every sample is scaled by about 1.02. The guard keeps a
        // non-positive value from being divided by.
        return settled <= 0 ? progress : Raw(progress * durationSeconds) / settled;
    }

    /// <summary>The spring itself, <c>1 − e^(−ζωt)(cos(ωd·t) + (ζω / ωd) · sin(ωd·t))</c>,
    /// at <paramref name="t"/> seconds in. Zero at the start, near one once it has settled,
    /// and beyond one while it is still bouncing.</summary>
    public double Raw(double t)
    {
        if (t <= 0) return 0;
        // Response is the period in seconds, so Grow's 0.45 gives ω ≈ 13.96 rad/s.
        var omega = 2 * Math.PI / Response;
        var damping = Math.Max(Damping, 0);
        // Damping of 1 or more takes the critically damped form, which Shrink and HoverOut use.
        // The formula below would divide by zero at exactly 1.
        if (damping >= 1) return 1 - (1 + omega * t) * Math.Exp(-omega * t);
        var damped = omega * Math.Sqrt(1 - damping * damping);
        var fade = Math.Exp(-damping * omega * t);
        return 1 - fade * (Math.Cos(damped * t) + damping * omega / damped * Math.Sin(damped * t));
    }
}
