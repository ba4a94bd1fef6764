namespace Cortex.Core.Voice;

/// <summary>Why a picture shows in a call: a look at what the person is working on, or a photo from the camera.</summary>
public enum CallPicture
{
    WorkingOnThis,
    FromCamera,
}

/// <summary>A kept picture on a call's transcript entry: its file and its kind.</summary>
public sealed record CallPictureRef(string Path, CallPicture Picture);
