namespace Cortex.Core.Audio;

/// <summary>
/// Takes the PC's own sound back out of the microphone: fed what is played (the far end), it
/// cleans each microphone frame. Both streams are 16-bit mono PCM at the rate it was made for.
/// </summary>
public interface IEchoCanceller : IDisposable
{
    /// <summary>Sound the PC played, as the reference to cancel.</summary>
    void Far(ReadOnlySpan<byte> pcm);

    /// <summary>Cleans one microphone frame in place.</summary>
    void Near(Span<byte> pcm);
}
