namespace Cortex.Core.Desktop.Offline;

/// <summary>What a llama.cpp server is started with: its program, the model file and id, the context size,
/// and whether the build is the Vulkan one, which takes the model's layers onto the graphics card.</summary>
public sealed record LlamaFiles(string ServerPath, string ModelPath, string ModelId, int ContextTokens, bool UseVulkan = false, bool SmallCache = false)
{
    /// <summary>Further arguments the server is started with (a vision projector, a slot folder); none when empty.</summary>
    public IReadOnlyList<string> Extra { get; init; } = [];
}
