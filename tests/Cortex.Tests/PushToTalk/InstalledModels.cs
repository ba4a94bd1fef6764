/*
 * Lays out a throwaway data folder that the model stores accept as installed: a llama build folder
 * holding the server program, one GGUF file and an NPU dictation variant with its config. The
 * files are empty or hold "{}", so only their names and places are set up. Derived test classes
 * share the stores and a log list, and disposal deletes the whole folder.
 */
using Cortex.Core.Desktop.Offline;
using Cortex.Windows.Offline.WindowsMl;

namespace Cortex.Tests.PushToTalk;

/// <summary>A temporary data folder with a llama build, one GGUF model and the NPU dictation model installed.</summary>
public abstract class InstalledModels : IDisposable
{
    protected const string Gguf = "qwen2.5-1.5b-instruct-q4";
    /// <summary>
    /// First throws if the catalog has no NPU variant that does dictation, so every derived test
    /// fails at construction.
    /// </summary>
    protected static readonly WindowsMlVariant Npu = WindowsMlCatalog.Variants.First(v => v.Device == WindowsMlDevice.Npu && v.Dictation);

    protected readonly string root = Directory.CreateTempSubdirectory().FullName;
    protected readonly LocalModelStore models;
    protected readonly WindowsMlModelStore onnx;
    protected readonly List<string> log = [];

    protected InstalledModels()
    {
        models = new LocalModelStore(root);
        var build = Path.Combine(root, "runtime", "llama-b5000-bin-win-vulkan-x64");
        Directory.CreateDirectory(build);
        File.WriteAllText(Path.Combine(build, LocalModelStore.ServerProgram), "");
        Directory.CreateDirectory(Path.Combine(root, "models"));
        File.WriteAllText(Path.Combine(root, "models", Gguf + ".gguf"), "");
        onnx = new WindowsMlModelStore(Path.Combine(root, "onnx"));
        // The variant's folder comes from the store itself, so the config lands wherever the store
        // looks for it.
        Directory.CreateDirectory(onnx.Directory(Npu));
        File.WriteAllText(Path.Combine(onnx.Directory(Npu), WindowsMlModelStore.ConfigFile), "{}");
    }

    /// <summary>
    /// Recursive delete removes every file the tests created, including any a test added later.
    /// </summary>
    public void Dispose() => Directory.Delete(root, true);
}
