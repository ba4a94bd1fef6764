using System.Text.Json.Nodes;

namespace Cortex.Core.Desktop.Offline;

/// <summary>A model on this PC that answers chat completions.</summary>
public interface ILocalModelEngine
{
    /// <summary>Whether there is a model to ask.</summary>
    bool IsAvailable { get; }

    /// <summary>The model it has loaded; null while none is.</summary>
    string? ModelId { get; }

    /// <summary>Starts loading the model ahead of the first request.</summary>
    void Prepare();

    /// <summary>One chat completion of <paramref name="request"/> (OpenAI-style): the answer's text.</summary>
    Task<string?> CompleteAsync(JsonObject request, CancellationToken ct);

    /// <summary>Keeps the model loaded until the hold is disposed.</summary>
    IDisposable Hold();
}
