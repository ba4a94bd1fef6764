namespace Cortex.Windows.Offline.WindowsMl;

/// <summary>Where a Windows ML host process is in its life.</summary>
public enum WindowsMlState
{
    Stopped,
    Starting,
    Loaded,
    Stopping,
}
