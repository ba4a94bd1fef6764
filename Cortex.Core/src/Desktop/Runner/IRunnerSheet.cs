namespace Cortex.Core.Desktop.Runner;

/// <summary>The task sheet as the runner sees it: it is told each step of a run's progress.</summary>
public interface IRunnerSheet
{
    void Report(RunProgress progress);
}
