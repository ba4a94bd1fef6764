using System.Text.Json.Nodes;

namespace Cortex.Core.Desktop.PushToTalk;

/// <summary>One local model that tidies a dictation's words: its name, the model it holds, whether it can
/// run and is loaded, and one raw completion.</summary>
public interface IPushToTalkCleanupEngine
{
    /// <summary>The engine's short name for the log ("gpu", "npu").</summary>
    string Name { get; }

    /// <summary>The model loaded; null while none is.</summary>
    string? ModelId { get; }

    /// <summary>Whether the chosen model is installed and may run.</summary>
    bool IsReady { get; }

    /// <summary>Whether the model is loaded now.</summary>
    bool IsWarm { get; }

    /// <summary>Gets the model loaded and primed ahead of the next request.</summary>
    void Warm();

    /// <summary>One raw completion of <paramref name="request"/>, an OpenAI-style chat request: its text.</summary>
    Task<string> CompleteAsync(JsonObject request, CancellationToken ct);
}
