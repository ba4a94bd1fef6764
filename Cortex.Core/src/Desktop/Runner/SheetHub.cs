namespace Cortex.Core.Desktop.Runner;

/// <summary>
/// Hands a run's progress to the task sheet and to everyone else listening (the island's run
/// phase).
/// </summary>
public sealed class SheetHub(IRunnerSheet sheet) : IRunnerSheet
{
    public event Action<RunProgress>? Progressed;

    /// <summary>The sheet first, then the listeners.</summary>
    public void Report(RunProgress progress)
    {
        sheet.Report(progress);
        Progressed?.Invoke(progress);
    }
}
