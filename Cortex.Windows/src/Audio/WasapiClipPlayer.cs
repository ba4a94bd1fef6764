/*
 * Plays one clip at a time. Play stops the current clip, opens the clip's bytes as a WaveStream,
 * resolves the output at that moment and starts a shared-mode WasapiOut. The gate guards the
 * output and stream fields, which Position, Duration, Pause and Resume read. OnStopped acts only
 * while the stopped player is still current, so a stop made by Stop or by a newer Play raises no
 * event. A stop without an error raises Finished, and a stop with one raises Failed.
 */
using Cortex.Core.Audio;
using Cortex.Core.Audio.Devices;
using NAudio.CoreAudioApi;
using NAudio.Wave;

namespace Cortex.Windows.Audio;

/// <summary>
/// Plays clips through WASAPI on the picked output (read at each play), or Windows' default
/// output when none is picked or it is gone.
/// </summary>
public sealed class WasapiClipPlayer(Func<string?>? pickedOutput) : IAudioPlayback
{
    private readonly object gate = new();
    private WasapiOut? output;
    private WaveStream? stream;

    public event Action? Finished;

    public event Action<Exception>? Failed;

    public TimeSpan Position
    {
        get { lock (gate) return stream?.CurrentTime ?? TimeSpan.Zero; }
    }

    public TimeSpan? Duration
    {
        get { lock (gate) return stream?.TotalTime; }
    }

    public void Play(AudioClip clip)
    {
        Stop();
        try
        {
            var reading = Open(clip);
            using var devices = new MMDeviceEnumerator();
            var device = WasapiRoles.Open(devices, AudioFlow.Render, pickedOutput?.Invoke(), Role.Multimedia)
                ?? throw new InvalidOperationException("Windows lists no output");
            var playing = new WasapiOut(device, AudioClientShareMode.Shared, true, 100);
            playing.Init(reading);
            playing.PlaybackStopped += (_, e) => OnStopped(playing, e.Exception);
            // The fields are set before Play, so a PlaybackStopped raised once playback starts
            // finds this player current.
            lock (gate)
            {
                output = playing;
                stream = reading;
            }
            playing.Play();
        }
        catch (Exception error) when (error is not OutOfMemoryException)
        {
            // Errors from opening the clip or the device are reported through Failed instead of
            // leaving Play; OutOfMemoryException still propagates.
            Failed?.Invoke(error);
        }
    }

    public void Pause()
    {
        lock (gate) output?.Pause();
    }

    public void Resume()
    {
        lock (gate) output?.Play();
    }

    public void Stop()
    {
        WasapiOut? stopping;
        WaveStream? reading;
        lock (gate)
        {
            stopping = output;
            reading = stream;
            output = null;
            stream = null;
        }
        // Dropped from the fields first, so the stop it raises is not taken for the clip's end.
        stopping?.Stop();
        stopping?.Dispose();
        reading?.Dispose();
    }

    /// <summary>The clip's bytes as a stream NAudio can play.</summary>
    public static WaveStream Open(AudioClip clip) => clip.Encoding switch
    {
        AudioEncoding.Wav => new WaveFileReader(new MemoryStream(clip.Bytes, writable: false)),
        AudioEncoding.Mp3 => new StreamMediaFoundationReader(new MemoryStream(clip.Bytes, writable: false)),
        _ => new RawSourceWaveStream(new MemoryStream(clip.Bytes, writable: false), new WaveFormat(clip.SampleRate, 16, 1)),
    };

    private void OnStopped(WasapiOut playing, Exception? error)
    {
        lock (gate)
        {
            // A player already cleared by Stop or replaced by a later Play no longer matches, so
            // its stop is ignored; Stop disposes that player itself.
            if (!ReferenceEquals(output, playing))
                return;
            output = null;
            stream?.Dispose();
            stream = null;
        }
        playing.Dispose();
        if (error is null)
            Finished?.Invoke();
        else
            Failed?.Invoke(error);
    }
}
