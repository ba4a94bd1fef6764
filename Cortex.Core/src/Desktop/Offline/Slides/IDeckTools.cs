using System.Text.Json.Nodes;

namespace Cortex.Core.Desktop.Offline.Slides;

/// <summary>The deck tools: calls one by name with its arguments, and says how it went.</summary>
public interface IDeckTools
{
    Task<DeckCall> CallAsync(string tool, JsonObject arguments, CancellationToken ct);
}
