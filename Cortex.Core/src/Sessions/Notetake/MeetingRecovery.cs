using System.Text.Json;
using Cortex.Core.Desktop;

namespace Cortex.Core.Sessions.Notetake;

/// <summary>
/// The marker a recording meeting keeps, with a heartbeat, so that a later launch can tell a
/// meeting the app went away from: which meeting, when it started, and when it was last seen live.
/// </summary>
public sealed class MeetingRecovery
{
    /// <summary>How often a recording meeting's marker is refreshed.</summary>
    public static readonly TimeSpan HeartbeatInterval = TimeSpan.FromSeconds(15);

    private const string Key = "meeting_recovery";

    private readonly IKeyValueStore store;
    private readonly TimeProvider time;

    public MeetingRecovery(IKeyValueStore store, TimeProvider? time = null)
    {
        this.store = store;
        this.time = time ?? TimeProvider.System;
    }

    /// <summary>The marker kept now, or null when there is none or it cannot be read.</summary>
    public MeetingRecoveryMarker? Read()
    {
        var text = store.GetString(Key);
        if (string.IsNullOrEmpty(text)) return null;
        try
        {
            return JsonSerializer.Deserialize<MeetingRecoveryMarker>(text);
        }
        catch (JsonException)
        {
            return null;
        }
    }

    /// <summary>Marks the meeting as recording, replacing any other marker.</summary>
    public void Record(string sessionId, DateTimeOffset startedAt) =>
        Write(new MeetingRecoveryMarker(sessionId, startedAt, time.GetUtcNow()));

    /// <summary>Refreshes the marker's last-seen time, when it still names this meeting.</summary>
    public void Heartbeat(string sessionId)
    {
        if (Read() is { } marker && marker.SessionId == sessionId)
            Write(marker with { LastSeen = time.GetUtcNow() });
    }

    /// <summary>Forgets the marker.</summary>
    public void Clear() => store.Remove(Key);

    private void Write(MeetingRecoveryMarker marker) => store.SetString(Key, JsonSerializer.Serialize(marker));
}

/// <summary>A recording meeting's marker: which meeting, when it started, and when it was last seen live.</summary>
public sealed record MeetingRecoveryMarker(string SessionId, DateTimeOffset StartedAt, DateTimeOffset LastSeen);
