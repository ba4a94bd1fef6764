namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>The surface a booth call plays its guided steps on: the booth's window.</summary>
public interface IPhotoBoothStage
{
    /// <summary>Whether the stage wants the microphone heard now (false while it counts down or shows a photo).</summary>
    bool Listening { get; }
}
