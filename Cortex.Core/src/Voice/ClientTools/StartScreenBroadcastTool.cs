using System.Text.Json;

namespace Cortex.Core.Voice.ClientTools;

/// <summary>
/// The agent's "start_screen_broadcast" tool: keeps sending the window in front into the call as
/// it changes; called with <c>{"stop": true}</c> it stops.
/// </summary>
public sealed class StartScreenBroadcastTool(ScreenLook look) : IClientTool
{
    public const string ToolName = "start_screen_broadcast";

    public string Name => ToolName;

    public Task<string> ExecuteAsync(string argumentsJson, CancellationToken ct)
    {
        using var arguments = JsonDocument.Parse(argumentsJson);
        var stop = arguments.RootElement.ValueKind == JsonValueKind.Object
            && arguments.RootElement.TryGetProperty("stop", out var value)
            && value.ValueKind == JsonValueKind.True;
        if (stop)
            return Task.FromResult(JsonSerializer.Serialize(new { broadcasting = false, stopped = look.StopBroadcast() }));

        return Task.FromResult(look.StartBroadcast() || look.Broadcasting
            ? JsonSerializer.Serialize(new { broadcasting = true })
            : JsonSerializer.Serialize(new { error = "not_live" }));
    }
}
