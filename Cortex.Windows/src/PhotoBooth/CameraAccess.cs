namespace Cortex.Windows.PhotoBooth;

/// <summary>What Windows' privacy settings say about desktop apps using the camera.</summary>
public enum CameraAccess
{
    /// <summary>Nothing recorded, or unreadable: the first open may still ask.</summary>
    Unknown,

    Allowed,

    Refused,
}
