using Cortex.Core.Voice;

namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// A photo booth conversation: the microphone goes to the booth's line, its voice comes back to
/// the speakers, and its followers see what it heard, what it said, whether it is speaking or
/// listening, and when it starts and ends. It ends by the booth's own words, by a dropped line, or
/// by being let go. At an event it also follows the visit's cues (greet, nudge, goodbye, who is in
/// the frame), warms its voice, times each reply and watches the microphone.
/// </summary>
public sealed class PhotoBoothCall : IPhotoBoothEventCall
{
    /// <summary>How long the far side has to answer a fresh line before its voice counts as failed to warm.</summary>
    public static readonly TimeSpan VoiceWarmMost = TimeSpan.FromSeconds(15);

    /// <summary>How long the microphone may send nothing before the audio counts as lost.</summary>
    public static readonly TimeSpan SilentMicMost = TimeSpan.FromSeconds(5);

    /// <summary>How long nobody may be in the frame before the call holds the microphone back.</summary>
    public static readonly TimeSpan IdleAfter = TimeSpan.FromSeconds(10);

    /// <summary>How long a goodbye may take before it counts as over.</summary>
    public static readonly TimeSpan FarewellMost = TimeSpan.FromSeconds(12);

    /// <summary>How recently the microphone must have heard a voice for the person to count as talking.</summary>
    public static readonly TimeSpan TalkingWithin = TimeSpan.FromSeconds(1.5);

    /// <summary>A gap between two pieces of the booth's voice longer than this, mid-reply, counts as playback running dry.</summary>
    public static readonly TimeSpan UnderrunGap = TimeSpan.FromMilliseconds(250);

    /// <summary>The microphone level (0..1) above which a frame counts as someone talking.</summary>
    public const double TalkLevel = 0.05;

    /// <summary>The booth's greeting, the set line rendered ahead into the voice cache.</summary>
    public const string HelloLine = "Hi! I can see you now. Say hello!";

    private readonly TimeProvider time = TimeProvider.System;
    private readonly CancellationTokenSource life = new();
    private readonly long made;
    private ITimer? watch;
    private long openedAt;
    private long? answeredMs;
    private long? auraMs;
    private long? openersMs;
    private int voiceFailures;
    private long voiceWarmSince;
    private bool voiceWarmFailed;
    private long lastCaptured;
    private long lastLoud;
    private bool audioLost;
    private bool present = true;
    private long absentSince;
    private int lastFaces = -1;
    private bool leaving;
    private bool spokeInFarewell;
    private long farewellSince;
    private long heardAt;
    private long? firstAudioMs;
    private long lastVoice;
    private int underruns;

    private readonly PhotoBoothSocket socket;
    private readonly IAudioDevice audio;
    private readonly Action<string>? log;
    private readonly PhotoBoothRoomFilter filter;
    private readonly object gate = new();
    private bool on;
    private bool muted;

    public PhotoBoothCall(PhotoBoothSocket socket, IAudioDevice audio, Action<string>? log = null,
        PhotoBoothRoomFilter? filter = null)
    {
        this.socket = socket;
        this.audio = audio;
        this.log = log;
        this.filter = filter ?? PhotoBoothRoomFilter.Off;
        socket.Heard += OnHeard;
        socket.Overheard += () => socket.Parts.Overheard?.Invoke();
        socket.Said += said => Said?.Invoke(said);
        socket.Speaking += OnSpeaking;
        socket.Voice += OnVoice;
        socket.Ended += dropped => _ = EndAsync(dropped);
        socket.Answered += OnAnswered;
        audio.Captured += OnCaptured;
        made = time.GetTimestamp();
    }

    /// <inheritdoc />
    public event Action? Leaving;

    /// <inheritdoc />
    public event Action? Left;

    /// <inheritdoc />
    public event Action<string>? AudioLost;

    /// <inheritdoc />
    public bool IdlePaused
    {
        get
        {
            lock (gate) return on && !present && time.GetElapsedTime(absentSince) >= IdleAfter;
        }
    }

    /// <inheritdoc />
    public bool Talking
    {
        get
        {
            lock (gate) return Speaking || (lastLoud != 0 && time.GetElapsedTime(lastLoud) < TalkingWithin);
        }
    }

    /// <inheritdoc />
    public bool HasJudge => socket.Parts.Judge is not null;

    /// <summary>
    /// How far the call has warmed: its prompt went out with the start frame when the line opened
    /// (a failed one fails <see cref="ListenAsync"/> instead), and it has no look of its own to warm;
    /// with the booth's own voice (Aura), the voice is warm at its first sound and the openers once
    /// the greeting is rendered; without it, both once the far side answers the fresh line.
    /// </summary>
    public PhotoBoothWarmth Warmth
    {
        get
        {
            lock (gate)
            {
                long? openMs = openedAt == 0 ? null : (long)time.GetElapsedTime(made, openedAt).TotalMilliseconds;
                return new PhotoBoothWarmth(false, openMs, auraMs, openersMs, openMs, voiceFailures);
            }
        }
    }

    /// <summary>A finished utterance was heard, or typed.</summary>
    public event Action<PhotoBoothHeard>? Heard;

    /// <summary>The booth said a line: its reply so far, whole each time.</summary>
    public event Action<string>? Said;

    /// <summary>The call's state moved; read <see cref="Speaking"/> and <see cref="Listening"/> for where it is.</summary>
    public event Action? Changed;

    /// <summary>The conversation is on: the line is open and the microphone with it.</summary>
    public event Action? Started;

    /// <summary>The conversation is over; true when its line dropped.</summary>
    public event Action<bool>? Ended;

    /// <summary>Whether the conversation is on.</summary>
    public bool IsOn
    {
        get
        {
            lock (gate) return on;
        }
    }

    /// <summary>Whether what the microphone hears goes to the booth now.</summary>
    public bool Listening
    {
        get
        {
            lock (gate) return on && !muted;
        }
    }

    /// <summary>Whether the booth is speaking right now.</summary>
    public bool Speaking { get; private set; }

    /// <summary>
    /// Opens the booth's line and the microphone, then starts. A failure to open either is thrown,
    /// with the line closed again.
    /// </summary>
    public async Task ListenAsync(CancellationToken ct = default)
    {
        await socket.OpenAsync(ct).ConfigureAwait(false);
        try
        {
            await audio.StartCaptureAsync(ct).ConfigureAwait(false);
        }
        catch
        {
            await socket.CloseAsync().ConfigureAwait(false);
            throw;
        }

        lock (gate)
        {
            on = true;
            openedAt = voiceWarmSince = lastCaptured = time.GetTimestamp();
            audioLost = false;
        }

        watch ??= time.CreateTimer(_ => Watch(), null, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1));
        log?.Invoke("[photo-booth] call started");
        _ = WarmVoiceAsync();
        Started?.Invoke();
        Changed?.Invoke();
    }

    /// <summary>Holds the microphone back from the booth, or lets it through again.</summary>
    public void Mute(bool muted)
    {
        lock (gate) this.muted = muted;
        Changed?.Invoke();
    }

    /// <summary>Plays the booth's voice silently, or aloud again.</summary>
    public void SoundOff(bool off) => audio.OutputMuted = off;

    /// <summary>A line typed into the booth: heard as the person's, and sent as theirs.</summary>
    public void Type(string text)
    {
        if (!IsOn) return;
        Heard?.Invoke(new PhotoBoothHeard(text, Typed: true));
        Send(socket.SendTextAsync(text), "text");
    }

    /// <summary>Stops the booth mid-reply: its queued voice is dropped and the line told.</summary>
    public void Interrupt()
    {
        audio.StopPlayback();
        Send(socket.InterruptAsync(), "interrupt");
        OnSpeaking(false);
    }

    /// <inheritdoc />
    public void WarmAgain()
    {
        lock (gate)
        {
            if (!voiceWarmFailed) return;
            voiceWarmFailed = false;
            voiceWarmSince = time.GetTimestamp();
        }

        if (OwnVoice) _ = WarmVoiceAsync();
        else Send(socket.SendCueAsync("warm"), "warm");
    }

    /// <inheritdoc />
    public void LookNow() => Cue("look");

    /// <inheritdoc />
    public void Greet()
    {
        if (!IsOn) return;
        if (OwnVoice) _ = SayAsync(HelloLine);
        else Cue("greet");
    }

    /// <inheritdoc />
    public void Nudge() => Cue("nudge");

    /// <inheritdoc />
    public void FaceLost() => Cue("face_lost");

    /// <inheritdoc />
    public void NewVisitor()
    {
        lock (gate)
        {
            leaving = false;
            spokeInFarewell = false;
        }

        Cue("new_visitor");
    }

    /// <inheritdoc />
    public void Farewell(string? line)
    {
        lock (gate)
        {
            if (leaving) return;
            leaving = true;
            spokeInFarewell = false;
            farewellSince = time.GetTimestamp();
        }

        Leaving?.Invoke();
        // The booth says a given line in its own voice, and the far side learns the visit ends.
        if (line is not null && OwnVoice)
        {
            Send(socket.SendCueAsync("farewell"), "farewell");
            _ = SayAsync(line);
        }
        else
            Send(socket.SendCueAsync("farewell", line), "farewell");
    }

    /// <inheritdoc />
    public void Present(bool inFrame)
    {
        lock (gate)
        {
            if (present == inFrame) return;
            present = inFrame;
            if (!inFrame) absentSince = time.GetTimestamp();
        }

        Send(socket.SendPresenceAsync(inFrame, null), "presence");
    }

    /// <inheritdoc />
    public void Seen(PhotoBoothFaces? faces)
    {
        // Only a change in how many faces there are goes to the booth; a failed look says nothing.
        if (faces is null) return;
        bool inFrame;
        lock (gate)
        {
            if (lastFaces == faces.Count) return;
            lastFaces = faces.Count;
            inFrame = present;
        }

        Send(socket.SendPresenceAsync(inFrame, faces), "presence");
    }

    /// <summary>Lets the booth go: the line closes, the microphone and speakers with it.</summary>
    public async ValueTask DisposeAsync()
    {
        watch?.Dispose();
        life.Cancel();
        audio.Captured -= OnCaptured;
        await socket.CloseAsync().ConfigureAwait(false);
        await EndAsync(dropped: false).ConfigureAwait(false);
        await audio.DisposeAsync().ConfigureAwait(false);
    }

    private void OnSpeaking(bool speaking)
    {
        bool farewellDone;
        (long? FirstAudioMs, int Underruns)? turn = null;
        lock (gate)
        {
            if (Speaking == speaking) return;
            Speaking = speaking;
            // A reply to something heard ends when the booth stops speaking.
            if (!speaking && heardAt != 0)
            {
                turn = (firstAudioMs, underruns);
                heardAt = 0;
            }

            if (speaking && leaving) spokeInFarewell = true;
            // The goodbye is over once the booth has said it and stopped.
            farewellDone = !speaking && leaving && spokeInFarewell;
        }

        Changed?.Invoke();
        if (turn is { } played) socket.Parts.Turned?.Invoke(played.FirstAudioMs, played.Underruns);
        if (farewellDone) FinishFarewell();
    }

    private void OnHeard(PhotoBoothHeard heard)
    {
        (long? FirstAudioMs, int Underruns)? unanswered = null;
        // A revision corrects the line already being answered; it starts no turn.
        if (!heard.Revises)
        {
            lock (gate)
            {
                // A line heard before the last one was answered leaves that turn without audio.
                if (heardAt != 0 && firstAudioMs is null) unanswered = (null, 0);
                heardAt = time.GetTimestamp();
                firstAudioMs = null;
                underruns = 0;
            }
        }

        if (unanswered is { } silent) socket.Parts.Turned?.Invoke(silent.FirstAudioMs, silent.Underruns);
        Heard?.Invoke(heard);
    }

    private void OnVoice(byte[] pcm)
    {
        lock (gate)
        {
            var now = time.GetTimestamp();
            if (heardAt != 0)
            {
                if (firstAudioMs is null)
                    firstAudioMs = (long)time.GetElapsedTime(heardAt, now).TotalMilliseconds;
                else if (time.GetElapsedTime(lastVoice, now) > UnderrunGap)
                    underruns++;
            }

            lastVoice = now;
        }

        audio.Play(pcm);
    }

    private void OnAnswered()
    {
        lock (gate)
        {
            answeredMs = (long)time.GetElapsedTime(made).TotalMilliseconds;
            // Without a voice of its own, the booth speaks through the line: it is warm once the line answers.
            if (OwnVoice) return;
            auraMs = openersMs = answeredMs;
            voiceFailures = 0;
            voiceWarmFailed = false;
        }
    }

    /// <summary>Whether the booth speaks set lines in its own voice (Aura) rather than through the line.</summary>
    private bool OwnVoice => socket.Parts is { Aura: not null, VoiceConfig: not null, Voice: not null };

    /// <summary>
    /// Warms the booth's own voice: renders the greeting into the voice cache, or, when it is
    /// there already, a short line to wake the voice. A failure counts, and is reported.
    /// </summary>
    private async Task WarmVoiceAsync()
    {
        var parts = socket.Parts;
        if (!OwnVoice) return;
        var cached = parts.VoiceCache?.Get(HelloLine) is not null;
        var pcm = new MemoryStream();
        string? outcome;
        try
        {
            outcome = await parts.Aura!.StreamAsync(parts.VoiceConfig!(), parts.Voice!, cached ? "Hi." : HelloLine, piece =>
            {
                lock (gate) auraMs ??= (long)time.GetElapsedTime(made).TotalMilliseconds;
                if (!cached) pcm.Write(piece.Span);
            }, life.Token).ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        {
            return;
        }

        if (outcome is null)
        {
            if (!cached) parts.VoiceCache?.Put(HelloLine, pcm.ToArray());
            lock (gate)
            {
                openersMs = (long)time.GetElapsedTime(made).TotalMilliseconds;
                voiceFailures = 0;
                voiceWarmFailed = false;
            }

            return;
        }

        bool counted;
        lock (gate)
        {
            // The watch may have counted this warm-up already, when it ran too long.
            counted = !voiceWarmFailed;
            if (counted)
            {
                voiceWarmFailed = true;
                voiceFailures++;
            }
        }

        log?.Invoke($"[photo-booth] voice warm failed outcome={outcome}");
        if (counted) parts.VoiceFailed?.Invoke(outcome);
    }

    /// <summary>
    /// Says a set line in the booth's own voice: from the voice cache, or rendered now (and kept).
    /// The booth counts as speaking until the line has played.
    /// </summary>
    private async Task SayAsync(string line)
    {
        var parts = socket.Parts;
        var started = time.GetTimestamp();
        var pcm = parts.VoiceCache?.Get(line);
        OnSpeaking(true);
        try
        {
            long bytes;
            if (pcm is not null)
            {
                audio.Play(pcm);
                bytes = pcm.Length;
            }
            else
            {
                var whole = new MemoryStream();
                var outcome = await parts.Aura!.StreamAsync(parts.VoiceConfig!(), parts.Voice!, line, piece =>
                {
                    audio.Play(piece);
                    whole.Write(piece.Span);
                }, life.Token).ConfigureAwait(false);
                if (outcome is null) parts.VoiceCache?.Put(line, whole.ToArray());
                else
                {
                    log?.Invoke($"[photo-booth] line not said outcome={outcome}");
                    parts.VoiceFailed?.Invoke(outcome);
                }

                bytes = whole.Length;
            }

            // 16-bit mono: two bytes a sample. What is still queued plays out before the line is over.
            var playing = TimeSpan.FromSeconds(bytes / (2.0 * PhotoBoothAura.Rate)) - time.GetElapsedTime(started);
            if (playing > TimeSpan.Zero) await Task.Delay(playing, time, life.Token).ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        {
            // The call was let go mid-line.
        }
        finally
        {
            OnSpeaking(false);
        }
    }

    /// <summary>Once a second: a microphone gone quiet, a voice that never warmed, a goodbye that never ended.</summary>
    private void Watch()
    {
        bool lost = false, farewellOver = false, voiceNotWarm = false;
        lock (gate)
        {
            if (!on) return;
            if (!audioLost && time.GetElapsedTime(lastCaptured) >= SilentMicMost)
                lost = audioLost = true;
            if (openersMs is null && !voiceWarmFailed && time.GetElapsedTime(voiceWarmSince) >= VoiceWarmMost)
            {
                voiceWarmFailed = voiceNotWarm = true;
                voiceFailures++;
                log?.Invoke($"[photo-booth] voice not warm failures={voiceFailures}");
            }
            farewellOver = leaving && time.GetElapsedTime(farewellSince) >= FarewellMost;
        }

        if (lost) AudioLost?.Invoke("microphone sent nothing for " + (int)SilentMicMost.TotalSeconds + " s");
        if (voiceNotWarm) socket.Parts.VoiceFailed?.Invoke("voice not warm after " + (int)VoiceWarmMost.TotalSeconds + " s");
        if (farewellOver) FinishFarewell();
    }

    private void FinishFarewell()
    {
        lock (gate)
        {
            if (!leaving) return;
            leaving = false;
        }

        Left?.Invoke();
    }

    private void Cue(string cue)
    {
        if (!IsOn) return;
        Send(socket.SendCueAsync(cue), cue);
    }

    private void OnCaptured(ReadOnlyMemory<byte> frame, double level)
    {
        lock (gate)
        {
            lastCaptured = time.GetTimestamp();
            if (level >= TalkLevel) lastLoud = lastCaptured;
        }

        if (!Listening || IdlePaused) return;
        // The device may reuse its buffer once this returns, and the send finishes later.
        Send(socket.SendAudioAsync(filter.Pass(frame, level).ToArray()), "audio");
    }

    private async Task EndAsync(bool dropped)
    {
        lock (gate)
        {
            if (!on) return;
            on = false;
            Speaking = false;
        }

        audio.StopPlayback();
        await audio.StopCaptureAsync().ConfigureAwait(false);
        log?.Invoke($"[photo-booth] call ended dropped={(dropped ? 1 : 0)}");
        Changed?.Invoke();
        // A goodbye under way is over with the line.
        FinishFarewell();
        Ended?.Invoke(dropped);
    }

    private void Send(Task sending, string what) =>
        sending.ContinueWith(
            failed => log?.Invoke($"[photo-booth] {what} not sent error={failed.Exception!.InnerException!.GetType().Name}"),
            CancellationToken.None,
            TaskContinuationOptions.OnlyOnFaulted,
            TaskScheduler.Default);
}
