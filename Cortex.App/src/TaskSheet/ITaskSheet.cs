namespace Cortex.App.TaskSheet;

/// <summary>The desktop task sheet: its snapshot, its change signal and the person's answers to it.</summary>
public interface ITaskSheet
{
    TaskSheetSnapshot Snapshot { get; }

    /// <summary>Raised after the snapshot changes, from any thread.</summary>
    event Action? Changed;

    void ApprovePlan();

    void DeclinePlan();

    void ApproveStep();

    void DeclineStep();

    void Stop();

    void KeepCurrentTask();

    void AcceptReplacement();

    void Dismiss();

    string RunLogText();
}
