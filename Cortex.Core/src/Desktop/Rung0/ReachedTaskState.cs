namespace Cortex.Core.Desktop.Rung0;

/// <summary>What a reached tool is told about the desktop task behind it.</summary>
public enum ReachedTaskState
{
    /// <summary>The desktop task is dispatched elsewhere; the reach only learns whether it is live.</summary>
    BlockingDispatch,
}
