using Cortex.Core.Audio;
using Cortex.Core.WakeWord;
using Cortex.Core.Offline.Stt;

namespace Cortex.Windows.WakeWord;

/// <summary>
/// The wake phrase heard on this PC by sherpa-onnx's keyword spotter (its native library ships
/// beside the app) on the microphone's 16 kHz frames. The model is loaded on the first start;
/// after each detection the stream starts afresh so one utterance is reported once. It reports its phase: needs set-up
/// without the model, unavailable when the engine will not load, microphone unavailable when the device will not open,
/// then listening, hearing while a frame's peak passes <see cref="SpeechPeak"/>, and audio stalled when no frame has
/// come for <see cref="StallAfter"/>.
/// </summary>
public sealed class SherpaKeywordSpotter(string modelFolder, IAudioCaptureSource mic, Action<string> log)
    : IWakeWordDetector, IAsyncDisposable
{
    private readonly object gate = new();
    private nint spotter;
    private nint stream;
    private bool listening;
    private bool micOpen;
    private long lastFrame;
    private WakePhase? reported;
    private Timer? stallWatch;

    /// <summary>The peak (0..1) above which a frame counts as sound heard.</summary>
    public const double SpeechPeak = 0.1;

    /// <summary>How long the open microphone may send no frame before the audio counts as stalled.</summary>
    public static readonly TimeSpan StallAfter = TimeSpan.FromSeconds(3);

    public event Action? Detected;

    public event Action<WakePhase>? PhaseChanged;

    public void Start()
    {
        lock (gate)
        {
            if (listening)
                return;
            if (spotter == 0 && !Load())
                return;
            listening = true;
            stallWatch = new Timer(_ => CheckStall(), null, StallAfter, StallAfter);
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
            micOpen = false;
            stallWatch?.Dispose();
            stallWatch = null;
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
                SherpaOnlineNative.DestroyStream(stream);
            if (spotter != 0)
                SherpaOnlineNative.DestroyKeywordSpotter(spotter);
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
            Report(WakePhase.NeedsSetup);
            return false;
        }
        try
        {
            var config = ConfigFor(model);
            spotter = SherpaOnlineNative.CreateKeywordSpotter(ref config);
            if (spotter == 0)
            {
                log("[wake] keyword spotter refused the model");
                Report(WakePhase.Unavailable);
                return false;
            }
            stream = SherpaOnlineNative.CreateKeywordStream(spotter);
            return true;
        }
        catch (Exception error) when (error is DllNotFoundException or EntryPointNotFoundException)
        {
            log("[wake] sherpa-onnx library unavailable error=" + error.GetType().Name);
            Report(WakePhase.Unavailable);
            return false;
        }
    }

    /// <summary>The config for a model: 16 kHz, 80 mel bins, one thread on the CPU, the model's own keywords file.</summary>
    private static SherpaOnlineNative.KeywordSpotterConfig ConfigFor(SherpaKwsModel model) => new()
    {
        Features = new SherpaOnlineNative.FeatureConfig { SampleRate = 16_000, FeatureDim = 80 },
        Model = new SherpaOnlineNative.ModelConfig
        {
            Transducer = new SherpaOnlineNative.TransducerConfig { Encoder = model.Encoder, Decoder = model.Decoder, Joiner = model.Joiner },
            Paraformer = new SherpaOnlineNative.TwoFiles { First = "", Second = "" },
            Zipformer2Ctc = new SherpaOnlineNative.OneFile { Model = "" },
            Tokens = model.Tokens,
            NumThreads = 1,
            Provider = "cpu",
            ModelType = "",
            ModelingUnit = "",
            BpeVocab = "",
            TokensBuf = "",
            NemoCtc = new SherpaOnlineNative.OneFile { Model = "" },
            ToneCtc = new SherpaOnlineNative.OneFile { Model = "" },
        },
        MaxActivePaths = 4,
        NumTrailingBlanks = 1,
        KeywordsScore = 1.0f,
        KeywordsThreshold = 0.25f,
        KeywordsFile = model.Keywords,
        KeywordsBuf = "",
    };

    private async Task StartMicAsync()
    {
        try
        {
            await mic.StartAsync(CancellationToken.None).ConfigureAwait(false);
            lock (gate)
            {
                if (!listening)
                    return;
                micOpen = true;
                lastFrame = Environment.TickCount64;
            }
            Report(WakePhase.Listening);
        }
        catch (Exception error) when (error is not OutOfMemoryException)
        {
            log("[wake] microphone failed error=" + error.GetType().Name);
            Report(WakePhase.MicUnavailable);
        }
    }

    private void OnCaptured(ReadOnlyMemory<byte> pcm, double level)
    {
        var heard = false;
        lock (gate)
        {
            if (!listening || stream == 0)
                return;
            lastFrame = Environment.TickCount64;
            var samples = ToFloats(pcm.Span);
            SherpaOnlineNative.AcceptWaveform(stream, 16_000, samples, samples.Length);
            while (SherpaOnlineNative.IsKeywordStreamReady(spotter, stream) != 0)
            {
                SherpaOnlineNative.DecodeKeywordStream(spotter, stream);
                var result = SherpaOnlineNative.GetKeywordResult(spotter, stream);
                var keyword = SherpaOnlineNative.TextOf(result);
                SherpaOnlineNative.DestroyKeywordResult(result);
                if (keyword.Length > 0)
                {
                    heard = true;
                    SherpaOnlineNative.DestroyStream(stream);
                    stream = SherpaOnlineNative.CreateKeywordStream(spotter);
                    break;
                }
            }
        }
        Report(level >= SpeechPeak ? WakePhase.Hearing : WakePhase.Listening);
        if (heard)
            Detected?.Invoke();
    }

    private void CheckStall()
    {
        lock (gate)
        {
            if (!micOpen || Environment.TickCount64 - lastFrame < StallAfter.TotalMilliseconds)
                return;
        }
        Report(WakePhase.AudioStalled);
    }

    private void Report(WakePhase phase)
    {
        lock (gate)
        {
            if (reported == phase)
                return;
            reported = phase;
        }
        PhaseChanged?.Invoke(phase);
    }
}
