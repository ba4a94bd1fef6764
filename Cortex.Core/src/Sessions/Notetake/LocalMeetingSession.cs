using System.Text;
using System.Threading.Channels;
using Cortex.Core.Audio;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Voice;

namespace Cortex.Core.Sessions.Notetake;

/// <summary>
/// A meeting recorded and noted on this PC, with no server: the microphone (its echo of the PC's
/// own sound taken out) and the PC's sound are heard apart, each by its own engine, as speaker 0
/// ("You") and speaker 1. Every line heard is kept in the store at once, so a meeting the app went
/// away from is still there; at the end the local notes model writes the notes, the meeting is kept
/// with them and, unless told otherwise, written out as a note file. A question typed, or said by
/// the person after the wake phrase, is answered from what was said by the same notes model.
/// </summary>
public sealed class LocalMeetingSession : INotetakeSession
{
    /// <summary>How long the window opened for a question asked out loud stays open.</summary>
    public static readonly TimeSpan AskWindowLength = TimeSpan.FromSeconds(15);

    /// <summary>The answer when the notes model gives none: the reply the tour reads as unanswered.</summary>
    public const string Unanswered = "Couldn't answer that on this PC.";

    readonly IAudioDevice mic;
    readonly ISystemAudioSource system;
    readonly IEchoCanceller? echo;
    readonly Func<IAudioCaptureSource, LocalMeetingEngine> micEngineFor;
    readonly Func<IAudioCaptureSource, LocalMeetingEngine> systemEngineFor;
    readonly LocalMeetingNotes notes;
    readonly LocalMeetingStore store;
    readonly IOfflineActions actions;
    readonly LocalMeetingOptions options;
    readonly LocalMeetingProfile profile;
    readonly TimeProvider time;
    readonly object gate = new();
    readonly object keeping = new();
    readonly LocalMeetingFeed micFeed = new();
    readonly LocalMeetingFeed systemFeed = new();
    readonly CancellationTokenSource closing = new();
    NotetakeState state = NotetakeState.Initial;
    LocalMeetingEngine? micEngine;
    LocalMeetingEngine? systemEngine;
    string? meetingId;
    LocalMeetingStatus status = LocalMeetingStatus.Unstopped;
    LocalNotesWritten? written;
    DateTimeOffset? endedAt;
    bool started;
    bool stopping;
    bool disposed;
    bool keptOnce;
    Task? finishing;
    Task notesRun = Task.CompletedTask;
    bool notesRunning;
    bool notesAgain;
    int questions;
    readonly List<Channel<string>> taps = new();

    public LocalMeetingSession(IAudioDevice mic, ISystemAudioSource system, IEchoCanceller? echo,
        Func<IAudioCaptureSource, LocalMeetingEngine> micEngineFor, Func<IAudioCaptureSource, LocalMeetingEngine> systemEngineFor,
        LocalMeetingNotes notes, LocalMeetingStore store, IOfflineActions actions, LocalMeetingOptions options,
        LocalMeetingProfile profile, TimeProvider? time = null)
    {
        this.mic = mic;
        this.system = system;
        this.echo = echo;
        this.micEngineFor = micEngineFor;
        this.systemEngineFor = systemEngineFor;
        this.notes = notes;
        this.store = store;
        this.actions = actions;
        this.options = options;
        this.profile = profile;
        this.time = time ?? TimeProvider.System;
    }

    public event Action<NotetakeState>? Changed;

    /// <summary>Raised once the session has been disposed.</summary>
    public event Action? Disposed;

    public NotetakeState State
    {
        get { lock (gate) return state; }
    }

    /// <summary>The kept meeting's id once the meeting has started; null before.</summary>
    public string? MeetingId
    {
        get { lock (gate) return meetingId; }
    }

    /// <summary>Whether the meeting has started and not yet stopped.</summary>
    public bool IsRecording
    {
        get { lock (gate) return started && !stopping; }
    }

    /// <summary>
    /// Starts recording; a given id that names a kept meeting goes on from what it holds, any other
    /// id names a new one. False when it had started already or the microphone could not be opened.
    /// </summary>
    public async Task<bool> StartAsync(string? sessionId = null, CancellationToken ct = default)
    {
        var now = time.GetUtcNow();
        var earlier = sessionId is null ? null : store.Load(sessionId);
        lock (gate)
        {
            if (started || disposed) return false;
            started = true;
            meetingId = earlier?.Id ?? sessionId ?? LocalMeetingStore.NewMeetingId();
        }
        Mutate(_ => NotetakeState.Initial with
        {
            StartedAt = earlier?.StartedAt ?? now,
            Meeting = true,
            Local = true,
            Channels = 2,
            SessionId = MeetingId,
            Segments = earlier?.Segments ?? [],
            SpeakerNames = earlier?.SpeakerNames ?? new Dictionary<int, string>(),
            SystemSource = CaptureSourceState.On,
        });

        micEngine = micEngineFor(micFeed);
        micEngine.Heard += words => Heard(0, words);
        systemEngine = systemEngineFor(systemFeed);
        systemEngine.Heard += words => Heard(1, words);
        try
        {
            await micEngine.StartAsync(ct).ConfigureAwait(false);
            await systemEngine.StartAsync(ct).ConfigureAwait(false);
        }
        catch (Exception e) when (e is not OperationCanceledException)
        {
            return Fail("[meeting-local] hearing outcome=failed reason=" + e.GetType().Name, "Couldn't start hearing the meeting on this PC.");
        }

        mic.Captured += OnMic;
        try
        {
            await mic.StartCaptureAsync(ct).ConfigureAwait(false);
        }
        catch (UnauthorizedAccessException e)
        {
            mic.Captured -= OnMic;
            return Fail("[meeting-local] microphone refused: " + e.Message, "Couldn't open the microphone: " + e.Message);
        }
        system.Captured += OnSystem;
        try
        {
            await system.StartAsync(ct).ConfigureAwait(false);
        }
        catch (Exception e) when (e is not OperationCanceledException)
        {
            // The meeting goes on with the microphone alone.
            system.Captured -= OnSystem;
            Log("[meeting-local] system audio outcome=unavailable reason=" + e.GetType().Name);
            Mutate(current => current with { SystemSource = CaptureSourceState.Off, SystemNotCaptured = true });
        }
        Keep();
        Mutate(current => current with { Connected = true, ModeActive = true });
        Log($"[meeting-local] started profile={profile.Name} resumed={(earlier is null ? 0 : 1)} echo={(echo is null ? "none" : "on")}");
        return true;
    }

    public void Stop(bool finalize) => _ = StopAndDrainAsync(finalize);

    /// <summary>Stops hearing, writes what was heard down, and keeps the meeting (with its notes when finalized); a second stop waits for the first.</summary>
    public Task StopAndDrainAsync(bool finalize)
    {
        lock (gate)
        {
            if (!started) return Task.CompletedTask;
            stopping = true;
            // Run off the lock: the stop steps raise changes and wait on the engines.
            return finishing ??= Task.Run(() => FinishAsync(finalize));
        }
    }

    async Task FinishAsync(bool finalize)
    {
        mic.Captured -= OnMic;
        system.Captured -= OnSystem;
        await Quietly(mic.StopCaptureAsync).ConfigureAwait(false);
        await Quietly(system.StopAsync).ConfigureAwait(false);
        if (micEngine is { } heardMic) await Quietly(heardMic.DrainAsync).ConfigureAwait(false);
        if (systemEngine is { } heardSystem) await Quietly(heardSystem.DrainAsync).ConfigureAwait(false);
        Task running;
        lock (gate) running = notesRun;
        await Quietly(() => running).ConfigureAwait(false);

        var now = time.GetUtcNow();
        var heard = State;
        if (heard.Segments.Count == 0)
        {
            // A meeting that never got going was never kept, and is not kept now.
            lock (gate)
            {
                if (!keptOnce) return;
            }
            lock (gate) { status = LocalMeetingStatus.NoAudioCaptured; endedAt = now; }
            Keep();
            Mutate(current => current with { NoAudio = true, Saved = true });
            Log("[meeting-local] stopped outcome=no_audio");
            return;
        }
        if (finalize && SummaryOn)
        {
            lock (gate) status = LocalMeetingStatus.Finalising;
            Keep();
            Mutate(current => current with { WritingNotes = true });
            try
            {
                var notesNow = await notes.WriteAsync(heard.Segments, heard.SpeakerLabel, CancellationToken.None).ConfigureAwait(false);
                lock (gate) written = notesNow ?? written;
            }
            catch (Exception e)
            {
                Log("[meeting-local] notes outcome=failed reason=" + e.GetType().Name);
            }
        }
        lock (gate) { status = LocalMeetingStatus.Kept; endedAt = now; }
        var meeting = Keep();
        if (!options.WritesNoMarkdown)
            actions.SaveNote(LocalMeetingMarkdown.Title(meeting), Markdown(meeting));
        Mutate(current => current with
        {
            WritingNotes = false,
            Saved = true,
            RollingSummary = meeting.Notes?.Summary ?? current.RollingSummary,
        });
        Log($"[meeting-local] kept lines={meeting.Segments.Count} notes={(meeting.Notes is null ? 0 : 1)} small={(meeting.NotesSmall ? 1 : 0)}");
        options.Saved?.Invoke(meeting);
    }

    public void SetPaused(bool paused) =>
        Mutate(current => current with { Paused = paused, MicSource = paused ? CaptureSourceState.Off : CaptureSourceState.On });

    public void SetSuspended(bool suspended) => Mutate(current => current with { Suspended = suspended });

    /// <summary>Names the speaker here and in the kept meeting.</summary>
    public void Rename(int index, string name)
    {
        Mutate(current => current with
        {
            SpeakerNames = new Dictionary<int, string>(current.SpeakerNames) { [index] = name },
        });
        if (MeetingId is not null) Keep();
    }

    /// <summary>
    /// Asks the local notes model about what was said so far: the question is the one heard, and the
    /// model's answer is the assistant's turn.
    /// </summary>
    public void AskAgent(string text)
    {
        var serial = Interlocked.Increment(ref questions);
        var asked = Mutate(current => current with
        {
            InConversation = true, AgentText = "", AskWindow = null, HeardQuestion = new HeardQuestion(serial, text),
        });
        _ = Task.Run(async () =>
        {
            string? answer = null;
            try
            {
                answer = await notes.AnswerAsync(asked.Segments, asked.SpeakerLabel, text, closing.Token).ConfigureAwait(false);
            }
            catch (Exception e) when (e is not OperationCanceledException || !closing.IsCancellationRequested)
            {
                Log("[meeting-local] ask outcome=failed reason=" + e.GetType().Name);
            }
            catch (OperationCanceledException)
            {
                return;
            }
            Mutate(current => current.InConversation && current.HeardQuestion?.Serial == serial
                ? current with { AgentText = answer ?? Unanswered }
                : current);
        });
    }

    /// <summary>Shows the window a question asked out loud is taken in, until a question or its length closes it.</summary>
    public void OpenAskWindow()
    {
        lock (gate)
        {
            if (disposed) return;
        }
        var window = new MeetingAskWindow(time.GetUtcNow(), AskWindowLength);
        Mutate(current => current with { AskWindow = window });
        _ = Task.Delay(AskWindowLength, time, closing.Token).ContinueWith(
            _ => Mutate(current => current.AskWindow == window ? current with { AskWindow = null } : current),
            CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.Default);
    }

    public void EndConversation() =>
        Mutate(current => current with { InConversation = false, AgentText = "", AgentSpeaking = false });

    /// <summary>Writes the notes so far now, unless summaries are off.</summary>
    public void RefreshNotes() => QueueNotes();

    /// <summary>The person's own settled lines, for the offline commands while this meeting holds the
    /// mic. It hears nothing more once the meeting is disposed or the tap is.</summary>
    public IOfflineHearing CommandsTap()
    {
        var lines = Channel.CreateUnbounded<string>();
        lock (gate) taps.Add(lines);
        return new MeetingTap(lines, () => { lock (gate) taps.Remove(lines); });
    }

    sealed class MeetingTap(Channel<string> lines, Action detach) : IOfflineHearing
    {
        public async Task<string?> NextAsync(CancellationToken ct)
        {
            try { return await lines.Reader.ReadAsync(ct).ConfigureAwait(false); }
            catch (ChannelClosedException) { return null; }
        }

        public ValueTask DisposeAsync()
        {
            detach();
            lines.Writer.TryComplete();
            return ValueTask.CompletedTask;
        }
    }

    public async ValueTask DisposeAsync()
    {
        bool wasStarted;
        lock (gate)
        {
            if (disposed) return;
            disposed = true;
            wasStarted = started;
        }
        // A meeting disposed while it still records is kept as far as it got, without notes.
        if (wasStarted) await Quietly(() => StopAndDrainAsync(finalize: false)).ConfigureAwait(false);
        closing.Cancel();
        lock (gate) foreach (var tap in taps) tap.Writer.TryComplete();
        if (micEngine is not null) await micEngine.DisposeAsync().ConfigureAwait(false);
        if (systemEngine is not null) await systemEngine.DisposeAsync().ConfigureAwait(false);
        await micFeed.DisposeAsync().ConfigureAwait(false);
        await systemFeed.DisposeAsync().ConfigureAwait(false);
        await system.DisposeAsync().ConfigureAwait(false);
        echo?.Dispose();
        await mic.DisposeAsync().ConfigureAwait(false);
        closing.Dispose();
        Disposed?.Invoke();
    }

    /// <summary>The microphone's frame, with the PC's own sound taken back out, on to its engine.</summary>
    void OnMic(ReadOnlyMemory<byte> frame, double level)
    {
        lock (gate)
        {
            if (stopping || state.Paused || state.Suspended) return;
        }
        var cleaned = frame.ToArray();
        echo?.Near(cleaned);
        micFeed.Push(cleaned, level);
    }

    /// <summary>The PC's own sound: the echo canceller's reference, and on to its engine.</summary>
    void OnSystem(ReadOnlyMemory<byte> frame, double level)
    {
        echo?.Far(frame.Span);
        lock (gate)
        {
            if (stopping) return;
        }
        systemFeed.Push(frame, level);
    }

    /// <summary>One settled line from one side: into the transcript and the store, then the cue and the notes.</summary>
    void Heard(int speaker, string words)
    {
        var segment = new DiarizedSegment(Guid.NewGuid().ToString("N"), speaker, words, true, time.GetUtcNow());
        var before = State;
        var next = Mutate(current => current with { Segments = [.. current.Segments, segment], NoAudio = false });
        Keep();
        if (speaker == 0) lock (gate) foreach (var tap in taps) tap.Writer.TryWrite(words);
        // The person's line opening with the wake phrase is a question for the assistant, and so is their line while
        // the ask window is open.
        if (speaker == 0 && (options.AskedAfter?.CommandAfter(words) ?? (next.AskWindow is null ? null : words)) is { Length: > 0 } question)
            AskAgent(question);
        // The cue is the person's own words, and only once the notes are down.
        if (speaker == 0 && options.Cue is { } cue && before.HasNotes && cue(words))
        {
            Log("[meeting-local] cue heard");
            options.CueHeard?.Invoke();
        }
        if (options.NotesEachLine) QueueNotes();
    }

    bool SummaryOn => options.SummaryOn?.Invoke() ?? true;

    /// <summary>Runs one notes pass now, or one more after the one running; passes rest <see cref="LocalMeetingOptions.NotesRest"/> apart.</summary>
    void QueueNotes()
    {
        lock (gate)
        {
            if (stopping || disposed) return;
            if (notesRunning) { notesAgain = true; return; }
            notesRunning = true;
            notesRun = Task.Run(WriteLiveNotesAsync);
        }
    }

    async Task WriteLiveNotesAsync()
    {
        while (true)
        {
            if (SummaryOn)
            {
                var heard = Mutate(current => current with { WritingNotes = true });
                try
                {
                    var notesNow = await notes.WriteAsync(heard.Segments, heard.SpeakerLabel, closing.Token).ConfigureAwait(false);
                    if (notesNow is { } fresh)
                    {
                        lock (gate) written = fresh;
                        var reading = fresh.Reading;
                        Mutate(current => current with
                        {
                            RollingSummary = reading.Summary ?? current.RollingSummary,
                            LiveNotes = new MeetingLiveNotes(reading.Kind, reading.Cast, reading.KeyPoints, reading.Steps),
                        });
                    }
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception e)
                {
                    Log("[meeting-local] live notes outcome=failed reason=" + e.GetType().Name);
                }
                Mutate(current => current with { WritingNotes = false });
            }
            lock (gate)
            {
                if (!notesAgain || stopping || disposed)
                {
                    notesRunning = false;
                    notesAgain = false;
                    return;
                }
                notesAgain = false;
            }
            if (options.NotesRest > TimeSpan.Zero)
            {
                try { await Task.Delay(options.NotesRest, time, closing.Token).ConfigureAwait(false); }
                catch (OperationCanceledException) { }
            }
        }
    }

    /// <summary>Saves the meeting as it stands now and hands it back.</summary>
    LocalMeeting Keep()
    {
        // One save at a time, each of the state as it then stands, so an older one never lands after a newer.
        lock (keeping)
        {
            LocalMeeting meeting;
            lock (gate)
            {
                keptOnce = true;
                meeting = new LocalMeeting(meetingId!, options.UserId.Length == 0 ? null : options.UserId,
                    state.StartedAt ?? time.GetUtcNow(), Notes: written?.Reading)
                {
                    Status = status,
                    EndedAt = endedAt,
                    Segments = state.Segments,
                    SpeakerNames = state.SpeakerNames,
                    NotesSmall = written?.Small ?? false,
                };
            }
            try
            {
                store.Save(meeting);
            }
            catch (Exception e) when (e is IOException or UnauthorizedAccessException)
            {
                Log("[meeting-local] keep outcome=failed reason=" + e.GetType().Name);
            }
            return meeting;
        }
    }

    /// <summary>The meeting as its note file reads: title, notes, then what was said.</summary>
    static string Markdown(LocalMeeting meeting)
    {
        var text = new StringBuilder();
        text.Append("# ").AppendLine(LocalMeetingMarkdown.Title(meeting)).AppendLine();
        if (meeting.Notes is { } read)
        {
            if (!string.IsNullOrWhiteSpace(read.Summary)) text.AppendLine(read.Summary.Trim()).AppendLine();
            Section(text, "Key points", read.KeyPoints);
            Section(text, "Next steps", read.Steps);
            Section(text, "Decisions", read.Decisions);
            Section(text, "Open questions", read.OpenQuestions);
        }
        text.AppendLine("## Transcript").AppendLine();
        foreach (var segment in meeting.Segments)
        {
            var name = meeting.SpeakerNames.TryGetValue(segment.Speaker, out var given) ? given
                : segment.Speaker == 0 ? "You" : $"Speaker {segment.Speaker}";
            text.Append("**").Append(name).Append(":** ").AppendLine(segment.Text);
        }
        return text.ToString();
    }

    static void Section(StringBuilder text, string heading, IReadOnlyList<string> lines)
    {
        if (lines.Count == 0) return;
        text.Append("## ").AppendLine(heading).AppendLine();
        foreach (var line in lines) text.Append("- ").AppendLine(line);
        text.AppendLine();
    }

    bool Fail(string log, string error)
    {
        Log(log);
        lock (gate) stopping = true;
        Mutate(current => current with { Error = error });
        return false;
    }

    async Task Quietly(Func<Task> step)
    {
        try
        {
            await step().ConfigureAwait(false);
        }
        catch (Exception e)
        {
            Log("[meeting-local] stop step failed reason=" + e.GetType().Name);
        }
    }

    NotetakeState Mutate(Func<NotetakeState, NotetakeState> change)
    {
        NotetakeState next;
        lock (gate) next = state = change(state);
        Changed?.Invoke(next);
        return next;
    }

    void Log(string line) => options.Log?.Invoke(line);
}
