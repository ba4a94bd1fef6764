using Cortex.Core.Desktop.PushToTalk;

namespace Cortex.Core.Audio;

/// <summary>The dictation key's sounds: rising as the microphone goes live, falling as it closes, low on a cancel, lower and longer on a failure.</summary>
public static class PushToTalkEarcon
{
    public static AudioClip For(PushToTalkCue cue) => cue switch
    {
        PushToTalkCue.Start => MicEarcon.Tone(520, 780, 80),
        PushToTalkCue.Stop => MicEarcon.Tone(780, 520, 80),
        PushToTalkCue.Cancel => MicEarcon.Tone(440, 330, 100),
        _ => MicEarcon.Tone(330, 220, 160),
    };
}
