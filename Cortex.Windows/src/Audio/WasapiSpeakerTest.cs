using Cortex.Core.Audio;

namespace Cortex.Windows.Audio;

/// <summary>Plays a short rising tone on an output so the person can hear which one it is.</summary>
public sealed class WasapiSpeakerTest
{
    private WasapiClipPlayer? playing;

    /// <summary>Plays the tone on the device with this id, or the default output for null; a new test stops the last.</summary>
    public void Play(string? outputId)
    {
        playing?.Stop();
        playing = new WasapiClipPlayer(() => outputId);
        playing.Play(MicEarcon.For(muted: false));
    }
}
