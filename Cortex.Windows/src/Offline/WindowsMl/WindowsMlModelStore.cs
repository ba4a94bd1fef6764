namespace Cortex.Windows.Offline.WindowsMl;

/// <summary>
/// Where Windows ML builds live on disk: one folder per build under the root, named by its id.
/// A build counts as installed once its folder holds the generator's config file.
/// </summary>
public sealed class WindowsMlModelStore(string root, IReadOnlyList<WindowsMlVariant>? variants = null)
{
    /// <summary>The file ONNX Runtime GenAI reads a model folder by.</summary>
    public const string ConfigFile = "genai_config.json";

    private readonly IReadOnlyList<WindowsMlVariant> variants = variants ?? WindowsMlCatalog.Variants;

    /// <summary>The ids of the builds Dictation's cleanup may use.</summary>
    public IReadOnlyList<string> DictationVariants => variants.Where(variant => variant.Dictation).Select(variant => variant.Id).ToList();

    /// <summary>The folder a build is (or would be) installed in.</summary>
    public string Directory(WindowsMlVariant variant) => Path.Combine(root, variant.Id);

    public bool IsInstalled(WindowsMlVariant variant) => File.Exists(Path.Combine(Directory(variant), ConfigFile));

    /// <summary>The installed builds, in catalog order.</summary>
    public IReadOnlyList<WindowsMlVariant> Installed() => variants.Where(IsInstalled).ToList();
}
