namespace Cortex.Core.Desktop.Capture;

/// <summary>
/// Dictation's capture in a call: the agent's dictation inputs ("insert", "replace", "delete",
/// "undo") are typed into the program in front, one after another, and each outcome is told back
/// to the agent. Typing waits while the dictation key is down or a desktop step is running, an
/// input that only repeats what Cortex just said is dropped, and an undo journal remembers what
/// was typed so the latest input can be taken back. <see cref="Changed"/> carries the indicator
/// (null once the capture is over).
/// </summary>
public sealed class CaptureController : IDictationCapture
{
    /// <summary>How often held typing looks again at the key and the running step.</summary>
    public static readonly TimeSpan HoldPoll = TimeSpan.FromMilliseconds(50);

    private readonly ICaptureIO _io;
    private readonly ICaptureReach _reach;
    private readonly Action<DictationState> _sendState;
    private readonly Func<string?> _unavailable;
    private readonly Func<IReadOnlyList<string>> _agentText;
    private readonly Func<bool> _turnBusy;
    private readonly Action<string> _log;
    private readonly CaptureKeyGate _keys;
    private readonly TimeProvider _time;
    private readonly object _gate = new();
    private readonly Queue<DictationInput> _pending = new();
    private readonly List<(string Id, string Text)> _journal = [];
    private CancellationTokenSource _run = new();
    private bool _active;
    private bool _pumping;
    private DateTimeOffset _lastOutput = DateTimeOffset.MinValue;
    private CaptureIndicator? _indicator;

    public CaptureController(
        ICaptureIO io,
        ICaptureReach reach,
        Action<DictationState> sendState,
        Func<string?> unavailable,
        Func<IReadOnlyList<string>> agentText,
        Func<bool> turnBusy,
        Action<string> log,
        CaptureKeyGate keys,
        TimeProvider? time = null)
    {
        _io = io;
        _reach = reach;
        _sendState = sendState;
        _unavailable = unavailable;
        _agentText = agentText;
        _turnBusy = turnBusy;
        _log = log;
        _keys = keys;
        _time = time ?? TimeProvider.System;
    }

    /// <summary>The indicator changed: the program typed into and whether typing waits; null once over.</summary>
    public event Action<CaptureIndicator?>? Changed;

    /// <summary>A capture is running, or its first input is on the way.</summary>
    public bool IsActiveOrStarting
    {
        get { lock (_gate) return _active || _pending.Count > 0; }
    }

    /// <summary>The indicator as last raised.</summary>
    public CaptureIndicator? Indicator
    {
        get { lock (_gate) return _indicator; }
    }

    /// <summary>
    /// Starts capturing for the agent. The answer is null when it started (or ran already), or why
    /// it cannot (the desktop's own reason, such as "desktop-control-off").
    /// </summary>
    public async Task<string?> StartFromModelAsync(CancellationToken ct)
    {
        if (_unavailable() is { } why)
        {
            _log($"[capture] start refused: {why}");
            return why;
        }
        lock (_gate)
        {
            if (_active) return null;
            _active = true;
        }
        var target = await _reach.ReachAsync(ct).ConfigureAwait(false);
        Show(target);
        _sendState(new DictationState(null, "started", target?.App, target?.Held));
        _log($"[capture] started app={target?.App ?? "none"} held={target?.Held ?? "no"}");
        return null;
    }

    /// <summary>Stops capturing: what is still waiting is dropped, and the agent is told.</summary>
    public Task StopFromModelAsync()
    {
        if (!End()) return Task.CompletedTask;
        _sendState(new DictationState(null, "stopped", null, null));
        _log("[capture] stopped");
        return Task.CompletedTask;
    }

    /// <summary>The call took over (or went): the capture ends without a word to the agent.</summary>
    public void EndForCall()
    {
        if (End()) _log("[capture] ended for the call");
    }

    /// <summary>
    /// Nothing is waiting to be typed and nothing was typed for <paramref name="quiet"/>.
    /// </summary>
    public bool Settled(TimeSpan quiet)
    {
        lock (_gate)
            return _pending.Count == 0 && !_pumping && _time.GetUtcNow() - _lastOutput >= quiet;
    }

    /// <summary>One dictation input from the agent; typed in the order received.</summary>
    public void Receive(string id, string op, string text)
    {
        bool start;
        lock (_gate)
        {
            _pending.Enqueue(new DictationInput(id, op, text));
            start = !_pumping;
            _pumping = true;
            _active = true;
        }
        if (start) _ = PumpAsync();
    }

    private async Task PumpAsync()
    {
        while (true)
        {
            DictationInput input;
            CancellationToken ct;
            lock (_gate)
            {
                if (_pending.Count == 0)
                {
                    _pumping = false;
                    return;
                }
                input = _pending.Dequeue();
                ct = _run.Token;
            }
            try
            {
                await ApplyAsync(input, ct).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                _log($"[capture] {input.Op} failed: {e.Message}");
                _sendState(new DictationState(input.Id, "failed", null, e.Message));
            }
        }
    }

    private async Task ApplyAsync(DictationInput input, CancellationToken ct)
    {
        if (_unavailable() is { } why)
        {
            _sendState(new DictationState(input.Id, "failed", null, why));
            return;
        }

        // The key down (or a desktop step at work) would mix with the keys pressed here.
        while (_keys.IsClosed || _turnBusy())
            await Task.Delay(HoldPoll, _time, ct).ConfigureAwait(false);

        var target = await _reach.ReachAsync(ct).ConfigureAwait(false);
        Show(target);
        if (target is null || target.Held is not null)
        {
            _sendState(new DictationState(input.Id, "held", target?.App, target?.Held ?? "nothing_in_front"));
            return;
        }

        switch (input.Op)
        {
            case "insert":
            case "append":
                if (RepeatsCortex(input.Text))
                {
                    _log("[capture] dropped an input that repeats what Cortex said");
                    _sendState(new DictationState(input.Id, "dropped", target.App, "agent_echo"));
                    return;
                }
                await TypeAsync(input.Id, input.Text, target.App, ct).ConfigureAwait(false);
                return;
            case "replace":
                if (!await EraseAsync(input.Id, target.App, ct).ConfigureAwait(false)) return;
                await TypeAsync(input.Id, input.Text, target.App, ct).ConfigureAwait(false);
                return;
            case "delete":
                if (await EraseAsync(input.Id, target.App, ct).ConfigureAwait(false))
                    _sendState(new DictationState(input.Id, "erased", target.App, null));
                return;
            case "undo":
                string? last;
                lock (_gate) last = _journal.Count > 0 ? _journal[^1].Id : null;
                if (last is null)
                {
                    _sendState(new DictationState(input.Id, "failed", target.App, "nothing_to_undo"));
                    return;
                }
                if (await EraseAsync(last, target.App, ct).ConfigureAwait(false))
                    _sendState(new DictationState(input.Id, "erased", target.App, null));
                return;
            default:
                _log($"[capture] unknown op {input.Op}");
                _sendState(new DictationState(input.Id, "failed", target.App, "unknown_op"));
                return;
        }
    }

    private async Task TypeAsync(string id, string text, string app, CancellationToken ct)
    {
        var typed = await _io.TypeAsync(text, ct).ConfigureAwait(false);
        lock (_gate)
        {
            _lastOutput = _time.GetUtcNow();
            if (typed) _journal.Add((id, text));
        }
        _sendState(new DictationState(id, typed ? "typed" : "failed", app, typed ? null : "not_taken"));
    }

    /// <summary>
    /// Takes back what the input <paramref name="id"/> typed. Only the latest typed text can be
    /// taken back with keys; anything earlier is refused.
    /// </summary>
    private async Task<bool> EraseAsync(string id, string app, CancellationToken ct)
    {
        string? text;
        lock (_gate) text = _journal.Count > 0 && _journal[^1].Id == id ? _journal[^1].Text : null;
        if (text is null)
        {
            _sendState(new DictationState(id, "failed", app, "not_latest"));
            return false;
        }
        var erased = await _io.EraseAsync(text.Replace("\r\n", "\n").Length, ct).ConfigureAwait(false);
        lock (_gate)
        {
            _lastOutput = _time.GetUtcNow();
            if (erased) _journal.RemoveAt(_journal.Count - 1);
        }
        if (!erased) _sendState(new DictationState(id, "failed", app, "not_taken"));
        return erased;
    }

    /// <summary>The text is only what Cortex itself just said, heard back.</summary>
    private bool RepeatsCortex(string text)
    {
        var said = Words(text);
        if (said.Length == 0) return false;
        return _agentText().Any(agent => Words(agent) is { Length: > 0 } spoken
            // Whole words only: "no" is not an echo of "know".
            && (" " + string.Join(' ', spoken) + " ").Contains(" " + string.Join(' ', said) + " ", StringComparison.Ordinal));
    }

    private static string[] Words(string? text) =>
        (text ?? "").ToLowerInvariant()
            .Split([' ', '\t', '\n', '\r', ',', '.', '!', '?', ';', ':'], StringSplitOptions.RemoveEmptyEntries);

    private void Show(CaptureIndicator? indicator)
    {
        lock (_gate)
        {
            if (Equals(_indicator, indicator)) return;
            _indicator = indicator;
        }
        Changed?.Invoke(indicator);
    }

    private void Show(CaptureTarget? target)
    {
        bool active;
        lock (_gate) active = _active;
        if (!active) return;
        Show(target is null ? null : new CaptureIndicator(target.App, target.Held is not null, target.Held ?? ""));
    }

    /// <summary>Ends the capture; false when none ran.</summary>
    private bool End()
    {
        CancellationTokenSource run;
        lock (_gate)
        {
            if (!_active && _pending.Count == 0) return false;
            _active = false;
            _pending.Clear();
            _journal.Clear();
            run = _run;
            _run = new CancellationTokenSource();
        }
        run.Cancel();
        Show((CaptureIndicator?)null);
        return true;
    }

    private sealed record DictationInput(string Id, string Op, string Text);
}
