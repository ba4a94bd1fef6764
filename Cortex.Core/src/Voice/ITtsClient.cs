using Cortex.Core.Audio;

namespace Cortex.Core.Voice;

/// <summary>Turns text into speech with one of the assistant's voices.</summary>
public interface ITtsClient
{
    /// <summary>The text spoken in the voice, at the sample rate when one is asked for.</summary>
    Task<AudioClip> SpeakAsync(string text, string voice, int? sampleRate = null, SpeakTuning? tuning = null, CancellationToken ct = default);

    /// <summary>A sample of one of the hold-music tracks.</summary>
    Task<AudioClip> HoldMusicSampleAsync(string track, CancellationToken ct = default);
}
