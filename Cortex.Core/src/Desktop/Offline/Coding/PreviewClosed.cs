namespace Cortex.Core.Desktop.Offline.Coding;

/// <summary>What closing the coding preview (the arcade game window) came to.</summary>
public enum PreviewClosed
{
    /// <summary>The window was closed.</summary>
    Closed,
    /// <summary>The window was kept open.</summary>
    Kept,
    /// <summary>No game has ever been opened.</summary>
    NoPreview,
    /// <summary>The preview asked for is not there.</summary>
    Absent,
}
