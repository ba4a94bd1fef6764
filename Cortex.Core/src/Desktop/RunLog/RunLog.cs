namespace Cortex.Core.Desktop.RunLog;

/// <summary>The log of desktop task runs: lines appended as runs go, read back in order.</summary>
public sealed class RunLog
{
    private readonly object _gate = new();
    private readonly List<string> _lines = [];

    /// <summary>Adds one line to the end of the log.</summary>
    public void Append(string line)
    {
        lock (_gate) _lines.Add(line);
    }

    /// <summary>The lines so far, oldest first.</summary>
    public IReadOnlyList<string> Lines
    {
        get { lock (_gate) return _lines.ToArray(); }
    }
}
