using Cortex.App.TaskSheet;
using Cortex.Core.Desktop.Runner;
using Cortex.Core.Work;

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

        sheet.Report(new RunProgress(new RunPhase.Running()));
        Assert.Equal(TaskPhase.Running, sheet.Snapshot.Phase);
        Assert.Equal(1, sheet.Snapshot.RunSerial);
        Assert.Equal(1, opened);

        sheet.Report(new RunProgress(new RunPhase.AwaitingPerson()));
        Assert.True(sheet.Snapshot.WaitsOnPerson);
        Assert.Equal(2, opened);

        sheet.Report(new RunProgress(new RunPhase.Finished("Opened Notepad", true)));
        Assert.False(sheet.Snapshot.WaitsOnPerson);
        Assert.Equal("Opened Notepad", sheet.Snapshot.Summary);
        Assert.Equal([1], finished);
        Assert.Contains("finished (ok): Opened Notepad", sheet.RunLogText());
    }

    [Fact]
    public void A_screenshot_of_an_older_run_is_not_kept()
    {
        var sheet = new RunnerTaskSheet();
        sheet.Report(new RunProgress(new RunPhase.Running()));
        sheet.Report(new RunProgress(new RunPhase.Finished("done", true)));
        sheet.Report(new RunProgress(new RunPhase.Running()));

        sheet.AttachScreenshot(1, "old.jpg");
        Assert.Null(sheet.ScreenshotPath);
        sheet.AttachScreenshot(2, "new.jpg");
        Assert.Equal("new.jpg", sheet.ScreenshotPath);
    }
}
