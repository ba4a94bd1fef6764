namespace Cortex.Wire.Meetings;

/// <summary>What a spoken meeting word asks the meeting recorder to do.</summary>
public enum MeetingRecorderAction
{
    Start,
    Stop,
    Toggle,
}
