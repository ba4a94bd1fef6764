namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>Whether a booth event can begin on this PC, as far as the model goes.</summary>
public enum PhotoBoothEventFooting
{
    /// <summary>The model is on this PC.</summary>
    Ready,

    /// <summary>The model is not here yet, but the PC is online to download it.</summary>
    NeedsDownload,

    /// <summary>The model is not here and the PC is offline.</summary>
    CantBeginHere,
}
