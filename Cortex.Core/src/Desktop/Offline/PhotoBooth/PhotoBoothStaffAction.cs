namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>A button on the booth's staff panel.</summary>
public enum PhotoBoothStaffAction
{
    /// <summary>End the event.</summary>
    Close,

    /// <summary>Start the window, the model and the conversation again.</summary>
    Restart,

    /// <summary>Delete the photos on the wall.</summary>
    ClearWall,

    /// <summary>Switch to the next camera.</summary>
    NextCamera,

    /// <summary>Close the panel.</summary>
    Done,
}
