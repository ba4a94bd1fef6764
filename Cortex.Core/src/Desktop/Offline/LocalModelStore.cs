namespace Cortex.Core.Desktop.Offline;

/// <summary>
/// The local models on this PC, under one folder: llama.cpp builds in <c>runtime/&lt;build&gt;/</c> and
/// models as <c>models/&lt;id&gt;.gguf</c>. A model is ready once its file and a build are both there.
/// </summary>
public sealed class LocalModelStore(string root) : IDisposable
{
    /// <summary>The context size a server over <see cref="Active"/> is started with.</summary>
    public const int DefaultContextTokens = 8192;

    readonly Func<string?>? chosen;
    volatile bool modeOn;
    readonly CancellationTokenSource closing = new();

    /// <summary>A store whose active model is the one <paramref name="chosen"/> names when asked (the offline
    /// model's chosen size).</summary>
    public LocalModelStore(string root, Func<string?> chosen) : this(root) => this.chosen = chosen;

    /// <summary>Whether local model mode is on: set by <see cref="ResumeAsync"/>, and only while a model is ready.</summary>
    public bool ModeOn => modeOn;

    /// <summary>Whether the installed builds run models on the graphics card: true when a Vulkan build is installed,
    /// false when only CPU builds are, null (not known yet) when no build is installed.</summary>
    public bool? GpuRuntime => Runtime() is null ? null : VulkanRuntime() is not null;

    /// <summary>The chosen model with the build to run it (the Vulkan one when installed); null when no model is
    /// chosen, or its file or any build is missing.</summary>
    public LocalModelActive? Active()
    {
        if (chosen?.Invoke() is not { Length: > 0 } id)
            return null;
        var model = new LocalModelFile(id, id + ".gguf");
        return File.Exists(ModelPath(model)) && (VulkanRuntime() ?? Runtime()) is { } runtime
            ? new LocalModelActive(runtime, model)
            : null;
    }

    /// <summary>
    /// Brings local model mode back after launch or a wake from sleep: on when <paramref name="on"/> and the
    /// active model is ready (the disk is read off the caller's thread), off otherwise.
    /// </summary>
    public async Task ResumeAsync(bool on)
    {
        if (!on)
        {
            modeOn = false;
            return;
        }

        modeOn = await Task.Run(() => Active() is not null, closing.Token).ConfigureAwait(false);
    }

    /// <summary>Stops a resume still reading the disk.</summary>
    public void Dispose()
    {
        if (closing.IsCancellationRequested)
            return;
        closing.Cancel();
        closing.Dispose();
    }

    /// <summary>The first installed Vulkan build, by name; null when there is none.</summary>
    LocalModelRuntime? VulkanRuntime() => Runtimes()
        .FirstOrDefault(runtime => runtime.RuntimeFile.Contains("vulkan", StringComparison.OrdinalIgnoreCase));

    /// <summary>Every installed build, by name, whose folder holds the server program.</summary>
    IEnumerable<LocalModelRuntime> Runtimes()
    {
        var folder = Path.Combine(root, "runtime");
        if (!Directory.Exists(folder))
            return [];
        return Directory.EnumerateDirectories(folder)
            .Order(StringComparer.Ordinal)
            .Where(build => File.Exists(Path.Combine(build, ServerProgram)))
            .Select(build => new LocalModelRuntime(Path.GetFileName(build)));
    }

    /// <summary>The llama.cpp server's program name in a build's folder.</summary>
    public static readonly string ServerProgram = OperatingSystem.IsWindows() ? "llama-server.exe" : "llama-server";

    /// <summary>The folder the models live under.</summary>
    public string Root => root;

    /// <summary>This PC's memory, surveyed once on first read.</summary>
    public LocalModelHardware Hardware => hardware ??= LocalModelHardware.Survey();

    LocalModelHardware? hardware;

    /// <summary>Raised with a model's id just before its file is deleted, so a server loaded from it lets go.</summary>
    public event Action<string>? ModelDeleting;

    /// <summary>The installed build, the first by name whose folder holds the server program; null when none is.</summary>
    public LocalModelRuntime? Runtime() => Runtimes().FirstOrDefault();

    /// <summary>The model <paramref name="id"/> with the build to run it, or null when either is missing.</summary>
    public LocalModelActive? ReadyModel(string id)
    {
        var model = new LocalModelFile(id, id + ".gguf");
        return File.Exists(ModelPath(model)) && Runtime() is { } runtime ? new LocalModelActive(runtime, model) : null;
    }

    /// <summary>The server program of <paramref name="runtime"/>.</summary>
    public string ServerPath(LocalModelRuntime runtime) => Path.Combine(root, "runtime", runtime.RuntimeFile, ServerProgram);

    /// <summary>The file of <paramref name="model"/>.</summary>
    public string ModelPath(LocalModelFile model) => Path.Combine(root, "models", model.FileName);

    /// <summary>Deletes the model <paramref name="id"/>, telling <see cref="ModelDeleting"/> first.</summary>
    public void DeleteModel(string id)
    {
        ModelDeleting?.Invoke(id);
        File.Delete(ModelPath(new LocalModelFile(id, id + ".gguf")));
    }
}
