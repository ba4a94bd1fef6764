namespace Cortex.Core.Desktop.Runner;

/// <summary>Whether a desktop step has the desktop's keys and pointer right now.</summary>
public sealed class RunnerControl(Func<bool> inControl)
{
    /// <summary>A step is running and not waiting on the person.</summary>
    public bool InControl => inControl();
}
