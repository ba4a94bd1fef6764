using System;
using System.Threading.Tasks;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Cortex.Windows.PhotoBooth;

namespace Cortex.App.Composition;

/// <summary>One visit's window. The PERSON picks up the mouse and the keyboard, so the console's
/// both lock - do not fight them. The window owns its own camera for the visit and hands the last
/// frame to <see cref="Taken"/>. It is a <see cref="IPhotoBoothStage"/> as well, so the engine can
/// draw the same guided steps onto it: the window shoots the frames, and then the room talks.</summary>
public interface IPhotoBoothWindow : IPhotoBoothStage
{
    /// <summary>The window, for the few places that have to look over its shoulder, which need
    /// the open window excluded or they RECOGNISE ITS OWN PREVIEW.</summary>
    nint Handle { get; }

    /// <summary>Whether it is already up.</summary>
    bool IsOpen { get; }

    /// <summary>Was there a camera, and named how.</summary>
    PhotoBoothCameraState Camera { get; }

    /// <summary>
    /// Returns a PhotoBoothCameraState, the same type that Camera holds and CameraChanged carries.
    /// </summary>
    Task<PhotoBoothCameraState> OpenAsync();
    /// <summary>
    /// This is our own close, not the person's. ClosedByPerson covers only the title box, so a
    /// caller that closes here must not also treat that event as its own close.
    /// </summary>
    void Close();

    /// <summary>Fired when the camera comes or goes.</summary>
    event Action<PhotoBoothCameraState> CameraChanged;

    /// <summary>The person closed the window themselves (the title box). Not us - a goodbye timer
    /// must not fire a second close.</summary>
    event Action ClosedByPerson;

    /// <summary>The snap: the frame handed back rather than written.</summary>
    event Action<PhotoBoothShot> Taken;

    event Action ListeningChanged;

    /// <summary>Stop the warm-up and put the camera in their hands.</summary>
    void Ready();

    /// <summary>Show the camera's own note while the camera comes up.</summary>
    void Warming(PhotoBoothWarmup warmup);

    event Action RetryAsked;

    /// <summary>Hand the camera to the attract loop, and hand it back.</summary>
    void Attract(bool on);

    /// <summary>Put the window back for the next person.</summary>
    void NewVisitor();

    /// <summary>The trouble screen. Does NOT close the window.</summary>
    void Trouble(PhotoBoothTrouble trouble);

    /// <summary>The staff screen instead.</summary>
    void Staff(PhotoBoothStaffView view);

    event Action<PhotoBoothStaffAction> StaffActed;

    event Action SharedToWall;
    Task<PhotoBoothFaces> FacesAsync();
    /// <summary>
    /// Answers with a camera state of the same type OpenAsync returns.
    /// </summary>
    Task<PhotoBoothCameraState> RetryCameraAsync();

    string PreviewPath { get; }

    PhotoBoothCameraOption OpenCamera { get; }
    int CameraCount { get; }
    int CameraFrames { get; }
    /// <summary>
    /// Returns a PhotoBoothCameraOption, the type OpenCamera holds.
    /// </summary>
    Task<PhotoBoothCameraOption> NextCameraAsync();
}
