namespace Cortex.App.RunHistory;

/// <summary>The shell's run history before the platform's run log is attached: no runs kept.</summary>
public sealed class InMemoryRunHistory : IRunHistory
{
    public IReadOnlyList<string> Lines => [];
}
