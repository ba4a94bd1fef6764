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
        NotNowCommand = new RelayCommand(NotNow, () => _sheet is not null && IsWaiting && !_notNowSent);
        StopCommand = new RelayCommand(Stop, () => _sheet is not null && IsActive && !_stopSent);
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

    private void NotNow()
    {
        if (AsksDecision) _sheet!.DeclineStep();
        else _sheet!.DeclinePlan();
        _notNowSent = true;
        Raise(nameof(NotNowSent));
        RaiseCommands();
    }

    private void Stop()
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
