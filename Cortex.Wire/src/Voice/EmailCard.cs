using System.Text.Json.Serialization;

namespace Cortex.Wire.Voice;

/// <summary>The inbox a call's email card draws: the messages and a line summing them up.</summary>
public sealed record EmailCard
{
    [JsonPropertyName("emails")]
    public IReadOnlyList<EmailSummaryItem> Emails { get; init; } = [];

    [JsonPropertyName("summary")]
    public string? Summary { get; init; }
}

/// <summary>One message of an email card: who sent it, its subject, and when it came (ISO 8601).</summary>
public sealed record EmailSummaryItem
{
    [JsonPropertyName("sender")]
    public string Sender { get; init; } = string.Empty;

    [JsonPropertyName("subject")]
    public string Subject { get; init; } = string.Empty;

    [JsonPropertyName("received_at")]
    public string? ReceivedAt { get; init; }
}
