using Cortex.Core.Voice;
using NAudio.Wave;

namespace Cortex.Windows.Audio;

/// <summary>
/// What a call's and the photo booth's WASAPI audio share: a microphone run handing 16 kHz mono PCM
/// frames and a player fed from a queue of 16 kHz mono voice, opened together on the first capture
/// start and closed together on stop, one at a time. Each opens its devices its own way.
/// </summary>
public abstract class WasapiDuplexDevice : IAudioDevice
{
    /// <summary>The rate of the voice handed to <see cref="Play"/>.</summary>
    public const int VoiceRate = 16_000;

    private protected readonly SemaphoreSlim gate = new(1, 1);
    private protected WasapiCaptureRun? capture;
    private protected WasapiOut? output;
    private protected BufferedWaveProvider? voice;

    public event Action<ReadOnlyMemory<byte>, double>? Captured;

    public bool OutputMuted { get; set; }

    public async Task StartCaptureAsync(CancellationToken ct)
    {
        await gate.WaitAsync(ct).ConfigureAwait(false);
        try
        {
            if (capture is null)
                Open();
        }
        finally
        {
            gate.Release();
        }
    }

    public async Task StopCaptureAsync()
    {
        await gate.WaitAsync().ConfigureAwait(false);
        try
        {
            await CloseAsync().ConfigureAwait(false);
        }
        finally
        {
            gate.Release();
        }
    }

    public void Play(ReadOnlyMemory<byte> pcm)
    {
        if (OutputMuted || voice is not { } queue)
            return;
        queue.AddSamples(pcm.ToArray(), 0, pcm.Length);
    }

    public void StopPlayback() => voice?.ClearBuffer();

    public async ValueTask DisposeAsync()
    {
        await StopCaptureAsync().ConfigureAwait(false);
        gate.Dispose();
    }

    /// <summary>Opens the microphone and the output, under the gate; sets <see cref="capture"/>, <see cref="output"/> and <see cref="voice"/>.</summary>
    private protected abstract void Open();

    /// <summary>What else to forget once both devices are closed.</summary>
    private protected virtual void Closed()
    {
    }

    /// <summary>Hands a microphone frame to <see cref="Captured"/>.</summary>
    private protected void OnCaptured(ReadOnlyMemory<byte> pcm, double level) => Captured?.Invoke(pcm, level);

    /// <summary>A minute's queue of 16 kHz mono 16-bit voice that drops what overflows.</summary>
    private protected static BufferedWaveProvider NewVoiceQueue() => new(new WaveFormat(VoiceRate, 16, 1))
    {
        BufferDuration = TimeSpan.FromSeconds(60),
        DiscardOnBufferOverflow = true,
    };

    /// <summary>Stops and releases both devices, under the gate.</summary>
    private protected async Task CloseAsync()
    {
        if (capture is { } running)
        {
            capture = null;
            await running.StopAsync().ConfigureAwait(false);
            running.Dispose();
        }
        output?.Stop();
        output?.Dispose();
        output = null;
        voice = null;
        Closed();
    }
}
