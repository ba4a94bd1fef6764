using Cortex.Core.Voice;

namespace Cortex.Core.Audio;

/// <summary>
/// Where voice and hold-music samples are heard: the assistant's speech and a player of its own, which
/// disposing stops and lets go of.
/// </summary>
public sealed class SamplePlayback : IDisposable
{
    private readonly ITtsClient tts;
    private readonly IAudioPlayback player;

    /// <param name="tts">Speaks the samples.</param>
    /// <param name="player">Plays them; owned by this (disposed with it when disposable).</param>
    public SamplePlayback(ITtsClient tts, IAudioPlayback player)
    {
        this.tts = tts;
        this.player = player;
    }

    /// <summary>Stops a sample still playing and lets the player go.</summary>
    public void Dispose()
    {
        player.Stop();
        (player as IDisposable)?.Dispose();
    }
}
