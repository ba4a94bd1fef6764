namespace Cortex.Core.Desktop.Offline;

/// <summary>
/// The local models on this PC, under one folder: llama.cpp builds in <c>runtime/&lt;build&gt;/</c> and
/// models as <c>models/&lt;id&gt;.gguf</c>. A model is ready once its file and a build are both there.
/// </summary>
public sealed class LocalModelStore(string root)
{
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
    public LocalModelRuntime? Runtime()
    {
        var folder = Path.Combine(root, "runtime");
        if (!Directory.Exists(folder))
            return null;
        return Directory.EnumerateDirectories(folder)
            .Order(StringComparer.Ordinal)
            .Where(build => File.Exists(Path.Combine(build, ServerProgram)))
            .Select(build => new LocalModelRuntime(Path.GetFileName(build)))
            .FirstOrDefault();
    }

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
