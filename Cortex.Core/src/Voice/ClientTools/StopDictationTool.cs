using System.Text.Json;
using Cortex.Core.Desktop.Capture;

namespace Cortex.Core.Voice.ClientTools;

/// <summary>The agent's "stop_dictation" tool: the capture ends and what still waits to be typed is dropped.</summary>
public sealed class StopDictationTool(CaptureController capture) : IClientTool
{
    public const string ToolName = "stop_dictation";

    public string Name => ToolName;

    public async Task<string> ExecuteAsync(string argumentsJson, CancellationToken ct)
    {
        var was = capture.IsActiveOrStarting;
        await capture.StopFromModelAsync().ConfigureAwait(false);
        return JsonSerializer.Serialize(new { dictating = false, stopped = was });
    }
}
