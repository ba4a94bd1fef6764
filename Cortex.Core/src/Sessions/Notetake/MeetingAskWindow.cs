namespace Cortex.Core.Sessions.Notetake;

/// <summary>
/// The stretch of a meeting in which the assistant listens for a question asked aloud: when it
/// opened and how long it stays open.
/// </summary>
public sealed record MeetingAskWindow(DateTimeOffset OpenedAt, TimeSpan Length)
{
    /// <summary>When the window closes.</summary>
    public DateTimeOffset ClosesAt => OpenedAt + Length;

    /// <summary>Whether the window is still listening at <paramref name="now"/>.</summary>
    public bool IsOpen(DateTimeOffset now) => now >= OpenedAt && now < ClosesAt;

    /// <summary>The whole seconds left at <paramref name="now"/>, rounded up; 0 once closed.</summary>
    public int Seconds(DateTimeOffset now) =>
        (int)Math.Ceiling(Math.Max(0, (ClosesAt - now).TotalSeconds));

    /// <summary>The share of the window still left at <paramref name="now"/>, from 1 as it opens
    /// to 0 as it closes.</summary>
    public double Fraction(DateTimeOffset now) =>
        Length <= TimeSpan.Zero ? 0 : Math.Clamp((ClosesAt - now) / Length, 0, 1);
}
