using System;
using Cortex.Core.CallKey;
using Cortex.Core.Desktop.Capture;

namespace Cortex.App.Call;

/// <summary>
/// The call as the dictation hold sees it.
/// </summary>
public interface IDictationHoldCall
{
    /// <summary>
    /// Whether a call exists at all; IsLive is read only after this is true.
    /// </summary>
    bool IsUp { get; }
    bool IsLive { get; }
    bool IsMuted { get; }
    bool Dictating { get; }

    /// <summary>On, but nothing is being written (no caret): the pill opens dimmed.</summary>
    bool DictationWaiting { get; }
    bool OfflineCommandsOn { get; }
    void StopOfflineCommands();
    /// <summary>
    /// False when no call could be started; the hold then drops.
    /// </summary>
    bool StartInDictation();
    void SetMuted(bool muted);
    /// <summary>
    /// A toggle, not a switch: sent while dictation is off, it turns dictation on. The stop logic
    /// below is built around this.
    /// </summary>
    void ToggleDictation();
    void HangUp();

    /// <summary>
    /// Nothing has come out of the machine's capture for <paramref name="quiet"/>:
    /// what the end of a release's wind-down is read from.
    /// </summary>
    bool CaptureSettled(TimeSpan quiet);

    /// <summary>
    /// Whether the call is translating; false unless a call says otherwise.
    /// </summary>
    bool Translating => false;
}

/// <summary>
/// What holding the calling key DOES, kept out of the window's handler so the
/// key is tested without a window: starting or joining a call or dictation,
/// not cutting one off, and the wind-down after the key is let go.
/// </summary>
public sealed partial class DictationHold
{
    private readonly IDictationHoldCall call;
    private readonly CaptureKeyGate gate;

    /// <summary>False when holding the key should not dictate; a held key is then released.</summary>
    private readonly Func<bool> enabled;
    private readonly Func<bool> keyStillDown;
    private readonly TimeProvider time;
    private readonly Action<string> log;
    private readonly DictationKeyStart keyCallStart;
    /// <summary>
    /// True from a confirmed hold until its release; a press that is only down does not set it.
    /// </summary>
    private bool holding;

    /// <summary>The calling key went down while the mic was muted, and the hold unmuted it.</summary>
    private bool holdUnmuted;

    /// <summary>The hold brought the call up (or adopted it), so it may close or hang it up later.</summary>
    private bool keyCall;
    /// <summary>
    /// Lets the first live reading mute the key's call only once.
    /// </summary>
    private bool keyCallWasLive;
    /// <summary>
    /// Seeing the call muted and later unmuted, with nobody holding the key, means the person took
    /// it over. Cleared on each hold.
    /// </summary>
    private bool mutedSeen;

    /// <summary>The call was taken up while the key was still down, so the mic comes back on after the wind-down.</summary>
    private bool unmuteAfterRelease;

    /// <summary>The key's start dictation was sent and its arrival is still being waited for.</summary>
    private bool keyCallStartPending;
    /// <summary>
    /// The key joined hands-free dictation it did not start, so releasing the key leaves that
    /// dictation on.
    /// </summary>
    private bool overHandsFree;

    /// <summary>The key toggled the call's dictation on, so the wind-down may send it off.</summary>
    private bool dictationIsKeys;

    /// <summary>
    /// When a translating call was cut over to dictation, so the end of the
    /// translation that follows shortly is not taken for the call ending.
    /// </summary>
    private DateTimeOffset? cutOverAt;
    private DateTimeOffset keyCallAskedAt;
    private DateTimeOffset? releasedAt;
    private DateTimeOffset? idleSince;
    private DateTimeOffset? stopWhenOnUntil;
    private DateTimeOffset? stopSentAt;
    /// <summary>
    /// Consecutive readings that found the key up; one down reading resets the count.
    /// </summary>
    private int upReadings;
    /// <summary>
    /// The last state reported, so Changed fires only when something shown actually moves.
    /// </summary>
    private (bool Pill, bool Waiting, bool Quiets, bool Ticks) shown;
    public event Action Changed;

    public DictationHold(
        IDictationHoldCall call,
           CaptureKeyGate gate,
        Func<bool> enabled,
        Func<bool> keyStillDown = null,
        TimeProvider time = null,
        Action<string> log = null)
    {
        this.call = call;
        this.gate = gate;
        this.enabled = enabled;
        this.keyStillDown = keyStillDown;
        // An injected TimeProvider lets tests step every timer below.
        this.time = time ?? TimeProvider.System;
        this.log = log ?? (_ => { });
        // Shares the hold's clock so its waits run on the same time.
        keyCallStart = new DictationKeyStart(this.time);
        Key = new DictationHoldKey(this.time);
    }

    public DictationHoldKey Key { get; }

    /// <summary>Whether the key is being held for dictation, and whether the pill shows.</summary>
    public bool IsHolding => holding;
    /// <summary>
    /// Dictation the key owns stops showing the pill once the key is released. Hands-free dictation
    /// keeps it.
    /// </summary>
    public bool ShowsPill => holding || (call.Dictating && !dictationIsKeys);

    /// <summary>
    /// The pill is waiting either on dictation coming on or, while it is, on a
    /// caret to write in.
    /// </summary>
    public bool PillWaiting => !call.Dictating || call.DictationWaiting;

    /// <summary>
    /// A call the key brought up that is still up while the key is not held.
    /// </summary>
    public bool IdleKeyCall => keyCall && call.IsUp && !holding;

    /// <summary>Whether the island is kept quiet for the hold.</summary>
    public bool QuietsIsland => ShowsPill || IdleKeyCall || releasedAt.HasValue || call.Dictating;

    /// <summary>
    /// The key's change: a release ends the hold.
    /// </summary>
    public void KeyChanged(DictationHoldKey.Change change)
    {
        if (change == DictationHoldKey.Change.Released && holding)
            EndHold();
        Raise();
    }

    /// <summary>
    /// The key went down or up, passed on to the capture gate.
    /// </summary>
    public void KeyMoved(bool down)
    {
        if (down)
        {
            // A new press starts the missed-release count again.
            upReadings = 0;
            gate.KeyDown();
        }
        else
        {
            gate.KeyUp();
        }
        Raise();
    }

    public void LetGo()
    {
        // Ends the hold first, then tells the gate the key is up.
        KeyChanged(Key.Release());
        KeyMoved(false);
    }

    /// <summary>
    /// The periodic check: watches the key while it is down or the gate is
    /// closed, then observes the call.
    /// </summary>
    public void Tick()
    {
        // The gate being closed keeps the key watched, so a release the system missed is still
        // caught.
        if (Key.IsDown || gate.IsClosed)
            WatchKey();
        Observe();
        Raise();
    }

    /// <summary>
    /// Everything from the call's events: what ended the dictation, whether the
    /// call came up, whether a key call was taken on.
    /// </summary>
    public void CallChanged()
    {
        Observe();
        Raise();
    }

    /// <summary>
    /// The call going away, for what the key was doing with it.
    /// </summary>
    public void CallEnded()
    {
        // A translating call cut over to dictation ends its translation shortly
        // after; that end is not the call ending.
        if (cutOverAt is { } cutOverAt0 && time.GetUtcNow() - cutOverAt0 < KeyCallUpWithin)
        {
            // Only one end inside KeyCallUpWithin is swallowed; a later end is treated as real.
            cutOverAt = null;
            return;
        }

        // A real end clears every part of the key's claim on the call, including any pending stop
        // or wind-down.
        keyCallStartPending = false;
        holding = holdUnmuted = overHandsFree = dictationIsKeys = keyCall = unmuteAfterRelease = false;
        releasedAt = idleSince = stopWhenOnUntil = stopSentAt = null;
        keyCallStart.Ended();
        Raise();
    }

    /// <summary>
    /// What is asked for when someone speaks while the call is an idle key
    /// call: the call stops being the key's and becomes a conversation. False
    /// when there is no such call.
    /// </summary>
    public bool TakeUpIdleCall(bool unmuting)
    {
        if (!IdleKeyCall)
            return false;
        log($"[dictation] the key's call taken up outcome=conversation unmuted={unmuting}");
        keyCall = false;
        idleSince = null;

        // Only unmuted now when no release is winding down; otherwise the
        // wind-down unmutes once it is done.
        if (unmuting && releasedAt is null)
            call.SetMuted(false);
        else
            unmuteAfterRelease = unmuting;
        Raise();
        return true;
    }

    /// <summary>
    /// Hangs up an idle key call on resume. Does nothing when there is no such call.
    /// </summary>
    public void EndIdleKeyCall()
    {
        if (!IdleKeyCall)
            return;
        log("[dictation] the key's call ended on resume outcome=hung_up");
        keyCall = false;
        call.HangUp();
        Raise();
    }

    /// <summary>
    /// Confirms a held key (or releases it when holding is not enabled), and
    /// lets go after two readings that find the key up, for a release the
    /// system never reported.
    /// </summary>
    private void WatchKey()
    {
        // With holding disabled, a down key is released instead of confirmed.
        if (Key.IsDown && !enabled())
            KeyChanged(Key.Release());
        else if (Key.Confirm() == DictationHoldKey.Change.Held)
            Begin();

        if (keyStillDown is null)
            return;
        // Up, up lets go; up, down, up counts only 1.
        upReadings = keyStillDown() ? 0 : upReadings + 1;
        if (upReadings < 2)
            return;
        log("[dictation] key read up after a missed release outcome=let_go");
        LetGo();
    }

    /// <summary>
    /// The key is held: stops offline commands when they are on, otherwise
    /// starts a call in dictation, joins dictation already on, or turns it on.
    /// </summary>
    private void Begin()
    {
        if (call.OfflineCommandsOn)
        {
            log("[dictation] key held outcome=offline_commands_stopped");
            call.StopOfflineCommands();
            return;
        }

        holding = true;
        releasedAt = idleSince = stopWhenOnUntil = null;  // a held key wants dictation, not a leftover wind-down
        mutedSeen = false;
        if (!call.IsUp)
        {
            StartKeyCall();
            return;
        }
        // Once a stop has been sent, dictation is about to go off, so it does not count as already
        // on.
        var dictatingAlready = call.Dictating && stopSentAt is null;
        // Hands-free means the dictation is on, the key did not start it, and the call is not the
        // key's.
        overHandsFree = dictatingAlready && !dictationIsKeys && !keyCall;
        holdUnmuted = call.IsMuted;
        if (holdUnmuted)
            call.SetMuted(false);

        if (dictatingAlready || keyCallStart.Holds(call.Dictating))
        {
            // Dictation is already on (or on its way), so the key joins it and
            // doesn't end what it didn't begin.
            log($"[dictation] key held outcome=joined hands_free={overHandsFree}");
            // `|=` keeps ownership when the key already owned this dictation.
            dictationIsKeys |= !overHandsFree;
            return;
        }
        bool translating = call.Translating;
        log($"[dictation] key held outcome={(translating ? "cut_over_from_translate" : "toggled_on")}");
        // A call that was translating becomes a dictation call here, and the
        // key owns it from now on.
        call.ToggleDictation();
        // The toggle just sent was a start, so any earlier stop no longer blocks a new one.
        stopSentAt = null;
        dictationIsKeys = true;
        if (translating)
        {
            cutOverAt = time.GetUtcNow();
            // The translating call becomes the key's, so it is muted, idled and hung up like a
            // call the key started.
            AdoptKeyCall();
        }
    }

    /// <summary>
    /// No call is up: one is started already dictating, and the hold records
    /// that it owns it.
    /// </summary>
    private void StartKeyCall()
    {
        if (!call.StartInDictation())
        {
            log("[dictation] key held outcome=no_call_started");
            // Nothing started, so nothing is held and release has nothing to wind down.
            holding = false;
            return;
        }
        log("[dictation] key held outcome=call_started");
        AdoptKeyCall();
        overHandsFree = false;
        dictationIsKeys = true;
    }

    /// <summary>
    /// The call the key brought up, whether started by this hold
    /// (<see cref="StartKeyCall"/>) or adopted from a translating call.
    /// </summary>
    private void AdoptKeyCall()
    {
        keyCall = true;
        keyCallWasLive = false;
        keyCallAskedAt = time.GetUtcNow();
        keyCallStart.Started();
        keyCallStartPending = true;
        // A call the key brought up is muted by keyCall at release, not by holdUnmuted.
        holdUnmuted = false;
    }

    /// <summary>
    /// The key came up: the mic is muted again when the hold unmuted it or the
    /// call is the key's, and dictation winds down rather than cutting a word
    /// off (unless it was hands-free dictation the key only joined).
    /// </summary>
    private void EndHold()
    {
        holding = false;
        if (holdUnmuted || keyCall)
        {
            // A call that is already gone is not touched.
            if (call.IsUp) call.SetMuted(true);
        }
        holdUnmuted = false;
        if (overHandsFree)
        {
            overHandsFree = false;
            log("[dictation] key let go outcome=hands_free_kept");
            return;
        }
        log("[dictation] key let go outcome=winding_down");
        // The stop waits for the wind-down, so the last words are not cut off.
        releasedAt = time.GetUtcNow();
    }

    /// <summary>
    /// The key's call, the release wind-down, and stops waiting on dictation,
    /// checked against the call's current state.
    /// </summary>
    private void Observe()
    {
        var now = time.GetUtcNow();
        if (keyCall)
            ObserveKeyCall(now);

        if (releasedAt is { } releasedAt0)
            WindDown(now, now - releasedAt0);

        if (stopWhenOnUntil is { } stopUntil)
            StopOnceOn(now, stopUntil);

        if (call.Dictating)
            DictationSeen(now);
        // A stop counts as answered once dictation is off. After 8 s without an answer, another
        // stop may be sent.
        if (stopSentAt is { } sentAt && (!call.Dictating || now - sentAt >= StopAnsweredWithin))
            stopSentAt = null;
        // Ownership lasts only while a hold, a wind-down or a pending stop still needs it.
        if (!holding && releasedAt is null && stopWhenOnUntil is null && !call.Dictating)
            dictationIsKeys = false;
    }

    /// <summary>
    /// A call the key brought up: forgotten when it never comes up, muted when
    /// it goes live with nobody holding the key, handed over when the person
    /// unmutes it, and hung up once it has been idle and muted for
    /// <see cref="IdleKeyCallFor"/>.
    /// </summary>
    private void ObserveKeyCall(DateTimeOffset now)
    {
        if (!call.IsUp)
        {
            // A call that is not up yet gets 10 s from the ask before it is forgotten.
            if (now - keyCallAskedAt < KeyCallUpWithin) return;
            log("[dictation] the key's call never came up outcome=forgotten");
            keyCall = false;
            return;
        }
        if (call.IsLive && !keyCallWasLive)
        {
            keyCallWasLive = true;
            // Muted the first time it goes live, unless the key is still held.
            if (!holding && !call.IsMuted) call.SetMuted(true);
        }
        // Idle and handover are judged only when there is neither a hold nor a wind-down.
        if (holding || releasedAt is not null) return;
        if (call.IsMuted) mutedSeen = true;
        else if (mutedSeen)
        {
            log("[dictation] the key's call unmuted by the person outcome=conversation");
            keyCall = false;                        // it is a conversation now
            return;
        }
        // idleSince is set when a wind-down finishes. The call is hung up 60 s after that.
        if (idleSince is not { } idleSince0 || now - idleSince0 < IdleKeyCallFor) return;
        keyCall = false;
        // The key lets go of the call either way, but hangs up only a call that is muted and not
        // dictating.
        if (!call.IsMuted || call.Dictating) return;
        log("[dictation] the key's call idle for a minute outcome=hung_up");
        call.HangUp();
    }

    /// <summary>
    /// After the key is let go: once the tail has passed and capture has gone
    /// quiet (or the cap is reached), the key's dictation is stopped.
    /// </summary>
    private void WindDown(DateTimeOffset now, TimeSpan since)
    {
        // The stop comes at least 1.5 s after release, and then once capture has been quiet for
        // 1.5 s. If capture never settles, it comes at 8 s anyway. Released at 0 with capture
        // settling at 3 s, the stop goes out on the first tick after 3 s.
        if (since < ReleaseTail || since < ReleaseCap && !call.CaptureSettled(ReleaseQuiet))
            return;
        releasedAt = null;
        idleSince = now;
        if (call.Dictating) SendStop(now, "settled");
        else stopWhenOnUntil = now + StopAnsweredWithin;
        if (!unmuteAfterRelease) return;
        unmuteAfterRelease = false;                 // a call taken up while the key was still down keeps hearing
        call.SetMuted(false);
    }

    /// <summary>
    /// Dictation came on after the key was already let go: stopped once it is
    /// seen on (a stop sent while nothing was on would have turned it ON).
    /// </summary>
    private void StopOnceOn(DateTimeOffset now, DateTimeOffset until)
    {
        if (call.Dictating)
        {
            stopWhenOnUntil = null;
            SendStop(now, "came_on_after_release");
        }
        else if (now >= until)
            stopWhenOnUntil = null;                  // never came on: the key raced the command, let it go
    }

    /// <summary>
    /// The key's start dictation landing while the call is idle: without a
    /// stop here it would be left running.
    /// </summary>
    private void DictationSeen(DateTimeOffset now)
    {
        keyCallStart.Ended();
        if (!keyCallStartPending)
            return;
        keyCallStartPending = false;
        // Stopped only while the call is idle: no hold and no wind-down.
        if (keyCall && !holding && releasedAt is null)
            SendStop(now, "came_on_idle");
    }

    /// <summary>
    /// Sends one stop; another is only sent once the call has answered or
    /// <see cref="StopAnsweredWithin"/> has passed.
    /// </summary>
    private void SendStop(DateTimeOffset now, string why)
    {
        // At most one stop is in flight; a second toggle would turn dictation back on.
        if (stopSentAt is not null)
            return;
        log($"[dictation] stopped after the key outcome={why}");
        call.ToggleDictation();
        stopSentAt = now;
    }

    /// <summary>
    /// Tells the window when what it shows has changed.
    /// </summary>
    private void Raise()
    {
        var next = (ShowsPill, PillWaiting, QuietsIsland, NeedsTicks);
        // The tuple compares by value, so an unchanged state raises nothing.
        if (next == shown)
            return;
        shown = next;
        Changed?.Invoke();
    }

    /// <summary>
    /// These three are read together in WindDown: minimum tail, required capture quiet, and the
    /// hard cap.
    /// </summary>
    public static readonly TimeSpan ReleaseTail = TimeSpan.FromMilliseconds(1500);
    public static readonly TimeSpan ReleaseQuiet = TimeSpan.FromMilliseconds(1500);
    public static readonly TimeSpan ReleaseCap = TimeSpan.FromSeconds(8);
    public static readonly TimeSpan IdleKeyCallFor = TimeSpan.FromSeconds(60);
    public static readonly TimeSpan KeyCallUpWithin = TimeSpan.FromSeconds(10);
    /// <summary>
    /// Also how long a start that is still expected is waited for before it is given up.
    /// </summary>
    public static readonly TimeSpan StopAnsweredWithin = TimeSpan.FromSeconds(8);
}
