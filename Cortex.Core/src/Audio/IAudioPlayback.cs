namespace Cortex.Core.Audio;

/// <summary>Plays one clip at a time on a speaker. Finished and Failed may be raised off the caller's thread.</summary>
public interface IAudioPlayback
{
    /// <summary>Raised when a clip has played to its end.</summary>
    event Action Finished;

    /// <summary>Raised when a clip could not be played.</summary>
    event Action<Exception> Failed;

    /// <summary>How far into the current clip playback is.</summary>
    TimeSpan Position { get; }

    /// <summary>The current clip's length, when known.</summary>
    TimeSpan? Duration { get; }

    /// <summary>Plays the clip, replacing any clip playing now.</summary>
    void Play(AudioClip clip);

    void Pause();

    void Resume();

    void Stop();
}
