namespace Cortex.Core.WakeWord;

/// <summary>The platform's wake-word engine on the microphone: it raises Detected when it hears the phrase, while started.</summary>
public interface IWakeWordDetector : IDisposable
{
    event Action? Detected;

    void Start();

    void Stop();
}
