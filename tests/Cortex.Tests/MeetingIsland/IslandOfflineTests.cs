/*
 * IslandOffline maps an OfflineSessionState onto the island's offline line: its text, detail, stop
 * label, coding turns and what is being heard. DuringMeeting relabels that line for a recording
 * meeting. Shown chooses between a session's line, the standing WorkOfflineOn line and nothing,
 * depending on the session, the workOffline switch and capture.
 */
using Cortex.App.Island;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.Coding;

namespace Cortex.Tests.MeetingIsland;

public class IslandOfflineTests
{
    /// <summary>
    /// A listening session with every other field empty; being expression-bodied, it builds a new
    /// state on each read.
    /// </summary>
    private static OfflineSessionState Listening =>
        new(OfflineSessionPhase.Listening, null, null, null, false, false, null, false, 0, false, null);

    [Fact]
    public void A_coding_turn_still_writing_counts_its_lines_and_carries_the_turns()
    {
        CodingTurn[] turns = [new(1, "Make breakout.", "Here it is.", false, 0), new(2, "Bigger paddle.", null, true, 4)];
        // The session is writing, with a status line, its turns and a partial phrase heard; the
        // last turn is unfinished and has 4 lines.
        var state = new OfflineSessionState(OfflineSessionPhase.Writing, "bigger paddle", null, null, false, false,
            "writing the change…", false, 0, true, turns, "and faster");

        var shown = IslandOffline.From(state)!;
        var meeting = IslandOffline.DuringMeeting(shown);

        Assert.Equal("Offline · writing the change…", shown.Text);
        // The detail reports 4 lines so far, matching the unfinished turn.
        Assert.Equal("Offline. Writing on this computer: 4 lines so far.", shown.Detail);
        // The turns are passed on as the same array, not a copy.
        Assert.Same(turns, shown.Turns);
        Assert.Equal("and faster", shown.Hearing);
        // During a meeting the prefix becomes Recording and the detail starts with
        // RecordingDetail.
        Assert.Equal("Recording · writing the change…", meeting.Text);
        Assert.StartsWith(IslandOffline.RecordingDetail, meeting.Detail);
        Assert.Equal(IslandOffline.Stop, shown.StopLabel);
    }

    [Fact]
    public void The_standing_working_offline_line_shows_only_without_a_session_or_capture()
    {
        var session = IslandOffline.From(Listening);

        // With no session, the standing line shows when working offline, with its own stop label.
        Assert.Same(IslandOffline.WorkOfflineOn, IslandOffline.Shown(null, workOffline: true));
        Assert.Equal(IslandOffline.StopWorkingOffline, IslandOffline.Shown(null, true)!.StopLabel);
        // Capturing suppresses the standing line, and a session's own line takes its place.
        Assert.Null(IslandOffline.Shown(null, workOffline: true, capturing: true));
        Assert.Same(session, IslandOffline.Shown(session, workOffline: true));
        Assert.Equal("Offline · listening", session!.Text);
    }

    [Fact]
    public void Nothing_to_listen_with_says_why_and_an_idle_session_shows_nothing()
    {
        var noMic = Listening with { Phase = OfflineSessionPhase.Unavailable, Reason = "couldn't open the microphone" };
        var noDownload = noMic with { Reason = null };
        var askingNothing = Listening with { Phase = OfflineSessionPhase.Asking };

        // Unavailable with a reason reads as no mic.
        Assert.Equal("Offline · no mic", IslandOffline.From(noMic)!.Text);
        // Unavailable with no reason shows the download detail and is not listening.
        Assert.Equal(IslandOffline.NeedsDownloadDetail, IslandOffline.From(noDownload)!.Detail);
        Assert.False(IslandOffline.From(noDownload)!.Listening);
        // An idle session shows nothing.
        Assert.Null(IslandOffline.From(OfflineSessionState.Idle));
        // Asking with nothing asked yet reads as listening.
        Assert.Equal("Offline · listening", IslandOffline.From(askingNothing)!.Text);
    }
}
