using System.Text.Json.Serialization;

namespace Cortex.Wire.Voice;

/// <summary>
/// An email the call drafted for the person to check: a new message or a reply, at a revision the
/// server counts up each time it changes the draft.
/// </summary>
public sealed record EmailDraft
{
    [JsonPropertyName("id")]
    public string Id { get; init; } = string.Empty;

    [JsonPropertyName("kind")]
    [JsonConverter(typeof(JsonStringEnumConverter<EmailDraftKind>))]
    public EmailDraftKind Kind { get; init; }

    [JsonPropertyName("revision")]
    public int Revision { get; init; }

    [JsonPropertyName("to")]
    public IReadOnlyList<EmailDraftAddress> To { get; init; } = [];

    [JsonPropertyName("cc")]
    public IReadOnlyList<EmailDraftAddress> Cc { get; init; } = [];

    [JsonPropertyName("subject")]
    public string Subject { get; init; } = string.Empty;

    [JsonPropertyName("body")]
    public string Body { get; init; } = string.Empty;

    /// <summary>The message a reply answers; null for a new message.</summary>
    [JsonPropertyName("original")]
    public EmailDraftOriginal? Original { get; init; }
}

/// <summary>Whether a draft starts a thread or answers one.</summary>
public enum EmailDraftKind
{
    New,
    Reply,
}

/// <summary>One recipient: a name and an address.</summary>
public sealed record EmailDraftAddress
{
    [JsonPropertyName("name")]
    public string? Name { get; init; }

    [JsonPropertyName("address")]
    public string Address { get; init; } = string.Empty;
}

/// <summary>The message a reply answers.</summary>
public sealed record EmailDraftOriginal
{
    [JsonPropertyName("subject")]
    public string Subject { get; init; } = string.Empty;

    [JsonPropertyName("from")]
    public string From { get; init; } = string.Empty;
}

/// <summary>The server put up, or changed, an email draft.</summary>
public sealed record EmailDraftFrame : ServerFrame
{
    [JsonPropertyName("draft")]
    public EmailDraft Draft { get; init; } = new();
}
