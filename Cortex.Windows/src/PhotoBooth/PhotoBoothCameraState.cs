namespace Cortex.Windows.PhotoBooth;

/// <summary>Where the booth's camera is: on its way up, live, or why it isn't.</summary>
public enum PhotoBoothCameraState
{
    /// <summary>The camera is being opened.</summary>
    Opening,

    /// <summary>Opened; the first frames are still settling.</summary>
    Warming,

    /// <summary>Frames are arriving and the booth may shoot.</summary>
    Ready,

    /// <summary>The camera is being turned on again.</summary>
    Starting,

    /// <summary>The picture shows.</summary>
    Live,

    /// <summary>On, but the privacy shutter covers the lens.</summary>
    ShutterClosed,

    /// <summary>No camera is connected.</summary>
    NoCamera,

    /// <summary>Windows' privacy settings refuse the camera to desktop apps.</summary>
    AccessDenied,

    /// <summary>Another app holds the camera.</summary>
    InUse,

    /// <summary>The camera failed to turn on for any other reason.</summary>
    Unavailable,
}
