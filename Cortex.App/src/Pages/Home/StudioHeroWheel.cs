using System;

namespace Cortex.App.Pages.Home;

/// <summary>
/// What a scroll over the Studio card means: scrolling the page, pulling the deck along, or turning it
/// a slide back or forward.
/// </summary>
public sealed class StudioHeroWheel
{
    /// <summary>How long has to pass with no scroll before the next one is read as a new gesture.</summary>
    public const double RestMs = 140;

    /// <summary>One click of a mouse wheel, by delta.</summary>
    public const double Notch = 120;

    /// <summary>How far a sideways pull goes before it turns the deck.</summary>
    public const double CommitPull = 48;

    /// <summary>How little upright scrolling may have happened for a sideways scroll still to take over,
    /// and how far a pull may have gone for an upright scroll still to give it back to the page.</summary>
    private const double Sliver = 16;

    /// <summary>How much larger a scroll on the other axis has to be to take over.</summary>
    private const double TakeoverRatio = 1.5;

    /// <summary>How long after a turn a larger sideways scroll can count as a new swipe.</summary>
    private const double NewSwipeAfterMs = 180;

    /// <summary>How much larger than the last one a sideways scroll has to be, after a turn, to count
    /// as a new swipe rather than the old one settling.</summary>
    private const double NewSwipeJump = 2;
    /// <summary>
    /// After a turn, with a last size of 10, a new swipe needs at least 180 ms and a size of 2 × 10
    /// + 6 = 26.
    /// </summary>
    private const double NewSwipeFloor = 6;

    /// <summary>
    /// Upright belongs to the page. Sideways is a pull in progress. Turned waits out a swipe's
    /// tail. Notches waits for a rest after a click turn.
    /// </summary>
    private enum Axis { None, Upright, Sideways, Turned, Notches }

    private Axis axis = Axis.None;
    private double upright;
    private double turnedAt, lastSize;
    /// <summary>
    /// Starts at negative infinity, so the first scroll always starts a new gesture.
    /// </summary>
    private double lastAt = double.NegativeInfinity;

    /// <summary>How far the current pull has the deck hanging.</summary>
    public double Pulled { get; private set; }
    public bool Pulling => axis == Axis.Sideways;

    /// <summary>Whether a delta is a whole number of mouse-wheel clicks.</summary>
    public static bool IsNotch(double delta) => delta != 0 && Math.Abs(delta) % Notch == 0;

    /// <summary>One scroll of the wheel, as its scaled delta and which way it pointed.</summary>
    public StudioHeroWheelMove Take(double delta, bool sideways, double atMs)
    {
        // A zero delta is ignored entirely and does not even count as activity for the rest timer.
        if (delta == 0) return StudioHeroWheelMove.None;
        // After a long enough rest a new gesture starts, unless a pull is still hanging.
        if (atMs - lastAt > RestMs && axis != Axis.Sideways) axis = Axis.None;
        lastAt = atMs;
        var size = Math.Abs(delta);
        switch (axis)
        {
            // An upright scroll goes to the page; a sideways click turns the deck at once; any other
            // sideways scroll starts a pull.
            case Axis.None:
                if (!sideways)
                {
                    axis = Axis.Upright;
                    upright = size;
                    return StudioHeroWheelMove.Page;
                }
                if (IsNotch(delta))
                {
                    axis = Axis.Notches;
                    return Turn(delta);
                }
                axis = Axis.Sideways;
                // A new pull starts from zero rather than from any remainder left by a rest.
                Pulled = 0;
                return Pull(delta, atMs);
            // The page keeps an upright gesture, unless it has barely begun and a clearly larger
            // sideways scroll that is not a click takes over.
            case Axis.Upright:
                if (!sideways)
                {
                    upright += size;
                    return StudioHeroWheelMove.Page;
                }
                // An upright total of 10 is below 16, so a sideways scroll of 15 (≥ 1.5 × 10)
                // takes over. A click never takes over.
                if (upright < Sliver && size >= TakeoverRatio * upright && !IsNotch(delta))
                {
                    axis = Axis.Sideways;
                    Pulled = 0;
                    return Pull(delta, atMs);
                }
                return StudioHeroWheelMove.None;
            // A pull carries on sideways; an upright scroll only hands the gesture back to the page
            // while the pull is still small and the scroll clearly larger.
            case Axis.Sideways:
                if (!sideways)
                {
                    // With 10 pulled, an upright scroll of 15 hands back to the page. Once 16 or
                    // more has been pulled, an upright scroll never hands back.
                    if (Math.Abs(Pulled) >= Sliver || size < TakeoverRatio * Math.Abs(Pulled)) return StudioHeroWheelMove.None;
                    axis = Axis.Upright;
                    upright = size;
                    Pulled = 0;
                    return StudioHeroWheelMove.Page;
                }
                return Pull(delta, atMs);
            // After a turn, the rest of the swipe settling is ignored; only a clearly larger sideways
            // scroll, a while later, turns again.
            case Axis.Turned:
                if (!sideways) return StudioHeroWheelMove.None;
                var bigger = atMs - turnedAt >= NewSwipeAfterMs && size >= NewSwipeJump * lastSize + NewSwipeFloor;
                // Updated even when no turn happens, so each scroll is measured against the one
                // just before it.
                lastSize = size;
                if (!bigger) return StudioHeroWheelMove.None;
                turnedAt = atMs;
                return Turn(delta);
            // After a click turned the deck, further sideways clicks wait for a rest; an upright scroll
            // goes to the page.
            case Axis.Notches:
                if (!sideways)
                {
                    axis = Axis.Upright;
                    upright = size;
                    return StudioHeroWheelMove.Page;
                }
                // Sideways clicks are ignored here. Only a rest longer than RestMs, or an upright
                // scroll, leaves this state.
                return StudioHeroWheelMove.None;
        }
        return StudioHeroWheelMove.None;
    }

    /// <summary>A scroll ended. True when the deck was being pulled, so it has to be let go.</summary>
    public bool Rest()
    {
        // Unlike the timed rest in Take, this also lets go of a pull that is still hanging.
        var was = axis == Axis.Sideways;
        axis = Axis.None;
        Pulled = 0;
        return was;
    }

    private StudioHeroWheelMove Pull(double delta, double atMs)
    {
        Pulled += delta;
        // Three deltas of 20 pull to 20, then 40, and the third reaches 60 ≥ 48, which turns the
        // deck forward.
        if (Math.Abs(Pulled) < CommitPull) return StudioHeroWheelMove.Pull;
        // Far enough: turn the deck, and let the rest of this swipe settle without turning again.
        axis = Axis.Turned;
        turnedAt = atMs;
        lastSize = Math.Abs(delta);
        // The direction comes from the whole pull, not from the last delta.
        var toward = Pulled;
        Pulled = 0;
        return Turn(toward);
    }

    /// <summary>
    /// A positive delta turns forward. A delta of zero never reaches this point, because Take
    /// rejects it and Pull turns only at 48 or more.
    /// </summary>
    private static StudioHeroWheelMove Turn(double toward) => toward > 0 ? StudioHeroWheelMove.Next : StudioHeroWheelMove.Previous;
}
