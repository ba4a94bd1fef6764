using Cortex.Core.Audio;
using Cortex.Core.Desktop.Offline.LocalSpeech;

namespace Cortex.Core.Sessions.Notetake;

/// <summary>
/// Both sides of a meeting heard by one engine: what makes the engine for the mixed sound, the
/// speech server it listens through (with its keyterms), and the rate the sides are mixed at.
/// </summary>
public sealed class MixedMeetingHearing
{
    public MixedMeetingHearing(Func<IAudioCaptureSource, LocalMeetingEngine> engineFor, LocalSpeechSettings speech,
        int sampleRate, Action<string>? log = null)
    {
        EngineFor = engineFor;
        Speech = speech;
        SampleRate = sampleRate;
        log?.Invoke($"[meeting-local] one engine for both sides rate={sampleRate} {speech.Keyterms.Logged}");
    }

    /// <summary>Makes the one engine that hears the mixed sound.</summary>
    public Func<IAudioCaptureSource, LocalMeetingEngine> EngineFor { get; }

    /// <summary>The speech server the mixed sound is heard through.</summary>
    public LocalSpeechSettings Speech { get; }

    /// <summary>The sample rate both sides are mixed at.</summary>
    public int SampleRate { get; }
}
