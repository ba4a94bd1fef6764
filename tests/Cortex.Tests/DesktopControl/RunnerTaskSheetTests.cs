/*
 * Tests RunnerTaskSheet in two ways: fed directly with run progress, and joined to a TaskRunner
 * whose desktop is the Desk fake. Reports move the sheet's phase, run serial, open requests and
 * finish events. A step that asks first waits on the sheet's answer: declined, it ends as NotNow;
 * approved, it runs on the desk. Stop cancels a step that hangs. A screenshot from an older run
 * serial is dropped.
 */
using Cortex.App.TaskSheet;
using Cortex.Core.Desktop.Plan;
using Cortex.Core.Desktop.Relay;
using Cortex.Core.Desktop.Status;
using Cortex.Core.Desktop.Runner;
using Cortex.Core.Desktop.Rung0;
using Cortex.Core.Work;
using Cortex.Wire.Desktop;

namespace Cortex.Tests.DesktopControl;

public class RunnerTaskSheetTests
{
    [Fact]
    public void A_run_opens_the_sheet_waits_on_the_person_and_finishes_with_its_serial_and_log()
    {
        var sheet = new RunnerTaskSheet();
        var opened = 0;
        var finished = new List<int>();
        sheet.OpenRequested += () => opened++;
        sheet.RunFinished += finished.Add;

        // The first Running report starts run serial 1 and asks the sheet to open.
        sheet.Report(new RunProgress(new RunPhase.Running()));
        Assert.Equal(TaskPhase.Running, sheet.Snapshot.Phase);
        Assert.Equal(1, sheet.Snapshot.RunSerial);
        Assert.Equal(1, opened);

        // Waiting on the person raises OpenRequested again, so the count reaches 2.
        sheet.Report(new RunProgress(new RunPhase.AwaitingPerson()));
        Assert.True(sheet.Snapshot.WaitsOnPerson);
        Assert.Equal(2, opened);

        // Finished clears the wait and fires RunFinished with serial 1. The log line records the
        // outcome as ok, along with the summary.
        sheet.Report(new RunProgress(new RunPhase.Finished("Opened Notepad", true)));
        Assert.False(sheet.Snapshot.WaitsOnPerson);
        Assert.Equal("Opened Notepad", sheet.Snapshot.Summary);
        Assert.Equal([1], finished);
        Assert.Contains("finished (ok): Opened Notepad", sheet.RunLogText());
    }

    [Fact]
    public async Task A_step_that_asks_first_waits_runs_once_allowed_stays_undone_on_not_now_and_a_stop_ends_a_running_step()
    {
        var sheet = new RunnerTaskSheet();
        var desk = new Desk();
        var runner = new TaskRunner(new SheetHub(sheet), new Cortex.Core.Desktop.RunLog.RunLog(), desk);
        // As App joins them.
        sheet.StepAnswered += runner.AnswerStep;
        sheet.StopRequested += runner.Stop;

        // Asked by the agent: the call step hears it waits, then that it was left undone.
        var told = new List<DesktopTaskStatus>();
        // Through the function-call path, control_window returns the step's question instead of
        // running. The sheet then waits on the step.
        var answer = await new DesktopFunctionCalls(runner, _ => { }).ExecuteLocalAsync("control_window", "{}", "task-1", told.Add);
        Assert.Contains("Should I close Notes?", answer);
        Assert.Equal(TaskPhase.AwaitingStep, sheet.Snapshot.Phase);
        // Declining finishes the sheet with TaskRunner.NotNow, and the desk's Taken stays empty.
        sheet.DeclineStep();
        Assert.Equal((TaskPhase.Finished, TaskRunner.NotNow), (sheet.Snapshot.Phase, sheet.Snapshot.Summary));
        // The call's status callback receives four reports; the last is Stopped with the same
        // NotNow summary.
        await Wait.Until(() => told.Count == 4);
        Assert.Equal((DesktopTaskPhase.Stopped, TaskRunner.NotNow), (told[3].Phase, told[3].Summary));
        Assert.Empty(desk.Taken);

        // The sheet shows the run's goal, the question it waits on and what it then does.
        var shown = new List<TaskSheetSnapshot>();
        sheet.Changed += () => shown.Add(sheet.Snapshot);
        // The run returns the question and true while its step waits. WaitingStepEnd is read
        // before approval so the test can await the step's end.
        var asked = await runner.RunAsync("close my notes", true, null, RunSurface.CommandBar, default, new ControlWindow(), false);
        Assert.Equal(("Should I close Notes?", true), asked);
        Assert.Equal(("close my notes", "Should I close Notes?"), (sheet.Snapshot.Goal, sheet.Snapshot.StepPrompt));
        var ended = runner.WaitingStepEnd!;
        sheet.ApproveStep();
        // After approval the step's result and a taken flag arrive; five seconds bounds the wait.
        var (end, taken) = await ended.WaitAsync(TimeSpan.FromSeconds(5));
        Assert.True(taken && end.Succeeded);
        Assert.Contains(shown, now => now is { Phase: TaskPhase.Running, Activity: "Closing the window.", Goal: "close my notes" });
        Assert.Equal(("Closed Notes.", "close my notes"), (sheet.Snapshot.Summary, sheet.Snapshot.Goal));
        Assert.IsType<ControlWindow>(Assert.Single(desk.Taken));

        // With Hangs set, TakeAsync waits until cancelled. The run stays busy until Stop, after
        // which RunAsync returns (null, false).
        desk.Hangs = true;
        var running = runner.RunAsync("open notes", true, null, RunSurface.CommandBar, default, new OpenApp("Notes"), false);
        Assert.True(runner.IsBusy);
        sheet.Stop();
        Assert.Equal((null, false), await running.WaitAsync(TimeSpan.FromSeconds(5)));
        Assert.False(runner.IsBusy);
        Assert.Equal((TaskPhase.Finished, "Stopped"), (sheet.Snapshot.Phase, sheet.Snapshot.Summary));
    }

    [Fact]
    public void A_screenshot_of_an_older_run_is_not_kept()
    {
        var sheet = new RunnerTaskSheet();
        sheet.Report(new RunProgress(new RunPhase.Running()));
        sheet.Report(new RunProgress(new RunPhase.Finished("done", true)));
        sheet.Report(new RunProgress(new RunPhase.Running()));

        // After a Finished report and a second Running report the serial is 2. A screenshot tagged
        // 1 is ignored, while one tagged 2 is kept.
        sheet.AttachScreenshot(1, "old.jpg");
        Assert.Null(sheet.ScreenshotPath);
        sheet.AttachScreenshot(2, "new.jpg");
        Assert.Equal("new.jpg", sheet.ScreenshotPath);
    }
}

/// <summary>The desktop's fast path: a Notes window in front, which a step closes; a step that hangs waits to be stopped.</summary>
sealed class Desk : IFastPathSystem
{
    /// <summary>
    /// Notes starts in front, and a completed step clears it, so a later FrontAsync finds nothing
    /// in front.
    /// </summary>
    FrontApp? front = new("notepad", "Notes");

    public bool Hangs { get; set; }

    public List<FastIntent> Taken { get; } = [];

    public Task<IReadOnlyList<string>> InstalledAppsAsync(CancellationToken ct) => Task.FromResult<IReadOnlyList<string>>([]);

    public Task<FrontApp?> FrontAsync(CancellationToken ct) => Task.FromResult(front);

    /// <summary>
    /// The intent is recorded before any wait, so a step that hangs still shows in Taken.
    /// </summary>
    public async Task<bool> TakeAsync(FastIntent intent, CancellationToken ct)
    {
        Taken.Add(intent);
        // The delay ends only when ct is cancelled, and it throws then, so a hung step never
        // clears front.
        if (Hangs) await Task.Delay(Timeout.Infinite, ct);
        front = null;
        return true;
    }
}
