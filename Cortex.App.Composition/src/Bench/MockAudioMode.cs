using Cortex.Core.Voice;
using Cortex.Windows.Audio;
using NAudio.Wave;

namespace Cortex.App.WinUI.Bench;

/// <summary>
/// Mock audio (<c>--mock-audio &lt;file.wav&gt;</c>): the sound file is heard in place of the PC's
/// microphone, once, followed by quiet.
/// </summary>
public static class MockAudioMode
{
    public const string Flag = "--mock-audio";

    /// <summary>The microphone standing in for the PC's; null when the run asked for none.</summary>
    public static IAudioDevice? Microphone { get; private set; }

    /// <summary>
    /// True when the arguments ask for no mock audio, or name a sound file it can play; false when
    /// the file is missing or cannot be read (the run then ends).
    /// </summary>
    public static bool Claim(IReadOnlyList<string> args)
    {
        var at = IndexOf(args, Flag);
        if (at < 0)
        {
            return true;
        }
        if (at + 1 >= args.Count || Read(args[at + 1]) is not { } pcm)
        {
            return false;
        }
        var microphone = new PcmMicrophone();
        microphone.Enqueue(pcm);
        Microphone = microphone;
        return true;
    }

    /// <summary>The file's sound as 16 kHz 16-bit mono PCM; null when it is not a sound file that can be read.</summary>
    public static byte[]? Read(string path)
    {
        try
        {
            using var reader = new WaveFileReader(path);
            var format = reader.WaveFormat;
            var isFloat = format.Encoding == WaveFormatEncoding.IeeeFloat;
            if (format.Encoding != WaveFormatEncoding.Pcm && !isFloat)
            {
                return null;
            }
            var raw = new byte[reader.Length];
            var read = reader.Read(raw, 0, raw.Length);
            return new PcmTo16kMono(format.SampleRate, format.Channels, format.BitsPerSample, isFloat)
                .Convert(raw.AsSpan(0, read));
        }
        catch (Exception error) when (error is IOException or UnauthorizedAccessException or FormatException
            or ArgumentException or NotSupportedException or InvalidDataException)
        {
            return null;
        }
    }

    private static int IndexOf(IReadOnlyList<string> args, string flag)
    {
        for (var i = 0; i < args.Count; i++)
        {
            if (args[i] == flag)
            {
                return i;
            }
        }
        return -1;
    }
}
