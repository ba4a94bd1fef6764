using System.Runtime.InteropServices;
using Cortex.Core.Audio;

namespace Cortex.Windows.Audio.Echo;

/// <summary>
/// WebRTC's AEC3 echo canceller, in the native library shipped beside the app
/// (<c>webrtc_aec3.dll</c>, a C wrapper over WebRTC's audio processing module). It works on 10 ms
/// frames, so whatever it is handed is cut into those and any remainder is kept for the next call.
/// </summary>
public sealed class WebRtcEchoCanceller : IEchoCanceller
{
    private const string Library = "webrtc_aec3";

    private readonly nint handle;
    private readonly int frameBytes;
    private readonly FrameSplitter far;
    private readonly object gate = new();
    private bool disposed;

    private WebRtcEchoCanceller(nint handle, int sampleRate)
    {
        this.handle = handle;
        frameBytes = FrameBytes(sampleRate);
        far = new FrameSplitter(frameBytes);
    }

    /// <summary>
    /// Only echo cancellation (no noise suppression or gain), with the far end expected to reach
    /// the microphone after <paramref name="holdMs"/>. Null, with the reason in
    /// <paramref name="note"/>, when the library is missing or refuses the settings.
    /// </summary>
    public static WebRtcEchoCanceller? TryCreateEchoOnly(int sampleRate, int holdMs, out string note)
    {
        if (sampleRate is not (8_000 or 16_000 or 32_000 or 48_000))
        {
            note = "rate_unsupported";
            return null;
        }
        if (holdMs < 0)
        {
            note = "hold_negative";
            return null;
        }
        try
        {
            var created = Create(sampleRate, holdMs);
            if (created == 0)
            {
                note = "create_failed";
                return null;
            }
            note = "ok";
            return new WebRtcEchoCanceller(created, sampleRate);
        }
        catch (DllNotFoundException)
        {
            note = "library_missing";
            return null;
        }
        catch (EntryPointNotFoundException)
        {
            note = "library_mismatch";
            return null;
        }
    }

    /// <summary>The bytes of one 10 ms 16-bit mono frame at a rate.</summary>
    public static int FrameBytes(int sampleRate) => sampleRate / 100 * 2;

    public void Far(ReadOnlySpan<byte> pcm)
    {
        lock (gate)
        {
            if (disposed)
                return;
            foreach (var frame in far.Take(pcm))
                _ = AnalyzeRender(handle, frame, frame.Length / 2);
        }
    }

    public void Near(Span<byte> pcm)
    {
        lock (gate)
        {
            if (disposed)
                return;
            // Whole 10 ms frames are cleaned in place; a short tail passes as it is.
            for (var at = 0; at + frameBytes <= pcm.Length; at += frameBytes)
            {
                var frame = pcm.Slice(at, frameBytes).ToArray();
                if (ProcessCapture(handle, frame, frame.Length / 2) == 0)
                    frame.CopyTo(pcm.Slice(at, frameBytes));
            }
        }
    }

    public void Dispose()
    {
        lock (gate)
        {
            if (disposed)
                return;
            disposed = true;
            Destroy(handle);
        }
    }

    [DllImport(Library, EntryPoint = "aec3_create")]
    private static extern nint Create(int sampleRate, int streamDelayMs);

    [DllImport(Library, EntryPoint = "aec3_analyze_render")]
    private static extern int AnalyzeRender(nint aec, byte[] frame, int samples);

    [DllImport(Library, EntryPoint = "aec3_process_capture")]
    private static extern int ProcessCapture(nint aec, byte[] frame, int samples);

    [DllImport(Library, EntryPoint = "aec3_destroy")]
    private static extern void Destroy(nint aec);
}
