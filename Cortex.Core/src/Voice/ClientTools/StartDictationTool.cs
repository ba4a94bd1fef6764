using System.Text.Json;
using Cortex.Core.Desktop.Capture;

namespace Cortex.Core.Voice.ClientTools;

/// <summary>The agent's "start_dictation" tool: the call's words go into the program in front from now on.</summary>
public sealed class StartDictationTool(CaptureController capture) : IClientTool
{
    public const string ToolName = "start_dictation";

    public string Name => ToolName;

    public async Task<string> ExecuteAsync(string argumentsJson, CancellationToken ct)
    {
        var refused = await capture.StartFromModelAsync(ct).ConfigureAwait(false);
        if (refused is not null)
            return JsonSerializer.Serialize(new { error = refused });
        var indicator = capture.Indicator;
        return JsonSerializer.Serialize(new
        {
            dictating = true,
            app = indicator?.App,
            waiting = indicator?.Paused == true ? indicator.Why : null,
        });
    }
}
