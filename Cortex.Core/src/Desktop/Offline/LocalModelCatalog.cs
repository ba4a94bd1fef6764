namespace Cortex.Core.Desktop.Offline;

/// <summary>The offline model's sizes this app offers, smallest (the default) first, and where each one's file comes from.</summary>
public static class LocalModelCatalog
{
    public static readonly LocalModel Small = new("qwen3-1.7b", "Qwen3 1.7B", 1_100_000_000);

    public static readonly LocalModel Large = new("qwen3-4b", "Qwen3 4B", 2_500_000_000);

    /// <summary>The sizes offered, the first being the default.</summary>
    public static readonly IReadOnlyList<LocalModelOffer> Offers = [new(Small), new(Large)];

    /// <summary>Each offered model's file.</summary>
    public static readonly IReadOnlyDictionary<string, Uri> Sources = new Dictionary<string, Uri>
    {
        [Small.Id] = new("https://huggingface.co/unsloth/Qwen3-1.7B-GGUF/resolve/main/Qwen3-1.7B-Q4_K_M.gguf"),
        [Large.Id] = new("https://huggingface.co/unsloth/Qwen3-4B-GGUF/resolve/main/Qwen3-4B-Q4_K_M.gguf"),
    };
}
