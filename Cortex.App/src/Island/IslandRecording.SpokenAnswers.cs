using Cortex.App.Pages.Notes;

namespace Cortex.App.Island;

public sealed partial record IslandRecording
{
    /// <summary>
    /// A meeting as its panel reports it: when it started (not yet known before it connects),
    /// whether the mic is off, whether it is reconnecting or finishing, and its spoken-answers switch.
    /// </summary>
    public IslandRecording(DateTimeOffset? startedAt, bool micOff, bool reconnecting, bool finishing,
        SpokenAnswersControl? spokenAnswers)
        // Not started yet: a start in the far future, so a clock counted from it reads 00:00.
        : this(startedAt ?? DateTimeOffset.MaxValue, micOff, false, finishing, reconnecting)
    {
        SpokenAnswers = spokenAnswers;
    }

    /// <summary>The meeting's spoken-answers switch, when the meeting offers one.</summary>
    public SpokenAnswersControl? SpokenAnswers { get; init; }
}
