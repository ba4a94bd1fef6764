namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// A booth conversation as an event drives it: it listens, warms up, greets, nudges and bids
/// farewell to each visitor on cue, follows what the camera sees, and tells what it heard, when it
/// speaks, when a goodbye begins and ends, and when its line or its audio is lost.
/// </summary>
public interface IPhotoBoothEventCall : IAsyncDisposable
{
    /// <summary>A finished utterance was heard, or typed.</summary>
    event Action<PhotoBoothHeard>? Heard;

    /// <summary>The call's state moved; read <see cref="Speaking"/>.</summary>
    event Action? Changed;

    /// <summary>A goodbye began.</summary>
    event Action? Leaving;

    /// <summary>The goodbye is over.</summary>
    event Action? Left;

    /// <summary>The conversation is over; true when its line dropped.</summary>
    event Action<bool>? Ended;

    /// <summary>The microphone or speakers stopped working; why.</summary>
    event Action<string>? AudioLost;

    /// <summary>Whether the conversation is on.</summary>
    bool IsOn { get; }

    /// <summary>Whether the booth is speaking right now.</summary>
    bool Speaking { get; }

    /// <summary>Whether the call holds the microphone back because nobody has been in the frame for a while.</summary>
    bool IdlePaused { get; }

    /// <summary>Whether someone is talking now: the person, or the booth.</summary>
    bool Talking { get; }

    /// <summary>Whether a judge checks what the booth does.</summary>
    bool HasJudge { get; }

    /// <summary>How far the call has warmed up.</summary>
    PhotoBoothWarmth Warmth { get; }

    /// <summary>Opens the line and the microphone; throws when either fails.</summary>
    Task ListenAsync(CancellationToken ct = default);

    /// <summary>Holds the microphone back, or lets it through again.</summary>
    void Mute(bool muted);

    /// <summary>Warms up again what failed to warm.</summary>
    void WarmAgain();

    /// <summary>Looks at the visitor now rather than at the next look.</summary>
    void LookNow();

    /// <summary>Greets the visitor.</summary>
    void Greet();

    /// <summary>Nudges a quiet visitor.</summary>
    void Nudge();

    /// <summary>Tells the visitor they left the frame.</summary>
    void FaceLost();

    /// <summary>Starts over for the next visitor.</summary>
    void NewVisitor();

    /// <summary>Says goodbye, with <paramref name="line"/> or the booth's own; <see cref="Leaving"/>, then <see cref="Left"/>.</summary>
    void Farewell(string? line);

    /// <summary>Whether someone is in the frame now.</summary>
    void Present(bool inFrame);

    /// <summary>What the latest look saw; null when it failed.</summary>
    void Seen(PhotoBoothFaces? faces);
}
