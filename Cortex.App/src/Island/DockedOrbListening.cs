/*
 * Chooses the docked orb's listen card. An open listening window wins over a pinned ask, a pinned
 * ask becomes a Thinking or Answer card, and having neither gives null. The meeting overload
 * returns null unless the meeting sheet is up.
 */
using System;
using Cortex.Core.Sessions.Notetake;

namespace Cortex.App.Island;

/// <summary>DockedOrbListenCard.</summary>
public sealed record DockedOrbListenCard(
    DockedOrbListenKind Kind,
    string Tag,
    string? Question,
    string Body,
    string? Count,
    double Fraction)
{
    /// <summary>Gets ShowsActions.</summary>
    public bool ShowsActions => Kind == DockedOrbListenKind.Answer;
}

/// <summary>Builds the docked orb's listen card.</summary>
public static class DockedOrbListen
{
    /// <summary>Listening window or pinned row.</summary>
    public static DockedOrbListenCard? Of(MeetingAskWindow? window,
        IslandMeetingAsk? pinned, DateTimeOffset now)
    {
        // The window must be open at now; its Seconds value gets an " S" suffix and its Fraction
        // fills the card.
        if (window is { } open && open.IsOpen(now))
        {
            return new DockedOrbListenCard(DockedOrbListenKind.Listening,
                "Listening", null, "Listening for your question…",
                $"{open.Seconds(now)} S", open.Fraction(now));
        }
        if (pinned is null) { return null; }
        // Pinned cards carry no count and a zero fraction; only Answer cards show actions.
        return new DockedOrbListenCard(
            pinned.Thinking ? DockedOrbListenKind.Thinking : DockedOrbListenKind.Answer,
            pinned.Tag, pinned.Question, pinned.AnswerText, null, 0);
    }

    /// <summary>From Meeting sheet.</summary>
    public static DockedOrbListenCard? Of(IslandMeetingViewModel meeting, DateTimeOffset now) =>
        meeting.IsUp ? Of(meeting.ListenWindow, meeting.PinnedAsk, now) : null;
}
