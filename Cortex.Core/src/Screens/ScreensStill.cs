namespace Cortex.Core.Screens;

/// <summary>
/// The screens run's still world: when on, motion stops and the clock stands at one moment, so
/// every captured screen draws the same. Off, the clock is the system's.
/// </summary>
public static class ScreensStill
{
    /// <summary>The moment the still clock stands at.</summary>
    public static readonly DateTimeOffset Moment = new(2026, 11, 19, 10, 15, 0, TimeSpan.Zero);

    private static bool _on;

    /// <summary>Whether the screens run holds the world still.</summary>
    public static bool On
    {
        get => _on;
        set
        {
            _on = value;
            Clock = value ? new StillClock() : TimeProvider.System;
        }
    }

    /// <summary>The clock screens read the time from.</summary>
    public static TimeProvider Clock { get; private set; } = TimeProvider.System;

    private sealed class StillClock : TimeProvider
    {
        public override DateTimeOffset GetUtcNow() => Moment;
    }
}
