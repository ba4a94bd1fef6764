using Cortex.Core.Desktop.Rung0;

namespace Cortex.Core.Desktop.UndoLog;

/// <summary>The steps the fast path took, newest last, each with what was in front before it.</summary>
public sealed class UndoLog
{
    private readonly object _gate = new();
    private readonly List<(FastIntent Intent, FrontApp? Before)> _steps = [];

    /// <summary>Notes a step that was taken.</summary>
    public void Record(FastIntent intent, FrontApp? before)
    {
        lock (_gate) _steps.Add((intent, before));
    }

    /// <summary>The steps taken so far, oldest first.</summary>
    public IReadOnlyList<(FastIntent Intent, FrontApp? Before)> Steps
    {
        get { lock (_gate) return [.. _steps]; }
    }
}
