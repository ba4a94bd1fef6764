namespace Cortex.Core.Desktop;

/// <summary>
/// The desktop access check and the one task parked behind it. A task that needs desktop
/// access it does not have is parked here and setup is asked for; once the check finds access
/// and desktop control is on, the task can continue.
/// </summary>
public sealed class DesktopSetup(Func<Task<DesktopAccess>> check, Func<bool> controlOn, Func<string, Task> run)
{
    /// <summary>Raised when the check, its answer or the parked task changes.</summary>
    public event Action? Changed;

    /// <summary>Raised when a parked task asks for the setup to be shown.</summary>
    public event Action? SetupRequested;

    public bool IsChecking { get; private set; }

    /// <summary>The last check's answer; null before the first.</summary>
    public DesktopAccess? Access { get; private set; }

    /// <summary>The parked task's goal, in the words it was asked.</summary>
    public string? PendingGoal { get; private set; }

    /// <summary>Desktop control is on and the last check found access.</summary>
    public bool IsReady => controlOn() && Access is { Available: true };

    /// <summary>The check's one-line diagnosis.</summary>
    public string? Status => IsChecking
        ? "Checking desktop access…"
        : Access switch
        {
            { Available: true } => "Desktop access is available.",
            { Available: false } => "Desktop access isn't available.",
            _ => null,
        };

    /// <summary>Parks a task that needs desktop access, replacing any parked before, and asks for setup.</summary>
    public void Park(string goal)
    {
        PendingGoal = goal;
        Changed?.Invoke();
        SetupRequested?.Invoke();
    }

    /// <summary>Drops the parked task.</summary>
    public void DiscardTask()
    {
        if (PendingGoal is null) return;
        PendingGoal = null;
        Changed?.Invoke();
    }

    /// <summary>Raised by the owner when something the check reads, such as the desktop control switch, has changed.</summary>
    public void Notify() => Changed?.Invoke();

    /// <summary>Runs the check and keeps its answer. A check that throws leaves the last answer and rethrows.</summary>
    public async Task CheckAsync()
    {
        IsChecking = true;
        Changed?.Invoke();
        try
        {
            Access = await check();
        }
        finally
        {
            IsChecking = false;
            Changed?.Invoke();
        }
    }

    /// <summary>Checks again and, when ready, runs the parked task; it stays parked otherwise.</summary>
    public async Task ContinueAsync()
    {
        await CheckAsync();
        if (!IsReady || PendingGoal is not { } goal) return;

        PendingGoal = null;
        Changed?.Invoke();
        await run(goal);
    }
}
