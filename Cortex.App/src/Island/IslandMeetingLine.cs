namespace Cortex.App.Island;

/// <summary>One line of the meeting island's say-back strip: who said it, and the words.</summary>
/// <param name="FromCortex">Whether the line is the assistant's own.</param>
public sealed record IslandMeetingLine(string Tag, string Words, bool FromCortex);
