/*
 * Fakes for the offline tests: ModelDisk stands in for model files and downloads, RuntimeMachine
 * for the voice runtime's processes, and RuntimeFolder makes a throwaway runtime folder on disk. A
 * ModelDisk download pauses after its halfway report until a test completes Gate, so tests can
 * observe the downloading state. RuntimeMachine and RuntimeFolder share a folder path, so a
 * started runtime writes its pid file there.
 */
using Cortex.Core.Desktop;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.VoiceRuntime;

namespace Cortex.Tests.Offline;


/// <summary>The model's disk and network: a download reports half, waits to be let go, then the rest.</summary>
sealed class ModelDisk : ILocalModelFiles
{
    /// <summary>
    /// Ids of models treated as on disk; a finished download adds one and Remove takes it out.
    /// </summary>
    readonly HashSet<string> present = new();
    /// <summary>
    /// Replaced once a download gets past it, so each download needs its own SetResult.
    /// </summary>
    public TaskCompletionSource Gate { get; private set; } = new();
    public Exception? Fails { get; set; }

    public bool IsPresent(LocalModel model) => present.Contains(model.Id);

    public async Task DownloadAsync(LocalModel model, IProgress<long> done, CancellationToken ct)
    {
        done.Report(model.Bytes / 2);
        // Cancelling ct cancels the gate, so the await throws and the model is neither reported
        // complete nor added.
        using (ct.Register(() => Gate.TrySetCanceled(ct)))
            await Gate.Task.ConfigureAwait(false);
        Gate = new();
        // Fails is thrown only after the gate, so the halfway report has already been seen.
        if (Fails is { } failure) throw failure;
        done.Report(model.Bytes);
        present.Add(model.Id);
    }

    public Task<bool> VerifyAsync(LocalModel model, CancellationToken ct) => Task.FromResult(true);

    public void Remove(LocalModel model) => present.Remove(model.Id);
}

/// <summary>The runtime's processes: start writes the pid file and serves, stop ends it.</summary>
sealed class RuntimeMachine(string folder) : IVoiceRuntimeMachine
{
    public bool Serving { get; set; }
    public int StartExit { get; set; }
    public string? Says { get; set; }

    public Task<int> RunAsync(string runtime, IReadOnlyList<string> arguments, Action<string> line, CancellationToken ct)
    {
        if (Says is not null) line(Says);
        // Only "start" with StartExit 0 writes the pid file with its two ports and serves; any
        // other StartExit is returned as the exit code without serving.
        if (arguments[0] == "start" && StartExit == 0)
        {
            File.WriteAllText(VoiceRuntimeFolder.PidFile(folder), "{ \"llm\": 4100, \"speech\": 4200 }");
            Serving = true;
        }
        if (arguments[0] == "stop") Serving = false;
        return Task.FromResult(arguments[0] == "start" ? StartExit : 0);
    }

    /// <summary>
    /// Any pid counts as this runtime while Serving is true.
    /// </summary>
    public bool RunsFrom(int pid, string runtime) => Serving;
}

/// <summary>A scratch voice runtime folder with its install, config and a model file.</summary>
sealed class RuntimeFolder : IDisposable
{
    /// <summary>
    /// A fresh GUID under the temp folder gives each instance its own directory.
    /// </summary>
    public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cortex-runtime-" + Guid.NewGuid().ToString("N"));

    public RuntimeFolder(bool complete = true)
    {
        Directory.CreateDirectory(Path);
        // An incomplete folder is left empty; the runtime tests use it as a folder that isn't the
        // runtime.
        if (!complete) return;
        Write("localvoice.cmd");
        Write("localvoice", "__main__.py");
        Write("runtime", "venv", "Scripts", "python.exe");
        Write("runtime", "config.json");
        Write("runtime", "models", "llm", "qwen3-4b.gguf");
    }

    void Write(params string[] parts)
    {
        // The collection expression puts the root before the parts so Combine builds one nested
        // path.
        var file = System.IO.Path.Combine([Path, .. parts]);
        Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file)!);
        File.WriteAllText(file, "");
    }

    public void Dispose() => Directory.Delete(Path, recursive: true);
}
