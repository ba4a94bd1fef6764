using System.Globalization;
using System.Text.Json;
using Cortex.Core.Analytics;
using Cortex.Core.Features.Privacy;
using Cortex.Core.Features.Profile;
using Cortex.Core.Features.VoiceStyle;
using Cortex.Wire.Analytics;

namespace Cortex.Core.Voice.ClientTools;

/// <summary>
/// The agent's "set_speech_speed" tool: the person asked Cortex to talk faster or slower. The speed
/// is saved in the settings, applied to the running call at once, and remembered in the person's
/// profile when there is one to remember it in.
/// </summary>
public sealed class SetSpeechSpeedTool(
    IUserSettings settings,
    Action<double> applyNow,
    Func<ProfileUpdate, Task>? remember,
    IAnalytics analytics) : IClientTool
{
    public const string ToolName = "set_speech_speed";

    public string Name => ToolName;

    public async Task<string> ExecuteAsync(string argumentsJson, CancellationToken ct)
    {
        using var arguments = JsonDocument.Parse(argumentsJson);
        if (!arguments.RootElement.TryGetProperty("speed", out var value)
            || value.ValueKind != JsonValueKind.Number
            || value.GetDouble() is not (> 0 and var speed))
        {
            return JsonSerializer.Serialize(new { error = "speed must be a number above 0" });
        }

        settings.Set(MintVoiceSettings.SpeedKey, speed.ToString(CultureInfo.InvariantCulture));
        applyNow(speed);
        if (remember is not null) await remember(new ProfileUpdate().SpeechSpeed(speed)).ConfigureAwait(false);
        analytics.Track(AnalyticsEvent.SettingChanged,
            AnalyticsProperty.Enum("setting", "speech_speed"),
            AnalyticsProperty.Enum("value", speed.ToString(CultureInfo.InvariantCulture)));
        return JsonSerializer.Serialize(new { speed, remembered = remember is not null });
    }
}
