using Cortex.Core.Desktop.RunLog;

namespace Cortex.App.RunHistory;

/// <summary>The shell's run history over the platform's run log.</summary>
public sealed class RunLogHistory(RunLog log) : IRunHistory
{
    /// <summary>The run log the history reads.</summary>
    public RunLog Log { get; } = log;

    public IReadOnlyList<string> Lines => Log.Lines;
}
