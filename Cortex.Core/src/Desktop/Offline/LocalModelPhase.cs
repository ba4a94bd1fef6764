namespace Cortex.Core.Desktop.Offline;

/// <summary>Where the local model stands on this PC.</summary>
public enum LocalModelPhase
{
    Missing,
    Checking,
    Downloading,
    Verifying,
    Present,
    Installed,
    Corrupt,
    Canceled,
    Failed,
}
