using Cortex.App.Call;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.Coding;

namespace Cortex.App.Modes.Tour;

/// <summary>
/// Watches the coding screen for the writing turns the coding tour awaits, and moves the
/// tour when the coding call starts, ends, or a game turn finishes.
/// </summary>
public sealed class ModeTourCoding(ModeTourStore store, ModeTourIdle idle, Action<string> log)
{
    private ModeTourStore store = store;
    private ModeTourIdle idle = idle;
    private Action<string> log = log;

    /// <summary>The coding state we last acted on.</summary>
    private bool coding;
    /// <summary>The open call is ours — we turned it on or took it.</summary>
    private bool own;

    private bool Mine => store.Tour?.Id == "coding";

    /// <summary>Whether the open call is the tour's own.</summary>
    public bool CodingOn => Mine && own;

    /// <summary>Coding changed: follow it ourselves, or notice it has ended.</summary>
    public void Changed(
        bool codingNow, bool writing, string? lastHeard, CallEndSource? endedBy)
    {
        if (!Mine) return;
        // Watching the writing is not the reader sitting idle.
        idle.Busy(writing);
        // Only a line that differs from the last one counts as speech. A null clears the memory,
        // so the same line arriving after a null counts again.
        if (lastHeard is not null && lastHeard != this.lastHeard) idle.Voice();
        this.lastHeard = lastHeard;

        // Everything below runs only when coding turns on or off.
        if (codingNow == coding) return;
        coding = codingNow;
        var wasOurs = own;
        // Any call that opens while this tour runs is taken as the tour's own. TakeCoding and
        // Reset are the only ways to give that up.
        own = coding;
        // A call that closes without being ours moves nothing: either it was already open at
        // Reset, or it was handed off by TakeCoding.
        if (!coding && !wasOurs) return;    // someone else's call, opened and closed
        log($"[tour] coding={(coding ? "on" : endedBy is null ? "dropped" : "ended")}");
        if (coding) store.Handle(ModeTourEvent.CodingStarted);
        else if (endedBy is not null) store.PersonEnded(endedBy.Value);
        // Coding with no known end moves on without naming who ended it.
        else store.Handle(ModeTourEvent.CodingDropped);
    }

    /// <summary>The mode ended the call while the session is still active.</summary>
    public static bool MovedOn(CallEndSource? endedBy, OfflineSessionState now)
        => endedBy == CallEndSource.Mode && now.IsActive;

    /// <summary>
    /// Who ended the call, from the session's state and what was asked; null where no end
    /// is owed. An active session was ended by the mode, "said stop" by voice, and "stop"
    /// by whoever asked — unless the app asked.
    /// </summary>
    public static CallEndSource? EndedBy(OfflineSessionState now, CallEndSource? asked) => (now, asked) switch
    {
        ({ Phase: OfflineSessionPhase.Landed }, _) => null,
        ({ IsActive: true }, _) => CallEndSource.Mode,
        ({ Reason: "stop" }, CallEndSource.App) => null,
        ({ Reason: "stop" }, _) => asked,
        ({ Reason: "said stop" }, _) => CallEndSource.Voice,
        _ => null
    };

    /// <summary>A held step turned out to be writing: claim the call Handle mis-attributed to the person.</summary>
    public void Claim()
    {
        // Only an open call that is not yet ours can be claimed, so the CodingStarted event is
        // raised at most once per call.
        if (!Mine || !coding || own) return;
        own = true;
        log("[tour] coding=claimed");
        store.Handle(ModeTourEvent.CodingStarted);
    }

    /// <summary>A game turn finished: count it as speech, and move where the flow awaits it.</summary>
    public void Turned(GameTurn turn)
    {
        // Game turns from a call the tour does not own neither count as speech nor move the tour.
        if (!Mine || !own) return;
        idle.Voice();
        log($"[tour] game turn={turn.Kind}{(turn.Kind == GameTurnKind.Refreshed ? $" balls_added={turn.BallsAdded}" : "")} ms={(long)turn.Took.TotalMilliseconds}");

        // With nothing awaited, a turn moves the tour on where the next step is offered.
        if (store.Awaits is null && store.ShowsNext) store.Next("turn");

        // Any turn kind not listed here is reported as GameNotWritten.
        store.Handle(turn.Kind switch
        {
            GameTurnKind.Made => ModeTourEvent.GameMade,
            GameTurnKind.Refreshed => turn.BallsAdded > 0 ? ModeTourEvent.GameBalled : ModeTourEvent.GameRefreshed,
            GameTurnKind.Styled => ModeTourEvent.GameRestyled,
            GameTurnKind.Undid => ModeTourEvent.GameUndone,
            _ => ModeTourEvent.GameNotWritten
        });
    }

    /// <summary>Gives up the open coding call; true when it was the tour's own.</summary>
    public bool TakeCoding()
    {
        // Ownership is reported only while the call is still open, and it is cleared either way.
        var was = own && coding;
        own = false;
        return was;
    }

    /// <summary>The screen drew fresh; follow its call.</summary>
    public void Reset(bool codingNow) { coding = codingNow; own = false; lastHeard = null; }

    /// <summary>What she said last time, so a repeat of it is not counted as new speech.</summary>
    private string? lastHeard;
}
