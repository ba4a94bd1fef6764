using System.Text.Json.Nodes;
using Cortex.Core.Voice;
using Cortex.Wire.Voice;

namespace Cortex.Core.Sessions.Dictation;

/// <summary>
/// Dictation over the voice service. A start mints a session, opens the agent's socket in dictate
/// mode and opens the microphone; the microphone's audio goes up as binary frames and the agent's
/// transcript frames come down. A transcript is added after the text that was there when dictation
/// started; a final one completes the utterance, and the next one starts on empty text.
/// </summary>
public sealed class DictationSession : IAsyncDisposable
{
    /// <summary>What the session says when a call holds the microphone.</summary>
    public const string CallHoldsMicMessage = "A call is using the microphone.";

    private readonly Func<IVoiceSocket> _sockets;
    private readonly IAudioDevice _mic;
    private readonly ICallMinter _minter;
    private readonly DictationSessionOptions _options;
    private readonly object _gate = new();
    private DictationState _state = DictationState.Initial;
    private IVoiceSocket? _socket;
    private string _before = "";
    private int _run;

    public DictationSession(Func<IVoiceSocket> sockets, IAudioDevice mic, ICallMinter minter, DictationSessionOptions options)
    {
        _sockets = sockets;
        _mic = mic;
        _minter = minter;
        _options = options;
        _mic.Captured += OnCaptured;
    }

    public DictationState State
    {
        get { lock (_gate) return _state; }
    }

    /// <summary>Raised with each new state, from the session's own thread.</summary>
    public event Action<DictationState>? Changed;

    /// <summary>Raised with the whole text when the agent finishes an utterance.</summary>
    public event Action<string>? UtteranceCompleted;

    /// <summary>Stops a running dictation, or starts one after the text already there.</summary>
    public Task ToggleAsync(string current)
    {
        if (State.IsActive)
        {
            Stop();
            return Task.CompletedTask;
        }
        return StartAsync(current);
    }

    private async Task StartAsync(string current)
    {
        if (_options.CallInProgress?.Invoke() == true)
        {
            Set(null, state => state with { Phase = DictationPhase.Failed, ErrorMessage = CallHoldsMicMessage });
            return;
        }
        int run;
        DictationState next;
        lock (_gate)
        {
            if (_state.IsActive) return;
            run = ++_run;
            _before = current ?? "";
            next = _state = _state with { Phase = DictationPhase.Connecting, Text = _before, ErrorMessage = null };
        }
        Changed?.Invoke(next);

        var failed = await ConnectAsync(run).ConfigureAwait(false);
        if (failed is not null && Finish(run, DictationPhase.Failed, failed, out var socket))
            await ReleaseAsync(socket, sayEnd: false).ConfigureAwait(false);
    }

    /// <summary>Mints, opens the socket, starts dictation and the microphone; the failure's words, or null.</summary>
    private async Task<string?> ConnectAsync(int run)
    {
        MintedSession minted;
        try
        {
            minted = await _minter.MintAsync("dictation", CancellationToken.None).ConfigureAwait(false);
        }
        catch (Exception)
        {
            return "Couldn't start dictation: the voice service didn't answer.";
        }

        var socket = _sockets();
        socket.TextReceived += text => OnText(socket, run, text);
        socket.Closed += why => OnClosed(socket, run, why);
        try
        {
            await socket.ConnectAsync(_options.VoiceAgentUrl, minted.Headers(), CancellationToken.None).ConfigureAwait(false);
        }
        catch (Exception)
        {
            await socket.DisposeAsync().ConfigureAwait(false);
            return "Couldn't reach the voice service. Check your connection and try again.";
        }

        lock (_gate)
        {
            if (run != _run || _state.Phase != DictationPhase.Connecting)
            {
                _ = socket.DisposeAsync().AsTask();
                return null;
            }
            _socket = socket;
        }
        try
        {
            await socket.SendTextAsync(StartFrame()).ConfigureAwait(false);
            await _mic.StartCaptureAsync(CancellationToken.None).ConfigureAwait(false);
        }
        catch (UnauthorizedAccessException ex)
        {
            return "Couldn't open the microphone: " + ex.Message;
        }
        catch (Exception)
        {
            return "Couldn't reach the voice service. Check your connection and try again.";
        }

        var listening = Set(run, state => state.Phase == DictationPhase.Connecting ? state with { Phase = DictationPhase.Listening } : state);
        // Stopped while the microphone opened: it is closed again.
        if (!listening) await _mic.StopCaptureAsync().ConfigureAwait(false);
        return null;
    }

    public void Stop()
    {
        int run;
        lock (_gate) run = _run;
        if (Finish(run, DictationPhase.Idle, null, out var socket))
            _ = ReleaseAsync(socket, sayEnd: true);
    }

    private void OnText(IVoiceSocket socket, int run, string text)
    {
        if (!IsCurrent(socket, run)) return;
        switch (ServerFrame.Decode(text))
        {
            case UserTranscriptFrame transcript:
                string? completed = null;
                Set(run, state =>
                {
                    var joined = Join(_before, transcript.Text);
                    if (transcript.Final)
                    {
                        completed = joined;
                        _before = "";
                    }
                    return state with { Text = joined };
                });
                if (completed is not null) UtteranceCompleted?.Invoke(completed);
                break;
            case ErrorFrame { Fatal: true } error:
                if (Finish(run, DictationPhase.Failed, error.Message, out var failed))
                    _ = ReleaseAsync(failed, sayEnd: false);
                break;
            case CallEndedFrame:
                if (Finish(run, DictationPhase.Idle, null, out var ended))
                    _ = ReleaseAsync(ended, sayEnd: false);
                break;
        }
    }

    private void OnClosed(IVoiceSocket socket, int run, string? why)
    {
        if (!IsCurrent(socket, run)) return;
        if (Finish(run, why is null ? DictationPhase.Idle : DictationPhase.Failed,
                why is null ? null : "The voice service closed the dictation.", out var closed))
            _ = ReleaseAsync(closed, sayEnd: false);
    }

    private void OnCaptured(ReadOnlyMemory<byte> pcm, double level)
    {
        IVoiceSocket? socket;
        lock (_gate)
        {
            if (_state.Phase != DictationPhase.Listening || _socket is null) return;
            socket = _socket;
        }
        _ = SendAudioAsync(socket, pcm.ToArray());
    }

    private static async Task SendAudioAsync(IVoiceSocket socket, byte[] pcm)
    {
        try
        {
            await socket.SendBinaryAsync(pcm).ConfigureAwait(false);
        }
        catch (Exception)
        {
            // A frame lost to a closing socket is dropped; the close ends the dictation.
        }
    }

    /// <summary>The start frame in dictate mode, with the languages the person speaks when known.</summary>
    private string StartFrame() => new JsonObject
    {
        ["type"] = "start",
        ["mode"] = "dictate",
        ["spoken_languages"] = _options.SpokenLanguages is { } spoken
            ? new JsonArray([.. spoken().Select(language => (JsonNode?)JsonValue.Create(language))])
            : null,
    }.ToJsonString();

    private static string Join(string before, string heard) =>
        before.Length == 0 ? heard
        : heard.Length == 0 ? before
        : char.IsWhiteSpace(before[^1]) ? before + heard
        : before + " " + heard;

    private bool IsCurrent(IVoiceSocket socket, int run)
    {
        lock (_gate) return run == _run && ReferenceEquals(_socket, socket);
    }

    /// <summary>Moves the current run's state; false when the run is no longer the current one.</summary>
    private bool Set(int? run, Func<DictationState, DictationState> change)
    {
        DictationState next;
        lock (_gate)
        {
            if (run is { } current && current != _run) return false;
            next = _state = change(_state);
        }
        Changed?.Invoke(next);
        return true;
    }

    /// <summary>Ends the run once, handing back its socket to release; false when it already ended.</summary>
    private bool Finish(int run, DictationPhase phase, string? error, out IVoiceSocket? socket)
    {
        DictationState next;
        lock (_gate)
        {
            socket = null;
            if (run != _run || !_state.IsActive) return false;
            socket = _socket;
            _socket = null;
            next = _state = _state with { Phase = phase, ErrorMessage = error };
        }
        Changed?.Invoke(next);
        return true;
    }

    private async Task ReleaseAsync(IVoiceSocket? socket, bool sayEnd)
    {
        await _mic.StopCaptureAsync().ConfigureAwait(false);
        if (socket is null) return;
        if (sayEnd)
        {
            try
            {
                await socket.SendTextAsync(ClientFrames.End(false)).ConfigureAwait(false);
            }
            catch (Exception)
            {
                // Already gone: nothing to tell.
            }
        }
        await socket.CloseAsync().ConfigureAwait(false);
        await socket.DisposeAsync().ConfigureAwait(false);
    }

    public async ValueTask DisposeAsync()
    {
        _mic.Captured -= OnCaptured;
        Stop();
        await _mic.DisposeAsync().ConfigureAwait(false);
    }
}
