/*
 * Runs one live notetake recording against the voice agent. StartAsync mints a session, connects a
 * socket with its handlers already attached, and sends notetake.start carrying the remembered mute
 * and spoken-answer flags. It then starts the microphone and, when present, the system-audio
 * source. Microphone frames pass a state check under gate, are optionally echo-cancelled and mixed
 * with queued system audio, and go up as binary frames. The agent's JSON frames become new
 * immutable states through Mutate, which raises Changed after each one. Stop, StopAndDrainAsync
 * and DisposeAsync set stopping first, so the socket's later close is not reported as an error.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Voice;

namespace Cortex.Core.Sessions.Notetake;

/// <summary>
/// A notetake recording taken by the assistant's server: it mints a voice session, opens the
/// voice agent's socket, streams the microphone to it as binary frames, and turns the agent's
/// <c>notetake.*</c> JSON frames into each new <see cref="NotetakeState"/>. The listener's
/// controls go up as frames of the same family.
/// </summary>
public sealed class NotetakeSession : INotetakeSession
{
    private readonly Func<IVoiceSocket> sockets;
    private readonly IAudioDevice mic;
    private readonly ICallMinter minter;
    private readonly INotetakeService service;
    private readonly NotetakeSessionOptions options;
    private readonly TimeProvider time;
    /// <summary>
    /// Guards state, socket and the flags; Changed and all socket calls run outside it.
    /// </summary>
    private readonly object gate = new();
    /// <summary>
    /// Completed by notetake.saved or by any socket close; StopAndDrainAsync waits on it, bounded
    /// by DrainWithin.
    /// </summary>
    private readonly TaskCompletionSource drained = new(TaskCreationOptions.RunContinuationsAsynchronously);
    private NotetakeState state = NotetakeState.Initial;
    private IVoiceSocket? socket;
    private bool stopping;
    private bool disposed;
    private bool outputMuted;
    private bool spokenAnswers;
    private readonly Cortex.Core.Audio.ISystemAudioSource? systemAudio;
    private readonly Cortex.Core.Audio.IEchoCanceller? echoCanceller;
    /// <summary>
    /// System-audio bytes waiting to be mixed, filled from the system-audio callback and locked on
    /// itself rather than on gate.
    /// </summary>
    private readonly Queue<byte> systemPending = new();

    /// <summary>How much of the PC's own sound waits to be mixed in: one second of 16 kHz 16-bit mono.</summary>
    private const int SystemPendingMost = 32_000;

    public NotetakeSession(Func<IVoiceSocket> sockets, IAudioDevice mic, ICallMinter minter, INotetakeService service,
        NotetakeSessionOptions options, TimeProvider? time = null,
        Cortex.Core.Audio.ISystemAudioSource? systemAudio = null, Cortex.Core.Audio.IEchoCanceller? echoCanceller = null)
    {
        this.systemAudio = systemAudio;
        this.echoCanceller = echoCanceller;
        this.sockets = sockets;
        this.mic = mic;
        this.minter = minter;
        this.service = service;
        this.options = options;
        this.time = time ?? TimeProvider.System;
    }

    public event Action<NotetakeState>? Changed;

    /// <summary>Raised once the session has been disposed.</summary>
    public event Action? Disposed;

    public NotetakeState State
    {
        get { lock (gate) return state; }
    }

    public async Task<bool> StartAsync(string? sessionId = null, CancellationToken ct = default)
    {
        // Resets all state from any earlier run, keeping only the start time and the requested
        // session id; Changed fires before the mint.
        Mutate(_ => NotetakeState.Initial with { StartedAt = time.GetUtcNow(), SessionId = sessionId });
        MintedSession minted;
        try
        {
            // The minted kind follows options.Meeting. Cancellation propagates as an exception,
            // while any other mint failure becomes an Error in state and a false result.
            minted = await minter.MintAsync(options.Meeting ? "meeting" : "notetake", ct).ConfigureAwait(false);
        }
        catch (Exception error) when (error is not OperationCanceledException)
        {
            return Fail("[notetake] mint failed: " + error.Message, "Couldn't start recording: the voice service didn't answer.");
        }

        var opened = sockets();
        // Handlers are attached before connecting, so frames the agent sends right after connect
        // are not lost.
        opened.TextReceived += OnText;
        opened.Closed += OnClosed;
        try
        {
            await opened.ConnectAsync(options.VoiceAgentUrl, minted.Headers(), ct).ConfigureAwait(false);
        }
        catch (Exception error) when (error is not OperationCanceledException)
        {
            // A socket that failed to connect is disposed here, because it was never stored in the
            // socket field.
            await opened.DisposeAsync().ConfigureAwait(false);
            return Fail("[notetake] connect failed: " + error.Message, "Couldn't reach the voice service. Check your connection and try again.");
        }
        // Stored only after the connect succeeds, so Send and OnCaptured see no socket while it is
        // still connecting.
        lock (gate) socket = opened;
        // OutputMuted and SpokenAnswers may have been set before the socket opened; any null
        // option is sent as JSON null.
        await opened.SendTextAsync(Frame("notetake.start", new JsonObject
        {
            ["session_id"] = sessionId,
            ["meeting"] = options.Meeting,
            ["display_name"] = options.DisplayName,
            ["time_zone"] = options.TimeZone,
            ["output_muted"] = OutputMuted,
            ["spoken_answers"] = SpokenAnswers,
            ["platform"] = options.Platform?.ToString(),
            ["capture"] = options.Capture is { } capture ? Cortex.Wire.WireEnum<Cortex.Wire.Meetings.MeetingCapture>.Name(capture) : null,
            ["spoken_languages"] = options.SpokenLanguages is { } spoken
                ? new JsonArray([.. spoken().Select(language => (JsonNode?)JsonValue.Create(language))])
                : null,
        }), ct).ConfigureAwait(false);

        // Subscribed before capture starts. Only UnauthorizedAccessException becomes a failed
        // start; other capture errors propagate to the caller.
        mic.Captured += OnCaptured;
        try
        {
            await mic.StartCaptureAsync(ct).ConfigureAwait(false);
        }
        catch (UnauthorizedAccessException error)
        {
            return Fail("[notetake] microphone refused: " + error.Message, "Couldn't open the microphone: " + error.Message);
        }
        // System audio is optional: any failure other than cancellation just unsubscribes, logs,
        // and recording continues.
        if (systemAudio is not null)
        {
            systemAudio.Captured += OnSystemCaptured;
            try
            {
                await systemAudio.StartAsync(ct).ConfigureAwait(false);
            }
            catch (Exception error) when (error is not OperationCanceledException)
            {
                // The meeting goes on with the microphone alone.
                systemAudio.Captured -= OnSystemCaptured;
                Log("[notetake] system audio outcome=unavailable reason=" + error.Message);
            }
        }
        // Connected is set last, and OnCaptured drops every frame until it is set.
        Mutate(current => current with { Connected = true });
        return true;
    }

    public void Stop(bool finalize)
    {
        // Fire-and-forget: marks the coming close as expected, sends the stop frame over the open
        // socket, and starts stopping both audio sources without waiting for them.
        lock (gate) stopping = true;
        Send(Frame("notetake.stop", new JsonObject { ["finalize"] = finalize }));
        _ = mic.StopCaptureAsync();
        _ = StopSystemAudioAsync();
    }

    public async Task StopAndDrainAsync(bool finalize)
    {
        IVoiceSocket? open;
        lock (gate)
        {
            stopping = true;
            open = socket;
        }
        // Unsubscribed before the mic stops, so no frame goes up after the stop frame.
        mic.Captured -= OnCaptured;
        await mic.StopCaptureAsync().ConfigureAwait(false);
        await StopSystemAudioAsync().ConfigureAwait(false);
        // With no socket there is nothing to tell the server; capture has already been stopped.
        if (open is null) return;
        await open.SendTextAsync(Frame("notetake.stop", new JsonObject { ["finalize"] = finalize })).ConfigureAwait(false);
        // With finalize, waits for notetake.saved or a socket close, but no longer than
        // DrainWithin on the session's TimeProvider; without it, the socket closes at once.
        if (finalize)
            await Task.WhenAny(drained.Task, Task.Delay(options.DrainWithin, time)).ConfigureAwait(false);
        await open.CloseAsync().ConfigureAwait(false);
    }

    public void SetPaused(bool paused)
    {
        // While Paused is set, OnCaptured sends no audio.
        Send(Frame("notetake.pause", new JsonObject { ["paused"] = paused }));
        Mutate(current => current with { Paused = paused });
    }

    /// <summary>
    /// A local change only, with no frame sent: Suspended alone stops audio in OnCaptured.
    /// </summary>
    public void SetSuspended(bool suspended) => Mutate(current => current with { Suspended = suspended });

    /// <summary>The microphone was taken by a call, or given back.</summary>
    public void SuspendMic(bool suspended) => SetSuspended(suspended);

    /// <summary>Names the speaker here at once and on the server's copy of the session.</summary>
    public void Rename(int index, string name)
    {
        // A new dictionary is built, so earlier state snapshots keep their own names.
        Mutate(current => current with
        {
            SpeakerNames = new Dictionary<int, string>(current.SpeakerNames) { [index] = name },
        });
        // The server copy is renamed only once a session id is known; a failure there is only
        // logged, and the local name stays.
        if (State.SessionId is { } id)
        {
            service.RenameSpeakerAsync(id, index, name).ContinueWith(
                task => Log("[notetake] rename failed: " + task.Exception?.GetBaseException().Message),
                TaskContinuationOptions.OnlyOnFaulted);
        }
    }

    public void AskAgent(string text)
    {
        Send(Frame("notetake.ask", new JsonObject { ["text"] = text }));
        // InConversation is set immediately, before the agent answers.
        Mutate(current => current with { InConversation = true });
    }

    public void EndConversation()
    {
        Send(Frame("notetake.end_conversation", new JsonObject()));
        // Clears the agent's text and speaking flag locally as well as telling the server.
        Mutate(current => current with { InConversation = false, AgentText = "", AgentSpeaking = false });
    }

    public void RefreshNotes() => Send(Frame("notetake.refresh_notes", new JsonObject()));

    /// <summary>Remembered before the socket opens, so the start frame already carries it.</summary>
    public void SetOutputMuted(bool muted)
    {
        // Send does nothing while no socket is open, so the field kept here is what reaches the
        // server in that case.
        lock (gate) outputMuted = muted;
        Send(Frame("notetake.output_muted", new JsonObject { ["muted"] = muted }));
    }

    /// <summary>Remembered before the socket opens, so the start frame already carries it.</summary>
    public void SetSpokenAnswers(bool on)
    {
        lock (gate) spokenAnswers = on;
        Send(Frame("notetake.spoken_answers", new JsonObject { ["on"] = on }));
    }

    private bool OutputMuted
    {
        get { lock (gate) return outputMuted; }
    }

    private bool SpokenAnswers
    {
        get { lock (gate) return spokenAnswers; }
    }

    public void OpenAskWindow() => Send(Frame("notetake.open_ask_window", new JsonObject()));

    public async ValueTask DisposeAsync()
    {
        IVoiceSocket? open;
        lock (gate)
        {
            // A second call returns at once; clearing socket makes any later Send or OnCaptured do
            // nothing.
            if (disposed) return;
            disposed = true;
            stopping = true;
            open = socket;
            socket = null;
        }
        mic.Captured -= OnCaptured;
        await mic.StopCaptureAsync().ConfigureAwait(false);
        await StopSystemAudioAsync().ConfigureAwait(false);
        // The system-audio source and the echo canceller are owned by the session and disposed
        // with it.
        if (systemAudio is not null) await systemAudio.DisposeAsync().ConfigureAwait(false);
        echoCanceller?.Dispose();
        if (open is not null)
        {
            open.TextReceived -= OnText;
            open.Closed -= OnClosed;
            await open.DisposeAsync().ConfigureAwait(false);
        }
        // Raised once, only after the socket has been disposed.
        Disposed?.Invoke();
    }

    private void OnCaptured(ReadOnlyMemory<byte> frame, double level)
    {
        IVoiceSocket? open;
        lock (gate)
        {
            // Frames are dropped while stopping, paused or suspended, and before the session is
            // connected.
            if (stopping || state.Paused || state.Suspended || !state.Connected) return;
            open = socket;
        }
        // Mixing runs outside gate; the pending queue has its own lock.
        if (systemAudio is not null) frame = WithSystemAudio(frame);
        open?.SendBinaryAsync(frame).ContinueWith(
            task => Log("[notetake] audio not sent: " + task.Exception?.GetBaseException().Message),
            TaskContinuationOptions.OnlyOnFaulted);
    }

    /// <summary>The PC's own sound: the echo canceller's reference, and kept to be mixed into the next microphone frames.</summary>
    private void OnSystemCaptured(ReadOnlyMemory<byte> frame, double level)
    {
        // Every system frame becomes the echo canceller's far-end reference before it is queued
        // for mixing.
        echoCanceller?.Far(frame.Span);
        lock (systemPending)
        {
            // Past the limit, the oldest bytes are dropped, so a 40000-byte backlog keeps only its
            // newest 32000.
            foreach (var b in frame.Span) systemPending.Enqueue(b);
            while (systemPending.Count > SystemPendingMost) systemPending.Dequeue();
        }
    }

    /// <summary>
    /// One microphone frame with the PC's own sound taken back out of it, then the sound that
    /// waited mixed in, sample by sample (16-bit, held at the limits).
    /// </summary>
    private ReadOnlyMemory<byte> WithSystemAudio(ReadOnlyMemory<byte> frame)
    {
        // Copied so the canceller and the mix write into a buffer owned by this call.
        var mixed = frame.ToArray();
        echoCanceller?.Near(mixed);
        lock (systemPending)
        {
            // Mixes whole samples while both sides have one; if less system audio is waiting, the
            // rest of the frame stays microphone only.
            for (var i = 0; i + 1 < mixed.Length && systemPending.Count >= 2; i += 2)
            {
                // Samples are little-endian 16-bit. Near 30000 plus far 10000 gives 40000, clamped
                // to 32767 and written back as bytes 0xFF then 0x7F.
                var near = (short)(mixed[i] | mixed[i + 1] << 8);
                var far = (short)(systemPending.Dequeue() | systemPending.Dequeue() << 8);
                var sum = (short)Math.Clamp(near + far, short.MinValue, short.MaxValue);
                mixed[i] = (byte)sum;
                mixed[i + 1] = (byte)(sum >> 8);
            }
        }
        return mixed;
    }

    private async Task StopSystemAudioAsync()
    {
        // Unsubscribing first keeps frames that arrive during the stop out of the queue.
        if (systemAudio is null) return;
        systemAudio.Captured -= OnSystemCaptured;
        await systemAudio.StopAsync().ConfigureAwait(false);
    }

    private void OnText(string text)
    {
        JsonObject? frame;
        try
        {
            // Text that is not JSON is logged and dropped; valid JSON that is not an object is
            // skipped silently.
            frame = JsonNode.Parse(text) as JsonObject;
        }
        catch (JsonException)
        {
            Log("[notetake] unreadable frame dropped");
            return;
        }
        if (frame is null) return;
        // Unknown or missing types fall through and change nothing.
        switch ((string?)frame["type"])
        {
            case "notetake.started":
                // The server's session id replaces the local one only when the frame carries it.
                Mutate(current => current with { ModeActive = true, SessionId = (string?)frame["session_id"] ?? current.SessionId });
                break;
            case "notetake.segment":
                // Missing fields default to an empty id and text, speaker 0, and final true; the
                // segment is stamped with the local receive time.
                var segment = new DiarizedSegment((string?)frame["id"] ?? "", (int?)frame["speaker"] ?? 0,
                    (string?)frame["text"] ?? "", (bool?)frame["final"] ?? true, time.GetUtcNow());
                Mutate(current => Heard(current, segment));
                break;
            case "notetake.notes":
                // A missing or non-array action_items gives an empty list; non-object entries are
                // skipped, and each item's order is its position among the items kept.
                var items = (frame["action_items"] as JsonArray ?? [])
                    .OfType<JsonObject>()
                    .Select((item, order) => new NoteActionItem((string?)item["id"] ?? "", (string?)item["content"] ?? "", order))
                    .ToList();
                // Action items are replaced whole, a missing summary keeps the previous one, and
                // WritingNotes clears once notes arrive.
                Mutate(current => current with
                {
                    RollingSummary = (string?)frame["summary"] ?? current.RollingSummary,
                    ActionItems = items,
                    WritingNotes = false,
                });
                break;
            case "notetake.writing_notes":
                Mutate(current => current with { WritingNotes = true });
                break;
            case "notetake.agent":
                Mutate(current => current with
                {
                    InConversation = true,
                    AgentText = (string?)frame["text"] ?? "",
                    AgentSpeaking = (bool?)frame["speaking"] ?? false,
                    AnswerAloud = (bool?)frame["aloud"] ?? false,
                });
                break;
            case "notetake.heard_question":
                Mutate(current => current with
                {
                    HeardQuestion = new HeardQuestion((int?)frame["serial"] ?? 0, (string?)frame["text"] ?? ""),
                    InConversation = true,
                });
                break;
            case "notetake.stopped_by_voice":
                Mutate(current => current with { StoppedByVoice = true });
                break;
            case "notetake.saved":
                Mutate(current => current with { Saved = true });
                // Releases StopAndDrainAsync's wait.
                drained.TrySetResult();
                break;
            case "notetake.error":
                Mutate(current => current with { Error = (string?)frame["message"] ?? "Something went wrong while recording." });
                break;
        }
    }

    /// <summary>A settled segment joins the transcript and replaces its speaker's interim; an interim replaces the one before it.</summary>
    private static NotetakeState Heard(NotetakeState current, DiarizedSegment segment)
    {
        // This speaker's interim is removed either way: with interims from speakers 0 and 1, a
        // final from speaker 1 appends the segment and leaves only speaker 0's interim.
        var interims = current.Interims.Where(interim => interim.Speaker != segment.Speaker).ToList();
        if (!segment.Final)
            return current with { Interims = [.. interims, segment] };
        // A final segment also clears NoAudio.
        return current with { Segments = [.. current.Segments, segment], Interims = interims, NoAudio = false };
    }

    private void OnClosed(string? why)
    {
        bool unexpected;
        // stopping is what tells an expected close from a dropped connection.
        lock (gate) unexpected = !stopping;
        // Set before the check, so any close releases StopAndDrainAsync instead of leaving it to
        // wait out DrainWithin.
        drained.TrySetResult();
        if (!unexpected) return;
        Log("[notetake] socket closed: " + (why ?? "no reason"));
        Mutate(current => current with
        {
            Connected = false,
            Error = "The connection to the voice service closed.",
        });
    }

    /// <summary>
    /// Logs the detail, puts the user-facing message in state, and returns false for StartAsync to
    /// pass on.
    /// </summary>
    private bool Fail(string log, string error)
    {
        Log(log);
        Mutate(current => current with { Error = error });
        return false;
    }

    private void Send(string frame)
    {
        IVoiceSocket? open;
        lock (gate) open = socket;
        // With no open socket the frame is dropped silently; a failed send is only logged.
        open?.SendTextAsync(frame).ContinueWith(
            task => Log("[notetake] frame not sent: " + task.Exception?.GetBaseException().Message),
            TaskContinuationOptions.OnlyOnFaulted);
    }

    private void Mutate(Func<NotetakeState, NotetakeState> change)
    {
        NotetakeState next;
        // The change runs under gate, so concurrent changes apply one after another; Changed fires
        // outside the lock with the state this change produced.
        lock (gate) next = state = change(state);
        Changed?.Invoke(next);
    }

    private void Log(string line) => options.Log?.Invoke(line);

    private static string Frame(string type, JsonObject body)
    {
        // Writes type into the caller's body object, so each frame is one flat JSON object with
        // type among its fields.
        body["type"] = type;
        return body.ToJsonString();
    }
}
