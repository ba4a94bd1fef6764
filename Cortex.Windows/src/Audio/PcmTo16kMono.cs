namespace Cortex.Windows.Audio;

/// <summary>
/// Turns a device's own sound (any rate, any channel count, 16-bit PCM or 32-bit float) into the
/// 16 kHz 16-bit mono PCM the rest of the app hears. Keeps its place between buffers so that the
/// resampled stream runs on without seams; one instance per capture.
/// </summary>
public sealed class PcmTo16kMono
{
    /// <summary>The rate every converted frame is at.</summary>
    public const int OutputRate = 16_000;

    private readonly int rate;
    private readonly int channels;
    private readonly bool isFloat;
    private readonly int frameBytes;
    private readonly double step;
    // Where the next output sample falls, measured from the last input sample of the previous
    // buffer (-1 .. 0 means between that sample and the first one of the next buffer).
    private double position;
    private float last;
    private bool primed;

    public PcmTo16kMono(int sampleRate, int channelCount, int bitsPerSample, bool isFloat)
    {
        if (sampleRate <= 0 || channelCount <= 0)
            throw new ArgumentOutOfRangeException(nameof(sampleRate), "a format needs a rate and at least one channel");
        if (isFloat ? bitsPerSample != 32 : bitsPerSample != 16)
            throw new NotSupportedException($"{bitsPerSample}-bit {(isFloat ? "float" : "PCM")} sound is not read");
        rate = sampleRate;
        channels = channelCount;
        this.isFloat = isFloat;
        frameBytes = bitsPerSample / 8 * channelCount;
        step = (double)sampleRate / OutputRate;
    }

    /// <summary>Converts one buffer; whole input frames only, a trailing part frame is dropped.</summary>
    public byte[] Convert(ReadOnlySpan<byte> input)
    {
        var frames = input.Length / frameBytes;
        if (frames == 0)
            return [];
        var mono = new float[frames];
        for (var i = 0; i < frames; i++)
        {
            var frame = input.Slice(i * frameBytes, frameBytes);
            float sum = 0;
            for (var c = 0; c < channels; c++)
                sum += isFloat
                    ? BitConverter.ToSingle(frame.Slice(c * 4, 4))
                    : BitConverter.ToInt16(frame.Slice(c * 2, 2)) / 32768f;
            mono[i] = sum / channels;
        }
        if (!primed)
        {
            // The very first output sample is the first input sample.
            last = mono[0];
            position = 0;
            primed = true;
        }
        var output = new List<short>((int)(frames / step) + 2);
        // Linear interpolation between neighbours; index -1 is the previous buffer's last sample.
        while (position <= frames - 1)
        {
            var at = (int)Math.Floor(position);
            var fraction = (float)(position - at);
            var left = at < 0 ? last : mono[at];
            var right = at + 1 < frames ? mono[at + 1] : left;
            output.Add(ToShort(left + (right - left) * fraction));
            position += step;
        }
        position -= frames;
        last = mono[frames - 1];
        var bytes = new byte[output.Count * 2];
        for (var i = 0; i < output.Count; i++)
            BitConverter.TryWriteBytes(bytes.AsSpan(i * 2, 2), output[i]);
        return bytes;
    }

    /// <summary>The peak of 16-bit PCM as a share of full scale (0..1).</summary>
    public static double Peak(ReadOnlySpan<byte> pcm16)
    {
        var peak = 0;
        for (var i = 0; i + 1 < pcm16.Length; i += 2)
            peak = Math.Max(peak, Math.Abs((int)BitConverter.ToInt16(pcm16.Slice(i, 2))));
        return peak / 32768d;
    }

    private static short ToShort(float sample)
        => (short)Math.Clamp((int)Math.Round(sample * 32767f), short.MinValue, short.MaxValue);
}
