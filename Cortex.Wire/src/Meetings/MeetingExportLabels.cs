namespace Cortex.Wire.Meetings;

/// <summary>The words an export uses for what the meeting itself does not name.</summary>
public sealed record MeetingExportLabels
{
    /// <summary>What the microphone's own speaker is called.</summary>
    public string You { get; init; } = "You";

    /// <summary>What an unnamed speaker is called, before their number.</summary>
    public string Speaker { get; init; } = "Speaker";
}
