namespace Cortex.Wire.Meetings;

/// <summary>Where a meeting's audio was captured from, as a note records it
/// (sent in its wire name, <see cref="WireEnum{T}"/>).</summary>
public enum MeetingCapture
{
    DisplayName,
    MeetingCaptureSystemLoopback,
}
