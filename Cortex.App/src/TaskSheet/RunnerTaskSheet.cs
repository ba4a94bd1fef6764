using System.Text;
using Cortex.Core.Desktop.Runner;
using Cortex.Core.Work;

namespace Cortex.App.TaskSheet;

/// <summary>
/// The task sheet the runner reports to: it turns each run phase into the sheet's snapshot, keeps
/// the run's log text and the finished run's screenshot, asks for the sheet to open when a run
/// starts or waits on the person out of the call's sight, and hands the person's answers and stop on.
/// </summary>
public sealed class RunnerTaskSheet : IRunnerSheet, ITaskSheet
{
    private readonly object gate = new();
    private readonly StringBuilder log = new();
    private TaskSheetSnapshot snapshot = TaskSheetSnapshot.Idle;
    private int serial;
    private string? screenshot;

    public TaskSheetSnapshot Snapshot
    {
        get { lock (gate) return snapshot; }
    }

    /// <summary>The finished run's screenshot on disk; null before one is attached.</summary>
    public string? ScreenshotPath
    {
        get { lock (gate) return screenshot; }
    }

    public event Action? Changed;

    /// <summary>Raised when a run starts or waits on the person, so the sheet comes up, unless the call's card shows it.</summary>
    public event Action? OpenRequested;

    /// <summary>Raised with the person's answer to the step waiting on them: true for Allow, false for Not now.</summary>
    public event Action<bool>? StepAnswered;

    /// <summary>Raised when the person stops the running task.</summary>
    public event Action? StopRequested;

    /// <summary>Raised with the run's serial when a run finishes.</summary>
    public event Action<int>? RunFinished;

    public void Report(RunProgress progress)
    {
        var open = false;
        int? finished = null;
        lock (gate)
        {
            var was = snapshot;
            switch (progress.Phase)
            {
                case RunPhase.Running:
                    // A run that was not already going is a new run.
                    if (was.Phase is not (TaskPhase.Running or TaskPhase.AwaitingStep or TaskPhase.AwaitingApproval))
                    {
                        serial++;
                        screenshot = null;
                        log.Clear();
                        open = !progress.InCall;
                    }
                    snapshot = was with
                    {
                        Phase = TaskPhase.Running, Goal = progress.Goal, Activity = progress.Line, StepPrompt = null,
                        RunSerial = serial, ErrorMessage = null,
                    };
                    log.AppendLine("running");
                    break;
                case RunPhase.AwaitingPerson:
                    snapshot = was with { Phase = TaskPhase.AwaitingStep, Goal = progress.Goal, StepPrompt = progress.Line, RunSerial = serial };
                    log.AppendLine("waiting on you");
                    open = !progress.InCall;
                    break;
                case RunPhase.Finished done:
                    snapshot = was with
                    {
                        Phase = TaskPhase.Finished,
                        StepPrompt = null,
                        Summary = done.Summary,
                        Succeeded = done.Succeeded,
                        ErrorMessage = done.Succeeded ? null : done.Summary,
                        RunSerial = serial,
                    };
                    log.AppendLine($"finished ({(done.Succeeded ? "ok" : "failed")}): {done.Summary}");
                    finished = serial;
                    break;
                default:
                    snapshot = TaskSheetSnapshot.Idle with { RunSerial = serial };
                    break;
            }
        }
        Changed?.Invoke();
        if (open)
        {
            OpenRequested?.Invoke();
        }
        if (finished is { } run)
        {
            RunFinished?.Invoke(run);
        }
    }

    /// <summary>Keeps the screenshot of run <paramref name="run"/>, unless a newer run has started since.</summary>
    public void AttachScreenshot(int run, string? path)
    {
        lock (gate)
        {
            if (run != serial) return;
            screenshot = path;
        }
        Changed?.Invoke();
    }

    public void ApprovePlan() => Move(TaskPhase.AwaitingApproval, s => s with { Phase = TaskPhase.Running }, "plan approved");

    public void DeclinePlan() => Move(TaskPhase.AwaitingApproval, Declined, "plan declined");

    public void ApproveStep()
    {
        if (Move(TaskPhase.AwaitingStep, s => s with { Phase = TaskPhase.Running, StepPrompt = null }, "step approved"))
            StepAnswered?.Invoke(true);
    }

    public void DeclineStep()
    {
        if (Move(TaskPhase.AwaitingStep, Declined, "step declined")) StepAnswered?.Invoke(false);
    }

    public void Stop()
    {
        lock (gate)
        {
            if (snapshot.Phase is TaskPhase.Idle or TaskPhase.Finished) return;
            snapshot = Declined(snapshot) with { Summary = "Stopped", ErrorMessage = null };
            log.AppendLine("stopped");
        }
        Changed?.Invoke();
        StopRequested?.Invoke();
    }

    public void KeepCurrentTask() => Changed?.Invoke();

    public void AcceptReplacement()
    {
        lock (gate)
        {
            snapshot = TaskSheetSnapshot.Idle with { RunSerial = serial };
        }
        Changed?.Invoke();
    }

    public void Dismiss()
    {
        lock (gate)
        {
            if (snapshot.Phase is not (TaskPhase.Finished or TaskPhase.Idle)) return;
            snapshot = TaskSheetSnapshot.Idle with { RunSerial = serial };
        }
        Changed?.Invoke();
    }

    public string RunLogText()
    {
        lock (gate) return log.ToString().TrimEnd();
    }

    private static TaskSheetSnapshot Declined(TaskSheetSnapshot s) =>
        s with { Phase = TaskPhase.Finished, StepPrompt = null, Succeeded = false, Summary = "Declined" };

    private bool Move(TaskPhase from, Func<TaskSheetSnapshot, TaskSheetSnapshot> to, string line)
    {
        lock (gate)
        {
            if (snapshot.Phase != from) return false;
            snapshot = to(snapshot);
            log.AppendLine(line);
        }
        Changed?.Invoke();
        return true;
    }
}
