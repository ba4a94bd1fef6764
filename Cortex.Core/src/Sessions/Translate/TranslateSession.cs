/*
 * Runs a translation through the remote voice service. Each StartAsync raises the run number.
 * ConnectAsync mints a session, connects a new socket, sends the start frame and opens the
 * microphone, and the state moves to Running only if that run is still Connecting. Every socket
 * callback captures its socket and run and is dropped through IsCurrent once either is stale.
 * Finish is the single point that ends a run: it happens once per run, takes the socket out under
 * _gate and hands it to ReleaseAsync. Mutate and Finish change state under the lock and raise
 * Changed after it is released.
 */
using Cortex.Core.Voice;
using Cortex.Wire.Voice;

namespace Cortex.Core.Sessions.Translate;

/// <summary>
/// A live translation over the voice service. A start mints a session, opens the agent's socket,
/// sends the translation's start frame with the pair and opens the microphone; from then the
/// microphone's audio goes up as binary frames, the spoken translations come down as binary
/// frames, and the agent's turn, language and speaking frames move the <see cref="TranslateState"/>.
/// </summary>
public sealed class TranslateSession : ITranslateSession
{
    /// <summary>What the session says while something else still holds the microphone.</summary>
    public const string MicBusyNotice = "The microphone is still in use; translation hears you once it's free.";

    /// <summary>
    /// Makes a new socket for each run.
    /// </summary>
    private readonly Func<IVoiceSocket> _sockets;
    private readonly IAudioDevice _mic;
    private readonly ICallMinter _minter;
    private readonly TranslateSessionOptions _options;
    private readonly object _gate = new();
    private TranslateState _state = TranslateState.Initial;
    /// <summary>
    /// Set only after a successful connect while the run is still Connecting; cleared by Finish.
    /// </summary>
    private IVoiceSocket? _socket;
    /// <summary>
    /// Counts starts; callbacks and pending connects compare their own run with it to tell when
    /// they are stale.
    /// </summary>
    private int _run;

    public TranslateSession(Func<IVoiceSocket> sockets, IAudioDevice mic, ICallMinter minter, TranslateSessionOptions options)
    {
        _sockets = sockets;
        _mic = mic;
        _minter = minter;
        _options = options;
        // Subscribed for the object's whole life and removed in DisposeAsync; OnCaptured filters
        // by phase.
        _mic.Captured += OnCaptured;
    }

    public bool Offline => false;

    public TranslateState State
    {
        get { lock (_gate) return _state; }
    }

    public event Action<TranslateState>? Changed;

    public event Action<TranslationExitTarget>? ExitRequested;

    /// <summary>Raised once the session has been disposed.</summary>
    public event Action? Disposed;

    /// <summary>Starts translating on a pair; does nothing while a translation is already running.</summary>
    public async Task StartAsync(TranslateLanguagePair languages)
    {
        int run;
        TranslateState next;
        lock (_gate)
        {
            // An attempt to start while running changes nothing and raises no event.
            if (_state.IsRunning) return;
            // For example, the second start makes run 2, and frames still arriving on run 1's
            // socket then fail IsCurrent.
            run = ++_run;
            next = _state = _state with
            {
                Phase = TranslatePhase.Connecting,
                Status = TranslateStatus.Connecting,
                Languages = languages,
                Detected = false,
                ErrorMessage = null,
                Notice = null,
                Speaking = false,
                Amplitude = 0,
                Captions = null,
            };
        }
        Changed?.Invoke(next);

        // Null means success, or that a Stop or a newer start overtook this run; neither of them
        // fails the run.
        var failed = await ConnectAsync(run).ConfigureAwait(false);
        // Finish is false when the run was already ended by something else, and then nothing is
        // released here.
        if (failed is not null && Finish(run, failed, out var socket))
            await ReleaseAsync(socket, sayEnd: false).ConfigureAwait(false);
    }

    /// <summary>Mints, opens the socket, starts the translation and the microphone; the failure's words, or null.</summary>
    private async Task<string?> ConnectAsync(int run)
    {
        MintedSession minted;
        try
        {
            // Any failure to mint becomes this message; the state stays Connecting until
            // StartAsync calls Finish.
            minted = await _minter.MintAsync("translate", CancellationToken.None).ConfigureAwait(false);
        }
        catch (Exception)
        {
            return "Couldn't start translating: the voice service didn't answer.";
        }

        var socket = _sockets();
        // Each handler captures this socket and run, so events from an old line are ignored.
        socket.TextReceived += text => OnText(socket, run, text);
        socket.BinaryReceived += bytes =>
        {
            if (IsCurrent(socket, run)) _mic.Play(bytes);
        };
        socket.Closed += why => OnClosed(socket, run, why);
        try
        {
            await socket.ConnectAsync(_options.VoiceAgentUrl, minted.Headers(), CancellationToken.None).ConfigureAwait(false);
        }
        catch (Exception)
        {
            // The socket is disposed here and never stored, so Finish returns a null socket and
            // ReleaseAsync only stops the microphone.
            await socket.DisposeAsync().ConfigureAwait(false);
            return "Couldn't reach the voice service. Check your connection and try again.";
        }

        TranslateLanguagePair pair;
        lock (_gate)
        {
            // A Stop during the connect leaves the phase Ended, and a new start changes _run;
            // either way the socket is dropped and no failure is reported.
            if (run != _run || _state.Phase != TranslatePhase.Connecting)
            {
                _ = socket.DisposeAsync().AsTask();
                return null;
            }
            _socket = socket;
            // A switch made while connecting is the pair the translation starts on.
            pair = _state.Languages!;
        }
        try
        {
            // The intro is on when no Introduce callback is set.
            await socket.SendTextAsync(ClientFrames.StartTranslation(pair.Yours, pair.Theirs, _options.Voice,
                _options.Introduce?.Invoke() ?? true)).ConfigureAwait(false);
        }
        catch (Exception)
        {
            // The socket is already stored in _socket, so Finish hands it on to be closed.
            return "Couldn't reach the voice service. Check your connection and try again.";
        }

        // Read before the microphone opens; the notice stays up until OnCaptured receives the
        // first audio.
        var busy = _options.MicBusy?.Invoke() ?? false;
        try
        {
            await _mic.StartCaptureAsync(CancellationToken.None).ConfigureAwait(false);
        }
        catch (UnauthorizedAccessException ex)
        {
            // Only a denied microphone is turned into a message; other exceptions leave
            // StartAsync.
            return "Couldn't open the microphone: " + ex.Message;
        }

        // Moves only Connecting to Running; if the run ended meanwhile, the state comes back
        // unchanged and Mutate returns false.
        var running = Mutate(run, state => state.Phase == TranslatePhase.Connecting
            ? state with
            {
                Phase = TranslatePhase.Running,
                Notice = busy ? MicBusyNotice : null,
                Captions = CaptionsFor(state.Turns, state.Languages!),
            }
            : state);
        // Stopped while the microphone opened: it is closed again.
        if (!running) await _mic.StopCaptureAsync().ConfigureAwait(false);
        return null;
    }

    public void Stop()
    {
        int run;
        // Stop ends whichever run is latest; Finish makes it do nothing when no run is running.
        lock (_gate) run = _run;
        if (Finish(run, null, out var socket))
            _ = ReleaseAsync(socket, sayEnd: true);
    }

    public void Clear()
    {
        TranslateState next;
        lock (_gate)
        {
            next = _state = _state with
            {
                Turns = [],
                CanRepeat = false,
                Captions = _state.Phase == TranslatePhase.Running ? CaptionsFor([], _state.Languages!) : null,
            };
        }
        Changed?.Invoke(next);
    }

    /// <summary>Moves the translation to another pair; a running one tells the agent.</summary>
    public void SetLanguages(TranslateLanguagePair languages)
    {
        TranslateState next;
        lock (_gate)
        {
            // The pair is compared by value, so setting the same pair raises no event and sends no
            // frame.
            if (_state.Languages == languages) return;
            next = _state = _state with
            {
                Languages = languages,
                Detected = false,
                Captions = _state.Captions is null ? null : CaptionsFor(_state.Turns, languages),
            };
        }
        Changed?.Invoke(next);
        // Sent only while Running; during a connect the new pair goes out in the start frame
        // instead.
        Send(ClientFrames.TranslateLanguages(languages.Yours, languages.Theirs));
    }

    public void SetMuted(bool muted)
    {
        TranslateState next;
        lock (_gate)
        {
            if (_state.Muted == muted) return;
            next = _state = _state with { Muted = muted, Amplitude = muted ? 0 : _state.Amplitude };
        }
        Changed?.Invoke(next);
    }

    /// <summary>
    /// The output mute goes to the device only; nothing is sent to the agent.
    /// </summary>
    public void SetOutputMuted(bool muted) => _mic.OutputMuted = muted;

    public void RepeatLast()
    {
        // CanRepeat is true only once a final turn with a translation exists.
        if (State.CanRepeat) Send(ClientFrames.TranslateRepeat());
    }

    /// <summary>
    /// Every action other than the two named is sent as "say_again"; a null turnId is passed on as
    /// it is.
    /// </summary>
    public void LineAction(string? turnId, TranslationLineAction action) =>
        Send(ClientFrames.TranslateLineAction(turnId, action switch
        {
            TranslationLineAction.TranslateOtherWay => "translate_other_way",
            TranslationLineAction.SayClearer => "say_clearer",
            _ => "say_again",
        }));

    public async ValueTask DisposeAsync()
    {
        int run;
        lock (_gate) run = _run;
        if (Finish(run, null, out var socket))
            await ReleaseAsync(socket, sayEnd: true).ConfigureAwait(false);
        _mic.Captured -= OnCaptured;
        Disposed?.Invoke();
    }

    private void OnText(IVoiceSocket socket, int run, string text)
    {
        // Frames from a socket or run that is no longer current are dropped.
        if (!IsCurrent(socket, run)) return;
        switch (ServerFrame.Decode(text))
        {
            case ReadyFrame:
                Mutate(run, state => state with { Status = TranslateStatus.Listening });
                break;
            case TranslateTurnFrame turn:
                Mutate(run, state => Turned(state, turn));
                break;
            case TranslateLanguagesFrame languages:
                // With the pair en/Detect, a frame with Detected "de" gives en/de and sets
                // Detected; missing fields keep the current values.
                Mutate(run, state => state with
                {
                    Languages = new TranslateLanguagePair(languages.Yours ?? state.Languages!.Yours,
                        languages.Detected ?? languages.Theirs ?? state.Languages!.Theirs),
                    Detected = languages.Detected is not null || state.Detected,
                });
                break;
            case AgentSpeakingFrame speaking:
                Mutate(run, state => state with
                {
                    Speaking = speaking.Speaking,
                    Status = speaking.Speaking ? TranslateStatus.Speaking : TranslateStatus.Listening,
                });
                break;
            case TranslateExitFrame exit:
                // Underscores are removed and case is ignored so that a snake_case target matches
                // an enum member; an unknown target is ignored.
                if (Enum.TryParse<TranslationExitTarget>(exit.To.Replace("_", ""), ignoreCase: true, out var target))
                    ExitRequested?.Invoke(target);
                break;
            case ErrorFrame { Fatal: true } error:
                // A fatal error fails the run and closes the line without sending the end frame.
                if (Finish(run, error.Message, out var failed)) _ = ReleaseAsync(failed, sayEnd: false);
                break;
            case ErrorFrame error:
                // A non-fatal error is only shown, and the run goes on.
                Mutate(run, state => state with { ErrorMessage = error.Message });
                break;
            case CallEndedFrame:
                if (Finish(run, null, out var ended)) _ = ReleaseAsync(ended, sayEnd: false);
                break;
        }
    }

    /// <summary>
    /// A turn lands under its id, new or rewritten. The other side's language is taken as detected
    /// for a detecting pair; the captions follow the latest translated line.
    /// </summary>
    private static TranslateState Turned(TranslateState state, TranslateTurnFrame frame)
    {
        // Speaker "you" marks your turn and "assistant" marks the agent's own turn; anything else
        // is the other side.
        var turn = new TranslateTurn(frame.Id, frame.Speaker == "you", frame.Language, frame.Heard, frame.Translated,
            frame.Final, frame.Speaker == "assistant");
        var turns = state.Turns.ToList();
        var at = turns.FindIndex(held => held.Id == turn.Id);
        // A turn rewritten under the same id keeps its place in the list.
        if (at >= 0) turns[at] = turn;
        else turns.Add(turn);
        var pair = state.Languages!;
        // Only another side's turn that has a language counts: with the pair en/Detect, such a
        // turn in "es" sets Theirs to "es".
        var detected = pair.IsDetecting && !turn.FromYou && !turn.FromCortex && turn.Language is not null;
        if (detected) pair = pair with { Theirs = turn.Language! };
        return state with
        {
            Turns = turns,
            Languages = pair,
            Detected = detected || state.Detected,
            Status = state.Speaking ? TranslateStatus.Speaking
                : turn.Translated is null ? TranslateStatus.Translating : TranslateStatus.Listening,
            CanRepeat = turns.Any(held => held.Final && held.Translated is not null),
            Captions = CaptionsFor(turns, pair),
        };
    }

    /// <summary>The latest translated line, what was heard and the language it was put into.</summary>
    private static TranslateCaptions CaptionsFor(IReadOnlyList<TranslateTurn> turns, TranslateLanguagePair pair)
    {
        var last = TranslateLines.For(turns, pair).LastOrDefault(line => line.TranslatedText is not null);
        return new TranslateCaptions([pair.Theirs], last?.TranslatedText, last?.HeardText,
            last is null ? null : last.IsYours ? pair.Theirs : pair.Yours);
    }

    /// <summary>A line that closes under a running translation ends it; with an error when it did not close cleanly.</summary>
    private void OnClosed(IVoiceSocket socket, int run, string? why)
    {
        // Closes from old sockets are ignored, so a released line cannot end a newer run.
        if (!IsCurrent(socket, run)) return;
        // A close with no reason ends the run as Ended; any reason fails it with a general
        // message.
        if (Finish(run, why is null ? null : "The translation line dropped.", out var closed))
            _ = ReleaseAsync(closed, sayEnd: false);
    }

    private void OnCaptured(ReadOnlyMemory<byte> pcm, double level)
    {
        IVoiceSocket? socket;
        TranslateState next;
        lock (_gate)
        {
            // Audio is dropped until the agent's ready frame moves Status off Connecting.
            if (_state.Phase != TranslatePhase.Running || _state.Status == TranslateStatus.Connecting || _socket is null) return;
            // While muted the state is still updated, with amplitude 0, but no audio is sent.
            socket = _state.Muted ? null : _socket;
            next = _state = _state with
            {
                Amplitude = _state.Muted ? 0 : level,
                Notice = _state.Notice == MicBusyNotice ? null : _state.Notice,
            };
        }
        Changed?.Invoke(next);
        // The send is not awaited; Sent absorbs its failure.
        if (socket is not null) _ = Sent(socket.SendBinaryAsync(pcm));
    }

    /// <summary>Ends the run: Ended, or Failed with the error; false when the run is not the one running.</summary>
    private bool Finish(int run, string? error, out IVoiceSocket? socket)
    {
        TranslateState next;
        lock (_gate)
        {
            socket = null;
            // The IsRunning check lets a run end only once, even when a close, an error and a Stop
            // race.
            if (run != _run || !_state.IsRunning) return false;
            socket = _socket;
            _socket = null;
            next = _state = _state with
            {
                Phase = error is null ? TranslatePhase.Ended : TranslatePhase.Failed,
                Status = TranslateStatus.Connecting,
                ErrorMessage = error,
                Speaking = false,
                Amplitude = 0,
                Notice = null,
                Captions = null,
            };
        }
        Changed?.Invoke(next);
        return true;
    }

    /// <summary>Closes the microphone and the line, telling the agent first when the person ended it.</summary>
    private async Task ReleaseAsync(IVoiceSocket? socket, bool sayEnd)
    {
        // The microphone is stopped even when there is no socket to close.
        _mic.StopPlayback();
        await _mic.StopCaptureAsync().ConfigureAwait(false);
        if (socket is null) return;
        // The end frame goes out before the close, and a failed send does not stop the close.
        if (sayEnd) await Sent(socket.SendTextAsync(ClientFrames.End(intoMeeting: false))).ConfigureAwait(false);
        await socket.CloseAsync().ConfigureAwait(false);
        await socket.DisposeAsync().ConfigureAwait(false);
    }

    private bool IsCurrent(IVoiceSocket socket, int run)
    {
        lock (_gate) return run == _run && ReferenceEquals(socket, _socket);
    }

    private void Send(string frame)
    {
        IVoiceSocket? socket;
        // Frames are sent only while Running and silently skipped otherwise.
        lock (_gate) socket = _state.Phase == TranslatePhase.Running ? _socket : null;
        if (socket is not null) _ = Sent(socket.SendTextAsync(frame));
    }

    private static async Task Sent(Task send)
    {
        try
        {
            await send.ConfigureAwait(false);
        }
        catch (Exception)
        {
            // A frame the line could not take is lost with the line; its close ends the run.
        }
    }

    /// <summary>Moves this run's state; false when the run is over or nothing changed.</summary>
    private bool Mutate(int run, Func<TranslateState, TranslateState> change)
    {
        TranslateState next;
        lock (_gate)
        {
            // Only the run is checked here, so a change that depends on the phase has to check it
            // itself, as in ConnectAsync.
            if (run != _run) return false;
            next = change(_state);
            // A change that returns the same instance means nothing changed, and no event is
            // raised.
            if (ReferenceEquals(next, _state)) return false;
            _state = next;
        }
        Changed?.Invoke(next);
        return true;
    }
}
