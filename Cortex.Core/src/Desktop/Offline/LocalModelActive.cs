namespace Cortex.Core.Desktop.Offline;

/// <summary>An installed llama.cpp build: the name of the file it came as, which says its flavour
/// (a Vulkan build, a CPU build).</summary>
public sealed record LocalModelRuntime(string RuntimeFile);

/// <summary>An installed model: its id and its file under the models folder.</summary>
public sealed record LocalModelFile(string ModelId, string FileName);

/// <summary>A model ready to serve: the runtime that runs it and the model itself.</summary>
public sealed record LocalModelActive(LocalModelRuntime Runtime, LocalModelFile Model);
