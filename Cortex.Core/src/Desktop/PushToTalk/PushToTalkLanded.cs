namespace Cortex.Core.Desktop.PushToTalk;

/// <summary>
/// One dictation commit: its turn, the path and way it took, what came of it, how long after the
/// key went up it landed, the words written and the words heard.
/// </summary>
public sealed record PushToTalkLanded(
    int Turn,
    PushToTalkPath Path,
    PushToTalkWay Way,
    LandingOutcome? Outcome,
    TimeSpan After,
    string Words,
    string Heard);
