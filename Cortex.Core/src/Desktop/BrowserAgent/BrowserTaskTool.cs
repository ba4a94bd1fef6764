using System.Text.Json;
using Cortex.Core.Voice.ClientTools;

namespace Cortex.Core.Desktop.BrowserAgent;

/// <summary>
/// The agent's "browser_task" tool: hands a task to the browser agent on this PC. Refused while
/// desktop control is off or the browser agent is not prepared.
/// </summary>
public sealed class BrowserTaskTool(BrowserAgentStore agent, Func<bool> desktopControlOn) : IClientTool
{
    public const string ToolName = "browser_task";

    public string Name => ToolName;

    public async Task<string> ExecuteAsync(string argumentsJson, CancellationToken ct)
    {
        using var arguments = JsonDocument.Parse(argumentsJson);
        var task = arguments.RootElement.ValueKind == JsonValueKind.Object
            && arguments.RootElement.TryGetProperty("task", out var value) && value.ValueKind == JsonValueKind.String
                ? value.GetString()!.Trim()
                : "";
        if (task.Length == 0)
            return JsonSerializer.Serialize(new { error = "task is required" });
        if (!desktopControlOn())
            return JsonSerializer.Serialize(new { error = "desktop-control-off" });

        var result = await agent.RunAsync(task, ct).ConfigureAwait(false);
        return result is null
            ? JsonSerializer.Serialize(new { error = "browser agent unavailable" })
            : JsonSerializer.Serialize(new { result });
    }
}
