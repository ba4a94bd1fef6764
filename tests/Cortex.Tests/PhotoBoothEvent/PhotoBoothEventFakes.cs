/*
 * Stands in for the booth window the event drives, with a camera that goes from Opening to Ready
 * on the first open. Warm-up cards pile up in a queue and only the last trouble is kept, so
 * assertions can read what the event showed. Most events have empty add and remove accessors, so
 * handlers attached to them are dropped and never run. Only StaffActed and ClosedByPerson can
 * fire, through Press and CloseByPerson.
 */
using System.Collections.Concurrent;
using Cortex.App.Composition;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Cortex.Windows.PhotoBooth;

namespace Cortex.Tests.PhotoBoothEvent;

/// <summary>The head's booth window, faked: its camera opens at once, and it keeps the warm-up cards and trouble the event shows on it.</summary>
internal sealed class FakeBoothWindow : IPhotoBoothWindow
{
    public nint Handle => 0;
    public bool IsOpen { get; private set; }
    public bool Closed { get; private set; }
    public PhotoBoothCameraState Camera { get; private set; } = PhotoBoothCameraState.Opening;
    public bool Listening => true;
    /// <summary>
    /// A ConcurrentQueue keeps every card even when Warming is called from more than one thread.
    /// </summary>
    public ConcurrentQueue<PhotoBoothWarmup> Warmups { get; } = new();
    public PhotoBoothTrouble LastTrouble { get; private set; }

    public event Action<PhotoBoothCameraState> CameraChanged { add { } remove { } }
    public event Action? ClosedByPerson;
    public event Action<PhotoBoothShot> Taken { add { } remove { } }
    public event Action ListeningChanged { add { } remove { } }
    public event Action RetryAsked { add { } remove { } }
    public event Action<PhotoBoothStaffAction>? StaffActed;
    public event Action SharedToWall { add { } remove { } }

    public Task<PhotoBoothCameraState> OpenAsync()
    {
        IsOpen = true;
        Camera = PhotoBoothCameraState.Ready;
        return Task.FromResult(Camera);
    }

    /// <summary>
    /// Closed stays true after a later open, so it records that a close happened at any point.
    /// </summary>
    public void Close()
    {
        IsOpen = false;
        Closed = true;
    }

    public void Ready() { }
    public void Warming(PhotoBoothWarmup warmup) => Warmups.Enqueue(warmup);
    public void Attract(bool on) { }
    public void NewVisitor() { }
    public void Trouble(PhotoBoothTrouble trouble) => LastTrouble = trouble;

    public void Staff(PhotoBoothStaffView? view) { }
    public Task<PhotoBoothFaces> FacesAsync() => Task.FromResult(PhotoBoothFaces.None);
    /// <summary>
    /// A retry reports the current camera state without changing it.
    /// </summary>
    public Task<PhotoBoothCameraState> RetryCameraAsync() => Task.FromResult(Camera);
    public string PreviewPath => "";
    public PhotoBoothCameraOption OpenCamera { get; } = new("cam-1", "Booth camera", false);
    public int CameraCount => 1;
    public int CameraFrames => 0;
    /// <summary>
    /// There is one camera, so asking for the next always returns the same option.
    /// </summary>
    public Task<PhotoBoothCameraOption> NextCameraAsync() => Task.FromResult(OpenCamera);

    /// <summary>A staff member presses a button on the panel.</summary>
    public void Press(PhotoBoothStaffAction action) => StaffActed?.Invoke(action);

    /// <summary>The person closes the window from its title bar.</summary>
    public void CloseByPerson() => ClosedByPerson?.Invoke();
}
