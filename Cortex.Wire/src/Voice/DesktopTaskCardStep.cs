using System.Text.Json.Serialization;

namespace Cortex.Wire.Voice;

/// <summary>One step of a desktop task as its card lists it: why it was taken and how it turned out.</summary>
public sealed record DesktopTaskCardStep(
    [property: JsonPropertyName("why")] string Why,
    [property: JsonPropertyName("outcome"), JsonConverter(typeof(JsonStringEnumConverter<DesktopStepOutcome>))] DesktopStepOutcome Outcome);

/// <summary>How a desktop task's step turned out.</summary>
public enum DesktopStepOutcome
{
    Pending,
    Done,
    Confirmed,
    NotYet,
    Unconfirmed,
    Failed,
    Declined,
    Skipped,
}
