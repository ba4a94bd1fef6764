namespace Cortex.Core.Audio;

/// <summary>
/// Something that may hold the microphone open (a call, the offline commands), seen from outside: it can be
/// asked to let the device go and, later, to take it back.
/// </summary>
public interface IMicOwnership
{
    /// <summary>Whether the owner is over for good (the call ended, the session closed); it is then forgotten.</summary>
    bool Ended { get; }

    /// <summary>Stops capturing, closing the device, if it was capturing.</summary>
    Task ReleaseMicAsync();

    /// <summary>Starts capturing again, on the device picked now, if <see cref="ReleaseMicAsync"/> stopped it.</summary>
    Task ReclaimMicAsync();
}
