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

    /// <summary>
    /// Desktop mode ended: the latest step is cancelled, a fresh scope takes its place, and a run
    /// still going finishes as stopped.
    /// </summary>
    public void StopForDesktopModeEnd()
    {
        CancellationTokenSource stopped;
        bool wasRunning;
        lock (_gate)
        {
            stopped = _step;
            _step = new CancellationTokenSource();
            wasRunning = _phase.IsBusy || _phase.IsAwaitingPerson;
        }
        stopped.Cancel();
        stopped.Dispose();
        if (wasRunning) Move(new RunPhase.Finished("Stopped: desktop mode ended", false));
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
    /// has confirmed it: then the spoken line is the question and Flashed is true. A step that
    /// could not be taken has no spoken line.
    /// </summary>
    public async Task<(string? Spoken, bool Flashed)> VerboseRouteAsync(
        FastIntent intent,
        Action<string>? sink,
        Func<string, bool> acknowledge,
        CancellationToken ct,
        IDictationCapture? capture,
        string? text,
        bool claimedConfirmed)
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

        Move(new RunPhase.Running());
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
    /// A background job's outcome reached the running task: a task still going finishes with it.
    /// False when no task was going.
    /// </summary>
    public bool FinishFromJob(string summary, bool succeeded)
    {
        bool live;
        lock (_gate) live = _phase.IsBusy || _phase.IsAwaitingPerson;
        if (!live) return false;
        Move(new RunPhase.Finished(summary, succeeded));
        return true;
    }

    private static string Acknowledgement(FastIntent intent) => intent switch
    {
        CopyText => "Copying that.",
        ControlWindow => "Closing the window.",
        OpenApp open => $"Opening {open.App}.",
        _ => "On it.",
    };

    private void Move(RunPhase phase)
    {
        lock (_gate) _phase = phase;
        log.Append(phase is RunPhase.Finished finished
            ? $"finished ({(finished.Succeeded ? "ok" : "failed")}): {finished.Summary}"
            : phase.GetType().Name.ToLowerInvariant());
        sheet.Report(new RunProgress(phase));
    }
}
