using System.Text.Json.Serialization;

namespace Cortex.Wire.Desktop;

/// <summary>
/// The server's word on one desktop task the call runs: which call step it belongs to, its phase,
/// what it is for, its plan and what it is doing now.
/// </summary>
public sealed record DesktopTaskFrame
{
    [JsonPropertyName("call_id")]
    public string CallId { get; init; } = string.Empty;

    [JsonPropertyName("phase")]
    [JsonConverter(typeof(JsonStringEnumConverter<DesktopTaskPhase>))]
    public DesktopTaskPhase Phase { get; init; }

    [JsonPropertyName("goal")]
    public string Goal { get; init; } = string.Empty;

    [JsonPropertyName("plan_steps")]
    public IReadOnlyList<string> PlanSteps { get; init; } = Array.Empty<string>();

    [JsonPropertyName("activity")]
    public string? Activity { get; init; }

    [JsonPropertyName("summary")]
    public string? Summary { get; init; }
}
