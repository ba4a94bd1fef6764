namespace Cortex.Wire.Meetings;

/// <summary>The body of a request that starts a new meeting-notes session on the server.</summary>
public sealed record MeetingCreateRequest;
