using System.Text.Json;
using Cortex.Core.Analytics;
using Cortex.Core.Features.Privacy;
using Cortex.Core.Features.Profile;
using Cortex.Core.Features.VoiceStyle;
using Cortex.Wire.Analytics;

namespace Cortex.Core.Voice.ClientTools;

/// <summary>
/// The agent's "set_expressivity" tool: the person asked Cortex to speak more or less
/// expressively. The level is saved in the settings (the next call speaks with it) and remembered
/// in the person's profile when there is one to remember it in.
/// </summary>
public sealed class SetExpressivityTool(
    IUserSettings settings,
    Func<ProfileUpdate, Task>? remember,
    IAnalytics analytics) : IClientTool
{
    public const string ToolName = "set_expressivity";

    /// <summary>The levels the tool takes.</summary>
    public static readonly IReadOnlyList<string> Levels = ["low", "normal", "high"];

    public string Name => ToolName;

    public async Task<string> ExecuteAsync(string argumentsJson, CancellationToken ct)
    {
        using var arguments = JsonDocument.Parse(argumentsJson);
        var level = arguments.RootElement.TryGetProperty("level", out var value) && value.ValueKind == JsonValueKind.String
            ? value.GetString()!.Trim().ToLowerInvariant()
            : "";
        if (!Levels.Contains(level))
            return JsonSerializer.Serialize(new { error = "level must be low, normal or high" });

        settings.Set(MintVoiceSettings.ExpressivityKey, level);
        if (remember is not null) await remember(new ProfileUpdate().Expressivity(level)).ConfigureAwait(false);
        analytics.Track(AnalyticsEvent.SettingChanged,
            AnalyticsProperty.Enum("setting", "expressivity"),
            AnalyticsProperty.Enum("value", level));
        return JsonSerializer.Serialize(new { level, remembered = remember is not null });
    }
}
