using Cortex.Core.Desktop.Rung0;
using Cortex.Core.Voice;
using Cortex.Core.Work;

namespace Cortex.Core.Desktop.Runner;

/// <summary>
/// Runs the assistant's desktop tasks: it knows the phase of the current run, holds the scope the
/// latest step is cancelled through, and reports each phase change to the sheet and the run log.
/// </summary>
public sealed class TaskRunner(SheetHub sheet, Cortex.Core.Desktop.RunLog.RunLog log, IFastPathSystem? fastPathSystem)
{
    private readonly object _gate = new();
    private RunPhase _phase = RunPhase.IdlePhase;
    private CancellationTokenSource _step = new();

    /// <summary>The system the fast paths act on; null where there is none.</summary>
    public IFastPathSystem? FastPathSystem { get; } = fastPathSystem;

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

    private void Move(RunPhase phase)
    {
        lock (_gate) _phase = phase;
        log.Append(phase is RunPhase.Finished finished
            ? $"finished ({(finished.Succeeded ? "ok" : "failed")}): {finished.Summary}"
            : phase.GetType().Name.ToLowerInvariant());
        sheet.Report(new RunProgress(phase));
    }
}
