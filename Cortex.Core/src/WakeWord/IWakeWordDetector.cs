namespace Cortex.Core.WakeWord;

/// <summary>The platform's wake-word engine on the microphone: it raises Detected when it hears the phrase, while started.</summary>
public interface IWakeWordDetector : IDisposable
{
    event Action? Detected;

    /// <summary>
    /// Where listening stands, raised as it changes: listening once the microphone opens, hearing while sound comes
    /// through, needs set-up without its model, microphone unavailable, audio stalled when frames stop, unavailable
    /// when the engine will not load.
    /// </summary>
    event Action<WakePhase>? PhaseChanged;

    void Start();

    void Stop();
}
