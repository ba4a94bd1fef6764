namespace Cortex.App.PushToTalk;

using System.Text.Json.Nodes;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.PushToTalk;
using Cortex.Windows.Offline.WindowsMl;

/// <summary>The two local cleanup engines, held for push-to-talk alone, the app's only caller of local
/// cleanup: each loads the moment the page's choice switches to that model, and its server is released a
/// while after the choice leaves it, or when the app quits.</summary>
public sealed class PushToTalkCleanupEngines : IAsyncDisposable
{
    /// <summary>What a loaded cleanup server keeps to itself between one keypress and the next.</summary>
    public static readonly TimeSpan KeepWarm = TimeSpan.FromMinutes(30);

    /// <summary>The context size the cleanup server loads with.</summary>
    public const int ContextTokens = 4096;

    /// <summary>The GPU server's <c>--server-pid-file</c> is this under the models folder. Named apart from
    /// the dictation server's so neither ever releases the other's process.</summary>
    public const string PidFile = "ptt-cleanup-server.pid";

    const string EngineTag = "[local-model]";

    readonly GpuEngine gpu;
    readonly NpuEngine npu;

    /// <summary>Assembles both engines over the services the app already owns: <paramref name="models"/> and
    /// <paramref name="hosts"/> answer what is installed, <paramref name="windowsMlOn"/> says whether the NPU
    /// may be used, <paramref name="log"/> is the activity window's, and <paramref name="variants"/> are
    /// the NPU builds to offer, the published catalog's unless a test supplies its own.</summary>
    public PushToTalkCleanupEngines(
        LocalModelStore models, WindowsMlModelStore onnx, IWindowsMlLauncher hosts, Func<bool> windowsMlOn,
        Action<string>? log = null, ILlamaLauncher? servers = null,
        System.Net.Http.HttpClient? http = null, TimeProvider? time = null, IReadOnlyList<WindowsMlVariant>? variants = null)
    {
        // With no log given, lines are dropped.
        log ??= _ => { };
        // Only lines opening with the engine tag are retagged: "[local-model] loaded" becomes
        // "[ptt-model] loaded"; others pass unchanged.
        Action<string> said = line => log(line.StartsWith(EngineTag, StringComparison.Ordinal)
            ? "[ptt-model]" + line[EngineTag.Length..]
            : line);
        // The default launcher writes its pid file under the models folder, using this engine's
        // own file name.
        gpu = new GpuEngine(
            models,
            servers ?? new ProcessLlamaLauncher(said, Path.Combine(models.Root, PidFile)),
            http, time, said);
        npu = new NpuEngine(onnx, hosts, windowsMlOn, variants ?? WindowsMlCatalog.Variants, time, said);
    }

    /// <summary>The engine the page's choice asks for, or null when the choice is off or names nothing.
    /// Reaching for an engine also records the choice, so the one that is loaded is always that one's.</summary>
    public IPushToTalkCleanupEngine? EngineFor(PushToTalkCleanupChoice choice)
    {
        // A null choice or a null model id falls to default and returns null. Only the engine
        // returned records the choice; the other keeps its own until Chosen or Unload.
        switch ((choice?.Device, choice?.ModelId))
        {
            case (PushToTalkCleanupDevice.Gpu, { } gpuModel): return gpu.For(gpuModel);
            case (PushToTalkCleanupDevice.Npu, { } npuModel): return npu.For(npuModel);
            default: return null;
        }
    }

    /// <summary>Records what the page chose the moment it switches, without asking for anything: an engine
    /// the choice leaves releases what it holds.</summary>
    public void Chosen(PushToTalkCleanupChoice choice)
    {
        // Each engine gets its id or null, and an engine whose recorded id changes resets its
        // server or host.
        gpu.Keep(choice.Device == PushToTalkCleanupDevice.Gpu ? choice.ModelId : null);
        npu.Keep(choice.Device == PushToTalkCleanupDevice.Npu ? choice.ModelId : null);
    }

    /// <summary>Releases whatever either engine is holding, for the page leaving the screen or choosing Off.</summary>
    public void Unload() => Chosen(PushToTalkCleanupChoice.Off);

    /// <summary>Releases the NPU host now rather than after <see cref="KeepWarm"/>.</summary>
    public void StopNpu() => npu.Stop();

    /// <summary>Releases the GPU engine's warm barrel and both engines' processes.</summary>
    public async ValueTask DisposeAsync()
    {
        // The GPU engine is released first; an exception from it leaves the NPU engine's release
        // unreached.
        await gpu.DisposeAsync().ConfigureAwait(false);
        await npu.DisposeAsync().ConfigureAwait(false);
    }

    /// <summary>The GPU build through its own llama.cpp process, beside the app's dictation server.</summary>
    sealed class GpuEngine : IPushToTalkCleanupEngine, IAsyncDisposable
    {
        readonly LocalModelStore models;
        readonly LlamaServer server;
        readonly Action<string> log;

        /// <summary>What the page's choice is right now, null while it is Off: naming the model whose server the
        /// next request loads. Written by the page and read by its own load thread, so always under <c>gate</c>.</summary>
        string? chosen;

        /// <summary>The prime that is or was last running, so the page's own keystrokes and dropdown clicks never
        /// queue a second one behind it. Always under <c>gate</c>.</summary>
        Task? warming;
        /// <summary>
        /// Guards chosen and warming, which the page and the load thread both touch.
        /// </summary>
        readonly object gate = new();

        /// <summary>Wires this engine to <paramref name="models"/> and a llama.cpp server over
        /// <paramref name="launcher"/>; <paramref name="time"/> and <paramref name="http"/> reach the server,
        /// and deleting a model resets a server loaded from it.</summary>
        public GpuEngine(LocalModelStore models, ILlamaLauncher launcher, System.Net.Http.HttpClient? http, TimeProvider? time, Action<string> log)
        {
            this.models = models;
            this.log = log;
            // Files is passed as a callback, so the files come from the choice as it stands
            // whenever the server asks for them.
            server = new LlamaServer(Files, launcher, http, time, log: log, keepWarm: KeepWarm);
            models.ModelDeleting += id =>
            {
                // Only deleting the currently chosen model resets the server; other deletions
                // leave it running.
                if (id == Chosen) { server.Reset(); }
            };
        }

        public string Name => "gpu";

        public string? ModelId => server.ModelId;

        public bool IsReady => server.IsAvailable;

        public bool IsWarm => server.IsLoaded;

        string? Chosen
        {
            get { lock (gate) { return chosen; } }
        }

        /// <summary>Marks the engine chosen, restarting its server only on an actual change of model.</summary>
        public GpuEngine For(string id)
        {
            Keep(id);
            return this;
        }

        /// <summary>Marks what the page chose, restarting the server only on an actual change of model.</summary>
        public void Keep(string? id)
        {
            lock (gate)
            {
                // Choosing the same id again, or null twice, keeps the server and anything it has
                // loaded.
                if (chosen == id) { return; }
                chosen = id;
            }

            // Reset runs after the lock is released; Files takes the same lock through Chosen.
            server.Reset();
        }

        /// <summary>Fills the loaded server's prompt cache with cleanup's instructions, unless nothing is loaded
        /// or a prime is already in flight.</summary>
        public void Warm()
        {
            // With no server available there is nothing to load or prime.
            if (!server.IsAvailable)
            {
                return;
            }

            lock (gate)
            {
                // A prime still running blocks a second one; a finished one is replaced by the
                // next.
                if (warming is { IsCompleted: false })
                {
                    return;
                }

                // Nothing loaded: the next keypress pays the load anyway, and this does too rather than wait.
                if (!server.IsLoaded)
                {
                    // The lock only starts the task; the load and prime run outside it.
                    warming = Task.Run(LoadAndPrimeAsync);
                    return;
                }
            }

            // Loaded, and already holding cleanup's own instructions (because this engine primed it) or those of
            // a chat it was borrowed for: nothing to learn, so no request goes out.
            server.Hold().Dispose();
        }

        async Task LoadAndPrimeAsync()
        {
            // The prime's answer is discarded and it cannot be cancelled. Every failure but
            // running out of memory is logged by type name alone, so this discarded task does not
            // fault.
            try
            {
                _ = await server.CompleteAsync(Core.Desktop.PushToTalk.PushToTalkCleanupPrompt.Prime(server.ModelId), CancellationToken.None)
                    .ConfigureAwait(false);
            }
            catch (Exception error) when (error is not OutOfMemoryException)
            {
                log("[ptt] cleanup prime failed engine=gpu error=" + error.GetType().Name);
            }
        }

        /// <summary>One raw completion from the chosen model, loading it first and keeping the server warm.</summary>
        public Task<string> CompleteAsync(JsonObject request, CancellationToken ct) => server.CompleteAsync(request, ct);

        LlamaFiles? Files()
        {
            // Null when the choice is Off or the chosen model has no ready install.
            string? id = Chosen;
            if (id is null)
            {
                return null;
            }

            LocalModelActive? active = models.ReadyModel(id);
            return active is null ? null
                : new LlamaFiles(
                    models.ServerPath(active.Runtime),
                    models.ModelPath(active.Model),
                    active.Model.ModelId,
                    ContextTokens,
                    // Which of the two llama.cpp builds the runtime picked: Vulkan covers the cards that are
                    // working this machine.
                    UseVulkan: active.Runtime.RuntimeFile.Contains("vulkan", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Stops the server and releases its warm barrel.</summary>
        public ValueTask DisposeAsync() => server.DisposeAsync();
    }

    /// <summary>The NPU build through the NPU host.</summary>
    sealed class NpuEngine : IPushToTalkCleanupEngine, IAsyncDisposable
    {
        readonly WindowsMlModelStore onnx;
        readonly IReadOnlyList<WindowsMlVariant> variants;
        readonly WindowsMlEngine host;

        /// <summary>What the page's choice is right now, null while it is Off: naming the build whose host the
        /// next request loads. Always under <c>gate</c>.</summary>
        string? chosen;
        readonly object gate = new();

        /// <summary>Wires this engine to <paramref name="onnx"/> and an NPU host over <paramref name="launcher"/>,
        /// the NPU switch that has to be on and <paramref name="variants"/> to choose; <paramref name="time"/> and
        /// <paramref name="log"/> reach it.</summary>
        public NpuEngine(
            WindowsMlModelStore onnx, IWindowsMlLauncher launcher, Func<bool> windowsMlOn,
            IReadOnlyList<WindowsMlVariant> variants, TimeProvider? time, Action<string> log)
        {
            this.onnx = onnx;
            this.variants = variants;
            // The host reads files and the prime prompt from the choice at each call, and counts
            // as available only while something is chosen and the NPU switch is on.
            host = new WindowsMlEngine(
                Files, launcher, () => Chosen is not null && windowsMlOn(), log, time,
                () => PushToTalkCleanupPrompt.Prime(Chosen), KeepWarm);
        }

        public string Name => "npu";

        public string? ModelId => host.ModelId;

        public bool IsReady => host.IsAvailable;

        public bool IsWarm => host.IsLoaded;

        string? Chosen
        {
            get { lock (gate) { return chosen; } }
        }

        /// <summary>Marks the engine chosen, restarting the host only on an actual change of build.</summary>
        public NpuEngine For(string id)
        {
            Keep(id);
            return this;
        }

        /// <summary>Marks what the page chose, stopping the host only on an actual change of build.</summary>
        public void Keep(string? id)
        {
            lock (gate)
            {
                // Same rule as the GPU engine: only a change of id resets the host.
                if (chosen == id) { return; }
                chosen = id;
            }

            host.Reset();
        }

        /// <summary>Holds the host when it is already loaded, and prepares it otherwise.</summary>
        public void Warm()
        {
            // Nothing is started while the host is winding down.
            if (!host.IsAvailable || host.State == WindowsMlState.Stopping)
            {
                return;
            }

            // Already loaded, already holding these instructions (a turn's, as the keypress before it was): nothing
            // to learn. Loaded with another prompt in its cache, or not loaded at all: the load below prefills
            // whatever is asked for once it is in.
            if (host.IsLoaded)
            {
                host.Hold().Dispose();
                return;
            }

            // Not loaded yet: Prepare starts the load now rather than on the next keypress.
            host.Prepare();
        }

        /// <summary>One raw completion from the chosen build, loading it first and keeping the host warm.</summary>
        public Task<string> CompleteAsync(JsonObject request, CancellationToken ct) => host.CompleteAsync(request, ct);

        /// <summary>Winds the host down now, for the page leaving the screen.</summary>
        public void Stop() => host.Stop();

        WindowsMlFiles? Files()
        {
            string? id = Chosen;
            // The id must match a variant exactly; an id absent from the list gives no files.
            WindowsMlVariant? variant = id is null ? null : variants.FirstOrDefault(candidate => candidate.Id == id);
            // The build also has to be among the store's dictation variants and installed; failing
            // either check gives no files.
            return variant is not null && onnx.DictationVariants.Contains(id, StringComparer.Ordinal) && onnx.IsInstalled(variant)
                ? new WindowsMlFiles(variant, onnx.Directory(variant)) : null;
        }

        /// <summary>Stops the host and releases its process.</summary>
        public ValueTask DisposeAsync() => host.DisposeAsync();
    }
}
