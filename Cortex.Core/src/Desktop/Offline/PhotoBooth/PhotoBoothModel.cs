namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// The photo booth's own model: a vision model with its projector, kept under the local models'
/// folder in <c>photo-booth/</c>, and served by the installed llama.cpp build.
/// </summary>
public static class PhotoBoothModel
{
    /// <summary>The id the server reports for the booth's model.</summary>
    public const string Id = "photo-booth";

    /// <summary>The context the booth's conversation runs in.</summary>
    public const int ContextTokens = 8192;

    /// <summary>
    /// The booth's instructions, the start of every conversation: the preload reads them into the
    /// server's cache, so the call's first turn does not wait on them.
    /// </summary>
    public const string Prompt =
        "You are Cortex, the friendly voice of a photo booth at an event. You can see the guests through the camera. "
        + "Greet them, help them pose, count down and take their photo, then ask if they are happy with it. "
        + "Keep every reply to one or two short spoken sentences. Never describe anyone's body, age or looks in a hurtful way.";

    /// <summary>Where the booth's model files are fetched from.</summary>
    public const string Source = "https://huggingface.co/ggml-org/gemma-3-4b-it-GGUF/resolve/main/";

    /// <summary>The model's file name and size in bytes.</summary>
    public const string ModelFile = "gemma-3-4b-it-Q4_K_M.gguf";
    public const long ModelBytes = 2_489_757_856L;

    /// <summary>The vision projector's file name and size in bytes.</summary>
    public const string ProjectorFile = "mmproj-model-f16.gguf";
    public const long ProjectorBytes = 851_251_104L;

    /// <summary>The folder the booth's models live in, under the local models' root.</summary>
    public static string Folder(string root) => Path.Combine(root, "photo-booth");

    public static string ModelPath(string root) => Path.Combine(Folder(root), ModelFile);

    public static string ProjectorPath(string root) => Path.Combine(Folder(root), ProjectorFile);

    /// <summary>The booth model's files, in the order they are fetched.</summary>
    public static IReadOnlyList<PhotoBoothFile> Files(string root) =>
    [
        new(new Uri(Source + ModelFile), ModelPath(root), ModelBytes),
        new(new Uri(Source + ProjectorFile), ProjectorPath(root), ProjectorBytes),
    ];

    /// <summary>Whether the model and its projector are whole on disk.</summary>
    public static bool Present(string root) =>
        Files(root).All(file => new FileInfo(file.Path) is { Exists: true } info && info.Length == file.Bytes);

    /// <summary>
    /// What the booth's server starts with at the moment it is asked: null while the files or a
    /// build are missing. The Vulkan build takes the model onto the graphics card.
    /// </summary>
    public static Func<LlamaFiles?> FilesFrom(LocalModelStore models) => () =>
    {
        if (!Present(models.Root) || models.Runtime() is not { } runtime)
            return null;
        return new LlamaFiles(models.ServerPath(runtime), ModelPath(models.Root), Id, ContextTokens,
            UseVulkan: runtime.RuntimeFile.Contains("vulkan", StringComparison.OrdinalIgnoreCase))
        {
            Extra = ["--mmproj", ProjectorPath(models.Root)],
        };
    };
}
