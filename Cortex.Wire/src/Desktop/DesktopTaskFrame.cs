using System.Text.Json.Serialization;

namespace Cortex.Wire.Desktop;

/// <summary>
/// The server's word on one desktop task the call runs: which call step it belongs to, its phase,
/// what it is for, its plan, what it is doing now, how far it has come, its screenshot and its steps.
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

    /// <summary>How far the run has come, in words ("Step 2 of 4").</summary>
    [JsonPropertyName("progress")]
    public string? Progress { get; init; }

    /// <summary>The address of the screen as the run left it.</summary>
    [JsonPropertyName("screenshot_url")]
    public string? ScreenshotUrl { get; init; }

    /// <summary>The steps taken so far, each with how it turned out.</summary>
    [JsonPropertyName("steps")]
    public IReadOnlyList<Cortex.Wire.Voice.DesktopTaskCardStep> Steps { get; init; } = [];
}
