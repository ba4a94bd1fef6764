namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// The judge: a second, small vision model in a llama.cpp server of its own that looks at each
/// photo before it reaches the wall. Started in the quantization free memory allows (Q8, or Q4
/// when memory is short and Q4 is on disk), held until stopped, and asked one photo at a time.
/// </summary>
public sealed class PhotoBoothJudgeServer : IAsyncDisposable
{
    /// <summary>Free memory, in MB, under which the judge runs its Q4.</summary>
    public const long Q8WantsMb = 9000;

    /// <summary>The judge's context: one photo and a short answer.</summary>
    public const int ContextTokens = 4096;

    /// <summary>Where the judge's files are fetched from.</summary>
    public const string Source = "https://huggingface.co/ggml-org/SmolVLM2-2.2B-Instruct-GGUF/resolve/main/";

    public const string Q8File = "SmolVLM2-2.2B-Instruct-Q8_0.gguf";
    public const long Q8Bytes = 1_922_911_904L;
    public const string Q4File = "SmolVLM2-2.2B-Instruct-Q4_K_M.gguf";
    public const long Q4Bytes = 1_112_126_112L;
    public const string ProjectorFile = "mmproj-SmolVLM2-2.2B-Instruct-Q8_0.gguf";
    public const long ProjectorBytes = 592_611_488L;

    private readonly LocalModelStore models;
    private readonly HttpClient http;
    private readonly Action<string> log;
    private readonly PhotoBoothJudgeClient.Mode mode;
    private readonly ILlamaLauncher launcher;
    private readonly TimeProvider? time;
    private readonly bool smallCache;
    private readonly object gate = new();
    private LlamaServer? server;
    private PhotoBoothJudgeModel running;
    private IDisposable? hold;

    /// <param name="models">The local models, whose build runs the judge.</param>
    /// <param name="pidFile">Where the judge's process id is kept, so a later run can end it.</param>
    /// <param name="http">The client the judge is asked through.</param>
    /// <param name="launcher">Starts the server; a llama-server process when null.</param>
    /// <param name="smallCache">Whether the judge's context is kept at 8 bits.</param>
    public PhotoBoothJudgeServer(LocalModelStore models, string pidFile, HttpClient http, Action<string> log,
        PhotoBoothJudgeClient.Mode mode, ILlamaLauncher? launcher = null, TimeProvider? time = null,
        bool smallCache = false)
    {
        this.models = models;
        this.http = http;
        this.log = log;
        this.mode = mode;
        this.launcher = launcher ?? new ProcessLlamaLauncher(log, pidFile);
        this.time = time;
        this.smallCache = smallCache;
    }

    /// <summary>The quantization free memory allows; Q8 when memory can't be read.</summary>
    public static PhotoBoothJudgeModel QuantFor(long? availableMb) =>
        availableMb < Q8WantsMb ? PhotoBoothJudgeModel.Q4 : PhotoBoothJudgeModel.Q8;

    /// <summary>The files of one quantization; Q8 carries the projector both use.</summary>
    public static IReadOnlyList<PhotoBoothFile> Files(string root, PhotoBoothJudgeModel quant) => quant switch
    {
        PhotoBoothJudgeModel.Q4 => [new(new Uri(Source + Q4File), Path.Combine(PhotoBoothModel.Folder(root), Q4File), Q4Bytes)],
        _ =>
        [
            new(new Uri(Source + Q8File), Path.Combine(PhotoBoothModel.Folder(root), Q8File), Q8Bytes),
            new(new Uri(Source + ProjectorFile), Path.Combine(PhotoBoothModel.Folder(root), ProjectorFile), ProjectorBytes),
        ],
    };

    /// <summary>Whether the judge's model is loaded.</summary>
    public bool IsLoaded
    {
        get { lock (gate) return server is { IsLoaded: true }; }
    }

    /// <summary>The loaded judge's address; null while it is not up.</summary>
    public Uri? Endpoint()
    {
        lock (gate) return server?.Address;
    }

    /// <summary>
    /// Starts the judge in the quantization <paramref name="availableMb"/> allows (Q8 when null or
    /// when Q4 is not on disk) and waits for its model to load. A judge already up in that
    /// quantization is kept.
    /// </summary>
    public async Task StartAsync(long? availableMb, CancellationToken ct)
    {
        var quant = QuantFor(availableMb);
        if (quant == PhotoBoothJudgeModel.Q4 && !Here(Files(models.Root, PhotoBoothJudgeModel.Q4)))
            quant = PhotoBoothJudgeModel.Q8;
        LlamaServer? old = null;
        LlamaServer current;
        lock (gate)
        {
            if (server is null || running != quant)
            {
                old = server;
                hold?.Dispose();
                server = new LlamaServer(() => FilesFor(quant), launcher, http, time, null, log);
                running = quant;
                hold = server.Hold();
            }
            current = server;
        }
        if (old is not null) await old.DisposeAsync().ConfigureAwait(false);
        var started = Environment.TickCount64;
        // Reading an empty prompt loads the model and generates nothing.
        await current.CompleteAsync(" ", ct).ConfigureAwait(false);
        log($"[photo-booth] judge up mode={mode.ToString().ToLowerInvariant()} quant={quant.ToString().ToLowerInvariant()} ms={Environment.TickCount64 - started}");
    }

    /// <summary>
    /// The judge's verdict on a photo: true flagged, false fine, null when there is no judge up or
    /// it gave no answer.
    /// </summary>
    public async Task<bool?> Judge(byte[] photo, CancellationToken ct)
    {
        LlamaServer? current;
        lock (gate) current = server;
        if (current is null)
            return null;
        try
        {
            return await new PhotoBoothJudgeClient(current).JudgeAsync(photo, ct).ConfigureAwait(false);
        }
        catch (Exception e) when (e is HttpRequestException or InvalidOperationException or TimeoutException)
        {
            log($"[photo-booth] judge failed error={e.GetType().Name}");
            return null;
        }
    }

    /// <summary>Lets the judge go; the next start loads it again.</summary>
    public void Stop()
    {
        var current = Release();
        if (current is null)
            return;
        current.Stop();
        log("[photo-booth] judge stopped");
    }

    public async ValueTask DisposeAsync()
    {
        var current = Release();
        if (current is not null) await current.DisposeAsync().ConfigureAwait(false);
    }

    /// <summary>Forgets the judge and lets its hold go; the judge that was up, for the caller to stop.</summary>
    private LlamaServer? Release()
    {
        lock (gate)
        {
            var current = server;
            server = null;
            hold?.Dispose();
            hold = null;
            return current;
        }
    }

    private LlamaFiles? FilesFor(PhotoBoothJudgeModel quant)
    {
        var files = Files(models.Root, quant);
        var projector = Files(models.Root, PhotoBoothJudgeModel.Q8)[1];
        if (!Here(files) || !Here([projector]) || models.Runtime() is not { } runtime)
            return null;
        return new LlamaFiles(models.ServerPath(runtime), files[0].Path, "photo-booth-judge-" + quant.ToString().ToLowerInvariant(),
            ContextTokens, runtime.RuntimeFile.Contains("vulkan", StringComparison.OrdinalIgnoreCase), smallCache)
        {
            Extra = ["--mmproj", projector.Path],
        };
    }

    private static bool Here(IEnumerable<PhotoBoothFile> files) =>
        files.All(file => new FileInfo(file.Path) is { Exists: true } info && info.Length == file.Bytes);
}
