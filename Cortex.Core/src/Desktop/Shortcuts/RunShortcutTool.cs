/*
 * Carries out the agent's run_shortcut call: reads a name from the JSON arguments, asks the
 * shortcuts to run it, logs the outcome and answers with JSON that either confirms the name or
 * gives an error listing every available name so the agent can pick again.
 */
using System.Text.Json;
using Cortex.Core.Voice.ClientTools;

namespace Cortex.Core.Desktop.Shortcuts;

/// <summary>
/// The agent's "run_shortcut" tool: opens one of the person's shortcuts by name, or answers with
/// the names there are.
/// </summary>
public sealed class RunShortcutTool(FolderShortcuts shortcuts, Action<string> log) : IClientTool
{
    public const string ToolName = "run_shortcut";

    public string Name => ToolName;

    public Task<string> ExecuteAsync(string argumentsJson, CancellationToken ct)
    {
        using var arguments = JsonDocument.Parse(argumentsJson);
        // A missing "name" property gives null; GetString throws if the property is present but is
        // neither a string nor null.
        var name = arguments.RootElement.TryGetProperty("name", out var value) ? value.GetString() : null;
        if (string.IsNullOrWhiteSpace(name))
            return Task.FromResult(JsonSerializer.Serialize(new { error = "no shortcut named", available = shortcuts.Names() }));

        if (!shortcuts.Run(name))
        {
            log($"[shortcuts] no shortcut \"{name}\"");
            return Task.FromResult(JsonSerializer.Serialize(new { error = $"no shortcut \"{name}\"", available = shortcuts.Names() }));
        }

        log($"[shortcuts] ran \"{name}\"");
        return Task.FromResult(JsonSerializer.Serialize(new { ran = name }));
    }
}
