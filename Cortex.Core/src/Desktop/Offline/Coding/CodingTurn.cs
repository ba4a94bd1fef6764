namespace Cortex.Core.Desktop.Offline.Coding;

/// <summary>
/// One turn of an offline coding session: what was asked, the answer once there is one, and
/// while the change is still being written, how many lines it has so far.
/// </summary>
public sealed record CodingTurn(int Number, string Asked, string? Answer, bool Writing, int Lines);
