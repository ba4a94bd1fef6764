namespace Cortex.Core.Audio;

/// <summary>The mic toggle's blip: a falling tone as the mic goes off, a rising one as it comes back.</summary>
public static class MicEarcon
{
    public const int SampleRate = 16_000;

    public static AudioClip For(bool muted) => muted ? Tone(880, 440, 90) : Tone(440, 880, 90);

    /// <summary>A sine sweep from one pitch to another over the given milliseconds, faded in and out.</summary>
    internal static AudioClip Tone(double fromHz, double toHz, int ms)
    {
        var samples = SampleRate * ms / 1000;
        var bytes = new byte[samples * 2];
        var phase = 0d;
        for (var i = 0; i < samples; i++)
        {
            var at = (double)i / samples;
            phase += 2 * Math.PI * (fromHz + (toHz - fromHz) * at) / SampleRate;
            var fade = Math.Min(1, Math.Min(at, 1 - at) * 10);
            var value = (short)(Math.Sin(phase) * fade * 0.3 * short.MaxValue);
            bytes[2 * i] = (byte)value;
            bytes[2 * i + 1] = (byte)(value >> 8);
        }
        return new AudioClip(bytes, AudioEncoding.Pcm16, SampleRate);
    }
}
