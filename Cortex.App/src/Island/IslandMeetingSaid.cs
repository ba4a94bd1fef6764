namespace Cortex.App.Island;

/// <summary>One thing said in the meeting, as the expanded island reads it back.</summary>
/// <param name="Id">The transcript row it came from.</param>
/// <param name="Tag">Who said it, upper-cased.</param>
/// <param name="You">Whether you said it.</param>
/// <param name="Stamp">When in the meeting it was said, or null.</param>
public sealed record IslandMeetingSaid(string Id, string Tag, string Words, bool You, string? Stamp);
