using Cortex.Core.Desktop.Capture;
using Cortex.Core.Desktop.Hands;
using Cortex.Core.Desktop.Plan;
using Cortex.Core.Desktop.Rung0;
using Cortex.Core.Voice;
using Cortex.Core.Work;

namespace Cortex.Core.Desktop.Runner;

/// <summary>
/// Runs the assistant's desktop tasks: it knows the phase of the current run, holds the scope the
/// latest step is cancelled through, and reports each phase change to the sheet and the run log.
/// </summary>
public sealed class TaskRunner(
    SheetHub sheet,
    Cortex.Core.Desktop.RunLog.RunLog log,
    IFastPathSystem? fastPathSystem,
    IAtomicHands? atomicHands = null)
{
    private readonly object _gate = new();
    private RunPhase _phase = RunPhase.IdlePhase;
    private CancellationTokenSource _step = new();
    private WaitingStep? _waiting;

    /// <summary>The system the fast paths act on; null where there is none.</summary>
    public IFastPathSystem? FastPathSystem { get; } = fastPathSystem;

    /// <summary>The smallest desktop acts (the windows on screen); null where there are none.</summary>
    public IAtomicHands? AtomicHands { get; } = atomicHands;

    /// <summary>
    /// The step a goal no fast path takes goes through first (the saved method's own, such as Vision); its
    /// null answer leaves the goal to the fast path. Null where there is none.
    /// </summary>
    public Func<string, CancellationToken, Task<FastPathResult?>>? GoalStep { get; set; }

    /// <summary>The call's card for a desktop task, once the head has a call to show it in; null before.</summary>
    public ICallTaskCard? CallCard { get; set; }

    /// <summary>Whether a step has the desktop's keys and pointer right now, for whoever else would press them.</summary>
    public RunnerControl Control => new(() => IsBusy && !IsAwaitingPerson);

    /// <summary>Whether a task is running.</summary>
    public bool IsBusy
    {
        get { lock (_gate) return _phase.IsBusy; }
    }

    /// <summary>Whether the current task waits on the person.</summary>
    public bool IsAwaitingPerson
    {
        get { lock (_gate) return _phase.IsAwaitingPerson; }
    }

    /// <summary>Cancelled when the latest step is stopped (pause, end, refresh).</summary>
    public CancellationToken LatestStepScope
    {
        get { lock (_gate) return _step.Token; }
    }

    /// <summary>What a run left undone by the person's Not now says.</summary>
    public const string NotNow = "Not done: you said not now";

    /// <summary>
    /// How the step that last asked the person first ended: the run's end, and whether the step was
    /// taken (Allow) rather than left undone (Not now, a stop). Null when no step waits.
    /// </summary>
    public Task<(RunPhase.Finished End, bool Taken)>? WaitingStepEnd
    {
        get { lock (_gate) return _waiting?.Ended.Task; }
    }

    /// <summary>
    /// Desktop mode ended: the latest step is cancelled, a fresh scope takes its place, and a run
    /// still going finishes as stopped.
    /// </summary>
    public void StopForDesktopModeEnd() => Stop("Stopped: desktop mode ended");

    /// <summary>The person stopped the task: as <see cref="StopForDesktopModeEnd"/>, finished as "Stopped".</summary>
    public void Stop() => Stop("Stopped");

    /// <summary>
    /// The person's answer to the step waiting on them: Allow takes it as confirmed, in the latest
    /// step's scope; Not now leaves it undone and finishes the run so.
    /// </summary>
    public void AnswerStep(bool allowed)
    {
        WaitingStep? step;
        lock (_gate) (step, _waiting) = (_waiting, null);
        if (step is null) return;
        if (!allowed)
        {
            var end = new RunPhase.Finished(NotNow, false);
            Move(end);
            step.Ended.TrySetResult((end, false));
            return;
        }
        _ = TakeAsync(step);
    }

    private async Task TakeAsync(WaitingStep step)
    {
        try
        {
            await VerboseRouteAsync(step.Intent, step.Sink, _ => true, LatestStepScope, null, step.Text, true, step.CallStep)
                .ConfigureAwait(false);
        }
        finally
        {
            lock (_gate) step.Ended.TrySetResult((_phase as RunPhase.Finished ?? new RunPhase.Finished("Stopped", false), true));
        }
    }

    /// <summary>
    /// Cancels the latest step, puts a fresh scope in its place, and finishes a run still going (or
    /// waiting on the person, whose step is left undone) with <paramref name="summary"/>.
    /// </summary>
    private void Stop(string summary)
    {
        CancellationTokenSource stopped;
        bool wasRunning;
        WaitingStep? waiting;
        lock (_gate)
        {
            stopped = _step;
            _step = new CancellationTokenSource();
            wasRunning = _phase.IsBusy || _phase.IsAwaitingPerson;
            (waiting, _waiting) = (_waiting, null);
        }
        // Finished before the cancel, so the cancelled step sees its run over and does not report again.
        var end = new RunPhase.Finished(summary, false);
        if (wasRunning) Move(end);
        stopped.Cancel();
        stopped.Dispose();
        waiting?.Ended.TrySetResult((end, false));
    }

    /// <summary>
    /// Answers a reached tool with the task's state: only whether a desktop task is live, never a
    /// desktop result.
    /// </summary>
    public Task AnswerReachedToolAsync(string id, ReachedTaskState state, CallEngine engine)
    {
        bool live;
        lock (_gate) live = _phase.IsBusy || _phase.IsAwaitingPerson;
        engine.SendToolResult(id, "reached_task", System.Text.Json.JsonSerializer.SerializeToElement(new
        {
            state = state == ReachedTaskState.BlockingDispatch ? "blocking_dispatch" : state.ToString(),
            task_live = live,
        }));
        return Task.CompletedTask;
    }

    /// <summary>
    /// Routes one desktop step through the fast path, saying what it does: the line before the step
    /// goes to <paramref name="acknowledge"/> (a false answer leaves the step untaken) and every
    /// line to <paramref name="sink"/>. A dictation still going is ended first, so the step's keys
    /// do not land in it. A step that asks first (closing a window) is only shown until the person
    /// has confirmed it: then the spoken line is the question, Flashed is true, and the run waits on
    /// the person (<see cref="AnswerStep"/>). A step that could not be taken has no spoken line. A step
    /// run for the call step <paramref name="callStep"/> brings the sheet up only when the call's
    /// card for it is out of sight.
    /// </summary>
    public async Task<(string? Spoken, bool Flashed)> VerboseRouteAsync(
        FastIntent intent,
        Action<string>? sink,
        Func<string, bool> acknowledge,
        CancellationToken ct,
        IDictationCapture? capture,
        string? text,
        bool claimedConfirmed,
        string? callStep = null)
    {
        var goal = text ?? intent.GetType().Name;
        if (FastPathSystem is not { } paths)
        {
            log.Append($"route {goal}: no fast path");
            return (null, false);
        }

        if (intent is ControlWindow && !claimedConfirmed)
        {
            var front = await paths.FrontAsync(ct).ConfigureAwait(false);
            var question = front is null ? "Should I close this window?" : $"Should I close {front.Title}?";
            WaitingStep? replaced;
            lock (_gate) (replaced, _waiting) = (_waiting, new WaitingStep(intent, sink, text, callStep));
            replaced?.Ended.TrySetResult((new RunPhase.Finished("Not done: a newer step asked first", false), false));
            Move(new RunPhase.AwaitingPerson(), await InCallAsync(callStep).ConfigureAwait(false), text, question);
            sink?.Invoke(question);
            return (question, true);
        }

        var before = Acknowledgement(intent);
        if (!acknowledge(before))
        {
            log.Append($"route {goal}: not acknowledged");
            return (null, false);
        }
        sink?.Invoke(before);

        if (capture is { IsActiveOrStarting: true })
            capture.EndForCall();

        Move(new RunPhase.Running(), await InCallAsync(callStep).ConfigureAwait(false), text, before);
        FastPathResult result;
        try
        {
            result = intent is HandOff handOff && GoalStep is { } goalStep
                && await goalStep(handOff.Goal, ct).ConfigureAwait(false) is { } taken
                ? taken
                : await FastPath.Run(
                intent, paths, () => ct.IsCancellationRequested,
                _ => Task.FromResult(true),
                token => Task.Delay(FastPath.PollInterval, token),
                ct, guard: null, hands: AtomicHands, undoLog: null, glance: new PollGlance()).ConfigureAwait(false);
        }
        catch (OperationCanceledException) when (ct.IsCancellationRequested)
        {
            result = new FastPathResult.Miss("stopped");
        }

        if (result is FastPathResult.Done done)
        {
            Move(new RunPhase.Finished(done.Spoken, true));
            sink?.Invoke(done.Spoken);
            return (done.Spoken, false);
        }

        // A stop has already finished the run.
        if (ct.IsCancellationRequested && !IsBusy) return (null, false);
        var reason = result is FastPathResult.Miss miss ? miss.Reason : "unknown";
        Move(new RunPhase.Finished($"Not done: {reason}", false));
        return (null, false);
    }

    /// <summary>
    /// Runs <paramref name="goal"/>, asked for at <paramref name="surface"/>, as a desktop task: the
    /// step <paramref name="intent"/> names goes through <see cref="VerboseRouteAsync"/>, its lines to
    /// <paramref name="sink"/>; a goal that names no step is handed off, which the fast path leaves to
    /// the desktop agent. Without a token of its own (<c>default</c>) it runs in the latest step's scope.
    /// </summary>
    public Task<(string? Spoken, bool Flashed)> RunAsync(
        string goal,
        bool said,
        Action<string>? sink,
        RunSurface surface,
        CancellationToken ct,
        FastIntent? intent,
        bool claimedConfirmed)
    {
        log.Append($"run from {surface} ({(said ? "said" : "typed")}): {goal}");
        return VerboseRouteAsync(intent ?? new HandOff(goal), sink, _ => true,
            ct.CanBeCanceled ? ct : LatestStepScope, null, goal, claimedConfirmed);
    }

    /// <summary>
    /// A background job's outcome reached the running task: a task still going finishes with it (a step
    /// waiting on the person is left undone). False when no task was going.
    /// </summary>
    public bool FinishFromJob(string summary, bool succeeded)
    {
        bool live;
        WaitingStep? waiting;
        lock (_gate)
        {
            live = _phase.IsBusy || _phase.IsAwaitingPerson;
            waiting = live ? _waiting : null;
            if (live) _waiting = null;
        }
        if (!live) return false;
        var end = new RunPhase.Finished(summary, succeeded);
        Move(end);
        waiting?.Ended.TrySetResult((end, false));
        return true;
    }

    private static string Acknowledgement(FastIntent intent) => intent switch
    {
        CopyText => "Copying that.",
        ControlWindow => "Closing the window.",
        OpenApp open => $"Opening {open.App}.",
        _ => "On it.",
    };

    /// <summary>
    /// Whether the call's card for <paramref name="callStep"/> is on screen, showing the step as the
    /// call was last told of it (acting), so the sheet need not come up. False outside a call step.
    /// </summary>
    private async Task<bool> InCallAsync(string? callStep) =>
        callStep is { Length: > 0 } && CallCard is { } card
        && await card.ShowsAsync(callStep, Cortex.Wire.Desktop.DesktopTaskPhase.Acting).ConfigureAwait(false);

    private void Move(RunPhase phase, bool inCall = false, string? goal = null, string? line = null)
    {
        lock (_gate) _phase = phase;
        log.Append(phase is RunPhase.Finished finished
            ? $"finished ({(finished.Succeeded ? "ok" : "failed")}): {finished.Summary}"
            : phase.GetType().Name.ToLowerInvariant());
        sheet.Report(new RunProgress(phase) { InCall = inCall, Goal = goal, Line = line });
    }

    /// <summary>A step that asked the person first: what it is, where its lines go, and how it ended.</summary>
    private sealed record WaitingStep(FastIntent Intent, Action<string>? Sink, string? Text, string? CallStep)
    {
        public TaskCompletionSource<(RunPhase.Finished End, bool Taken)> Ended { get; } =
            new(TaskCreationOptions.RunContinuationsAsynchronously);
    }
}
