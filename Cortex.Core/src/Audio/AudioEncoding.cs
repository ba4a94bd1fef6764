namespace Cortex.Core.Audio;

/// <summary>How a clip's bytes hold its sound.</summary>
public enum AudioEncoding
{
    /// <summary>Raw 16-bit little-endian PCM samples.</summary>
    Pcm16,
    /// <summary>A whole WAV file.</summary>
    Wav,
    /// <summary>A whole MP3 file.</summary>
    Mp3,
}
