namespace Cortex.Wire.Meetings;

/// <summary>
/// A meeting as it is exported: its title, summary, the names given to speaker numbers, what was
/// said in order, the action items, and whether the microphone was kept apart as speaker 0.
/// </summary>
public sealed record MeetingDetail(
    string Title,
    string Summary,
    IReadOnlyDictionary<int, string> SpeakerNames,
    IReadOnlyList<MeetingLine> Lines,
    IReadOnlyList<string> ActionItems,
    bool SplitsChannels);

/// <summary>One thing said: by which speaker number, and where in the recording in milliseconds when known.</summary>
public sealed record MeetingLine(int Speaker, string Text, int? StartMs);
