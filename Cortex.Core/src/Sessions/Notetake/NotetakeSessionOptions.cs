namespace Cortex.Core.Sessions.Notetake;

/// <summary>How a notetake session reaches the voice agent, and what it tells it.</summary>
public sealed record NotetakeSessionOptions(Uri VoiceAgentUrl)
{
    /// <summary>The name the assistant calls the person by.</summary>
    public string? DisplayName { get; init; }

    /// <summary>The person's IANA time zone, for the times the notes name.</summary>
    public string? TimeZone { get; init; }

    /// <summary>Whether the session records a meeting rather than a conversation.</summary>
    public bool Meeting { get; init; }

    /// <summary>How long a finalized stop waits for the server to say the recording is saved.</summary>
    public TimeSpan DrainWithin { get; init; } = TimeSpan.FromSeconds(10);

    /// <summary>The client the session starts from, sent with its start.</summary>
    public Cortex.Wire.ClientPlatform? Platform { get; init; }

    /// <summary>Where the meeting's audio is captured from, sent with its start.</summary>
    public Cortex.Wire.Meetings.MeetingCapture? Capture { get; init; }

    /// <summary>Where the session writes what it did.</summary>
    public Action<string>? Log { get; init; }

    public Cortex.Core.Analytics.IAnalytics? Analytics { get; init; }

    /// <summary>The languages the person speaks, read when the session starts and sent with its start.</summary>
    public Func<IReadOnlyList<string>>? SpokenLanguages { get; init; }
}
