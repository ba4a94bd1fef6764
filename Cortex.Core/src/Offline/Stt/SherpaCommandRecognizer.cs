using Cortex.Core.Desktop.Offline;

namespace Cortex.Core.Offline.Stt;

/// <summary>
/// Makes out spoken commands on this PC with a sherpa-onnx streaming transducer (encoder, decoder and joiner
/// <c>.onnx</c> files and <c>tokens.txt</c> in one folder), loaded on the first utterance. The model comes as
/// those four files from <c>modelSource</c>, fetched in the background by <see cref="BeginDownload"/>. When
/// the folder also holds a <c>bpe.vocab</c>, the command phrases (<see cref="Prompt"/>) are given as hotwords.
/// </summary>
public sealed class SherpaCommandRecognizer : IOfflineRecognizer, IAsyncDisposable
{
    /// <summary>The files a model is downloaded as.</summary>
    public static readonly IReadOnlyList<string> ModelFiles = ["encoder.onnx", "decoder.onnx", "joiner.onnx", "tokens.txt"];

    private const int Rate = 16_000;

    private readonly string folder;
    private readonly Uri modelSource;
    private readonly HttpClient http;
    private readonly Action<string> log;
    private readonly SemaphoreSlim line = new(1, 1);
    private readonly CancellationTokenSource closing = new();
    private readonly object gate = new();
    private Task? download;
    private nint recognizer;
    private bool hotwords;

    /// <param name="folder">Where the model's files are kept.</param>
    /// <param name="modelSource">The address the model's files are under (ending in '/').</param>
    /// <param name="http">Fetches the files.</param>
    public SherpaCommandRecognizer(string folder, Uri modelSource, HttpClient http, Action<string> log)
    {
        this.folder = folder;
        this.modelSource = modelSource;
        this.http = http;
        this.log = log;
    }

    /// <summary>The command phrases, comma-separated: what a recognizer that can be primed with text is primed with.</summary>
    public string Prompt { get; } = string.Join(", ",
        OfflineCommands.Shared.Commands.SelectMany(command => command.Phrases.Select(OfflineCommands.Words)).Distinct(StringComparer.OrdinalIgnoreCase));

    /// <summary>Whether the model's four files are in the folder.</summary>
    public bool IsModelInstalled() => Find("encoder", ".onnx") is not null && Find("decoder", ".onnx") is not null
        && Find("joiner", ".onnx") is not null && Find("tokens", ".txt") is not null;

    /// <summary>Starts fetching the model in the background unless it is installed or already being fetched.</summary>
    public void BeginDownload()
    {
        lock (gate)
        {
            if (download is { IsCompleted: false } || closing.IsCancellationRequested || IsModelInstalled())
                return;
            download = Task.Run(() => DownloadAsync(closing.Token));
        }
    }

    public async Task<string?> RecognizeAsync(ReadOnlyMemory<byte> pcm, string language, CancellationToken ct)
    {
        await line.WaitAsync(ct).ConfigureAwait(false);
        try
        {
            if (recognizer == 0 && !Load())
                return null;
            return await Task.Run(() => Decode(pcm), ct).ConfigureAwait(false);
        }
        finally
        {
            line.Release();
        }
    }

    public async ValueTask DisposeAsync()
    {
        Task? pending;
        lock (gate)
        {
            if (closing.IsCancellationRequested)
                return;
            closing.Cancel();
            pending = download;
        }

        if (pending is not null)
        {
            try
            {
                await pending.ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
            }
        }

        await line.WaitAsync().ConfigureAwait(false);
        try
        {
            if (recognizer != 0)
                SherpaOnlineNative.DestroyRecognizer(recognizer);
            recognizer = 0;
        }
        finally
        {
            line.Release();
        }
    }

    private async Task DownloadAsync(CancellationToken ct)
    {
        try
        {
            Directory.CreateDirectory(folder);
            foreach (var name in ModelFiles)
            {
                var path = Path.Combine(folder, name);
                if (File.Exists(path))
                    continue;
                var part = path + ".part";
                using (var response = await http.GetAsync(new Uri(modelSource, name), HttpCompletionOption.ResponseHeadersRead, ct)
                           .ConfigureAwait(false))
                {
                    response.EnsureSuccessStatusCode();
                    await using var into = File.Create(part);
                    await response.Content.CopyToAsync(into, ct).ConfigureAwait(false);
                }

                File.Move(part, path, overwrite: true);
            }

            log("[offline-stt] model downloaded");
        }
        catch (OperationCanceledException)
        {
            log("[offline-stt] model download canceled");
        }
        catch (Exception e) when (e is HttpRequestException or IOException or UnauthorizedAccessException)
        {
            log("[offline-stt] model download failed error=" + e.GetType().Name);
        }
    }

    /// <summary>Loads the model; false (logged) when it is missing or the native library is not there.</summary>
    private bool Load()
    {
        var encoder = Find("encoder", ".onnx");
        var decoder = Find("decoder", ".onnx");
        var joiner = Find("joiner", ".onnx");
        var tokens = Find("tokens", ".txt");
        if (encoder is null || decoder is null || joiner is null || tokens is null)
        {
            log("[offline-stt] model missing folder=" + folder);
            return false;
        }

        var vocab = Path.Combine(folder, "bpe.vocab");
        hotwords = File.Exists(vocab);
        var config = new SherpaOnlineNative.RecognizerConfig
        {
            Features = new SherpaOnlineNative.FeatureConfig { SampleRate = Rate, FeatureDim = 80 },
            Model = new SherpaOnlineNative.ModelConfig
            {
                Transducer = new SherpaOnlineNative.TransducerConfig { Encoder = encoder, Decoder = decoder, Joiner = joiner },
                Tokens = tokens,
                NumThreads = 1,
                Provider = "cpu",
                ModelingUnit = hotwords ? "bpe" : null,
                BpeVocab = hotwords ? vocab : null,
            },
            DecodingMethod = hotwords ? "modified_beam_search" : "greedy_search",
            MaxActivePaths = 4,
            HotwordsScore = 1.5f,
        };
        try
        {
            recognizer = SherpaOnlineNative.CreateRecognizer(ref config);
        }
        catch (Exception e) when (e is DllNotFoundException or EntryPointNotFoundException or BadImageFormatException)
        {
            log("[offline-stt] sherpa-onnx library unavailable error=" + e.GetType().Name);
            return false;
        }

        if (recognizer == 0)
            log("[offline-stt] recognizer refused the model");
        return recognizer != 0;
    }

    /// <summary>One utterance through a fresh stream: the words made out, or null when none were.</summary>
    private string? Decode(ReadOnlyMemory<byte> pcm)
    {
        var stream = hotwords
            ? SherpaOnlineNative.CreateStreamWithHotwords(recognizer, Hotwords())
            : SherpaOnlineNative.CreateStream(recognizer);
        try
        {
            var samples = Floats(pcm.Span);
            SherpaOnlineNative.AcceptWaveform(stream, Rate, samples, samples.Length);
            // Trailing silence lets the last word through the model's right context.
            var tail = new float[Rate * 3 / 10];
            SherpaOnlineNative.AcceptWaveform(stream, Rate, tail, tail.Length);
            SherpaOnlineNative.InputFinished(stream);
            while (SherpaOnlineNative.IsReady(recognizer, stream) != 0)
                SherpaOnlineNative.Decode(recognizer, stream);
            var result = SherpaOnlineNative.GetResult(recognizer, stream);
            var text = SherpaOnlineNative.TextOf(result).Trim();
            SherpaOnlineNative.DestroyResult(result);
            return text.Length == 0 ? null : text;
        }
        finally
        {
            SherpaOnlineNative.DestroyStream(stream);
        }
    }

    /// <summary>The command phrases one a line, in the capitals English BPE models are trained on.</summary>
    private string Hotwords() => string.Join("\n", Prompt.Split(", ").Select(phrase => phrase.ToUpperInvariant()));

    /// <summary>16-bit little-endian PCM as the floats (-1..1) the recognizer takes.</summary>
    private static float[] Floats(ReadOnlySpan<byte> pcm16)
    {
        var samples = new float[pcm16.Length / 2];
        for (var i = 0; i < samples.Length; i++)
            samples[i] = BitConverter.ToInt16(pcm16.Slice(i * 2, 2)) / 32768f;
        return samples;
    }

    /// <summary>The first file in the folder whose name starts with <paramref name="prefix"/>, by name.</summary>
    private string? Find(string prefix, string extension) => Directory.Exists(folder)
        ? Directory.EnumerateFiles(folder, prefix + "*" + extension)
            .Where(path => !path.EndsWith(".part", StringComparison.Ordinal))
            .Order(StringComparer.OrdinalIgnoreCase)
            .FirstOrDefault()
        : null;
}
