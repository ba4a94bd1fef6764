namespace Cortex.Core.Audio;

/// <summary>The sound toggle's blip: lower than the mic's, falling as sound goes off and rising as it returns.</summary>
public static class SoundEarcon
{
    public static AudioClip For(bool muted) => muted ? MicEarcon.Tone(660, 330, 110) : MicEarcon.Tone(330, 660, 110);
}
