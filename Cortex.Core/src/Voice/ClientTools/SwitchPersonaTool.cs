using System.Text.Json;
using Cortex.Core.Features.Profile;

namespace Cortex.Core.Voice.ClientTools;

/// <summary>
/// The agent's "switch_persona" tool: the person asked Cortex to take on another persona. The
/// persona is saved in the person's profile on the server.
/// </summary>
public sealed class SwitchPersonaTool(ProfileStore profile) : IClientTool
{
    public const string ToolName = "switch_persona";

    public string Name => ToolName;

    public async Task<string> ExecuteAsync(string argumentsJson, CancellationToken ct)
    {
        using var arguments = JsonDocument.Parse(argumentsJson);
        var persona = arguments.RootElement.TryGetProperty("persona", out var value) && value.ValueKind == JsonValueKind.String
            ? value.GetString()!.Trim()
            : "";
        if (persona.Length == 0)
            return JsonSerializer.Serialize(new { error = "persona is required" });

        var saved = await profile.UpdateAsync(new ProfileUpdate().PersonaRoles(persona)).ConfigureAwait(false);
        return saved
            ? JsonSerializer.Serialize(new { persona })
            : JsonSerializer.Serialize(new { error = profile.LastError ?? ProfileStore.SaveFailed });
    }
}
