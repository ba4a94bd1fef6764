using Cortex.App.Shared;
using Cortex.App.TaskSheet;
using Cortex.Wire.Desktop;

namespace Cortex.App.ViewModels;

/// <summary>
/// A desktop task's line in the call: what the server says of the task, and the person's answers
/// to it (allow, not now, stop), which go to the task sheet that runs it.
/// </summary>
public sealed class DesktopTaskLineViewModel : ObservableObject
{
    private readonly ITaskSheet? _sheet;
    private DesktopTaskFrame _frame;
    private bool _allowSent;
    private bool _notNowSent;
    private bool _stopSent;

    public DesktopTaskLineViewModel(DesktopTaskFrame frame, ITaskSheet? sheet)
    {
        _frame = frame;
        _sheet = sheet;
        AllowCommand = new RelayCommand(Allow, () => _sheet is not null && IsWaiting && !_allowSent);
        NotNowCommand = new RelayCommand(SendNotNow, () => _sheet is not null && IsWaiting && !_notNowSent);
        StopCommand = new RelayCommand(SendStop, () => _sheet is not null && IsActive && !_stopSent);
    }

    /// <summary>Whether a task in this phase is still going.</summary>
    public static bool Running(DesktopTaskPhase phase) =>
        phase is DesktopTaskPhase.Planning or DesktopTaskPhase.AwaitingApproval or DesktopTaskPhase.Acting
            or DesktopTaskPhase.AwaitingDecision;

    public string CallId => _frame.CallId;

    public DesktopTaskPhase Phase => _frame.Phase;

    public string Title => _frame.Goal;

    public IReadOnlyList<string> PlanSteps => _frame.PlanSteps;

    public bool HasPlan => _frame.PlanSteps.Count > 0;

    public string? Activity => _frame.Activity;

    public string? Summary => _frame.Summary;

    public bool HasSummary => !string.IsNullOrEmpty(_frame.Summary);

    public bool IsActive => Running(Phase);

    public bool IsRunning => Phase == DesktopTaskPhase.Acting;

    /// <summary>Waiting on the person: the plan to approve, or a step to decide.</summary>
    public bool IsWaiting => Phase is DesktopTaskPhase.AwaitingApproval or DesktopTaskPhase.AwaitingDecision;

    public bool AsksDecision => Phase == DesktopTaskPhase.AwaitingDecision;

    /// <summary>A step asks to be allowed; a plan asks to be let work.</summary>
    public string AllowLabel => AsksDecision ? "Allow" : "Let it work";

    /// <summary>What the step waiting on the person asks.</summary>
    public string DecisionPrompt => Activity ?? Cortex.App.Island.IslandWaitingText.StepNeedsOk;

    /// <summary>Stop shows while the task runs and no stop has been sent.</summary>
    public bool ShowsStop => IsActive && !_stopSent;

    public bool Succeeded => Phase == DesktopTaskPhase.Done;

    public bool Failed => Phase is DesktopTaskPhase.Failed or DesktopTaskPhase.Stopped;

    /// <summary>The glyph's tone: failed, finished, waiting or running.</summary>
    public Tone Tone => Failed ? Tone.Danger : Succeeded ? Tone.Success : IsWaiting ? Tone.Warning : Tone.Accent;

    public string? Progress => _frame.Progress;

    public bool HasProgress => !string.IsNullOrEmpty(_frame.Progress);

    public string ScreenshotUrl => _frame.ScreenshotUrl ?? "";

    public bool HasScreenshot => !string.IsNullOrEmpty(_frame.ScreenshotUrl);

    public IReadOnlyList<Cortex.Wire.Voice.DesktopTaskCardStep> Steps => _frame.Steps;

    public bool HasSteps => _frame.Steps.Count > 0;

    /// <summary>A finished task with nothing more to show folds to one quiet line; the rest keep the card.</summary>
    public bool IsQuietDone => Succeeded && !HasSummary && !HasScreenshot && !HasSteps;

    public bool ShowsCard => !IsQuietDone;

    public string QuietLine => "Done: " + Title;

    public string QuietLineName => QuietLine;

    /// <summary>The card's button texts.</summary>
    public static string NotNow => "Not now";

    public static string Stop => "Stop";

    public bool AllowSent => _allowSent;

    public bool NotNowSent => _notNowSent;

    public bool StopSent => _stopSent;

    public RelayCommand AllowCommand { get; }

    public RelayCommand NotNowCommand { get; }

    public RelayCommand StopCommand { get; }

    /// <summary>Takes the server's newer word; a new wait lets the person answer again.</summary>
    public void Update(DesktopTaskFrame frame)
    {
        if (frame == _frame) return;
        if (frame.Phase != _frame.Phase)
        {
            _allowSent = false;
            _notNowSent = false;
        }
        _frame = frame;
        RaiseAll();
        RaiseCommands();
    }

    private void Allow()
    {
        if (AsksDecision) _sheet!.ApproveStep();
        else _sheet!.ApprovePlan();
        _allowSent = true;
        Raise(nameof(AllowSent));
        RaiseCommands();
    }

    private void SendNotNow()
    {
        if (AsksDecision) _sheet!.DeclineStep();
        else _sheet!.DeclinePlan();
        _notNowSent = true;
        Raise(nameof(NotNowSent));
        RaiseCommands();
    }

    private void SendStop()
    {
        _sheet!.Stop();
        _stopSent = true;
        Raise(nameof(StopSent));
        Raise(nameof(ShowsStop));
        RaiseCommands();
    }

    private void RaiseCommands()
    {
        AllowCommand.RaiseCanExecuteChanged();
        NotNowCommand.RaiseCanExecuteChanged();
        StopCommand.RaiseCanExecuteChanged();
    }
}
