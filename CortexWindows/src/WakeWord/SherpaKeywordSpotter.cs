using Cortex.Core.Audio;
using Cortex.Core.WakeWord;

namespace Cortex.Windows.WakeWord;

/// <summary>
/// The wake phrase heard on this PC by sherpa-onnx's keyword spotter (its native library ships
/// beside the app) on the microphone's 16 kHz frames. The model is loaded on the first start;
/// after each detection the stream starts afresh so one utterance is reported once.
/// </summary>
public sealed class SherpaKeywordSpotter(string modelFolder, IAudioCaptureSource mic, Action<string> log)
    : IWakeWordDetector, IAsyncDisposable
{
    private readonly object gate = new();
    private nint spotter;
    private nint stream;
    private bool listening;

    public event Action? Detected;

    public void Start()
    {
        lock (gate)
        {
            if (listening)
                return;
            if (spotter == 0 && !Load())
                return;
            listening = true;
        }
        mic.Captured += OnCaptured;
        _ = StartMicAsync();
    }

    public void Stop()
    {
        lock (gate)
        {
            if (!listening)
                return;
            listening = false;
        }
        mic.Captured -= OnCaptured;
        _ = mic.StopAsync();
    }

    public void Dispose() => DisposeAsync().AsTask().GetAwaiter().GetResult();

    public async ValueTask DisposeAsync()
    {
        Stop();
        await mic.DisposeAsync().ConfigureAwait(false);
        lock (gate)
        {
            if (stream != 0)
                SherpaNative.DestroyOnlineStream(stream);
            if (spotter != 0)
                SherpaNative.DestroyKeywordSpotter(spotter);
            stream = 0;
            spotter = 0;
        }
    }

    /// <summary>16-bit PCM as the floats (-1..1) the spotter takes.</summary>
    public static float[] ToFloats(ReadOnlySpan<byte> pcm16)
    {
        var samples = new float[pcm16.Length / 2];
        for (var i = 0; i < samples.Length; i++)
            samples[i] = BitConverter.ToInt16(pcm16.Slice(i * 2, 2)) / 32768f;
        return samples;
    }

    private bool Load()
    {
        if (SherpaKwsModel.In(modelFolder) is not { } model)
        {
            log("[wake] keyword model missing folder=" + modelFolder);
            return false;
        }
        try
        {
            var config = SherpaNative.ConfigFor(model);
            spotter = SherpaNative.CreateKeywordSpotter(ref config);
            if (spotter == 0)
            {
                log("[wake] keyword spotter refused the model");
                return false;
            }
            stream = SherpaNative.CreateKeywordStream(spotter);
            return true;
        }
        catch (Exception error) when (error is DllNotFoundException or EntryPointNotFoundException)
        {
            log("[wake] sherpa-onnx library unavailable error=" + error.GetType().Name);
            return false;
        }
    }

    private async Task StartMicAsync()
    {
        try
        {
            await mic.StartAsync(CancellationToken.None).ConfigureAwait(false);
        }
        catch (Exception error) when (error is not OutOfMemoryException)
        {
            log("[wake] microphone failed error=" + error.GetType().Name);
        }
    }

    private void OnCaptured(ReadOnlyMemory<byte> pcm, double level)
    {
        var heard = false;
        lock (gate)
        {
            if (!listening || stream == 0)
                return;
            var samples = ToFloats(pcm.Span);
            SherpaNative.AcceptWaveform(stream, 16_000, samples, samples.Length);
            while (SherpaNative.IsKeywordStreamReady(spotter, stream) != 0)
            {
                SherpaNative.DecodeKeywordStream(spotter, stream);
                var result = SherpaNative.GetKeywordResult(spotter, stream);
                var keyword = SherpaNative.KeywordOf(result);
                SherpaNative.DestroyKeywordResult(result);
                if (keyword.Length > 0)
                {
                    heard = true;
                    SherpaNative.DestroyOnlineStream(stream);
                    stream = SherpaNative.CreateKeywordStream(spotter);
                    break;
                }
            }
        }
        if (heard)
            Detected?.Invoke();
    }
}
