using System.Text.Json;

namespace Cortex.Core.Voice.ClientTools;

/// <summary>The agent's "look_at_my_screen" tool: pictures the window in front once and sends it into the call.</summary>
public sealed class LookAtMyScreenTool(ScreenLook look) : IClientTool
{
    public const string ToolName = "look_at_my_screen";

    public string Name => ToolName;

    public async Task<string> ExecuteAsync(string argumentsJson, CancellationToken ct)
    {
        var outcome = await look.LookAsync(ct).ConfigureAwait(false);
        return outcome == "sent"
            ? JsonSerializer.Serialize(new { sent = true })
            : JsonSerializer.Serialize(new { error = outcome });
    }
}
