using Cortex.Core.Audio;
using Cortex.Core.CallKey;
using Cortex.Core.Desktop.PushToTalk;

namespace Cortex.App.PushToTalk;

/// <summary>
/// The dictation key. Held, the microphone listens and the words land where the person is typing
/// when the key comes up; tapped (with hands-free on), the microphone stays open until the key is
/// pressed again or hands-free is stopped. Each press opens a hearing on the way the route picks
/// (this PC's speech server or the voice service), mutes a live call's microphone while it lasts,
/// tidies the words through cleanup and hands them to the landing. Events are raised on the
/// context the controller was made on.
/// </summary>
public sealed class PushToTalkController : IDisposable
{
    /// <summary>A key let go sooner than this after it went down is a tap.</summary>
    public static readonly TimeSpan TapMax = TimeSpan.FromMilliseconds(300);

    /// <summary>How long the last words may take once the microphone closed.</summary>
    public static readonly TimeSpan FinishWait = TimeSpan.FromSeconds(4);

    /// <summary>How long a finished press's outcome line shows before the key goes idle.</summary>
    public static readonly TimeSpan OutcomeShows = TimeSpan.FromSeconds(3);

    /// <summary>The outcome line when local speech could not be reached.</summary>
    public const string LocalSpeechDown = "Local speech isn't running";

    /// <summary>The outcome line when the voice service could not be reached.</summary>
    public const string CloudSpeechDown = "Couldn't reach dictation. Check your connection.";

    /// <summary>The outcome line when the microphone could not be opened.</summary>
    public const string MicDown = "Couldn't open the microphone";

    /// <summary>The outcome line when nothing was heard.</summary>
    public const string NothingHeard = "Didn't catch that";

    /// <summary>The outcome line when the words went on the clipboard.</summary>
    public const string Copied = "Copied. Press Ctrl+V to paste.";

    /// <summary>The outcome line when the words could be neither typed nor copied.</summary>
    public const string NotLanded = "Couldn't type or copy the words";

    private readonly IPushToTalkSpeech local;
    private readonly IAudioCaptureSource mic;
    private readonly PushToTalkLanding landing;
    private readonly IPushToTalkCall call;
    private readonly Func<IReadOnlyList<string>> keyterms;
    private readonly Func<bool> enabled;
    private readonly Func<bool> keyStillDown;
    private readonly Func<string, CancellationToken, Task<string>> cleanup;
    private readonly Action<string> log;
    private readonly Func<bool> handsFreeEnabled;
    private readonly PushToTalkRoute? route;
    private readonly TimeProvider time;
    private readonly SynchronizationContext? context;
    private readonly object gate = new();

    private PushToTalkView view = PushToTalkView.Idle;
    private Press? press;
    private int turn;
    private long outcomeAt;
    private float level;
    private bool disposed;

    public PushToTalkController(
        IPushToTalkSpeech local,
        IAudioCaptureSource mic,
        PushToTalkLanding landing,
        IPushToTalkCall call,
        Func<IReadOnlyList<string>> keyterms,
        Func<bool> enabled,
        Func<bool> keyStillDown,
        Func<string, CancellationToken, Task<string>> cleanup,
        Action<string>? log = null,
        Func<bool>? handsFreeEnabled = null,
        PushToTalkRoute? route = null,
        TimeProvider? time = null)
    {
        this.local = local;
        this.mic = mic;
        this.landing = landing;
        this.call = call;
        this.keyterms = keyterms;
        this.enabled = enabled;
        this.keyStillDown = keyStillDown;
        this.cleanup = cleanup;
        this.log = log ?? (_ => { });
        this.handsFreeEnabled = handsFreeEnabled ?? (() => false);
        this.route = route;
        this.time = time ?? TimeProvider.System;
        context = SynchronizationContext.Current;
        Key = new DictationHoldKey(this.time);
        mic.Captured += OnCaptured;
    }

    /// <summary>Raised with true when the microphone goes live for a press and false when it closes.</summary>
    public event Action<bool>? ListeningChanged;

    /// <summary>Raised whenever <see cref="View"/> changes.</summary>
    public event Action? Changed;

    /// <summary>Raised once per press whose words were handed to the landing.</summary>
    public event Action<PushToTalkLanded>? Landed;

    /// <summary>Raised at the moments of a press that get a sound.</summary>
    public event Action<PushToTalkCue>? Cue;

    /// <summary>The dictation key as a hold, which the keyboard hook keeps in step with the key.</summary>
    public DictationHoldKey Key { get; }

    /// <summary>While this says true, presses are heard on this PC whatever the route says.</summary>
    public Func<bool>? LocalOnly { get; set; }

    /// <summary>What the key is doing now.</summary>
    public PushToTalkView View
    {
        get { lock (gate) return view; }
    }

    /// <summary>Whether the microphone is live for a press.</summary>
    public bool IsListening
    {
        get
        {
            lock (gate) return view.MicLive && view.Phase is PushToTalkPhase.Listening or PushToTalkPhase.LockedListening;
        }
    }

    /// <summary>The microphone's last level (0..1) while listening.</summary>
    public float Level
    {
        get { lock (gate) return IsListeningLocked ? level : 0f; }
    }

    /// <summary>Whether a tap has the microphone locked open.</summary>
    public bool InHandsFree
    {
        get { lock (gate) return press is { Way: PushToTalkWay.HandsFree, Released: false }; }
    }

    /// <summary>Whether <see cref="Tick"/> has anything to watch: a press, or an outcome line showing.</summary>
    public bool NeedsTicks
    {
        get { lock (gate) return view.Phase != PushToTalkPhase.Idle; }
    }

    private bool IsListeningLocked =>
        view.MicLive && view.Phase is PushToTalkPhase.Listening or PushToTalkPhase.LockedListening;

    /// <summary>The dictation key went down or came up.</summary>
    public void KeyChanged(bool down)
    {
        if (down) KeyDown();
        else KeyUp("key");
    }

    /// <summary>Watches for a key-up the hook missed and clears an outcome line that has shown long enough.</summary>
    public void Tick()
    {
        bool missedUp;
        bool cleared = false;
        lock (gate)
        {
            missedUp = press is { Way: PushToTalkWay.Hold, Released: false };
            if (view.Phase is PushToTalkPhase.Finished
                && time.GetElapsedTime(outcomeAt) >= OutcomeShows)
            {
                view = PushToTalkView.Idle;
                cleared = true;
            }
        }
        if (cleared)
        {
            Raise(() => Changed?.Invoke());
        }
        if (missedUp && !keyStillDown())
        {
            KeyUp("missed_key_up");
        }
    }

    /// <summary>The key is no longer watched (its switch went off, or the hook went away): a held press
    /// ends as if the key came up.</summary>
    public void LetGo()
    {
        Press? held;
        lock (gate)
        {
            held = press is { Way: PushToTalkWay.Hold, Released: false } ? press : null;
        }
        if (held is not null)
        {
            Release(held, "let_go");
        }
    }

    /// <summary>Ends hands-free and lands what it heard.</summary>
    public void StopHandsFree(string why)
    {
        Press? open;
        lock (gate)
        {
            open = press is { Way: PushToTalkWay.HandsFree, Released: false } ? press : null;
        }
        if (open is not null)
        {
            Release(open, why);
        }
    }

    /// <summary>Ends hands-free without landing anything.</summary>
    public void CancelHandsFree(string why)
    {
        Press? open;
        lock (gate)
        {
            open = press is { Way: PushToTalkWay.HandsFree } ? press : null;
        }
        if (open is not null)
        {
            Cancel(open, why);
        }
    }

    /// <summary>Cancels the press under way, nothing landing; false when none was (an outcome line showing
    /// is cleared).</summary>
    public bool CancelPresses(string why)
    {
        Press? running;
        bool cleared = false;
        lock (gate)
        {
            running = press;
            if (running is null && view.Phase != PushToTalkPhase.Idle)
            {
                view = PushToTalkView.Idle;
                cleared = true;
            }
        }
        if (cleared)
        {
            Raise(() => Changed?.Invoke());
        }
        if (running is null)
        {
            return false;
        }
        Cancel(running, why);
        return true;
    }

    private void KeyDown()
    {
        Press? open;
        lock (gate)
        {
            open = press;
        }
        if (open is { Way: PushToTalkWay.HandsFree, Released: false })
        {
            Release(open, "key");
            return;
        }
        if (open is not null || disposed)
        {
            return;
        }
        if (!enabled())
        {
            log("[ptt] key down ignored: dictation key off");
            return;
        }
        if (Refusal() is { } why)
        {
            log("[ptt] key down ignored: " + why + " holds the microphone");
            return;
        }
        if (call.OfflineCommandsOn)
        {
            call.StopOfflineCommands();
            log("[ptt] offline commands stopped for a press");
        }
        Press started;
        lock (gate)
        {
            started = press = new Press(++turn, time.GetTimestamp());
            view = new PushToTalkView(PushToTalkPhase.Opening, PushToTalkPath.InPlace, started.Turn, "", null, false);
        }
        log($"[ptt] pressed turn={started.Turn}");
        Raise(() => Changed?.Invoke());
        _ = RunAsync(started);
    }

    private void KeyUp(string why)
    {
        Press? held;
        bool tap;
        lock (gate)
        {
            held = press is { Way: PushToTalkWay.Hold, Released: false } ? press : null;
            tap = held is not null && time.GetElapsedTime(held.DownAt) < TapMax;
        }
        if (held is null)
        {
            return;
        }
        if (tap && why == "key" && handsFreeEnabled())
        {
            bool shown;
            lock (gate)
            {
                held.Way = PushToTalkWay.HandsFree;
                shown = view.Phase == PushToTalkPhase.Listening
                    && Show(held, view with { Phase = PushToTalkPhase.LockedListening });
            }
            if (shown)
            {
                Raise(() => Changed?.Invoke());
            }
            log($"[ptt] hands-free turn={held.Turn}");
            return;
        }
        Release(held, why);
    }

    /// <summary>Who else holds the microphone so that a press is refused; null when nobody does.</summary>
    private string? Refusal() =>
        call.MeetingRecording ? "a meeting"
        : call.BoothListens ? "the booth"
        : call.CodingTourListens ? "the coding tour"
        : null;

    private void Release(Press released, string why)
    {
        lock (gate)
        {
            if (released.Released) return;
            released.Released = true;
            released.ReleasedAt = time.GetTimestamp();
        }
        log($"[ptt] released turn={released.Turn} why={why}");
        released.Up.TrySetResult();
    }

    private void Cancel(Press cancelled, string why)
    {
        log($"[ptt] cancelled turn={cancelled.Turn} why={why}");
        cancelled.Stop.Cancel();
    }

    private async Task RunAsync(Press current)
    {
        var token = current.Stop.Token;
        var speech = route?.Pick(local, LocalOnly?.Invoke() == true) ?? local;
        if (call.IsUp && !call.IsMuted)
        {
            // The call must not hear what is dictated.
            call.SetMicMuted(true);
            current.MutedCall = true;
        }
        // The hearing opens while the microphone does; what the microphone catches meanwhile waits for it.
        var opening = OpenAsync(speech, current, token);
        try
        {
            try
            {
                await mic.StartAsync(token).ConfigureAwait(false);
            }
            catch (Exception error) when (error is not OperationCanceledException)
            {
                log("[ptt] microphone refused error=" + error.GetType().Name);
                current.Stop.Cancel();
                Fail(current, MicDown);
                return;
            }
            bool shown;
            lock (gate)
            {
                current.MicOpen = true;
                shown = Show(current, view with
                {
                    Phase = current.Way == PushToTalkWay.HandsFree ? PushToTalkPhase.LockedListening : PushToTalkPhase.Listening,
                    MicLive = true,
                });
            }
            if (shown) Raise(() => Changed?.Invoke());
            Raise(() => ListeningChanged?.Invoke(true));
            Raise(() => Cue?.Invoke(PushToTalkCue.Start));

            IPushToTalkHearing hearing;
            try
            {
                hearing = await opening.ConfigureAwait(false);
            }
            catch (Exception error) when (error is not OperationCanceledException)
            {
                log($"[ptt] {speech.Name} speech refused error={error.GetType().Name}");
                await CloseMicAsync(current).ConfigureAwait(false);
                Fail(current, speech == local ? LocalSpeechDown : CloudSpeechDown);
                return;
            }
            await current.Up.Task.WaitAsync(token).ConfigureAwait(false);
            lock (gate)
            {
                shown = Show(current, view with { Phase = PushToTalkPhase.StopTranscribing, MicLive = false });
            }
            if (shown) Raise(() => Changed?.Invoke());
            await CloseMicAsync(current).ConfigureAwait(false);
            Raise(() => Cue?.Invoke(PushToTalkCue.Stop));

            string heard;
            using (var finishing = CancellationTokenSource.CreateLinkedTokenSource(token))
            {
                finishing.CancelAfter(FinishWait);
                heard = (await hearing.FinishAsync(finishing.Token).ConfigureAwait(false)).Trim();
            }
            token.ThrowIfCancellationRequested();
            if (heard.Length == 0)
            {
                log($"[ptt] nothing heard turn={current.Turn} way={speech.Name}");
                Finish(current, PushToTalkPhase.Finished, NothingHeard);
                return;
            }
            var words = await cleanup(heard, token).ConfigureAwait(false);
            var outcome = await landing.LandAsync(words, token).ConfigureAwait(false);
            var after = time.GetElapsedTime(current.ReleasedAt);
            log($"[ptt] landed turn={current.Turn} way={speech.Name} outcome={outcome?.ToString() ?? "none"} after_ms={(long)after.TotalMilliseconds}");
            var landed = new PushToTalkLanded(current.Turn, PushToTalkPath.InPlace, current.Way, outcome, after, words, heard);
            Raise(() => Landed?.Invoke(landed));
            switch (outcome)
            {
                case LandingOutcome.Applied:
                    Finish(current, PushToTalkPhase.Idle, null);
                    break;
                case LandingOutcome.Copied:
                    Finish(current, PushToTalkPhase.Finished, Copied);
                    break;
                default:
                    Finish(current, PushToTalkPhase.Finished, NotLanded);
                    break;
            }
        }
        catch (OperationCanceledException) when (token.IsCancellationRequested)
        {
            await CloseMicAsync(current).ConfigureAwait(false);
            Raise(() => Cue?.Invoke(PushToTalkCue.Cancel));
            Finish(current, PushToTalkPhase.Idle, null);
        }
        catch (Exception error) when (error is not OutOfMemoryException)
        {
            log("[ptt] press failed error=" + error.GetType().Name);
            await CloseMicAsync(current).ConfigureAwait(false);
            Fail(current, NotLanded);
        }
        finally
        {
            // The hearing is released once, whether it opened, failed, or was cancelled while opening.
            await Quietly(opening).ConfigureAwait(false);
            if (current.MutedCall && call.IsUp)
            {
                call.SetMicMuted(false);
            }
        }
    }

    /// <summary>Opens the hearing, then hands it the audio the microphone caught while it opened.</summary>
    private async Task<IPushToTalkHearing> OpenAsync(IPushToTalkSpeech speech, Press current, CancellationToken token)
    {
        var hearing = await speech.OpenAsync(keyterms(), token).ConfigureAwait(false);
        hearing.Heard += text =>
        {
            bool shown;
            lock (gate)
            {
                shown = Show(current, view with { LiveText = text });
            }
            if (shown) Raise(() => Changed?.Invoke());
        };
        lock (current.Audio)
        {
            foreach (var frame in current.Buffered) hearing.Send(frame);
            current.Buffered.Clear();
            current.Hearing = hearing;
        }
        return hearing;
    }

    private static async Task Quietly(Task<IPushToTalkHearing> opening)
    {
        try
        {
            await (await opening.ConfigureAwait(false)).DisposeAsync().ConfigureAwait(false);
        }
        catch (Exception error) when (error is not OutOfMemoryException)
        {
            // Never opened.
        }
    }

    private void OnCaptured(ReadOnlyMemory<byte> pcm, double peak)
    {
        Press? current;
        lock (gate)
        {
            current = press;
            level = (float)peak;
        }
        if (current is null || current.Released)
        {
            return;
        }
        lock (current.Audio)
        {
            if (current.Hearing is { } hearing) hearing.Send(pcm);
            else current.Buffered.Add(pcm.ToArray());
        }
    }

    private async Task CloseMicAsync(Press current)
    {
        bool wasOpen;
        lock (gate)
        {
            wasOpen = current.MicOpen;
            current.MicOpen = false;
        }
        if (!wasOpen)
        {
            return;
        }
        try
        {
            await mic.StopAsync().ConfigureAwait(false);
        }
        catch (Exception error) when (error is not OutOfMemoryException)
        {
            log("[ptt] microphone stop failed error=" + error.GetType().Name);
        }
        Raise(() => ListeningChanged?.Invoke(false));
    }

    private void Fail(Press current, string line)
    {
        Raise(() => Cue?.Invoke(PushToTalkCue.Error));
        Finish(current, PushToTalkPhase.Finished, line);
    }

    /// <summary>Ends the press: the key goes idle, or shows an outcome line for <see cref="OutcomeShows"/>.</summary>
    private void Finish(Press current, PushToTalkPhase phase, string? line)
    {
        lock (gate)
        {
            if (press != current) return;
            press = null;
            outcomeAt = time.GetTimestamp();
            view = phase == PushToTalkPhase.Idle
                ? PushToTalkView.Idle
                : new PushToTalkView(phase, PushToTalkPath.InPlace, current.Turn, view.LiveText, line, false);
        }
        Raise(() => Changed?.Invoke());
    }

    /// <summary>Shows <paramref name="next"/> while <paramref name="current"/> is still the press; under the
    /// gate. The caller raises <see cref="Changed"/> once out of it when this says true.</summary>
    private bool Show(Press current, PushToTalkView next)
    {
        if (press != current) return false;
        view = next;
        return true;
    }

    private void Raise(Action raise)
    {
        if (context is null || SynchronizationContext.Current == context) raise();
        else context.Post(_ => raise(), null);
    }

    public void Dispose()
    {
        Press? running;
        lock (gate)
        {
            disposed = true;
            running = press;
        }
        mic.Captured -= OnCaptured;
        running?.Stop.Cancel();
    }

    /// <summary>One press of the key, from key-down to its words landing.</summary>
    private sealed class Press(int turn, long downAt)
    {
        public int Turn { get; } = turn;
        public long DownAt { get; } = downAt;
        public long ReleasedAt { get; set; } = downAt;
        public PushToTalkWay Way { get; set; } = PushToTalkWay.Hold;
        public bool Released { get; set; }
        public bool MicOpen { get; set; }
        public bool MutedCall { get; set; }
        public TaskCompletionSource Up { get; } = new(TaskCreationOptions.RunContinuationsAsynchronously);
        public CancellationTokenSource Stop { get; } = new();
        public object Audio { get; } = new();
        public List<ReadOnlyMemory<byte>> Buffered { get; } = [];
        public IPushToTalkHearing? Hearing { get; set; }
    }
}
