/*
 * Wraps one NAudio WASAPI capture so that each recorded buffer is turned into 16 kHz mono 16-bit
 * PCM and handed, with its peak, to the frames callback. Start builds the capture and wires both
 * handlers in the constructor before recording begins. If either step throws, the capture is
 * disposed before the error leaves. StopAsync returns a task that completes when RecordingStopped
 * fires, and Dispose then detaches the data handler and releases the capture. One converter per
 * run carries resampling state from buffer to buffer.
 */
using System.Runtime.InteropServices;
using NAudio.CoreAudioApi;
using NAudio.Wave;

namespace Cortex.Windows.Audio;

/// <summary>
/// One open WASAPI capture (a microphone, or a render device heard through loopback) whose
/// buffers come out as 16 kHz mono PCM frames. Stopping waits for WASAPI to say it stopped.
/// </summary>
internal sealed class WasapiCaptureRun : IDisposable
{
    private const int AccessDenied = unchecked((int)0x80070005);

    private readonly WasapiCapture capture;
    private readonly PcmTo16kMono converter;
    private readonly Action<ReadOnlyMemory<byte>, double> frames;
    private readonly Action<Exception?> stopped;
    /// <summary>
    /// RunContinuationsAsynchronously keeps code that awaits StopAsync from running inside WASAPI's
    /// stopped-event callback.
    /// </summary>
    private readonly TaskCompletionSource done = new(TaskCreationOptions.RunContinuationsAsynchronously);

    private WasapiCaptureRun(WasapiCapture capture, Action<ReadOnlyMemory<byte>, double> frames, Action<Exception?> stopped)
    {
        this.capture = capture;
        this.frames = frames;
        this.stopped = stopped;
        var format = capture.WaveFormat;
        converter = new PcmTo16kMono(format.SampleRate, format.Channels, format.BitsPerSample,
            format.Encoding != WaveFormatEncoding.Pcm && format.BitsPerSample == 32);
        capture.DataAvailable += OnData;
        capture.RecordingStopped += OnStopped;
    }

    /// <summary>The endpoint id being captured.</summary>
    public required string DeviceId { get; init; }

    /// <summary>Opens and starts capturing; access refused by Windows' privacy settings comes out as <see cref="UnauthorizedAccessException"/>.</summary>
    public static WasapiCaptureRun Start(MMDevice device, bool loopback,
        Action<ReadOnlyMemory<byte>, double> frames, Action<Exception?> stopped)
    {
        WasapiCapture capture = loopback ? new WasapiLoopbackCapture(device) : new WasapiCapture(device, true, 100);
        try
        {
            var run = new WasapiCaptureRun(capture, frames, stopped) { DeviceId = device.ID };
            capture.StartRecording();
            return run;
        }
        catch (COMException error) when (error.HResult == AccessDenied)
        {
            capture.Dispose();
            throw new UnauthorizedAccessException("Windows refused access to " + device.FriendlyName, error);
        }
        catch
        {
            capture.Dispose();
            throw;
        }
    }

    public Task StopAsync()
    {
        // When the capture is already stopped, the task is completed here, so the caller does not
        // wait on a stop that was never requested.
        if (capture.CaptureState is CaptureState.Stopped)
            done.TrySetResult();
        else
            capture.StopRecording();
        return done.Task;
    }

    public void Dispose()
    {
        capture.DataAvailable -= OnData;
        capture.Dispose();
    }

    private void OnData(object? sender, WaveInEventArgs e)
    {
        var pcm = converter.Convert(e.Buffer.AsSpan(0, e.BytesRecorded));
        if (pcm.Length > 0)
            frames(pcm, PcmTo16kMono.Peak(pcm));
    }

    private void OnStopped(object? sender, StoppedEventArgs e)
    {
        done.TrySetResult();
        stopped(e.Exception);
    }
}
