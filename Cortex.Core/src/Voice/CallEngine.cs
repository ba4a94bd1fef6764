using Cortex.Core.Desktop.Capture;
using Cortex.Core.Features.Mcp;
using Cortex.Core.Features.TicketForm;
using Cortex.Wire.Desktop;
using Cortex.Wire.Meetings;
using Cortex.Wire.Voice;

namespace Cortex.Core.Voice;

/// <summary>
/// One call with the assistant's voice agent. A start mints a session through the API, opens the
/// agent's WebSocket with the session's token, sends the start frame and opens the microphone;
/// from then the microphone's audio goes up as binary frames, the agent's voice comes down as
/// binary frames, and its JSON frames move the call's <see cref="CallState"/>. A line that drops
/// while live is given one reconnect; a call that cannot come back ends with its error.
/// </summary>
public sealed class CallEngine : IAsyncDisposable
{
    private readonly Func<IVoiceSocket> _sockets;
    private readonly IAudioDevice _audio;
    private readonly ICallMinter _minter;
    private readonly CallEngineOptions _options;
    private readonly object _gate = new();
    private readonly object _publish = new();
    private readonly Dictionary<string, int> _keyed = new(StringComparer.Ordinal);
    private CallState _state = CallState.Idle;
    private IVoiceSocket? _socket;
    private MintedSession? _session;
    private string? _mode;
    private int _nextEntry = 1;
    private int _call;
    private IDisposable? _localThinkHold;
    private bool _micReleased;
    private int _micSwitchesAtStart;
    /// <summary>Tool calls handed out and not yet answered, by their call id: the frame's id, the tool, and the call they came in.</summary>
    private readonly Dictionary<string, (string Id, string Name, int Call)> _pendingCalls = new(StringComparer.Ordinal);

    public CallEngine(Func<IVoiceSocket> sockets, IAudioDevice audio, ICallMinter minter, CallEngineOptions options)
    {
        _sockets = sockets;
        _audio = audio;
        _minter = minter;
        _options = options;
        McpApprovals = new CallMcpApprovals((id, approve) =>
        {
            if (options.DecideMcpAction is { } decide) _ = decide(id, approve);
            else Send(ClientFrames.McpDecision(id, approve));
        });
        TicketForms = new TicketFormStore(new Tickets(this), options.Log);
        Drafts = new CallDrafts(Send, null, options.Log);
        _audio.Captured += OnCaptured;
    }

    /// <summary>Raised with each new state, in order, from whichever thread moved it.</summary>
    public event Action<CallState>? StateChanged;

    /// <summary>Raised when a start fails before the call is up, with why.</summary>
    public event Action<string>? StartFailed;

    /// <summary>A spoken meeting word asking the recorder to act.</summary>
    public event Action<MeetingRecorderAction>? MeetingRecorderRequested;

    /// <summary>The agent asked this client to run one of its tools; answer with <see cref="SendToolResult"/>.</summary>
    public event Action<FunctionCallRequest>? FunctionCallRequested;

    /// <summary>The agent handed over a link to open.</summary>
    public event Action<OpenLinkRequest>? OpenLinkRequested;

    /// <summary>The agent asked the browser worker to stop, with why.</summary>
    public event Action<string>? BrowserAgentStopRequested;

    /// <summary>The agent sent dictation input for the capture: its id, the operation and the text.</summary>
    public event Action<DictationInput>? DictationInputReceived;

    /// <summary>The line dropped and a new session is being opened for the same call.</summary>
    public event Action? SessionReopening;

    public CallState State
    {
        get { lock (_gate) return _state; }
    }

    /// <summary>Whether the call talks to an agent on this PC.</summary>
    public bool TalksOnThisPc => State.Local;

    public CallMcpApprovals McpApprovals { get; }

    public TicketFormStore TicketForms { get; }

    public CallDrafts Drafts { get; }

    public Task StartAsync(CallStartMode? mode = null, CancellationToken ct = default) =>
        StartAsync(mode switch
        {
            CallStartMode.Dictate => "dictate",
            CallStartMode.Desktop => "desktop",
            CallStartMode.Coding => "coding",
            _ => null,
        }, null, ct);

    /// <summary>Starts a call that picks up after the meeting it handed over to.</summary>
    public Task ResumeAfterMeetingAsync(string meetingSessionId, CancellationToken ct = default) =>
        StartAsync(null, meetingSessionId, ct);

    private async Task StartAsync(string? mode, string? resumeMeeting, CancellationToken ct)
    {
        int call;
        lock (_gate)
        {
            // Idempotent while a call is up.
            if (_state.Phase is not (CallPhase.Idle or CallPhase.Ended)) return;
            call = ++_call;
            _mode = mode;
            _keyed.Clear();
            _state = CallState.Idle with { Phase = CallPhase.Connecting, Muted = _state.Muted };
        }
        Publish();

        string? failed;
        try
        {
            failed = await ConnectAsync(call, resumeMeeting, ct).ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        {
            failed = "The call was cancelled before it connected.";
        }
        if (failed is null) return;

        await EndAsync(call, failed, micDenied: failed.StartsWith(MicPrefix, StringComparison.Ordinal)).ConfigureAwait(false);
        StartFailed?.Invoke(failed);
    }

    /// <summary>
    /// How long apart the engine's amplitude readings come: one with each captured buffer, and the
    /// call's microphone delivers a buffer every 100 ms.
    /// </summary>
    public static readonly TimeSpan AmplitudeReadingGap = TimeSpan.FromMilliseconds(100);

    private const string MicPrefix = "Couldn't open the microphone";
    private const string NotAnswered = "Couldn't start the call: the voice service didn't answer.";
    private const string NotReached = "Couldn't reach the voice service. Check your connection and call again.";

    /// <summary>True for a start that failed because the voice service could not be reached.</summary>
    public static bool Unreached(string failed) => failed is NotAnswered or NotReached;

    /// <summary>Mints, opens the socket, starts the session and the microphone; the failure's words, or null.</summary>
    private async Task<string?> ConnectAsync(int call, string? resumeMeeting, CancellationToken ct)
    {
        _micSwitchesAtStart = _options.MicSwitches?.Invoke() ?? 0;
        // A microphone that cannot be opened ends the start before a session is minted for nothing.
        if (_options.ProbeMic is { } probe)
        {
            var mic = await probe(ct).ConfigureAwait(false);
            if (mic.Denied)
                return $"{MicPrefix}: access to the microphone is off.";
            if (!mic.Opened)
                Log("[call] mic probe failed: " + mic.Error);
        }

        MintedSession session;
        try
        {
            session = await _minter.MintAsync("call", ct).ConfigureAwait(false);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            Log("[call] mint failed: " + ex.Message);
            return NotAnswered;
        }

        var socket = _sockets();
        Hook(socket, call);
        try
        {
            await socket.ConnectAsync(_options.VoiceAgentUrl, session.Headers(), ct).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            Log("[call] connect failed: " + ex.Message);
            await socket.DisposeAsync().ConfigureAwait(false);
            if (ex is OperationCanceledException) throw;
            return NotReached;
        }

        lock (_gate)
        {
            if (call != _call || _state.Phase != CallPhase.Connecting)
            {
                _ = socket.DisposeAsync().AsTask();
                return null;
            }
            _socket = socket;
            _session = session;
        }
        await socket.SendTextAsync(ClientFrames.Start(_mode, resumeMeeting, _options.DisplayName,
            firstEver: _options.ClaimFirstEver?.Invoke() == true, clientTools: _options.ClientTools), ct).ConfigureAwait(false);

        try
        {
            await _audio.StartCaptureAsync(ct).ConfigureAwait(false);
        }
        catch (UnauthorizedAccessException ex)
        {
            return $"{MicPrefix}: {ex.Message}";
        }

        Mutate(call, state => state.Phase == CallPhase.Connecting
            ? state with
            {
                Phase = CallPhase.Live,
                Guest = session.Guest,
                Local = _options.VoiceAgentUrl.IsLoopback,
            }
            : state);
        return null;
    }

    private void Hook(IVoiceSocket socket, int call)
    {
        socket.TextReceived += text => OnText(socket, call, text);
        socket.BinaryReceived += bytes =>
        {
            if (IsCurrent(socket, call)) _audio.Play(bytes);
        };
        socket.Closed += why => _ = OnClosedAsync(socket, call, why);
    }

    private bool IsCurrent(IVoiceSocket socket, int call)
    {
        lock (_gate) return call == _call && ReferenceEquals(socket, _socket);
    }

    public Task StopAsync() => StopAsync(intoMeeting: false);

    /// <summary>Ends the call so that a meeting recorder takes over from it.</summary>
    public Task StopIntoMeetingAsync() => StopAsync(intoMeeting: true);

    private async Task StopAsync(bool intoMeeting)
    {
        IVoiceSocket? socket;
        int call;
        lock (_gate)
        {
            if (_state.Phase is CallPhase.Idle or CallPhase.Ended) return;
            socket = _socket;
            call = _call;
        }
        if (socket is not null)
        {
            try
            {
                await socket.SendTextAsync(ClientFrames.End(intoMeeting)).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Log("[call] end frame not sent: " + ex.Message);
            }
        }
        await EndAsync(call, null).ConfigureAwait(false);
    }

    /// <summary>Closes the line and the microphone and moves to Ended, with the error when there is one.</summary>
    private async Task EndAsync(int call, string? error, bool micDenied = false, bool reconnectFailed = false)
    {
        IVoiceSocket? socket;
        IDisposable? localThink;
        bool desktopModeOn;
        lock (_gate)
        {
            if (call != _call || _state.Phase is CallPhase.Idle or CallPhase.Ended) return;
            socket = _socket;
            _socket = null;
            _session = null;
            localThink = _localThinkHold;
            _localThinkHold = null;
            desktopModeOn = _state.DesktopMode is not null;
            _state = _state with
            {
                Phase = CallPhase.Ended,
                Listening = false,
                AgentSpeaking = false,
                AwaitingReply = false,
                Transcript = string.Empty,
                AgentText = string.Empty,
                Amplitude = 0,
                DesktopMode = null,
                CodingMode = null,
                Capture = null,
                Error = error,
                MicDenied = micDenied,
                ReconnectFailed = reconnectFailed,
            };
        }
        Publish();
        localThink?.Dispose();
        if (desktopModeOn) _options.StopLocalRun?.Invoke();
        if (_options.MicSwitches is { } switches)
            Log($"[call] ended mic_switches={switches() - _micSwitchesAtStart}");
        _audio.StopPlayback();
        await _audio.StopCaptureAsync().ConfigureAwait(false);
        if (socket is not null)
        {
            await socket.CloseAsync().ConfigureAwait(false);
            await socket.DisposeAsync().ConfigureAwait(false);
        }
    }

    /// <summary>A line that drops while live gets one reconnect with a fresh session; else the call ends.</summary>
    private async Task OnClosedAsync(IVoiceSocket socket, int call, string? why)
    {
        lock (_gate)
        {
            if (call != _call || !ReferenceEquals(socket, _socket)) return;
            if (_state.Phase != CallPhase.Live)
            {
                _socket = null;
            }
        }
        if (State.Phase != CallPhase.Live)
        {
            await EndAsync(call, why is null ? null : "The call dropped.").ConfigureAwait(false);
            await socket.DisposeAsync().ConfigureAwait(false);
            return;
        }

        Log("[call] line dropped: " + (why ?? "closed"));
        SessionReopening?.Invoke();
        Mutate(call, state => state with { Phase = CallPhase.Reconnecting, Listening = false, AgentSpeaking = false });
        _ = socket.DisposeAsync().AsTask();

        using var within = new CancellationTokenSource(_options.ReconnectWithin);
        try
        {
            var session = await _minter.MintAsync("call", within.Token).ConfigureAwait(false);
            var next = _sockets();
            Hook(next, call);
            await next.ConnectAsync(_options.VoiceAgentUrl, session.Headers(), within.Token).ConfigureAwait(false);
            lock (_gate)
            {
                if (call != _call || _state.Phase != CallPhase.Reconnecting)
                {
                    _ = next.DisposeAsync().AsTask();
                    return;
                }
                _socket = next;
                _session = session;
            }
            await next.SendTextAsync(ClientFrames.Start(_mode, null, _options.DisplayName, clientTools: _options.ClientTools), within.Token).ConfigureAwait(false);
            Mutate(call, state => state with { Phase = CallPhase.Live });
        }
        catch (Exception ex)
        {
            Log("[call] reconnect failed: " + ex.Message);
            lock (_gate)
            {
                if (call != _call) return;
                _socket = null;
            }
            await EndAsync(call, "The call dropped and couldn't reconnect.", reconnectFailed: true).ConfigureAwait(false);
        }
    }

    private void OnText(IVoiceSocket socket, int call, string text)
    {
        if (!IsCurrent(socket, call)) return;
        switch (ServerFrame.Decode(text))
        {
            case ReadyFrame:
                Mutate(call, state => state with { Listening = true });
                break;
            case UserTranscriptFrame { Final: false } heard:
                Mutate(call, state => state with { Transcript = heard.Text });
                break;
            case UserTranscriptFrame heard:
                Mutate(call, state => Keyed(state with { Transcript = string.Empty, AwaitingReply = true },
                    "user:" + heard.Id, EntryRole.User, heard.Text));
                break;
            case AgentTextFrame reply:
                Mutate(call, state => Keyed(state with { AgentText = reply.Text, AwaitingReply = false },
                    "agent:" + reply.Id, EntryRole.Agent, reply.Text));
                break;
            case AgentSpeakingFrame speaking:
                Mutate(call, state => state with { AgentSpeaking = speaking.Speaking, AwaitingReply = false });
                break;
            case AgentDoneFrame:
                Mutate(call, state => state with { AgentText = string.Empty, AwaitingReply = false });
                break;
            case StatusFrame status:
                Mutate(call, state => Keyed(state, "status:" + status.Id, EntryRole.Status, status.Text));
                break;
            case JobCardFrame job:
                Mutate(call, state => Keyed(state, "job:" + job.Id, EntryRole.Agent, job.Title,
                    card: new JobCardRef(job.JobId, job.Title, job.Status, job.Summary)));
                break;
            case DesktopTaskUpdateFrame task:
                Mutate(call, state => Keyed(state, "task:" + task.Id, EntryRole.Agent, task.Task.Goal, card: task.Task));
                break;
            case CardFrame shown:
                Mutate(call, state => Keyed(state, "card:" + shown.Id, EntryRole.Agent, shown.Text, card: CardOf(shown.Card)));
                break;
            case TicketFormFrame form:
                TicketForms.Register(new TicketFormCard
                {
                    Id = form.FormId,
                    Tracker = form.Tracker,
                    TrackerLabel = form.TrackerLabel,
                    Title = form.Title,
                    Description = form.Description,
                    Destination = form.Destination,
                });
                Mutate(call, state => Keyed(state, "form:" + form.Id, EntryRole.Agent, form.Title, formId: form.FormId));
                break;
            case McpApprovalFrame ask:
                McpApprovals.Ask(ask.ActionId, ask.Server, ask.Tool, ask.Inputs, ask.Title, ask.Destructive,
                    TimeSpan.FromSeconds(ask.ExpiresInSeconds));
                break;
            case McpResultFrame result:
                McpApprovals.Finish(result.ActionId, result.Outcome switch
                {
                    "sent" => McpActionOutcome.Sent,
                    "refused" => McpActionOutcome.Refused,
                    _ => McpActionOutcome.Unconfirmed,
                });
                break;
            case DesktopModeFrame desktop:
                var wasOn = State.DesktopMode is not null;
                Mutate(call, state => state with
                {
                    DesktopMode = desktop.On ? new DesktopModeState(desktop.Machine, desktop.Here, false) : null,
                    DesktopPresence = desktop.Machine is null ? state.DesktopPresence : new CallDesktopPresence(true, desktop.Machine),
                });
                // Desktop mode ended: whatever the runner does on this PC stops with it.
                if (wasOn && !desktop.On) _options.StopLocalRun?.Invoke();
                break;
            case RouteFrame route:
                // The local think server stays loaded while this PC's edge answers; the hold is let go when the call ends.
                bool holds;
                lock (_gate) holds = route.Edge && call == _call && _localThinkHold is null;
                if (holds && _options.HoldLocalThink is { } hold)
                {
                    var held = hold();
                    lock (_gate)
                    {
                        if (_localThinkHold is null && call == _call && _state.Phase is not (CallPhase.Idle or CallPhase.Ended)) { _localThinkHold = held; held = null; }
                    }
                    held?.Dispose();
                }
                Mutate(call, state => state with { EdgeAnswering = route.Edge });
                break;
            case CodingModeFrame coding:
                Mutate(call, state => state with
                {
                    CodingMode = coding.On
                        ? new CodingMode(coding.Layer == "claude" ? CodingLayer.Claude : CodingLayer.Files, coding.Asks, false)
                        : null,
                });
                break;
            case CalendarDraftFrame calendar:
                Drafts.Receive(calendar);
                break;
            case EmailDraftFrame email:
                Drafts.Receive(email);
                break;
            case MeetingRecorderFrame recorder:
                if (Enum.TryParse<MeetingRecorderAction>(recorder.Action, ignoreCase: true, out var action))
                    MeetingRecorderRequested?.Invoke(action);
                break;
            case FunctionCallFrame function when _options.HostHandles is { } handles && !handles(function.Name):
                SendToolResult(function.Id, function.Name, System.Text.Json.JsonDocument.Parse(UnavailableResult(function.Name)).RootElement.Clone());
                break;
            case FunctionCallFrame function:
                if (function.CallId is { } pendingCall)
                    lock (_gate) _pendingCalls[pendingCall] = (function.Id, function.Name, _call);
                FunctionCallRequested?.Invoke(new FunctionCallRequest(function.Id, function.Name, function.ArgumentsJson, function.CallId));
                break;
            case OpenLinkFrame link when Uri.TryCreate(link.Url, UriKind.Absolute, out var url):
                OpenLinkRequested?.Invoke(new OpenLinkRequest(url, link.Purpose, link.Label));
                break;
            case DictationInputFrame input:
                DictationInputReceived?.Invoke(new DictationInput(input.Id, input.Op, input.Text));
                break;
            case BrowserAgentStopFrame stop:
                BrowserAgentStopRequested?.Invoke(stop.Reason);
                break;
            case ErrorFrame { Fatal: true } error:
                _ = EndAsync(call, error.Message);
                break;
            case ErrorFrame error:
                Mutate(call, state => state with { Error = error.Message });
                break;
            case CallEndedFrame:
                _ = EndAsync(call, null);
                break;
        }
    }

    /// <summary>What a card frame's entry carries: its record, a result's link, or a video list's links.</summary>
    private static object? CardOf(object card) => card switch
    {
        CardLink link => LinkOf(link),
        CardLink[] videos => new VideoCardsRef([.. videos.Select(LinkOf).OfType<ResultLinkRef>()]),
        _ => card,
    };

    private static ResultLinkRef? LinkOf(CardLink link) =>
        Uri.TryCreate(link.Url, UriKind.Absolute, out var url) ? new ResultLinkRef(url, link.Label, link.Detail) : null;

    /// <summary>Adds an entry under a frame's key, or rewrites the one the key already has.</summary>
    private CallState Keyed(CallState state, string key, EntryRole role, string text, string? formId = null, object? card = null)
    {
        var entries = state.Entries.ToList();
        if (_keyed.TryGetValue(key, out var id) && entries.FindIndex(entry => entry.Id == id) is var at and >= 0)
            entries[at] = entries[at] with { Text = text, FormId = formId, Card = card };
        else
        {
            _keyed[key] = id = _nextEntry++;
            entries.Add(new TranscriptEntry(id, role, text, formId, card));
        }
        return state with { Entries = entries };
    }

    private void OnCaptured(ReadOnlyMemory<byte> pcm, double level)
    {
        IVoiceSocket? socket;
        lock (_gate)
        {
            if (_state is not { Phase: CallPhase.Live, Listening: true }) return;
            socket = _state.Muted ? null : _socket;
            _state = _state with { Amplitude = _state.Muted ? 0 : level };
        }
        Publish();
        if (socket is not null) _ = Sent(socket.SendBinaryAsync(pcm));
    }

    public void SetMuted(bool muted)
    {
        lock (_gate)
        {
            if (_state.Muted == muted) return;
            _state = _state with { Muted = muted, Amplitude = muted ? 0 : _state.Amplitude };
        }
        Publish();
    }

    public void SetOutputMuted(bool muted) => _audio.OutputMuted = muted;

    /// <summary>Types a line into the call; it lands in the transcript as the person's.</summary>
    public void SendText(string text)
    {
        lock (_gate)
        {
            if (_state.Phase != CallPhase.Live) return;
            _state = Keyed(_state with { AwaitingReply = true }, "typed:" + _nextEntry, EntryRole.User, text);
        }
        Publish();
        Send(ClientFrames.TextInput(text));
    }

    /// <summary>Stops the agent mid-reply.</summary>
    public void Interrupt()
    {
        _audio.StopPlayback();
        Send(ClientFrames.Interrupt());
        lock (_gate)
        {
            if (!_state.AgentSpeaking) return;
            _state = _state with { AgentSpeaking = false };
        }
        Publish();
    }

    /// <summary>Closes the microphone for a while (another device was picked); the call stays up.</summary>
    public async Task ReleaseMicAsync()
    {
        lock (_gate)
        {
            if (_state.Phase is not (CallPhase.Live or CallPhase.Reconnecting) || _micReleased) return;
            _micReleased = true;
        }
        await _audio.StopCaptureAsync().ConfigureAwait(false);
    }

    /// <summary>Opens the microphone again after <see cref="ReleaseMicAsync"/>, while the call is still up.</summary>
    public async Task ReclaimMicAsync()
    {
        lock (_gate)
        {
            if (!_micReleased) return;
            _micReleased = false;
            if (_state.Phase is not (CallPhase.Live or CallPhase.Reconnecting)) return;
        }
        await _audio.StartCaptureAsync(CancellationToken.None).ConfigureAwait(false);
    }

    public void TurnOnDesktopMode() => Send(ClientFrames.DesktopMode(true));

    /// <summary>Asks the agent to leave desktop mode; the mode shows turning off until it answers.</summary>
    public void TurnOffDesktopMode()
    {
        lock (_gate)
        {
            if (_state.DesktopMode is not { TurningOff: false } mode) return;
            _state = _state with { DesktopMode = mode with { TurningOff = true } };
        }
        Publish();
        Send(ClientFrames.DesktopMode(false));
    }

    public void TurnOnCodingMode() => Send(ClientFrames.CodingMode(true));

    /// <summary>Asks the agent to leave coding mode; the mode shows turning off until it answers.</summary>
    public void TurnOffCodingMode()
    {
        lock (_gate)
        {
            if (_state.CodingMode is not { TurningOff: false } mode) return;
            _state = _state with { CodingMode = mode with { TurningOff = true } };
        }
        Publish();
        Send(ClientFrames.CodingMode(false));
    }

    public void ToggleDictation() => Send(ClientFrames.ToggleDictation());

    /// <summary>Points the agent at an uploaded image; false outside a live call.</summary>
    public bool SendImage(Uri url, string filename)
    {
        if (State.Phase != CallPhase.Live) return false;
        Send(ClientFrames.ImageInput(url.ToString(), filename));
        return true;
    }

    /// <summary>Sets how fast the agent speaks (1 is its normal pace).</summary>
    public void SendSpeakSpeed(double speed) => Send(ClientFrames.SpeakSpeed(speed));

    /// <summary>The answer to a tool call no one here can run.</summary>
    public static string UnavailableResult(string name) =>
        System.Text.Json.JsonSerializer.Serialize(new { error = "unavailable", tool = name });

    /// <summary>Answers one of the agent's tool calls.</summary>
    public void SendToolResult(string id, string name, System.Text.Json.JsonElement result) =>
        Send(ClientFrames.ToolResult(id, name, result));

    /// <summary>
    /// Answers a tool call handed out by <see cref="FunctionCallRequested"/>, by its call id. False,
    /// and nothing sent, when no such call waits or the call it came in is no longer live.
    /// </summary>
    public bool SubmitFunctionResult(string? callId, string result)
    {
        (string Id, string Name, int Call) pending;
        lock (_gate)
        {
            if (callId is null || !_pendingCalls.Remove(callId, out pending)) return false;
            if (pending.Call != _call || _state.Phase != CallPhase.Live) return false;
        }
        System.Text.Json.JsonElement answer;
        try
        {
            answer = System.Text.Json.JsonDocument.Parse(result).RootElement.Clone();
        }
        catch (System.Text.Json.JsonException)
        {
            answer = System.Text.Json.JsonSerializer.SerializeToElement(result);
        }
        SendToolResult(pending.Id, pending.Name, answer);
        return true;
    }

    /// <summary>Tells the agent where a desktop task run on this PC stands.</summary>
    public void SendDesktopTaskStatus(Cortex.Wire.Desktop.DesktopTaskFrame task) =>
        Send(System.Text.Json.JsonSerializer.Serialize(new System.Text.Json.Nodes.JsonObject
        {
            ["type"] = "desktop_task_status",
            ["task"] = System.Text.Json.JsonSerializer.SerializeToNode(task),
        }));

    /// <summary>Shows a kept picture in the call's transcript, as the kind of picture it is.</summary>
    public void ShowPicture(string path, CallPicture picture)
    {
        int call;
        lock (_gate) call = _call;
        Mutate(call, state => Keyed(state, "picture:" + path, EntryRole.User, Path.GetFileName(path),
            card: new CallPictureRef(path, picture)));
    }

    /// <summary>Tells the agent what became of a dictation input, or of the capture as a whole.</summary>
    public void SendDictationState(Cortex.Core.Desktop.Capture.DictationState state) =>
        Send(ClientFrames.DictationState(state.Id, state.Status, state.App, state.Why));

    /// <summary>Tells the agent about an action a local coding server waits on the person for.</summary>
    public void SendLocalJob(Cortex.Core.Features.Mcp.LocalMcpJob job) =>
        Send(ClientFrames.LocalJob(job.Id, job.ServerLabel, job.Tool, job.Arguments, job.ExpiresAt));

    /// <summary>The dictation capture's indicator, from whoever runs the capture.</summary>
    public void SetCapture(CaptureIndicator? capture)
    {
        lock (_gate)
        {
            if (_state.Phase is CallPhase.Idle or CallPhase.Ended || Equals(_state.Capture, capture)) return;
            _state = _state with { Capture = capture };
        }
        Publish();
    }

    public async ValueTask DisposeAsync()
    {
        await StopAsync().ConfigureAwait(false);
        _audio.Captured -= OnCaptured;
    }

    private void Send(string frame)
    {
        IVoiceSocket? socket;
        lock (_gate) socket = _state.Phase == CallPhase.Live ? _socket : null;
        if (socket is not null) _ = Sent(socket.SendTextAsync(frame));
    }

    private async Task Sent(Task send)
    {
        try
        {
            await send.ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            Log("[call] send failed: " + ex.Message);
        }
    }

    /// <summary>Moves the state of this call; a later call's start leaves an old call's changes out.</summary>
    private void Mutate(int call, Func<CallState, CallState> change)
    {
        lock (_gate)
        {
            if (call != _call) return;
            var next = change(_state);
            if (ReferenceEquals(next, _state)) return;
            _state = next;
        }
        Publish();
    }

    private void Publish()
    {
        lock (_publish)
        {
            StateChanged?.Invoke(State);
        }
    }

    private void Log(string line) => _options.Log?.Invoke(line);

    /// <summary>Ticket forms filed or cancelled go back over the call.</summary>
    private sealed class Tickets(CallEngine engine) : ITicketFormTransport
    {
        public void Submit(string formId, string title, string description, string destination, string destinationId) =>
            engine.Send(ClientFrames.TicketSubmit(formId, title, description, destination, destinationId));

        public void Cancel(string formId) => engine.Send(ClientFrames.TicketCancel(formId));
    }
}
