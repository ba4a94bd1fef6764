using Cortex.App.Call;
using Cortex.App.ViewModels;

namespace Cortex.App.Modes.Tour;

/// <summary>
/// The run's eyes and ears on the talk call — lifted out of the main view, which keeps the one
/// <i>switch</i> (which mode is running) and nothing else. It answers the three questions a call
/// can end for a reason: is the switch on and off, did anyone here answer it, and has anything
/// else answered it meanwhile.
/// </summary>
public sealed class ModeTourTalk
{
    private ModeTourStore store;
    private ModeTourIdle idle;
    private Action<string> log;
    private bool talking;
    private bool listening;
    // Whether the Tour owns the call. A call the Tour did not open is the person's, and a call it
    // did open belongs to whoever ended it.
    private bool own;
    // How many proper replies the call has had.
    private int replies;
    private int lines;

    public ModeTourTalk(ModeTourStore store, ModeTourIdle idle, Action<string> log)
    {
        this.store = store;
        this.idle = idle;
        this.log = log;
    }

    private bool Mine => store.Tour?.Id == "talk";
    public bool CallOn => Mine && own;

    public void Changed(bool talksOnThisPc,
        IReadOnlyList<TranscriptEntry> transcript, bool speaking, CallEndSource? endedBy)
    {
        if (!Mine) return;
        if (talksOnThisPc != talking)
        {
            talking = talksOnThisPc;
            // The baseline is taken at the switch, so replies already in the transcript never
            // raise Answered.
            replies = Replies(transcript);
            lines = transcript.Count;
            Switched(talking, endedBy, "call");
            return;
        }
        if (!own || !talking) return;
        // More transcript means the voice is still going, so every new entry re-arms the idle clock.
        if (transcript.Count != lines)
        {
            lines = transcript.Count;
            idle.Voice();
        }
        // Replies are counted only once the assistant stops speaking, so a reply still being
        // spoken is not counted yet.
        if (speaking) return;
        var count = Replies(transcript);
        // Each reply since the last count raises its own Answered: two new replies give two
        // events.
        while (replies < count)
        {
            store.Handle(ModeTourEvent.Answered);
            replies++;
        }
    }

    /// The local listener lighting or going out — the call's Olympus path, which no
    /// <i>snapshot</i> ever showed.
    public void OfflineChanged(bool listeningNow, CallEndSource? endedBy)
    {
        if (!Mine || listeningNow == listening) return;
        listening = listeningNow;
        Switched(listening, endedBy, "olympus");
    }

    /// The one connection the olympus task may use: a listener OPEN and no call already owned.
    public void Claim()
    {
        // A claim needs an open listener and no owned call, so a second Claim raises no second
        // CallStarted.
        if (!Mine || !listening || own) return;
        own = true;
        log("[tour] talk olympus=claimed");
        store.Handle(ModeTourEvent.CallStarted);
    }

    /// An answer on the local listener's path: it re-arms the idle clock and counts as one reply.
    public void Answered()
    {
        if (!Mine || !own || !listening) return;
        idle.Voice();
        store.Handle(ModeTourEvent.Answered);
    }

    private void Switched(bool on, CallEndSource? endedBy, string path)
    {
        // Ownership is read before it is overwritten: going on always takes the call, and going
        // off reports only a call that was owned.
        var mine = own;
        own = on;
        if (!on && !mine) return;
        log("[tour] talk " + path + "=" + (on ? "on" : endedBy is null ? "dropped" : "ended"));
        if (on)
        {
            store.Handle(ModeTourEvent.CallStarted);
            return;
        }
        // An end with a source goes to PersonEnded; with no source, the call counts as dropped.
        if (endedBy is { } by) store.PersonEnded(by);
        else store.Handle(ModeTourEvent.CallDropped);
    }

    /// A run's own commands, named by the person in the same turn the voice's `run` ran.
    public void Ran(string ids)
    {
        if (!Mine || !own) return;
        idle.Voice();
        // Ids are joined by '+': "app.open+window.app_left" gives AppOpened, then SnappedLeft.
        // Unknown ids are ignored.
        foreach (var id in ids.Split('+'))
        {
            var @event = Event(id);
            if (@event is { } named) store.Handle(named);
        }
    }

    // Whether to BE RIDDEN by the end being reported — read BEFORE the flags are cleared, and
    // cleared either way so a later end that the mode did not ask for rides no run.
    public bool TakeCall()
    {
        var mine = own && talking;
        own = false;
        return mine;
    }

    public bool TakeListening()
    {
        var mine = own && listening;
        // Unlike TakeCall, ownership is cleared only when the listener held it, so a talking call
        // stays owned.
        if (mine) own = false;
        return mine;
    }

    /// Who ended the call, or none at all when it did not end for a person: an error, the give-up
    /// reconnect or an end the app asked for itself gives none, anything else is the person's
    /// <c>Hang up</c> or, when nobody asked, the voice.
    public static CallEndSource? EndedBy(CallSnapshot ended, CallEndSource? asked) =>
        ended.ErrorMessage is null && !ended.ReconnectFailed && asked != CallEndSource.App
            ? asked ?? CallEndSource.Voice : null;

    public void Reset(bool callOn, bool listeningOn = false)
    {
        talking = callOn;
        listening = listeningOn;
        own = false;
        replies = 0;
        lines = 0;
    }

    /// The named commands a run may NAME in its `run`.
    private static ModeTourEvent? Event(string id) => id switch
    {
        "app.open" => ModeTourEvent.AppOpened,
        "window.app_left" => ModeTourEvent.SnappedLeft,
        "window.app_right" => ModeTourEvent.SnappedRight,
        _ => null
    };

    // Every proper reply that answers a message the person sent — at most one per message; a turn
    // the assistant gives unprompted, such as the greeting, does not count.
    private static int Replies(IReadOnlyList<TranscriptEntry> transcript)
    {
        var count = 0;
        var asked = false;
        foreach (var entry in transcript)
        {
            if (entry.IsUser)
            {
                asked = true;
                continue;
            }
            if (asked && entry is
            {
                Role: TranscriptRole.Agent,
                Kind: TranscriptKind.Text,
                Text: { Length: > 0 }
            })
            {
                count++;
                // Clearing asked counts at most one reply per user message; an empty agent message
                // leaves it pending.
                asked = false;
            }
        }
        return count;
    }
}
