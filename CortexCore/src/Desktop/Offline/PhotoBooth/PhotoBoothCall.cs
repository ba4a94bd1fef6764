namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// A photo booth conversation as its followers see it: what it heard, what it said, and
/// whether it is speaking now.
/// </summary>
/// <remarks>
/// Only the face the mode tour follows. The engine that carries the call (its socket and
/// audio, built in the composition root) is not part of this build yet; it raises these.
/// </remarks>
public sealed class PhotoBoothCall
{
    /// <summary>A finished utterance was heard.</summary>
    public event Action<PhotoBoothHeard>? Heard;

    /// <summary>The booth said a line.</summary>
    public event Action<string>? Said;

    /// <summary>The call's state moved; read <see cref="Speaking"/> for where it is.</summary>
    public event Action? Changed;

    /// <summary>Whether the booth is speaking right now.</summary>
    public bool Speaking { get; private set; }
}
